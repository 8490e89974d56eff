/*
 * Declares string constants, a placeholder language lookup and plain chart and calculator records.
 * Every string constant's value equals its own name.
 */
using System.Collections.Generic;

namespace kwBasemo
{
    /// <summary>菜单命令（SearchFormula.xaml 的 Tag）</summary>
    public static class Command
    {
        /// <summary>
        /// Renaming a constant leaves its value unchanged, so Tags that hold the text keep
        /// matching.
        /// </summary>
        public const string MENU_SELECT = "MENU_SELECT";
        public const string MENU_ALL = "MENU_ALL";
        public const string COPY_SELECT = "COPY_SELECT";
        public const string COPY_ALL = "COPY_ALL";
    }

    public static class SystemSetConst
    {
        public const string AdPic_FourSee00 = "AdPic_FourSee00";
    }

    public static class GlobalConst
    {
        public const string MainChartAdvID = "MainChartAdvID";
    }

    public static class ConstString
    {
        public const string States = "States";
    }

    public static class SysVars
    {
        public const string MSG_TITLE_DEF = "MSG_TITLE_DEF";
    }

    public static class KeyNames
    {
        public const string KEY_MSG_FORMULAADD = "KEY_MSG_FORMULAADD";
    }
}

namespace kwBasemo.CommonLangProject
{
    /// <summary>
    /// Lang turns an int key into its decimal text, so 42.Lang() gives "42".
    /// </summary>
    public static class LangExtensions
    {
        /// <summary>语言表（占位：返回编号文本）</summary>
        public static string Lang(this int key) { return key.ToString(); }
    }
}

namespace kwBasemo.ClassTypes
{
    /// <summary>
    /// 图表分析结果
    /// </summary>
    public struct SChartAnalyResult
    {
        public string Error { get; set; }
        public string Title { get; set; }
        public string StartIssue { get; set; }
        public string LastIssue { get; set; }
        public int AnalyDataCount { get; set; }
        /// <summary>
        /// Because this is a struct, a copy shares the same ResultData list, so points added
        /// through one copy show up in every copy.
        /// </summary>
        public List<SChartResultData> ResultData { get; set; }
    }

    /// <summary>
    /// 图表的一个数据点（图表按属性名映射）
    /// </summary>
    public struct SChartResultData
    {
        /// <summary>
        /// The property names are the binding keys, so renaming one breaks the chart without any
        /// error.
        /// </summary>
        public string XLabel { get; set; }
        public double YValue { get; set; }
        public string YLabel { get; set; }
        public string MarkerType { get; set; }
        public string MarkerColor { get; set; }
        public string LegendText { get; set; }
        public string Number { get; set; }
        public int CombinationCount { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// 计算器的一行
    /// </summary>
    public class SLotteryCalculator
    {
        /// <summary>
        /// The lower-case property names stay as they are, and bindings that refer to them must use
        /// the same spelling.
        /// </summary>
        public string iusse { get; set; }
        public double multiple { get; set; }
        public double investment { get; set; }
        public double allInvestment { get; set; }
        public double profit { get; set; }
        public double getProfit { get; set; }
        public double repay { get; set; }
    }
}
