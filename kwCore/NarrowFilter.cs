using System.Collections.Generic;
using System.Linq;

namespace kwCore
{
    /// <summary>
    /// 缩水过滤条件（为 null 的条件不过滤）
    /// </summary>
    public class NarrowFilter
    {
        /// <summary>大号起点：不小于它的号码为大</summary>
        public int BigFrom { get; set; }
        /// <summary>定位：每位允许的号码（某位为 null 即不限）</summary>
        public List<int>[] Positions { get; set; }
        /// <summary>胆码：每个都须出现</summary>
        public List<int> Contain { get; set; }
        /// <summary>杀号：一个都不能出现</summary>
        public List<int> Exclude { get; set; }
        /// <summary>和值范围</summary>
        public int? SumMin { get; set; }
        public int? SumMax { get; set; }
        /// <summary>跨度范围</summary>
        public int? SpanMin { get; set; }
        public int? SpanMax { get; set; }
        /// <summary>奇偶比：允许的奇数个数</summary>
        public List<int> OddCounts { get; set; }
        /// <summary>大小比：允许的大数个数</summary>
        public List<int> BigCounts { get; set; }
        /// <summary>质合比：允许的质数个数（1 算质数）</summary>
        public List<int> PrimeCounts { get; set; }
        /// <summary>012路：允许的各位除3余数串，如 "012"</summary>
        public List<string> Routes { get; set; }
        /// <summary>形态：允许的不同号码个数（三位时 1=豹子/三同，2=组三/二同，3=组六/三不同）</summary>
        public List<int> Forms { get; set; }
        /// <summary>连号：true 只留各号相连（三连），false 去掉</summary>
        public bool? Run { get; set; }

        /// <summary>
        /// 号码空间中满足全部条件的注
        /// </summary>
        public List<string[]> Apply(List<string[]> numberSpace)
        {
            return numberSpace.Where(Keep).ToList();
        }

        /// <summary>
        /// 一注是否满足全部条件
        /// </summary>
        public bool Keep(string[] bet)
        {
            // Every element must parse as an integer or int.Parse throws; "07" becomes 7.
            int[] numbers = bet.Select(int.Parse).ToArray();
            // Places beyond Positions.Length, or with a null entry, are unrestricted.
            if (Positions != null && Enumerable.Range(0, numbers.Length).Any(i => i < Positions.Length && Positions[i] != null && !Positions[i].Contains(numbers[i]))) return false;
            if (Contain != null && Contain.Any(n => !numbers.Contains(n))) return false;
            if (Exclude != null && Exclude.Any(n => numbers.Contains(n))) return false;
            // Max and Min throw on an empty bet.
            int sum = numbers.Sum(), span = numbers.Max() - numbers.Min();
            // A comparison with a null bound is false, so an unset bound never rejects a bet.
            if (sum < SumMin || sum > SumMax || span < SpanMin || span > SpanMax) return false;
            if (OddCounts != null && !OddCounts.Contains(numbers.Count(n => n % 2 == 1))) return false;
            if (BigCounts != null && !BigCounts.Contains(numbers.Count(n => n >= BigFrom))) return false;
            if (PrimeCounts != null && !PrimeCounts.Contains(numbers.Count(IsPrime))) return false;
            // Remainders are joined in bet order, so 1,5,9 gives "120".
            if (Routes != null && !Routes.Contains(string.Concat(numbers.Select(n => n % 3)))) return false;
            int distinct = numbers.Distinct().Count();
            if (Forms != null && !Forms.Contains(distinct)) return false;
            // Order-free: 5,3,4 has three distinct numbers and span 2, so it counts as a run.
            if (Run != null && Run != (distinct == numbers.Length && span == numbers.Length - 1)) return false;
            return true;
        }

        static bool IsPrime(int n)
        {
            // Trial divisors run 2..n-1. For 2 the range is empty, so 2 is prime; 0 and negatives
            // are not.
            return n == 1 || n > 1 && Enumerable.Range(2, n - 2).All(d => n % d != 0);
        }
    }
}
