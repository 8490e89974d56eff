/*
 * Game-specific enums that reuse the same type names in separate namespaces, so code selects a set
 * through the namespace of the active game. Members carry a Description for display and an
 * AnalyPosition listing the 0-based draw positions they cover; panorama chart members may also set
 * Kind for the line to plot. PublicExtendedFun reads these attributes by reflection, so a new
 * member with attributes is handled by those helpers without further code. A member without
 * AnalyPosition yields an empty position list and the Sum kind.
 */
using System.ComponentModel;
using kwBasety.Enums;

namespace kwBasety.SSC.Enums
{
    public enum EChoicePlanTestItem
    {
        [Description("定位胆"), AnalyPosition(0, 1, 2, 3, 4)] One,
        [Description("不定位胆"), AnalyPosition(0, 1, 2, 3, 4)] Two,
        /// <summary>
        /// Shares One's numeric value and identical attributes, so whichever name the value reads
        /// back as gives the same description and positions.
        /// </summary>
        [Description("定位胆"), AnalyPosition(0, 1, 2, 3, 4)] 执行阶段 = One
    }
    public enum EPlanTestPosition
    {
        /// <summary>
        /// Each member covers a single index, so ToAnalyPosition(P_1) returns [0], the first entry
        /// of LottNumb.
        /// </summary>
        [Description("万位"), AnalyPosition(0)] P_1,
        [Description("千位"), AnalyPosition(1)] P_2,
        [Description("百位"), AnalyPosition(2)] P_3,
        [Description("十位"), AnalyPosition(3)] P_4,
        [Description("个位"), AnalyPosition(4)] P_5
    }
    /// <summary>
    /// Has no attributes, so ToAnalyPosition returns an empty list for every member.
    /// </summary>
    public enum EChoiceItemList_Group { 信用三球, K3, 定位, 直选 }
    /// <summary>
    /// 全景图表：一星至四星为后几位，五星为全部五位；Five5 五星指标（跨度），Five8 五星走势（遗漏），Form3 后三形态
    /// </summary>
    public enum EChoiceAnalyChart
    {
        /// <summary>
        /// One covers only index 4, the last digit; each following member adds the position before
        /// it, so Three gives [2, 3, 4]. ToAnalyKind returns Sum for these.
        /// </summary>
        [AnalyPosition(4)] One,
        [AnalyPosition(3, 4)] Two,
        [AnalyPosition(2, 3, 4)] Three,
        [AnalyPosition(1, 2, 3, 4)] Four,
        [AnalyPosition(0, 1, 2, 3, 4)] Five,
        /// <summary>
        /// Has the same five positions as Five, and only Kind differs, so ToAnalyPosition cannot
        /// tell them apart and ToAnalyKind must be consulted.
        /// </summary>
        [AnalyPosition(0, 1, 2, 3, 4, Kind = EAnalyKind.Span)] Five5,
        [AnalyPosition(0, 1, 2, 3, 4, Kind = EAnalyKind.Omission)] Five8,
        /// <summary>
        /// Only the last three digits; with Form, the line counts how many distinct numbers appear
        /// among them.
        /// </summary>
        [AnalyPosition(2, 3, 4, Kind = EAnalyKind.Form)] Form3
    }
    public enum EChoiceAnalyChart_Group { OneSee, TwoSee, ThreeSee, FourSee, FiveSee, ThreeForm }
}

namespace kwBasety.PK10.Enums
{
    public enum EChoicePlanTestItem
    {
        /// <summary>
        /// Both plays cover all ten places, indexes 0 to 9.
        /// </summary>
        [Description("定位胆"), AnalyPosition(0, 1, 2, 3, 4, 5, 6, 7, 8, 9)] PK10One,
        [Description("不定位"), AnalyPosition(0, 1, 2, 3, 4, 5, 6, 7, 8, 9)] PK10Six,
        [Description("定位胆"), AnalyPosition(0, 1, 2, 3, 4, 5, 6, 7, 8, 9)] 执行阶段 = PK10One
    }
    public enum EPlanTestPosition
    {
        /// <summary>
        /// Place n maps to index n - 1, so P_10 gives [9].
        /// </summary>
        [Description("冠军"), AnalyPosition(0)] P_1,
        [Description("亚军"), AnalyPosition(1)] P_2,
        [Description("第三名"), AnalyPosition(2)] P_3,
        [Description("第四名"), AnalyPosition(3)] P_4,
        [Description("第五名"), AnalyPosition(4)] P_5,
        [Description("第六名"), AnalyPosition(5)] P_6,
        [Description("第七名"), AnalyPosition(6)] P_7,
        [Description("第八名"), AnalyPosition(7)] P_8,
        [Description("第九名"), AnalyPosition(8)] P_9,
        [Description("第十名"), AnalyPosition(9)] P_10
    }
    /// <summary>
    /// 全景图表：One 冠军；P1、P6、P11、P12 前二至前五名之和；QM、InZXZH、SQH、WQH 后二至后五名之和；Five 前五名走势（遗漏）
    /// </summary>
    public enum EChoiceAnalyChart
    {
        /// <summary>
        /// One is the single first place; P1 through P12 grow from the front by one place each.
        /// </summary>
        [AnalyPosition(0)] One,
        [AnalyPosition(0, 1)] P1,
        [AnalyPosition(0, 1, 2)] P6,
        [AnalyPosition(0, 1, 2, 3)] P11,
        [AnalyPosition(0, 1, 2, 3, 4)] P12,
        /// <summary>
        /// QM through WQH grow from the back: QM is [8, 9] and WQH is [5, 6, 7, 8, 9].
        /// </summary>
        [AnalyPosition(8, 9)] QM,
        [AnalyPosition(7, 8, 9)] InZXZH,
        [AnalyPosition(6, 7, 8, 9)] SQH,
        [AnalyPosition(5, 6, 7, 8, 9)] WQH,
        /// <summary>
        /// Covers only the first five places of the ten.
        /// </summary>
        [AnalyPosition(0, 1, 2, 3, 4, Kind = EAnalyKind.Omission)] Five
    }
    public enum EChoiceAnalyChart_Group { OneSee, TwoSee, FiveSee }
}

