using System.ComponentModel;
using kwBasety.Enums;

namespace kwBasety.SSC.Enums
{
    public enum EChoicePlanTestItem
    {
        [Description("定位胆"), AnalyPosition(0, 1, 2, 3, 4)] One,
        [Description("不定位胆"), AnalyPosition(0, 1, 2, 3, 4)] Two,
        [Description("定位胆"), AnalyPosition(0, 1, 2, 3, 4)] 执行阶段 = One
    }
    public enum EPlanTestPosition
    {
        [Description("万位"), AnalyPosition(0)] P_1,
        [Description("千位"), AnalyPosition(1)] P_2,
        [Description("百位"), AnalyPosition(2)] P_3,
        [Description("十位"), AnalyPosition(3)] P_4,
        [Description("个位"), AnalyPosition(4)] P_5
    }
    public enum EChoiceItemList_Group { 信用三球, K3, 定位, 直选 }
    public enum EChoiceAnalyChart { One, Two, Three, Four, Five, Five5, Five8, Form3 }
    public enum EChoiceAnalyChart_Group { OneSee, TwoSee, ThreeSee, FourSee, FiveSee, ThreeForm }
}

namespace kwBasety.PK10.Enums
{
    public enum EChoicePlanTestItem
    {
        [Description("定位胆"), AnalyPosition(0, 1, 2, 3, 4, 5, 6, 7, 8, 9)] PK10One,
        [Description("不定位"), AnalyPosition(0, 1, 2, 3, 4, 5, 6, 7, 8, 9)] PK10Six,
        [Description("定位胆"), AnalyPosition(0, 1, 2, 3, 4, 5, 6, 7, 8, 9)] 执行阶段 = PK10One
    }
    public enum EPlanTestPosition
    {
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
    public enum EChoiceAnalyChart { One, P1, P6, P11, P12, QM, InZXZH, SQH, WQH, Five }
    public enum EChoiceAnalyChart_Group { OneSee, TwoSee, FiveSee }
}

namespace kwBasety.C11X5.Enums
{
    public enum EChoicePlanTestItem
    {
        [Description("定位胆"), AnalyPosition(0, 1, 2, 3, 4)] C11X5One,
        [Description("不定位"), AnalyPosition(0, 1, 2, 3, 4)] C11X5Two
    }
    public enum EChoiceAnalyChart { One, Two, Three, Four, Five1, Five2 }
    public enum EChoiceAnalyChart_Group { OneSee, TwoSee, ThreeSee, FourSee, FiveSee }
}

namespace kwBasety.SSL.Enums
{
    public enum EChoiceAnalyChart { One, Two, Three6, Three7 }
    public enum EChoiceAnalyChart_Group { OneSee, TwoSee, ThreeSee }
}

namespace kwBasety.K3.Enums
{
    public enum EChoiceAnalyChart { One, Two, Three6, Three7 }
    public enum EChoiceAnalyChart_Group { OneSee, TwoSee, ThreeSee }
}

namespace kwBasety.KL10.Enums
{
    public enum EChoiceAnalyChart { One, Two, Three, ZST }
    public enum EChoiceAnalyChart_Group { OneSee, TwoSee, ThreeSee, AllSee }
}

namespace kwBasety.KL8.Enums
{
    public enum EChoiceAnalyChart { ZST, YLT }
}

namespace kwBasety.XY28.Enums
{
    public enum EChoiceAnalyChart { Lottery28, XYYL }
}

namespace kwBasety.LHC.Enums
{
    public enum EChoiceAnalyChart { ZST, TWZS, TEZS }
}
