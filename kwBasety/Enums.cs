/*
 * Enumerations and constants shared across the program: game families, games, tool menu
 * identifiers and the keys chart menus use to report changes. It also holds
 * AnalyPositionAttribute, which lets an enum member carry draw positions, a group flag and a chart
 * line kind; PublicExtendedFun reads these by reflection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace kwBasety.Enums
{
    /// <summary>
    /// 彩种大类
    /// </summary>
    public enum EGameTypeGroup
    {
        /// <summary>
        /// PK10, Pk10 and Pk differ only in case but are distinct values; GetBaseNumberString gives
        /// all three the same pool.
        /// </summary>
        SSC, SSL, PK10, Pk10, PK10FS, Pk, C11X5, K3, KL10, KL8, XY28, LHC, Esaby, Schedule, Dice, Ssq, TiertWelve, BJ28, XYFT, SYY,
        PL3, FC3D, EL3D, ES3D, BJWSC, WLFC, CQSF, CQKL10, PKSC, TWKL10, PKDJ, 任选, 任二复式, 任二组选
    }

    /// <summary>
    /// 彩种（描述 = 主窗口标题）
    /// </summary>
    public enum EGameType
    {
        [Description("时时彩")] SSC,
        [Description("北京赛车PK10")] PK10,
        [Description("11选5")] C11X5,
        [Description("时时乐")] SSL,
        [Description("快3")] K3,
        [Description("快乐十分")] KL10,
        [Description("快乐8")] KL8,
        [Description("幸运28")] XY28,
        [Description("六合彩")] LHC,
        [Description("QQ分分彩")] QQScj
    }

    public enum EPlaySound { DownFinish }

    /// <summary>
    /// 缩水工具（数值 = 菜单 Tag）
    /// </summary>
    public enum ENarrowToolType
    {
        /// <summary>
        /// Values are fixed explicitly, so menu Tags keep matching even if members are reordered.
        /// </summary>
        None = 0, SSC_R2 = 1, SSC_R3 = 2, SSC_R4 = 3, SSC_R5 = 4, SSC_FP2 = 5, SSC_03 = 6, PK10_R2 = 7, PK10_R3 = 8, PK10_R4 = 9, PK10_R5 = 10,
        C11X5_R2 = 11, C11X5_R3 = 12, C11X5_R4 = 13, C11X5_R5 = 14, KL10_R2 = 15, KL10_R3 = 16, K3_3 = 17
    }

    /// <summary>
    /// 实用工具（数值 = 菜单 Tag）
    /// </summary>
    public enum EToolType { CalcWC = 0, CalcWCTG = 1, CalcProba = 2, CalcSplit = 3 }

    public enum EBonusType { 元, 角, 分 }

    /// <summary>
    /// Member names double as property names: the chart menus pass item.ToString() to
    /// PropertyChanged, so renaming a member breaks bindings on the matching property.
    /// </summary>
    public enum EMenuColdHeatEvent { AnalyCount, ViewIssueCount, HeatMin, ChartShape, ChartTheme, View3D, DisDataIndex, DataCount, ShowCount, RefLine, AnalyPosition, AnalyType, AnalyStat }

    public enum EMenuIndexTrendEvent { DataCount, ShowCount, ChartTheme, View3D, DisDataIndex }

    public enum ENarrowResourHandleType { DispelResource }

    public static class kwEnable
    {
        /// <summary>
        /// These strings match System.Windows.Visibility member names.
        /// </summary>
        public const string Yes = "Visible";
        public const string No = "Hidden";
    }

    public static class EPublic
    {
        public const string Line = "-";
    }

    /// <summary>
    /// 全景图表的折线值：和值、跨度、形态（不同号码个数）、遗漏（号码池中最大的当前遗漏）、尾数（号码取尾数，折线为和尾）
    /// </summary>
    public enum EAnalyKind { Sum, Span, Form, Omission, Tail }

    /// <summary>
    /// 玩法/位置/全景图表所覆盖的开奖号码位置（0 起，对应 LottNumb 下标）；IsGroup 表示组选玩法；Kind 为全景图表的折线值。
    /// 由 ToAnalyPosition / ToIsGroupNumberType / ToAnalyKind 读取。
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class AnalyPositionAttribute : Attribute
    {
        /// <summary>
        /// params lets a field list its positions inline; the array is copied into a new list.
        /// </summary>
        public AnalyPositionAttribute(params int[] positions) { Positions = new List<int>(positions); }
        public List<int> Positions { get; private set; }
        public bool IsGroup { get; set; }
        /// <summary>
        /// Left at Sum, the first member, when the attribute usage does not name it.
        /// </summary>
        public EAnalyKind Kind { get; set; }
    }
}
