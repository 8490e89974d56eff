/*
 * Defines observable settings and records for sending and testing plans. The two setup classes
 * notify twice on each change: first a property-changed notice for bindings, then DataChangle for
 * listeners of the whole object. Their Clone drops DataChangle subscribers, so a copy can be
 * edited without notifying them. The record classes notify only for some properties, and
 * CBettingContent and CBonusSetUp can be copied.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using kwBasety.Classs;
using kwBasety.Enums;

namespace kwBasemo
{
    /// <summary>
    /// 方案群发设置；任一项改变触发 DataChangle
    /// </summary>
    public class SendPlanBetSetUp : NotifyBase, ICloneable
    {
        public event EventHandler DataChangle;

        private bool _sendText, _sendImg;
        private int _sendSpan, _sendSleep;
        private string _accountName, _bankCardNum, _bankName;

        /// <summary>
        /// Setters notify even when the new value equals the old one.
        /// </summary>
        public bool SendText { get { return _sendText; } set { _sendText = value; Changed(); } }
        public bool SendImg { get { return _sendImg; } set { _sendImg = value; Changed(); } }
        /// <summary>两个接收窗口之间的间隔（毫秒）</summary>
        public int SendSpan { get { return _sendSpan; } set { _sendSpan = value; Changed(); } }
        /// <summary>开始前的等待（×2000 毫秒）</summary>
        public int SendSleep { get { return _sendSleep; } set { _sendSleep = value; Changed(); } }
        public string AccountName { get { return _accountName; } set { _accountName = value; Changed(); } }
        public string BankCardNum { get { return _bankCardNum; } set { _bankCardNum = value; Changed(); } }
        public string BankName { get { return _bankName; } set { _bankName = value; Changed(); } }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the SendImg setter reports
        /// "SendImg" without passing it.
        /// </summary>
        private void Changed([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            OnPropertyChanged(name);
            // Raised after the property notice, with this object as the sender.
            AppCore.Raise(DataChangle, this);
        }

        public object Clone()
        {
            SendPlanBetSetUp copy = (SendPlanBetSetUp)CloneWithoutEvents();
            // Clearing the event on the copy keeps the copy from calling handlers subscribed to
            // the original.
            copy.DataChangle = null;
            return copy;
        }
    }

    /// <summary>
    /// 方案检测群发设置；任一项改变触发 DataChangle
    /// </summary>
    public class SendPlanTestSetUp : NotifyBase, ICloneable
    {
        public event EventHandler DataChangle;

        private bool _sendText, _sendImg;

        public bool SendText { get { return _sendText; } set { _sendText = value; Changed(); } }
        public bool SendImg { get { return _sendImg; } set { _sendImg = value; Changed(); } }

        private void Changed([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            OnPropertyChanged(name);
            AppCore.Raise(DataChangle, this);
        }

        public object Clone()
        {
            SendPlanTestSetUp copy = (SendPlanTestSetUp)CloneWithoutEvents();
            copy.DataChangle = null;
            return copy;
        }
    }

    /// <summary>
    /// 群发目标窗口（QQ / 微信）
    /// </summary>
    public class CSendsList : NotifyBase
    {
        private bool _isSend;

        /// <summary>全选 / 全不选 改的是表格里已显示的项，所以要通知</summary>
        public bool IsSend { get { return _isSend; } set { _isSend = value; OnPropertyChanged(); } }
        /// <summary>窗口标题</summary>
        public string Name { get; set; }
        /// <summary>窗口句柄</summary>
        public IntPtr Handle { get; set; }
    }

    /// <summary>
    /// 奖金设置：一种检测玩法投注 2 元的奖金
    /// </summary>
    public class CBonusSetUp : ICloneable
    {
        /// <summary>
        /// Typed as Enum, so a value of any enum type fits.
        /// </summary>
        public Enum ChoiceTestName { get; set; }
        public double Bonus { get; set; }

        /// <summary>
        /// The shallow copy shares the boxed ChoiceTestName, which cannot be changed in place.
        /// </summary>
        public object Clone() { return MemberwiseClone(); }
    }

    /// <summary>
    /// 一个方案检测页的数据
    /// </summary>
    public class PlanTestItem : NotifyBase
    {
        private int _resourceDataCount;

        public Enum ChoiceTestName { get; set; }
        public Enum ChoiceTestGroupName { get; set; }
        /// <summary>
        /// Observable collections let bound lists see items being added or removed.
        /// </summary>
        public ObservableCollection<CBettingItem> BettingTestList { get; set; } = new ObservableCollection<CBettingItem>();
        public List<Enum> TestPositionList { get; set; } = new List<Enum>();
        /// <summary>
        /// A plain list, so bindings do not see additions; ResourceDataCount is set separately and
        /// is not kept equal to its Count.
        /// </summary>
        public List<string[]> ResourceData { get; set; } = new List<string[]>();
        /// <summary>注数，显示在检测页（TestTemplate.xaml）</summary>
        public int ResourceDataCount { get { return _resourceDataCount; } set { _resourceDataCount = value; OnPropertyChanged(); } }
        public EBonusType BonusType { get; set; }
        public ObservableCollection<CBettingContent> PlanCycleCache { get; set; } = new ObservableCollection<CBettingContent>();
    }

    /// <summary>
    /// 一条检测记录
    /// </summary>
    public class CBettingItem : NotifyBase
    {
        private bool _isTestComplete;
        private double _winOrLossMoney;

        /// <summary>
        /// Only IsTestComplete and WinOrLossMoney notify, so changing the other properties later
        /// does not refresh bindings.
        /// </summary>
        public string Id { get; set; }
        public string WriteDateTime { get; set; }
        public Enum PlanTestType { get; set; }
        public List<Enum> BettingPositions { get; set; }
        public string BettingDataFilePath { get; set; }
        public int BettingDataCount { get; set; }
        public bool IsTestComplete { get { return _isTestComplete; } set { _isTestComplete = value; OnPropertyChanged(); } }
        public EBonusType BonusType { get; set; }
        public double WinOrLossMoney { get { return _winOrLossMoney; } set { _winOrLossMoney = value; OnPropertyChanged(); } }
        public List<CBettingContent> BettingTestInfo { get; set; }
    }

    /// <summary>
    /// 倍投计划的一期
    /// </summary>
    public class CBettingContent : NotifyBase, ICloneable
    {
        private string _planIssue;
        private double _planMultiple, _money, _moneySum;

        public string PlanIssue { get { return _planIssue; } set { _planIssue = value; OnPropertyChanged(); } }
        public double PlanMultiple { get { return _planMultiple; } set { _planMultiple = value; OnPropertyChanged(); } }
        public double Money { get { return _money; } set { _money = value; OnPropertyChanged(); } }
        public double MoneySum { get { return _moneySum; } set { _moneySum = value; OnPropertyChanged(); } }

        /// <summary>
        /// Returns the copy made by CloneWithoutEvents; this class has no event of its own, so
        /// nothing else is reset.
        /// </summary>
        public object Clone() { return CloneWithoutEvents(); }
    }
}
