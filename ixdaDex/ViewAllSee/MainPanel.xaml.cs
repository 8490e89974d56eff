/*
 * Hosts the all-statistics view: a grouped list of chart choices and a border that holds the chart
 * control built for the selected choice. SetChoiceItemList must run first; it creates the ICosee
 * instance, binds the choices, gives each choice an empty cache collection in
 * App.AllSeeProject.AnalyDataDic and subscribes to the data and lottery change events. Selecting a
 * choice trims the cache of the chart being left, stores the new choice as
 * App.AllSeeProject.NowChoiceAnalyType and lets StartAnaly build a chart control for the current
 * game type group. Both change events redraw the current choice through the same ICosee instance.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using kwBasety.Structs;
using kwBasety.Enums;

using kwBasemo;

namespace ixdaDex.ViewAllSee {
    /// <summary>
    /// 主面板
    /// </summary>
    public partial class MainPanel : UserControl {
        #region 构造
        /// <summary>
        /// Created in SetChoiceItemList and used by both change handlers and StartAnaly, so none of
        /// those may run before SetChoiceItemList has been called.
        /// </summary>
        private kwCosee.ICosee _cosee = null;//全部统计数据

        public MainPanel() {
            InitializeComponent();
        }
        #endregion

        #region 外调

        /// <summary>
        /// 设置列表
        /// </summary>
        /// <param name="analyChart">列表</param>
        internal void SetChoiceItemList(List<ListViewChoiceItem> analyChart) {
            // Each call makes a new ICosee instance, replacing the one the handlers used before.
            _cosee = new kwCosee.CoseeMeth();

            this.CT_ListViewGroup.ItemsSource = analyChart;//绑定菜单数（初始化加上下文入口）

            //初始化数据
            App.AllSeeProject.AnalyDataDic = new Dictionary<Enum, System.Collections.ObjectModel.ObservableCollection<object>>();
            // The dictionary is replaced outright, so caches from an earlier call are dropped;
            // each choice's Name becomes a key, and two choices with the same Name leave a single
            // key holding the collection made last.
            foreach (var item in analyChart) {
                App.AllSeeProject.AnalyDataDic[item.Name] = new System.Collections.ObjectModel.ObservableCollection<object>();
            }

            // The handler is attached only after the cache is built, so a selected item, which
            // comes from analyChart, finds its Name among the dictionary keys.
            this.CT_ListViewGroup.SelectionChanged += new SelectionChangedEventHandler(CT_ListViewGroup_SelectionChanged);//加载筛选事件

            //数据刷新
            App.AllSeeProject.DataChangle += new EventHandler(AllSeeProject_DataChangle);
            // Both change events lead to the same redraw of the current choice.
            App.AppCoreProject.LotteryDatacChangedEvent += new EventHandler(AppCoreProject_LotteryDatacChanged);

            //读取主页广告
            MainHelper.FirstReadMainImg(this.BT_AdvImg, SystemSetConst.AdPic_FourSee00);
        }
        #endregion

        #region 绘制默认

        /// <summary>
        /// 彩种数据修改
        /// </summary>
        private void AppCoreProject_LotteryDatacChanged(object sender, EventArgs e) {
            // Nothing is redrawn while the current choice has no Name; otherwise the chart for the
            // current game type group and choice is set again through _cosee without building a
            // new control.
            if (App.AllSeeProject.NowChoiceAnalyType.Name != null) {
                this._cosee.SetAnalyChart(App.AppCoreProject.GameTypeGroup, App.AllSeeProject.NowChoiceAnalyType);
            }
        }

        /// <summary>
        /// 全部统计数据显示修改
        /// </summary>
        private void AllSeeProject_DataChangle(object sender, EventArgs e) {
            // Same check and call as the lottery handler; the two differ only in the event that
            // triggers them.
            if (App.AllSeeProject.NowChoiceAnalyType.Name != null) {
                this._cosee.SetAnalyChart(App.AppCoreProject.GameTypeGroup, App.AllSeeProject.NowChoiceAnalyType);
            }
        }
        #endregion

        #region B事件
        /// <summary>
        /// 选择改变
        /// </summary>
        void CT_ListViewGroup_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Selection changes that leave nothing selected are ignored, so the current chart and
            // its cache stay as they are.
            if (this.CT_ListViewGroup.SelectedItem != null) {
                //清除数据（保留后8个同种走势图数据）
                if (App.AllSeeProject.NowChoiceAnalyType.Name != null) {
                    // This trims the cache of the chart being left, before NowChoiceAnalyType is
                    // replaced. The newest 8 entries are kept. Example: with 11 entries,
                    // removeCount is 3, and the three oldest at index 0 are removed one at a time.
                    if (App.AllSeeProject.AnalyDataDic[App.AllSeeProject.NowChoiceAnalyType.Name].Count >= 8) {
                        int removeCount = App.AllSeeProject.AnalyDataDic[App.AllSeeProject.NowChoiceAnalyType.Name].Count - 8;
                        for (int k = 0; k < removeCount; k++) {
                            App.AllSeeProject.AnalyDataDic[App.AllSeeProject.NowChoiceAnalyType.Name].RemoveAt(0);
                        }
                    }
                }

                // The choice is stored before StartAnaly runs because StartAnaly passes
                // App.AllSeeProject.NowChoiceAnalyType, not its own argument, to SetAnalyChart.
                App.AllSeeProject.NowChoiceAnalyType = (ListViewChoiceItem)this.CT_ListViewGroup.SelectedItem;
                StartAnaly(App.AllSeeProject.NowChoiceAnalyType);

                // A full garbage collection is requested after each handled switch.
                GC.Collect();
            }
        }
        #endregion

        #region 启动APP
        /// <summary>
        /// 启动APP
        /// </summary>
        /// <param name="item">参数数据</param>
        private void StartAnaly(ListViewChoiceItem item) {
            // Stays null unless a branch below matches; that decides whether the border is updated
            // at the end.
            UserControl chartControl = null;

            // For this group the choice's GroupItem.GroupName picks the control class and Name is
            // passed to its constructor. Each cast succeeds only when the stored value is of that
            // group's enum type, and Name is cast before any control is made. Of the six groups
            // handled, FiveSee alone also looks at the name.
            if (App.AppCoreProject.GameTypeGroup == EGameTypeGroup.SSC) {
                kwBasety.SSC.Enums.EChoiceAnalyChart name = (kwBasety.SSC.Enums.EChoiceAnalyChart)item.Name;
                switch ((kwBasety.SSC.Enums.EChoiceAnalyChart_Group)item.GroupItem.GroupName) {
                    case kwBasety.SSC.Enums.EChoiceAnalyChart_Group.OneSee:
                        chartControl = new kwCentex.ViewChart.SSC.OneSee(name);
                        break;
                    case kwBasety.SSC.Enums.EChoiceAnalyChart_Group.TwoSee:
                        chartControl = new kwCentex.ViewChart.SSC.TwoSee(name);
                        break;
                    case kwBasety.SSC.Enums.EChoiceAnalyChart_Group.ThreeSee:
                        chartControl = new kwCentex.ViewChart.SSC.ThreeSee(name);
                        break;
                    case kwBasety.SSC.Enums.EChoiceAnalyChart_Group.FourSee:
                        chartControl = new kwCentex.ViewChart.SSC.FourSee(name);
                        break;
                    case kwBasety.SSC.Enums.EChoiceAnalyChart_Group.FiveSee:
                        // The FiveSee group picks its control by chart name. Only Five, Five5 and
                        // Five8 are mapped; any other name in this group leaves chartControl null.
                        switch (name) {
                            case kwBasety.SSC.Enums.EChoiceAnalyChart.Five:
                                chartControl = new kwCentex.ViewChart.SSC.FiveSee(name);
                                break;
                            case kwBasety.SSC.Enums.EChoiceAnalyChart.Five5:
                                chartControl = new kwCentex.ViewChart.SSC.FiveIndex(name);
                                break;
                            case kwBasety.SSC.Enums.EChoiceAnalyChart.Five8:
                                chartControl = new kwCentex.ViewChart.SSC.FiveChart(name);
                                break;
                            default:
                                break;
                        }
                        break;
                    case kwBasety.SSC.Enums.EChoiceAnalyChart_Group.ThreeForm:
                        chartControl = new kwCentex.ViewChart.SSC.ThreeForm(name);
                        break;
                    default:
                        break;
                }
            }
            else if (App.AppCoreProject.GameTypeGroup == EGameTypeGroup.SSL) {
                // SSL handles only OneSee, TwoSee and ThreeSee. In ThreeSee, Three6 gets ThreeSee
                // and Three7 gets ThreeChart; other names there, and other groups, leave
                // chartControl null.
                kwBasety.SSL.Enums.EChoiceAnalyChart name = (kwBasety.SSL.Enums.EChoiceAnalyChart)item.Name;
                switch ((kwBasety.SSL.Enums.EChoiceAnalyChart_Group)item.GroupItem.GroupName) {
                    case kwBasety.SSL.Enums.EChoiceAnalyChart_Group.OneSee:
                        chartControl = new kwCentex.ViewChart.SSL.OneSee(name);
                        break;
                    case kwBasety.SSL.Enums.EChoiceAnalyChart_Group.TwoSee:
                        chartControl = new kwCentex.ViewChart.SSL.TwoSee(name);
                        break;
                    case kwBasety.SSL.Enums.EChoiceAnalyChart_Group.ThreeSee:
                        switch (name) {
                            case kwBasety.SSL.Enums.EChoiceAnalyChart.Three6:
                                chartControl = new kwCentex.ViewChart.SSL.ThreeSee(name);
                                break;
                            case kwBasety.SSL.Enums.EChoiceAnalyChart.Three7:
                                chartControl = new kwCentex.ViewChart.SSL.ThreeChart(name);
                                break;
                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }
            }
            else if (App.AppCoreProject.GameTypeGroup == EGameTypeGroup.PK10) {
                // In the PK10 TwoSee group eight names share four controls in pairs: P1 and QM use
                // TwoSee, P6 and InZXZH use ThreeSee, P11 and SQH use FourSee, P12 and WQH use
                // FiveSee. For example, choosing SQH builds a PK10 FourSee even though its group
                // is TwoSee.
                kwBasety.PK10.Enums.EChoiceAnalyChart name = (kwBasety.PK10.Enums.EChoiceAnalyChart)item.Name;
                switch ((kwBasety.PK10.Enums.EChoiceAnalyChart_Group)item.GroupItem.GroupName) {
                    case kwBasety.PK10.Enums.EChoiceAnalyChart_Group.OneSee:
                        chartControl = new kwCentex.ViewChart.PK10.OneSee(name);
                        break;
                    case kwBasety.PK10.Enums.EChoiceAnalyChart_Group.TwoSee:
                        switch (name) {
                            case kwBasety.PK10.Enums.EChoiceAnalyChart.P1:
                                chartControl = new kwCentex.ViewChart.PK10.TwoSee(name);
                                break;
                            case kwBasety.PK10.Enums.EChoiceAnalyChart.P6:
                                chartControl = new kwCentex.ViewChart.PK10.ThreeSee(name);
                                break;
                            case kwBasety.PK10.Enums.EChoiceAnalyChart.P11:
                                chartControl = new kwCentex.ViewChart.PK10.FourSee(name);
                                break;
                            case kwBasety.PK10.Enums.EChoiceAnalyChart.P12:
                                chartControl = new kwCentex.ViewChart.PK10.FiveSee(name);
                                break;
                            case kwBasety.PK10.Enums.EChoiceAnalyChart.QM:
                                chartControl = new kwCentex.ViewChart.PK10.TwoSee(name);
                                break;
                            case kwBasety.PK10.Enums.EChoiceAnalyChart.InZXZH:
                                chartControl = new kwCentex.ViewChart.PK10.ThreeSee(name);
                                break;
                            case kwBasety.PK10.Enums.EChoiceAnalyChart.SQH:
                                chartControl = new kwCentex.ViewChart.PK10.FourSee(name);
                                break;
                            case kwBasety.PK10.Enums.EChoiceAnalyChart.WQH:
                                chartControl = new kwCentex.ViewChart.PK10.FiveSee(name);
                                break;
                            default:
                                break;
                        }
                        break;
                    // Every name in the PK10 FiveSee group gets a FiveChart, with no check on the
                    // name.
                    case kwBasety.PK10.Enums.EChoiceAnalyChart_Group.FiveSee:
                        chartControl = new kwCentex.ViewChart.PK10.FiveChart(name);
                        break;
                    default:
                        break;
                }
            }
            else if (App.AppCoreProject.GameTypeGroup == EGameTypeGroup.C11X5) {
                // C11X5 maps four groups straight to one control each; in FiveSee, Five1 gets
                // FiveSee and Five2 gets FiveChart, and other names leave chartControl null.
                kwBasety.C11X5.Enums.EChoiceAnalyChart name = (kwBasety.C11X5.Enums.EChoiceAnalyChart)item.Name;
                switch ((kwBasety.C11X5.Enums.EChoiceAnalyChart_Group)item.GroupItem.GroupName) {
                    case kwBasety.C11X5.Enums.EChoiceAnalyChart_Group.OneSee:
                        chartControl = new kwCentex.ViewChart.C11X5.OneSee(name);
                        break;
                    case kwBasety.C11X5.Enums.EChoiceAnalyChart_Group.TwoSee:
                        chartControl = new kwCentex.ViewChart.C11X5.TwoSee(name);
                        break;
                    case kwBasety.C11X5.Enums.EChoiceAnalyChart_Group.ThreeSee:
                        chartControl = new kwCentex.ViewChart.C11X5.ThreeSee(name);
                        break;
                    case kwBasety.C11X5.Enums.EChoiceAnalyChart_Group.FourSee:
                        chartControl = new kwCentex.ViewChart.C11X5.FourSee(name);
                        break;
                    case kwBasety.C11X5.Enums.EChoiceAnalyChart_Group.FiveSee:
                        switch (name) {
                            case kwBasety.C11X5.Enums.EChoiceAnalyChart.Five1:
                                chartControl = new kwCentex.ViewChart.C11X5.FiveSee(name);
                                break;
                            case kwBasety.C11X5.Enums.EChoiceAnalyChart.Five2:
                                chartControl = new kwCentex.ViewChart.C11X5.FiveChart(name);
                                break;
                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }
            }
            else if (App.AppCoreProject.GameTypeGroup == EGameTypeGroup.K3) {
                // K3 follows the same pattern as SSL: in ThreeSee, Three6 gets ThreeSee and Three7
                // gets ThreeChart.
                kwBasety.K3.Enums.EChoiceAnalyChart name = (kwBasety.K3.Enums.EChoiceAnalyChart)item.Name;
                switch ((kwBasety.K3.Enums.EChoiceAnalyChart_Group)item.GroupItem.GroupName) {
                    case kwBasety.K3.Enums.EChoiceAnalyChart_Group.OneSee:
                        chartControl = new kwCentex.ViewChart.K3.OneSee(name);
                        break;
                    case kwBasety.K3.Enums.EChoiceAnalyChart_Group.TwoSee:
                        chartControl = new kwCentex.ViewChart.K3.TwoSee(name);
                        break;
                    case kwBasety.K3.Enums.EChoiceAnalyChart_Group.ThreeSee:
                        switch (name) {
                            case kwBasety.K3.Enums.EChoiceAnalyChart.Three6:
                                chartControl = new kwCentex.ViewChart.K3.ThreeSee(name);
                                break;
                            case kwBasety.K3.Enums.EChoiceAnalyChart.Three7:
                                chartControl = new kwCentex.ViewChart.K3.ThreeChart(name);
                                break;
                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }
            }
            else if (App.AppCoreProject.GameTypeGroup == EGameTypeGroup.KL10) {
                // KL10 maps each of its four groups straight to one control, with no check on the
                // name.
                kwBasety.KL10.Enums.EChoiceAnalyChart name = (kwBasety.KL10.Enums.EChoiceAnalyChart)item.Name;
                switch ((kwBasety.KL10.Enums.EChoiceAnalyChart_Group)item.GroupItem.GroupName) {
                    case kwBasety.KL10.Enums.EChoiceAnalyChart_Group.OneSee:
                        chartControl = new kwCentex.ViewChart.KL10.OneSee(name);
                        break;
                    case kwBasety.KL10.Enums.EChoiceAnalyChart_Group.TwoSee:
                        chartControl = new kwCentex.ViewChart.KL10.TwoSee(name);
                        break;
                    case kwBasety.KL10.Enums.EChoiceAnalyChart_Group.ThreeSee:
                        chartControl = new kwCentex.ViewChart.KL10.ThreeSee(name);
                        break;
                    case kwBasety.KL10.Enums.EChoiceAnalyChart_Group.AllSee:
                        chartControl = new kwCentex.ViewChart.KL10.AllSee(name);
                        break;
                    default:
                        break;
                }
            }
            else if (App.AppCoreProject.GameTypeGroup == EGameTypeGroup.KL8) {
                // From KL8 on, the group name is not read and Name alone picks the control; here
                // ZST gets AllSee and YLT gets AllChart.
                kwBasety.KL8.Enums.EChoiceAnalyChart name = (kwBasety.KL8.Enums.EChoiceAnalyChart)item.Name;
                switch (name) {
                    case kwBasety.KL8.Enums.EChoiceAnalyChart.ZST:
                        chartControl = new kwCentex.ViewChart.KL8.AllSee(name);
                        break;
                    case kwBasety.KL8.Enums.EChoiceAnalyChart.YLT:
                        chartControl = new kwCentex.ViewChart.KL8.AllChart(name);
                        break;
                    default:
                        break;
                }
            }
            else if (App.AppCoreProject.GameTypeGroup == EGameTypeGroup.XY28) {
                // For XY28, Lottery28 gets ThreeSee and XYYL gets ThreeChart; other names build
                // nothing.
                kwBasety.XY28.Enums.EChoiceAnalyChart name = (kwBasety.XY28.Enums.EChoiceAnalyChart)item.Name;
                switch (name) {
                    case kwBasety.XY28.Enums.EChoiceAnalyChart.Lottery28:
                        chartControl = new kwCentex.ViewChart.XY28.ThreeSee(name);
                        break;
                    case kwBasety.XY28.Enums.EChoiceAnalyChart.XYYL:
                        chartControl = new kwCentex.ViewChart.XY28.ThreeChart(name);
                        break;
                    default:
                        break;
                }
            }
            else if (App.AppCoreProject.GameTypeGroup == EGameTypeGroup.LHC) {
                // For LHC, ZST gets AllChart, TWZS gets TwhSee and TEZS gets TeSee; other names
                // build nothing.
                kwBasety.LHC.Enums.EChoiceAnalyChart name = (kwBasety.LHC.Enums.EChoiceAnalyChart)item.Name;
                switch (name) {
                    case kwBasety.LHC.Enums.EChoiceAnalyChart.ZST:
                        chartControl = new kwCentex.ViewChart.LHC.AllChart(name);
                        break;
                    case kwBasety.LHC.Enums.EChoiceAnalyChart.TWZS:
                        chartControl = new kwCentex.ViewChart.LHC.TwhSee(name);
                        break;
                    case kwBasety.LHC.Enums.EChoiceAnalyChart.TEZS:
                        chartControl = new kwCentex.ViewChart.LHC.TeSee(name);
                        break;
                    default:
                        break;
                }
            }

            // Only a built control replaces the border's content. When nothing matches, the
            // previous chart stays shown while NowChoiceAnalyType already holds the new choice,
            // and SetAnalyChart is not called.
            if (chartControl != null) {
                this._cosee.SetAnalyChart(App.AppCoreProject.GameTypeGroup, App.AllSeeProject.NowChoiceAnalyType);
                // Setting Child to null first detaches the old control before the new one is
                // attached.
                this.BD_MainDataGrid.Child = null;
                this.BD_MainDataGrid.Child = chartControl;
            }
        }
        #endregion

    }
}
