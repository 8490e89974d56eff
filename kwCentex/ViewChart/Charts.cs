// 各彩种的全景图：只定彩种的图表枚举与样式（*Chart、FiveIndex 另画折线）

namespace kwCentex.ViewChart.SSC
{
    using kwBasety.SSC.Enums;

    /// <summary>
    /// Passes true, so the base view adds the line under the grid. The enum member given is the key
    /// that picks the result collection in AnalyDataDic.
    /// </summary>
    public class FiveChart : ChartView { public FiveChart(EChoiceAnalyChart name) : base(name, true) { } }
    public class FiveIndex : ChartView { public FiveIndex(EChoiceAnalyChart name) : base(name, true) { } }
    /// <summary>
    /// Passes false: title and grid only. The line field stays null and ShowNewest skips plotting.
    /// </summary>
    public class FiveSee : ChartView { public FiveSee(EChoiceAnalyChart name) : base(name, false) { } }
    public class FourSee : ChartView { public FourSee(EChoiceAnalyChart name) : base(name, false) { } }
    public class OneSee : ChartView { public OneSee(EChoiceAnalyChart name) : base(name, false) { } }
    /// <summary>
    /// Like every SSC class here, it takes the SSC chart enum; the member passed, not the class,
    /// decides which collection is shown.
    /// </summary>
    public class ThreeForm : ChartView { public ThreeForm(EChoiceAnalyChart name) : base(name, false) { } }
    public class ThreeSee : ChartView { public ThreeSee(EChoiceAnalyChart name) : base(name, false) { } }
    public class TwoSee : ChartView { public TwoSee(EChoiceAnalyChart name) : base(name, false) { } }
}

namespace kwCentex.ViewChart.SSL
{
    using kwBasety.SSL.Enums;

    /// <summary>
    /// Same class names as in the SSC namespace; only the namespace and the kwBasety.SSL enum type
    /// tell them apart.
    /// </summary>
    public class OneSee : ChartView { public OneSee(EChoiceAnalyChart name) : base(name, false) { } }
    /// <summary>
    /// The only SSL view with the line; the other three pass false.
    /// </summary>
    public class ThreeChart : ChartView { public ThreeChart(EChoiceAnalyChart name) : base(name, true) { } }
    public class ThreeSee : ChartView { public ThreeSee(EChoiceAnalyChart name) : base(name, false) { } }
    public class TwoSee : ChartView { public TwoSee(EChoiceAnalyChart name) : base(name, false) { } }
}

namespace kwCentex.ViewChart.PK10
{
    using kwBasety.PK10.Enums;

    /// <summary>
    /// PK10 has the SSC set without FiveIndex and ThreeForm, with FiveChart as its only line view.
    /// </summary>
    public class FiveChart : ChartView { public FiveChart(EChoiceAnalyChart name) : base(name, true) { } }
    public class FiveSee : ChartView { public FiveSee(EChoiceAnalyChart name) : base(name, false) { } }
    public class FourSee : ChartView { public FourSee(EChoiceAnalyChart name) : base(name, false) { } }
    public class OneSee : ChartView { public OneSee(EChoiceAnalyChart name) : base(name, false) { } }
    public class ThreeSee : ChartView { public ThreeSee(EChoiceAnalyChart name) : base(name, false) { } }
    public class TwoSee : ChartView { public TwoSee(EChoiceAnalyChart name) : base(name, false) { } }
}

namespace kwCentex.ViewChart.C11X5
{
    using kwBasety.C11X5.Enums;

    /// <summary>
    /// Same six views as PK10, here typed to the C11X5 chart enum; FiveChart alone draws the line.
    /// </summary>
    public class FiveChart : ChartView { public FiveChart(EChoiceAnalyChart name) : base(name, true) { } }
    public class FiveSee : ChartView { public FiveSee(EChoiceAnalyChart name) : base(name, false) { } }
    public class FourSee : ChartView { public FourSee(EChoiceAnalyChart name) : base(name, false) { } }
    public class OneSee : ChartView { public OneSee(EChoiceAnalyChart name) : base(name, false) { } }
    public class ThreeSee : ChartView { public ThreeSee(EChoiceAnalyChart name) : base(name, false) { } }
    public class TwoSee : ChartView { public TwoSee(EChoiceAnalyChart name) : base(name, false) { } }
}

namespace kwCentex.ViewChart.K3
{
    using kwBasety.K3.Enums;

    /// <summary>
    /// K3 has the same four views as SSL, with ThreeChart as the one that draws the line.
    /// </summary>
    public class OneSee : ChartView { public OneSee(EChoiceAnalyChart name) : base(name, false) { } }
    public class ThreeChart : ChartView { public ThreeChart(EChoiceAnalyChart name) : base(name, true) { } }
    public class ThreeSee : ChartView { public ThreeSee(EChoiceAnalyChart name) : base(name, false) { } }
    public class TwoSee : ChartView { public TwoSee(EChoiceAnalyChart name) : base(name, false) { } }
}

namespace kwCentex.ViewChart.KL10
{
    using kwBasety.KL10.Enums;

    /// <summary>
    /// Every KL10 view passes false, so none of them draws a line.
    /// </summary>
    public class AllSee : ChartView { public AllSee(EChoiceAnalyChart name) : base(name, false) { } }
    public class OneSee : ChartView { public OneSee(EChoiceAnalyChart name) : base(name, false) { } }
    public class ThreeSee : ChartView { public ThreeSee(EChoiceAnalyChart name) : base(name, false) { } }
    public class TwoSee : ChartView { public TwoSee(EChoiceAnalyChart name) : base(name, false) { } }
}

namespace kwCentex.ViewChart.KL8
{
    using kwBasety.KL8.Enums;

    /// <summary>
    /// KL8 pairs a line view, AllChart, with a grid-only AllSee.
    /// </summary>
    public class AllChart : ChartView { public AllChart(EChoiceAnalyChart name) : base(name, true) { } }
    public class AllSee : ChartView { public AllSee(EChoiceAnalyChart name) : base(name, false) { } }
}

namespace kwCentex.ViewChart.XY28
{
    using kwBasety.XY28.Enums;

    /// <summary>
    /// XY28 has two views: ThreeChart with the line and ThreeSee without it.
    /// </summary>
    public class ThreeChart : ChartView { public ThreeChart(EChoiceAnalyChart name) : base(name, true) { } }
    public class ThreeSee : ChartView { public ThreeSee(EChoiceAnalyChart name) : base(name, false) { } }
}

namespace kwCentex.ViewChart.LHC
{
    using kwBasety.LHC.Enums;

    /// <summary>
    /// LHC: AllChart draws the line, while TeSee and TwhSee show the grid only.
    /// </summary>
    public class AllChart : ChartView { public AllChart(EChoiceAnalyChart name) : base(name, true) { } }
    public class TeSee : ChartView { public TeSee(EChoiceAnalyChart name) : base(name, false) { } }
    public class TwhSee : ChartView { public TwhSee(EChoiceAnalyChart name) : base(name, false) { } }
}
