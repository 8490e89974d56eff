/*
 * Builds a tab control of up to three selection areas whose number and tab headers depend on the
 * current game type group. When the control first loads, it relabels the tabs, removes the tabs
 * the group does not use, and fills each remaining area with the split data the core returns for
 * that position. UpLotteryChangle later passes a refresh to all three areas, whatever tabs were
 * removed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using kwBasemo;
using kwBasety.Classs;
using kwBasety.Enums;
using kwCore;

namespace ixdaDex.ViewTools
{
    /// <summary>
    /// 牌類選擇介面, 可依彩種設置複數選區
    /// </summary>
    public partial class LotterySplit : UserControl
    {
        #region 建構子


        /// <summary>
        /// 牌類選擇物件
        /// </summary>
        public LotterySplit()
        {
            this.InitializeComponent();
            // Setup waits for Loaded because it reads the tab items and the application's game
            // type group.
            this.Loaded += new RoutedEventHandler(LotterySplit_Loaded);
        }

        /// <summary>
        /// 建構結束, 連線控制項
        /// </summary>
        /// <param name="sender">觸發控制項</param>
        /// <param name="e">事件參數</param>
        private void LotterySplit_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control re-enters the visual tree, so unsubscribing
            // here stops the tabs from being renamed, removed and refilled twice.
            this.Loaded -= LotterySplit_Loaded;

            // Headers are set before any tab is removed, so all three tabs get the new text.
            FormatTabItemName();

            ICore core = new CoreMeth();

            ListBoxBindingInfo splitData;
            if (App.AppCoreProject.GameTypeGroup.Equals(EGameTypeGroup.EL3D))
            {
                // EL3D keeps only the third tab, which is filled with position 3 data.
                TC_MainTabs.Items.Remove(TB_Item1);
                TC_MainTabs.Items.Remove(TB_Item2);

                splitData = core.GetSplitChoicePosition3(App.AppCoreProject.GameTypeGroup);
                Split3.FormatContent(splitData);
            }
            else if (App.AppCoreProject.GameTypeGroup.Equals(EGameTypeGroup.BJWSC) ||
                     App.AppCoreProject.GameTypeGroup.Equals(EGameTypeGroup.WLFC))
            {
                // These two groups keep only the first tab, filled with position 1 data.
                TC_MainTabs.Items.Remove(TB_Item2);
                TC_MainTabs.Items.Remove(TB_Item3);

                splitData = core.GetSplitChoicePosition1(App.AppCoreProject.GameTypeGroup);
                Split1.FormatContent(splitData);
            }
            else
            {
                // Every other group keeps all three tabs, and each area gets the data for its own
                // position.
                splitData = core.GetSplitChoicePosition1(App.AppCoreProject.GameTypeGroup);
                Split1.FormatContent(splitData);

                splitData = core.GetSplitChoicePosition2(App.AppCoreProject.GameTypeGroup);
                Split2.FormatContent(splitData);

                splitData = core.GetSplitChoicePosition3(App.AppCoreProject.GameTypeGroup);
                Split3.FormatContent(splitData);
            }
        }

        /// <summary>
        /// 自訂TabItem名稱
        /// </summary>
        private void FormatTabItemName()
        {
            if (App.AppCoreProject.GameTypeGroup == EGameTypeGroup.BJWSC ||
                App.AppCoreProject.GameTypeGroup == EGameTypeGroup.WLFC)
            {
                // For these groups each header is replaced outright with the same fixed text
                // rather than edited.
                foreach (TabItem item in TC_MainTabs.Items)
                {
                    item.Header = "一二三四五六七八九十";
                }
            }
            else
            {
                // An empty value leaves the headers as they are, as does any group not listed in
                // the switch.
                string roundText = string.Empty;

                switch (App.AppCoreProject.GameTypeGroup)
                {
                    case EGameTypeGroup.CQSF:
                        roundText = "輪";
                        break;
                    case EGameTypeGroup.CQKL10:
                        roundText = "轮";
                        break;
                    case EGameTypeGroup.PKSC:
                        roundText = "轮";
                        break;
                    case EGameTypeGroup.EL3D:
                        roundText = "轮";
                        break;
                    case EGameTypeGroup.TWKL10:
                        roundText = "轮";
                        break;
                    case EGameTypeGroup.PKDJ:
                        roundText = "轮";
                        break;
                    case EGameTypeGroup.BJWSC:
                        roundText = "轮";
                        break;
                    case EGameTypeGroup.WLFC:
                        break;
                    case EGameTypeGroup.ES3D:
                        roundText = "輪";
                        break;
                }

                if (string.IsNullOrEmpty(roundText) == false)
                {
                    foreach (TabItem item in TC_MainTabs.Items)
                    {
                        // Swaps the character in the header's current text, so for PKSC "第一輪"
                        // becomes "第一轮". Header must be non-null here.
                        item.Header = item.Header.ToString().Replace("輪", roundText);
                    }
                }
            }
        }

        #endregion

        #region 方法


        /// <summary>
        /// 依照當期資訊調整各按鈕顏色
        /// </summary>
        internal void UpLotteryChangle()
        {
            // All three areas are refreshed, including any whose tab was removed at load.
            Split1.UpLotteryChangle();
            Split2.UpLotteryChangle();
            Split3.UpLotteryChangle();
        }

        #endregion
    }
}
