/*
 * Checks NarrowFilter against number spaces counted by hand. FormatNarrowBinding fills the shared
 * App.NarrowToolProject.NumberSpace for a tool type. Each filter must then keep exactly the
 * expected number of bets, and every kept bet must pass the same rule written out in plain LINQ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using kwBasety.Enums;
using kwBasemo;
using kwCore;
using Xunit;

namespace ixdaDex.Tests
{
    public class NarrowTests
    {
        // ViewNarrow/MainPanel formats the binding before it creates the panel, which starts from NumberSpace.
        static List<string[]> Space(ENarrowToolType toolType)
        {
            (new CoreMeth() as ICore).FormatNarrowBinding(toolType);
            // The space is read from shared App state, so it has to be read after
            // FormatNarrowBinding has run for the same tool type.
            return App.NarrowToolProject.NumberSpace;
        }

        static void AssertKeeps(List<string[]> space, NarrowFilter filter, int expectedCount, Func<int[], bool> rule)
        {
            List<string[]> kept = filter.Apply(space);
            Assert.Equal(expectedCount, kept.Count);
            // int.Parse turns each string of a bet into its number before the rule is applied.
            Assert.All(kept, bet => Assert.True(rule(bet.Select(int.Parse).ToArray())));
        }

        [Fact]
        public void SscThreeDigitFilterKeepsExactlyMatchingBets()
        {
            List<string[]> space = Space(ENarrowToolType.SSC_R3);
            Assert.Equal(1000, space.Count);
            // An empty filter keeps all 1000 triples.
            AssertKeeps(space, new NarrowFilter(), 1000, v => true);
            // digit triples with sum 10, 11, 12: 63 + 69 + 73
            AssertKeeps(space, new NarrowFilter() { SumMin = 10, SumMax = 12 }, 205, v => v.Sum() >= 10 && v.Sum() <= 12);
            // 729 = 9 × 9 × 9 triples contain no 7.
            AssertKeeps(space, new NarrowFilter() { Contain = new List<int>() { 7 } }, 1000 - 729, v => v.Contains(7));
            // 3 places for the even digit, times 5 × 5 × 5 choices of digits.
            AssertKeeps(space, new NarrowFilter() { OddCounts = new List<int>() { 2 } }, 3 * 125, v => v.Count(n => n % 2 == 1) == 2);
        }

        [Fact]
        public void Pk10TwoPositionFilterKeepsExactlyMatchingBets()
        {
            List<string[]> space = Space(ENarrowToolType.PK10_R2);
            // 10 × 9 ordered pairs of distinct numbers from 1 to 10.
            Assert.Equal(90, space.Count);
            AssertKeeps(space, new NarrowFilter(), 90, v => true);
            // ordered pairs of distinct 1..10 with sum 10, 11, 12: 8 + 10 + 8
            AssertKeeps(space, new NarrowFilter() { SumMin = 10, SumMax = 12 }, 26, v => v.Sum() >= 10 && v.Sum() <= 12);
            // 9 pairs with 3 first, plus 9 with 3 second.
            AssertKeeps(space, new NarrowFilter() { Contain = new List<int>() { 3 } }, 18, v => v.Contains(3));
            // 5 odd numbers × 5 even numbers, in either order.
            AssertKeeps(space, new NarrowFilter() { OddCounts = new List<int>() { 1 } }, 50, v => v.Count(n => n % 2 == 1) == 1);
        }
    }
}
