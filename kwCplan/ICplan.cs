using System.Collections.Generic;
using System.Windows.Media.Imaging;
using kwBasemo;
using kwBasety.Classs;
using kwBasety.Enums;

namespace kwCplan
{
    /// <summary>
    /// 方案投注、公式搜索、方案检测及其发送
    /// </summary>
    public interface ICplan
    {
        /// <summary>把文本或图片发送到每个 IsSend 的聊天窗口；成功返回 ""，否则为错误文本</summary>
        string SendToqq(List<CSendsList> sendsList, object sendObject, int sendSleep);
        /// <summary>每个方案一段投注文本（一键挂单）</summary>
        List<string> FormulaInterfaceFormatText(EGameTypeGroup group, List<PlanItem> plans);
        /// <summary>方案的发送文本</summary>
        string FormulaFormatSendText(EGameTypeGroup group, List<PlanItem> plans);
        /// <summary>方案的发送图片</summary>
        BitmapSource FormulaFormatSendImg(EGameTypeGroup group, List<PlanItem> plans);
        /// <summary>方案检测的发送文本</summary>
        string TestingFormatSendText(EGameTypeGroup group, List<PlanTestItem> plans);
        /// <summary>方案检测的发送图片</summary>
        BitmapSource TestingFormatSendImg(EGameTypeGroup group, List<PlanTestItem> plans);
        /// <summary>任意文本转发送图片</summary>
        BitmapSource TestingTxtToSendImg(EGameTypeGroup group, string text);
        /// <summary>复查 QQ 窗口是否还在</summary>
        void QQWindowStateTest(List<CSendsList> sendsList);
        /// <summary>检测打开的 QQ 聊天窗口</summary>
        void RefreshQQWindow(List<CSendsList> sendsList);
        /// <summary>复查微信窗口是否还在</summary>
        void WeChatWindowStateTest(List<CSendsList> sendsList);
        /// <summary>检测打开的微信聊天窗口</summary>
        void RefreshWeChatWindow(List<CSendsList> sendsList);
        /// <summary>公式搜索（工作线程）</summary>
        void FormulaSearch(EGameTypeGroup group, MenuPlanSearch search);
        /// <summary>生成倍投计划</summary>
        void BirthBettingCycle(EGameType gameType, PlanTestItem planTestItem, int cycleCount);
        /// <summary>结算方案检测记录</summary>
        void TestingPlanBonus(EGameTypeGroup group, PlanTestItem planTestItem);
    }
}
