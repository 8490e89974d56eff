/*
 * Plain data carriers: enum-named list-view choices with a flag and a group, a multi-choice flag
 * with its enum, and one search result row with its issue, formula code and forecast values.
 */
using System;
using System.Collections.Generic;

namespace kwBasety.Structs
{
    public struct ListViewChoiceItem
    {
        public Enum Name { get; set; }
        public bool IsSure { get; set; }
        public ListViewGroupItem GroupItem { get; set; }
    }

    public struct ListViewGroupItem
    {
        public Enum GroupName { get; set; }
    }

    public class ListViewChoiceMultiple
    {
        public bool IsChoice { get; set; }
        public Enum Name { get; set; }
    }

    /// <summary>
    /// A struct, so copies of it share the same ForecastValue list.
    /// </summary>
    public struct SSearchResultItem
    {
        public string Guid { get; set; }
        public string StartIssue { get; set; }
        public string FormulaCode { get; set; }
        public List<string> ForecastValue { get; set; }
    }
}
