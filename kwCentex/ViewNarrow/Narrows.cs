// 各彩种的缩水工具：只定彩种与位数
using kwBasety.Enums;

namespace kwCentex.ViewNarrow.SSC.NarrowTwo { public class TwoMain : NarrowPanel { public TwoMain() : base(EGameTypeGroup.SSC, 2) { } } }
namespace kwCentex.ViewNarrow.SSC.NarrowThree { public class ThreeMain : NarrowPanel { public ThreeMain() : base(EGameTypeGroup.SSC, 3) { } } }
namespace kwCentex.ViewNarrow.SSC.NarrowFour { public class FourMain : NarrowPanel { public FourMain() : base(EGameTypeGroup.SSC, 4) { } } }
namespace kwCentex.ViewNarrow.SSC.NarrowFive { public class FiveMain : NarrowPanel { public FiveMain() : base(EGameTypeGroup.SSC, 5) { } } }
namespace kwCentex.ViewNarrow.PK10.NarrowTwo { public class TwoMain : NarrowPanel { public TwoMain() : base(EGameTypeGroup.PK10, 2) { } } }
namespace kwCentex.ViewNarrow.PK10.NarrowThree { public class ThreeMain : NarrowPanel { public ThreeMain() : base(EGameTypeGroup.PK10, 3) { } } }
namespace kwCentex.ViewNarrow.PK10.NarrowFour { public class FourMain : NarrowPanel { public FourMain() : base(EGameTypeGroup.PK10, 4) { } } }
namespace kwCentex.ViewNarrow.PK10.NarrowFive { public class FiveMain : NarrowPanel { public FiveMain() : base(EGameTypeGroup.PK10, 5) { } } }
namespace kwCentex.ViewNarrow.C11X5.NarrowTwo { public class TwoMain : NarrowPanel { public TwoMain() : base(EGameTypeGroup.C11X5, 2) { } } }
namespace kwCentex.ViewNarrow.C11X5.NarrowThree { public class ThreeMain : NarrowPanel { public ThreeMain() : base(EGameTypeGroup.C11X5, 3) { } } }
namespace kwCentex.ViewNarrow.C11X5.NarrowFour { public class FourMain : NarrowPanel { public FourMain() : base(EGameTypeGroup.C11X5, 4) { } } }
namespace kwCentex.ViewNarrow.C11X5.NarrowFive { public class FiveMain : NarrowPanel { public FiveMain() : base(EGameTypeGroup.C11X5, 5) { } } }
namespace kwCentex.ViewNarrow.KL10.NarrowTwo { public class TwoMain : NarrowPanel { public TwoMain() : base(EGameTypeGroup.KL10, 2) { } } }
namespace kwCentex.ViewNarrow.KL10.NarrowThree { public class ThreeMain : NarrowPanel { public ThreeMain() : base(EGameTypeGroup.KL10, 3) { } } }
namespace kwCentex.ViewNarrow.K3.NarrowThree { public class ThreeMain : NarrowPanel { public ThreeMain() : base(EGameTypeGroup.K3, 3) { } } }
