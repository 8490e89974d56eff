/*
 * Shared data types for the program. NotifyBase supplies PropertyChanged plus a shallow clone that
 * drops that event's subscribers, and PlanItem builds on it. PlanItem raises PropertyChanged for
 * binding and also a separate DataChangle event whose sender is a string naming the setting. The
 * other classes are serializable records for draws, user, configuration, links, popups, notices,
 * adverts, formulas and list binding.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace kwBasety.Classs
{
    /// <summary>
    /// INotifyPropertyChanged 基类
    /// </summary>
    [Serializable]
    public abstract class NotifyBase : INotifyPropertyChanged
    {
        /// <summary>
        /// The attribute targets the compiler-generated delegate field, so serialization skips
        /// subscribers, which need not be serializable, and a deserialized object starts with no
        /// handlers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called with no argument from a property setter, CallerMemberName supplies that
        /// property's name; for example, FormulaIndex's setter produces "FormulaIndex".
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>浅拷贝，不带事件订阅</summary>
        protected object CloneWithoutEvents()
        {
            // MemberwiseClone copies every field, including the PropertyChanged delegate and
            // references to lists, which stay shared with the original.
            NotifyBase copy = (NotifyBase)MemberwiseClone();
            // Without this, the copy would raise PropertyChanged into the original's subscribers;
            // subclass events such as PlanItem.DataChangle are not cleared here.
            copy.PropertyChanged = null;
            return copy;
        }
    }

    /// <summary>
    /// 一期开奖
    /// </summary>
    [Serializable]
    public class CLottDataItem
    {
        public string LottIssue { get; set; }
        public List<int> LottNumb { get; set; }
        public DateTime OpenTime { get; set; }
    }

    [Serializable]
    public class UserInfo
    {
        public string PcID { get; set; }
        public string UserID { get; set; }
        public string GameType { get; set; }
        public DateTime LoadTime { get; set; }
    }

    [Serializable]
    public class AppConfig
    {
        public string Tag { get; set; }
        public string Value { get; set; }
    }

    [Serializable]
    public class AppUri
    {
        public string UriName { get; set; }
        public string Uri { get; set; }
    }

    [Serializable]
    public class AppEject
    {
        public string WinTitle { get; set; }
        public int WinType { get; set; }
        public int WinWidth { get; set; }
        public int WinHeight { get; set; }
        public string ContentUri { get; set; }
        public string ContentText { get; set; }
    }

    [Serializable]
    public class AppEoticeTitle
    {
        public string EoticeTitleStart { get; set; }
        public string EoticeTitle { get; set; }
        public int EoticeType { get; set; }
        public string EoticeUri { get; set; }
    }

    [Serializable]
    public class AppAdver
    {
        public int AdvType { get; set; }
        public string FileMD5 { get; set; }
        public string DownUri { get; set; }
        public bool UseState { get; set; }
    }

    /// <summary>
    /// 一个计划方案（ViewPlan/ItemTemplate 的 DataContext）
    /// </summary>
    [Serializable]
    public class PlanItem : NotifyBase
    {
        /// <summary>
        /// The sender is the changed setting's name as a string rather than the PlanItem, with
        /// EventArgs.Empty, so handlers must keep their own reference to the item.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler DataChangle;

        public string TitleName { get; set; }
        public Enum ChoiceItemName { get; set; }
        public Enum ChoiceItemGroupName { get; set; }
        public bool IsSure { get; set; }
        public bool IsQQSend { get; set; }
        public bool IsWechatSend { get; set; }
        public CAutoGroupResult AutoGroupResult { get; set; }
        public List<CFormulaDataItem> NowFormulaData { get; set; }
        public IEnumerable NowFormulaDispaly { get; set; }

        private int _analyIssueCount, _codeCount, _planCycle, _formulaIndex;
        /// <summary>
        /// Created eagerly, so FormulaItems is non-null until a caller assigns null.
        /// </summary>
        private ObservableCollection<CFormulaItem> _formulaItems = new ObservableCollection<CFormulaItem>();
        private string _enablePlanview;

        /// <summary>
        /// These setters notify only when the value actually changes, so assigning the current
        /// count raises nothing.
        /// </summary>
        public int AnalyIssueCount { get { return _analyIssueCount; } set { if (_analyIssueCount != value) { _analyIssueCount = value; Changed("AnalyIssueCount"); } } }
        public int CodeCount { get { return _codeCount; } set { if (_codeCount != value) { _codeCount = value; Changed("CodeCount"); } } }
        public int PlanCycle { get { return _planCycle; } set { if (_planCycle != value) { _planCycle = value; Changed("PlanCycle"); } } }
        /// <summary>当前公式下标；改变时 DataChangle 的 sender 为 "IndexFormula"</summary>
        public int FormulaIndex { get { return _formulaIndex; } set { if (_formulaIndex != value) { _formulaIndex = value; OnPropertyChanged(); Changed("IndexFormula"); } } }
        /// <summary>
        /// These two raise only PropertyChanged, never DataChangle, and they do so on every
        /// assignment without comparing values.
        /// </summary>
        public ObservableCollection<CFormulaItem> FormulaItems { get { return _formulaItems; } set { _formulaItems = value; OnPropertyChanged(); } }
        public string EnablePlanview { get { return _enablePlanview; } set { _enablePlanview = value; OnPropertyChanged(); } }

        /// <summary>
        /// "IndexFormula" matches no property, so PropertyChanged is skipped for it. For example,
        /// changing AnalyIssueCount from 10 to 20 raises PropertyChanged("AnalyIssueCount") and
        /// then DataChangle with sender "AnalyIssueCount".
        /// </summary>
        private void Changed(string name)
        {
            if (name != "IndexFormula") OnPropertyChanged(name);
            EventHandler handler = DataChangle;
            if (handler != null) handler(name, EventArgs.Empty);
        }
    }

    /// <summary>
    /// 方案预测展开后的投注号码
    /// </summary>
    [Serializable]
    public class CAutoGroupResult
    {
        public List<string[]> ResultList { get; set; }
        public bool IsLott { get; set; }
        public bool isGroupNumb { get; set; }
        public int CodeLength { get; set; }
    }

    /// <summary>
    /// 公式的一行预测
    /// </summary>
    [Serializable]
    public class CFormulaDataItem
    {
        public int Index { get; set; }
        public List<string> ForecastValue { get; set; }
    }

    [Serializable]
    public class CFormulaItem
    {
        public string Guid { get; set; }
        public string FormulaName { get; set; }
        public string StartIssue { get; set; }
        public string FormulaCode { get; set; }
        public int AnalyIssueCount { get; set; }
        public int CodeCount { get; set; }
        public int PlanCycle { get; set; }
    }

    public struct SFormulaTypeDefaultSetUp
    {
        public int MaxCount { get; set; }
        public int CodeCount { get; set; }
        public int PlanCycle { get; set; }
    }

    public class ListBoxBindingInfo
    {
        /// <summary>System.Windows.Controls.SelectionMode 的数值</summary>
        public int SelectionMode { get; set; }
        public List<ListBoxItemsSource> ItemsSource { get; set; }
    }

    public class ListBoxItemsSource
    {
        public Enum Name { get; set; }
        public bool IsCheck { get; set; }
    }

    /// <summary>
    /// NumberCount is stored separately from NumberList, so nothing here keeps it equal to
    /// NumberList.Count.
    /// </summary>
    public class CLotterySplitItem
    {
        public string Id { get; set; }
        public int NumberCount { get; set; }
        public List<string[]> NumberList { get; set; }
    }
}
