/*
 * Global-namespace helpers usable without an import. Three attribute readers share GetAttribute,
 * which finds an enum member's field by name and reads one attribute from it; there is also a
 * per-position number pool builder, a bet-list text formatter, and ExtendedFun.OpenUri for
 * launching a link through the shell. A member without the requested attribute falls back to its
 * own name, an empty list, false or Sum.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using kwBasety.Enums;

/// <summary>
/// 公共扩展方法（全局命名空间：app 与各库均可直接调用）
/// </summary>
public static class PublicExtendedFun
{
    /// <summary>
    /// 枚举的 [Description] 文本；没有时为成员名
    /// </summary>
    public static string ToDescription(this Enum value)
    {
        DescriptionAttribute attr = GetAttribute<DescriptionAttribute>(value);
        // For example, EPlanTestPosition.P_1 returns 万位, while EGameTypeGroup.SSC has no
        // Description and returns "SSC".
        return attr != null ? attr.Description : value.ToString();
    }

    /// <summary>
    /// 玩法/位置覆盖的开奖号码位置（0 起）；未标注的枚举为空
    /// </summary>
    public static List<int> ToAnalyPosition(this Enum choiceItem)
    {
        AnalyPositionAttribute attr = GetAttribute<AnalyPositionAttribute>(choiceItem);
        // A new list on each call, so callers may modify it without touching the attribute's
        // Positions.
        return attr != null ? new List<int>(attr.Positions) : new List<int>();
    }

    /// <summary>
    /// 是否为组选玩法
    /// </summary>
    public static bool ToIsGroupNumberType(this Enum choiceItem)
    {
        AnalyPositionAttribute attr = GetAttribute<AnalyPositionAttribute>(choiceItem);
        // False both when the attribute is missing and when IsGroup is left unset.
        return attr != null && attr.IsGroup;
    }

    /// <summary>
    /// 全景图表的折线值；未标注时为和值
    /// </summary>
    public static EAnalyKind ToAnalyKind(this Enum chart)
    {
        AnalyPositionAttribute attr = GetAttribute<AnalyPositionAttribute>(chart);
        return attr != null ? attr.Kind : EAnalyKind.Sum;
    }

    /// <summary>
    /// 每个位置的号码池（positionCount 个）；不支持的彩种为空
    /// </summary>
    public static List<string[]> GetBaseNumberString(this EGameTypeGroup group, int positionCount)
    {
        string[] pool;
        switch (group)
        {
            case EGameTypeGroup.SSC:
            case EGameTypeGroup.Esaby:
            case EGameTypeGroup.Schedule:
            case EGameTypeGroup.SSL:
            case EGameTypeGroup.PL3:
            case EGameTypeGroup.FC3D:
            case EGameTypeGroup.EL3D:
            case EGameTypeGroup.ES3D:
            case EGameTypeGroup.XY28:
            case EGameTypeGroup.BJ28:
                // Pool(0, 9, 1) gives "0" to "9"; width 1 adds no padding.
                pool = Pool(0, 9, 1); break;
            case EGameTypeGroup.PK10:
            case EGameTypeGroup.Pk10:
            case EGameTypeGroup.PK10FS:
            case EGameTypeGroup.Pk:
            case EGameTypeGroup.XYFT:
            case EGameTypeGroup.PKSC:
            case EGameTypeGroup.PKDJ:
                // Pool(1, 10, 2) gives "01" to "10", zero-padded to two characters.
                pool = Pool(1, 10, 2); break;
            case EGameTypeGroup.C11X5:
            case EGameTypeGroup.SYY:
            case EGameTypeGroup.任选:
            case EGameTypeGroup.任二复式:
            case EGameTypeGroup.任二组选:
                pool = Pool(1, 11, 2); break;
            case EGameTypeGroup.KL10:
            case EGameTypeGroup.CQSF:
            case EGameTypeGroup.CQKL10:
            case EGameTypeGroup.TWKL10:
                pool = Pool(1, 20, 2); break;
            case EGameTypeGroup.K3:
            case EGameTypeGroup.Dice:
                pool = Pool(1, 6, 1); break;
            case EGameTypeGroup.Ssq:
                pool = Pool(1, 33, 2); break;
            case EGameTypeGroup.LHC:
                pool = Pool(1, 49, 2); break;
            case EGameTypeGroup.KL8:
                pool = Pool(1, 80, 2); break;
            default:
                // TiertWelve, BJWSC and WLFC reach here and get an empty list whatever
                // positionCount is.
                return new List<string[]>();
        }
        // Each position gets its own clone, so editing one position's array leaves the others
        // unchanged; a negative count is treated as zero. For example, K3 with 3 gives three
        // arrays of "1" to "6".
        return Enumerable.Range(0, Math.Max(positionCount, 0)).Select(a => (string[])pool.Clone()).ToList();
    }

    /// <summary>
    /// 投注列表转剪贴板文本：每注一行，单字符号码直接相连，否则以空格分隔
    /// </summary>
    public static string LotteryToSpiltGroup(List<string[]> numbers)
    {
        // For example, {"1","2","3"} becomes "123" and {"01","10"} becomes "01 10"; an empty inner
        // array gives an empty line, because All is true on an empty sequence.
        return string.Join(Environment.NewLine, numbers.Select(a => a.All(n => n.Length <= 1) ? string.Concat(a) : string.Join(" ", a)));
    }

    private static string[] Pool(int from, int to, int width)
    {
        // The upper bound is inclusive: the count is to - from + 1, so Pool(1, 49, 2) yields 49
        // strings.
        return Enumerable.Range(from, to - from + 1).Select(a => a.ToString().PadLeft(width, '0')).ToArray();
    }

    private static T GetAttribute<T>(Enum value) where T : Attribute
    {
        // A value not defined in the enum, such as a cast number, has no field with that name, so
        // null is returned and the callers use their fallback.
        FieldInfo field = value.GetType().GetField(value.ToString());
        return field == null ? null : field.GetCustomAttribute<T>();
    }
}

/// <summary>
/// 通用方法
/// </summary>
public static class ExtendedFun
{
    /// <summary>
    /// 用默认浏览器打开网址
    /// </summary>
    public static void OpenUri(string uri)
    {
        // Returns without starting anything for null or empty input.
        if (string.IsNullOrEmpty(uri)) return;
        // UseShellExecute = true lets the shell choose the handler for the URI; it must be set
        // explicitly on .NET Core, where the default is false.
        Process.Start(new ProcessStartInfo(uri) { UseShellExecute = true });
    }
}
