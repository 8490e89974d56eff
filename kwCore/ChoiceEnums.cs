/*
 * Declares position choices as enum members whose names are the shown text and whose AnalyPosition
 * attributes list the zero-based draw indexes they cover. It also declares the index names.
 * CoreMeth.Position finds position members by parsing their names, so the names must keep the
 * forms 第n位 and 第a至b位.
 */
using System.ComponentModel;
using kwBasety.Enums;

namespace kwCore
{
    /// <summary>
    /// 开奖号码的位置与连续位置组（名称即显示文本，AnalyPosition 为 0 起的下标）：
    /// 走势、冷热、遗漏、方案玩法、检测与分割的位置都取自这里
    /// </summary>
    public enum EChoicePosition
    {
        [AnalyPosition(0)] 第1位,
        [AnalyPosition(1)] 第2位,
        [AnalyPosition(2)] 第3位,
        [AnalyPosition(3)] 第4位,
        [AnalyPosition(4)] 第5位,
        [AnalyPosition(5)] 第6位,
        [AnalyPosition(6)] 第7位,
        [AnalyPosition(7)] 第8位,
        [AnalyPosition(8)] 第9位,
        [AnalyPosition(9)] 第10位,
        [AnalyPosition(10)] 第11位,
        [AnalyPosition(11)] 第12位,
        [AnalyPosition(12)] 第13位,
        [AnalyPosition(13)] 第14位,
        [AnalyPosition(14)] 第15位,
        [AnalyPosition(15)] 第16位,
        [AnalyPosition(16)] 第17位,
        [AnalyPosition(17)] 第18位,
        [AnalyPosition(18)] 第19位,
        [AnalyPosition(19)] 第20位,
        /// <summary>
        /// Pairs and triples stop at the tenth position, which is why CoreMeth.Windows caps windows
        /// of more than one position at 10.
        /// </summary>
        [AnalyPosition(0, 1)] 第1至2位,
        [AnalyPosition(1, 2)] 第2至3位,
        [AnalyPosition(2, 3)] 第3至4位,
        [AnalyPosition(3, 4)] 第4至5位,
        [AnalyPosition(4, 5)] 第5至6位,
        [AnalyPosition(5, 6)] 第6至7位,
        [AnalyPosition(6, 7)] 第7至8位,
        [AnalyPosition(7, 8)] 第8至9位,
        [AnalyPosition(8, 9)] 第9至10位,
        [AnalyPosition(0, 1, 2)] 第1至3位,
        [AnalyPosition(1, 2, 3)] 第2至4位,
        [AnalyPosition(2, 3, 4)] 第3至5位,
        [AnalyPosition(3, 4, 5)] 第4至6位,
        [AnalyPosition(4, 5, 6)] 第5至7位,
        [AnalyPosition(5, 6, 7)] 第6至8位,
        [AnalyPosition(6, 7, 8)] 第7至9位,
        [AnalyPosition(7, 8, 9)] 第8至10位,
        /// <summary>
        /// Longer groups all start at the first position and exist only for the full ranges that
        /// CoreMeth.IndexItems asks for.
        /// </summary>
        [AnalyPosition(0, 1, 2, 3, 4)] 第1至5位,
        [AnalyPosition(0, 1, 2, 3, 4, 5, 6)] 第1至7位,
        [AnalyPosition(0, 1, 2, 3, 4, 5, 6, 7)] 第1至8位,
        [AnalyPosition(0, 1, 2, 3, 4, 5, 6, 7, 8, 9)] 第1至10位,
        [AnalyPosition(0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19)] 第1至20位
    }

    /// <summary>
    /// 指标（走势图表、当红指标的项目名；其组名为所取的位置组）
    /// </summary>
    public enum EChoiceIndex
    {
        /// <summary>
        /// 零一二路 carries a [Description], so ListViewGroup's converter shows it as 012路.
        /// </summary>
        和值, 跨度, 大小, 单双, 质合, [Description("012路")] 零一二路, 形态
    }
}