namespace kwBasety.C11X5.Enums
{
    public enum EChoicePlanTestItem
    {
        /// <summary>
        /// Both plays cover all five drawn positions.
        /// </summary>
        [Description("定位胆"), AnalyPosition(0, 1, 2, 3, 4)] C11X5One,
        [Description("不定位"), AnalyPosition(0, 1, 2, 3, 4)] C11X5Two
    }
    /// <summary>
    /// 全景图表：前一至前四，五位全部；Five2 五位走势（遗漏）
    /// </summary>
    public enum EChoiceAnalyChart
    {
        /// <summary>
        /// Front-anchored: each member adds the next position, ending with Five1 at [0, 1, 2, 3,
        /// 4].
        /// </summary>
        [AnalyPosition(0)] One,
        [AnalyPosition(0, 1)] Two,
        [AnalyPosition(0, 1, 2)] Three,
        [AnalyPosition(0, 1, 2, 3)] Four,
        [AnalyPosition(0, 1, 2, 3, 4)] Five1,
        [AnalyPosition(0, 1, 2, 3, 4, Kind = EAnalyKind.Omission)] Five2
    }
    public enum EChoiceAnalyChart_Group { OneSee, TwoSee, ThreeSee, FourSee, FiveSee }
}

namespace kwBasety.SSL.Enums
{
    /// <summary>
    /// 全景图表：一星、二星为后几位；Three6 三位全部，Three7 三位走势（遗漏）
    /// </summary>
    public enum EChoiceAnalyChart
    {
        /// <summary>
        /// Three positions in all; One is index 2, the last.
        /// </summary>
        [AnalyPosition(2)] One,
        [AnalyPosition(1, 2)] Two,
        [AnalyPosition(0, 1, 2)] Three6,
        [AnalyPosition(0, 1, 2, Kind = EAnalyKind.Omission)] Three7
    }
    public enum EChoiceAnalyChart_Group { OneSee, TwoSee, ThreeSee }
}

namespace kwBasety.K3.Enums
{
    /// <summary>
    /// 全景图表：一星、二星为后几位；Three6 三位全部，Three7 三位走势（遗漏）
    /// </summary>
    public enum EChoiceAnalyChart
    {
        /// <summary>
        /// Same layout as the SSL chart enum: One is [2] and Two is [1, 2].
        /// </summary>
        [AnalyPosition(2)] One,
        [AnalyPosition(1, 2)] Two,
        [AnalyPosition(0, 1, 2)] Three6,
        [AnalyPosition(0, 1, 2, Kind = EAnalyKind.Omission)] Three7
    }
    public enum EChoiceAnalyChart_Group { OneSee, TwoSee, ThreeSee }
}

namespace kwBasety.KL10.Enums
{
    /// <summary>
    /// 全景图表：前一至前三，ZST 八位全部
    /// </summary>
    public enum EChoiceAnalyChart
    {
        [AnalyPosition(0)] One,
        [AnalyPosition(0, 1)] Two,
        [AnalyPosition(0, 1, 2)] Three,
        /// <summary>
        /// The only member covering all eight positions.
        /// </summary>
        [AnalyPosition(0, 1, 2, 3, 4, 5, 6, 7)] ZST
    }
    public enum EChoiceAnalyChart_Group { OneSee, TwoSee, ThreeSee, AllSee }
}

namespace kwBasety.KL8.Enums
{
    /// <summary>
    /// 全景图表：二十个号码全部；ZST 走势（和值），YLT 遗漏
    /// </summary>
    public enum EChoiceAnalyChart
    {
        /// <summary>
        /// ToAnalyPosition returns all twenty indexes 0 to 19; with the default Sum kind, the line
        /// is the total over them.
        /// </summary>
        [AnalyPosition(0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19)] ZST,
        [AnalyPosition(0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, Kind = EAnalyKind.Omission)] YLT
    }
}

namespace kwBasety.XY28.Enums
{
    /// <summary>
    /// 全景图表：三个号码；Lottery28 三数之和，XYYL 遗漏
    /// </summary>
    public enum EChoiceAnalyChart
    {
        /// <summary>
        /// Default Sum over positions 0, 1 and 2, i.e. the three-number total.
        /// </summary>
        [AnalyPosition(0, 1, 2)] Lottery28,
        [AnalyPosition(0, 1, 2, Kind = EAnalyKind.Omission)] XYYL
    }
}

namespace kwBasety.LHC.Enums
{
    /// <summary>
    /// 全景图表：ZST 七个号码走势（遗漏），TWZS 七个号码的尾数，TEZS 特码（第七个号码）
    /// </summary>
    public enum EChoiceAnalyChart
    {
        /// <summary>
        /// Seven positions with Omission; TWZS uses the same positions but plots tails.
        /// </summary>
        [AnalyPosition(0, 1, 2, 3, 4, 5, 6, Kind = EAnalyKind.Omission)] ZST,
        [AnalyPosition(0, 1, 2, 3, 4, 5, 6, Kind = EAnalyKind.Tail)] TWZS,
        /// <summary>
        /// Only index 6, the seventh number.
        /// </summary>
        [AnalyPosition(6)] TEZS
    }
}
