/*
 * Plain state holders for several menus: plan betting, plan testing, formula search, the panorama
 * chart, the multiple-bet calculator, four chart menus and the narrow tool. UI and core code read
 * and write them directly. MenuColdHeat, MenuMissing, MenuIndexSum and MenuIndexTrend derive from
 * NotifyBase, and every setter goes through a private Changed method. That method raises
 * PropertyChanged under the enum member's name, then DataChangle with the same enum value and the
 * menu itself, so a handler can switch on which setting moved. Those setters do not compare old
 * and new values, so assigning the current value still raises both events. MenuPlan, MenuPlanTest
 * and MenuNarrowTool instead hand their events to AppCore.Raise from a property setter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using kwBasety.Classs;
using kwBasety.Enums;
using kwBasety.Structs;

namespace kwBasemo
{
    /// <summary>
    /// 方案投注
    /// </summary>
    public class MenuPlan
    {
        /// <summary>
        /// Each assignment to FormulaUpComplete passes this event and the MenuPlan to
        /// AppCore.Raise, and the flag's value is not checked first, so assigning false goes
        /// through the same call as true.
        /// </summary>
        public event EventHandler FormulaComplete;

        private bool _formulaUpComplete;
        /// <summary>
        /// Stays null until AllPlanItems is first read, when the getter creates an empty
        /// collection; after a null assignment, the next read creates a fresh empty one, so readers
        /// of the property never get null.
        /// </summary>
        private ObservableCollection<TabItem> _allPlanItems;

        /// <summary>置为 true 时触发 FormulaComplete</summary>
        public bool FormulaUpComplete { get { return _formulaUpComplete; } set { _formulaUpComplete = value; AppCore.Raise(FormulaComplete, this); } }
        /// <summary>方案页（首次使用时创建）</summary>
        public ObservableCollection<TabItem> AllPlanItems { get { return _allPlanItems ?? (_allPlanItems = new ObservableCollection<TabItem>()); } set { _allPlanItems = value; } }
        /// <summary>
        /// A plain auto-property: nothing here keeps it inside AllPlanItems' range, so readers must
        /// bounds-check it before indexing.
        /// </summary>
        public int NowPlanItemIndex { get; set; }
        /// <summary>
        /// Created with the instance, so it is non-null until a caller assigns over it.
        /// </summary>
        public SendPlanBetSetUp QQSendPlanBetSetUp { get; set; } = new SendPlanBetSetUp();
        /// <summary>
        /// Separate send lists are kept for the QQ and WeChat targets; both start empty rather than
        /// null.
        /// </summary>
        public List<CSendsList> PlanBetQQSendsList { get; set; } = new List<CSendsList>();
        public List<CSendsList> PlanBetWechatSendsList { get; set; } = new List<CSendsList>();
        /// <summary>"Visible" / "Hidden"（kwEnable.Yes / No）</summary>
        public string EnablePlanview { get; set; }
        /// <summary>
        /// Eagerly created, unlike AllPlanItems, so assigning null here leaves the property null.
        /// </summary>
        public ObservableCollection<CFormulaItem> FormulaItems { get; set; } = new ObservableCollection<CFormulaItem>();
        public PlanItem PlanItemValue { get; set; }
    }

    /// <summary>
    /// 方案检测
    /// </summary>
    public class MenuPlanTest
    {
        /// <summary>
        /// AppCore.Raise receives this event together with this MenuPlanTest; assigning false takes
        /// the same path as true, so handlers should read the flag themselves if the value matters.
        /// </summary>
        public event EventHandler QQSendPlanTestSetUpChanged;

        private bool _isQQSendPlanTestSetUpChanged;
        /// <summary>
        /// Created lazily by the AllPlanTestItems getter on first read, the same way as MenuPlan's
        /// tab collection.
        /// </summary>
        private ObservableCollection<TabItem> _allPlanTestItems;

        /// <summary>检测页（首次使用时创建）</summary>
        public ObservableCollection<TabItem> AllPlanTestItems { get { return _allPlanTestItems ?? (_allPlanTestItems = new ObservableCollection<TabItem>()); } set { _allPlanTestItems = value; } }
        /// <summary>
        /// Eagerly created, so it starts empty rather than null.
        /// </summary>
        public List<CBonusSetUp> BonusSetUps { get; set; } = new List<CBonusSetUp>();
        public List<CSendsList> PlanTestQQSendsList { get; set; } = new List<CSendsList>();
        public List<CSendsList> PlanTestWechatSendsList { get; set; } = new List<CSendsList>();
        public SendPlanTestSetUp QQSendPlanTestSetUp { get; set; } = new SendPlanTestSetUp();
        /// <summary>每次赋值触发 QQSendPlanTestSetUpChanged</summary>
        public bool IsQQSendPlanTestSetUpChanged { get { return _isQQSendPlanTestSetUpChanged; } set { _isQQSendPlanTestSetUpChanged = value; AppCore.Raise(QQSendPlanTestSetUpChanged, this); } }
    }

    /// <summary>
    /// 公式搜索
    /// </summary>
    public class MenuPlanSearch
    {
        /// <summary>
        /// Typed as System.Enum so it can hold a member of any game-specific enum, such as one of
        /// the EChoicePlanTestItem types; ToDescription and ToAnalyPosition read that member's
        /// attributes by reflection.
        /// </summary>
        public Enum ChoiceItemName { get; set; }
        /// <summary>
        /// Also an untyped Enum; nothing here checks that it belongs to the same game as
        /// ChoiceItemName.
        /// </summary>
        public Enum ChoiceItemGroupName { get; set; }
        public bool IsSure { get; set; }
        public int CodeCount { get; set; }
        public int PlanCycle { get; set; }
        public int AnalyIssueCount { get; set; }
        public ObservableCollection<SSearchResultItem> SearchResult { get; set; } = new ObservableCollection<SSearchResultItem>();
        /// <summary>
        /// Kept apart from SearchResult.Count, so the two agree only if the code filling the
        /// results updates both.
        /// </summary>
        public int SearchResultCount { get; set; }
        /// <summary>搜索进行中；置 false 停止</summary>
        public bool SearchState { get; set; }
        public string ForecastSum { get; set; }
    }

    /// <summary>
    /// 全景图
    /// </summary>
    public class MenuAllSee
    {
        public event EventHandler DataChangle;

        /// <summary>
        /// Boxed enum keys compare by type as well as value, so members of two different chart
        /// enums with the same number stay separate keys.
        /// </summary>
        public Dictionary<Enum, ObservableCollection<object>> AnalyDataDic { get; set; } = new Dictionary<Enum, ObservableCollection<object>>();
        /// <summary>Name 为 null 表示未选择</summary>
        public ListViewChoiceItem NowChoiceAnalyType { get; set; }
    }

    /// <summary>
    /// 倍投计算器
    /// </summary>
    public class MenuLotteryCalc
    {
        /// <summary>
        /// Calculator inputs and results with no validation or events; the Push-prefixed members
        /// form a second, parallel set of the same kinds of values.
        /// </summary>
        public bool IsCheckProfit { get; set; }
        public int PlanCount { get; set; }
        public double ConstProfit { get; set; }
        public double OneCost { get; set; }
        public double NumberCount { get; set; }
        public double OneBonus { get; set; }
        public double Repay { get; set; }
        public double Capital { get; set; }
        public int PushCycle { get; set; }
        public double PushOneCost { get; set; }
        public double PushNumberCount { get; set; }
        public double PushOneBonus { get; set; }
        public int PushPlanCount { get; set; }
        public double PushConstProfit { get; set; }
    }

    /// <summary>
    /// 冷热分析菜单；每项改变触发 DataChangle
    /// </summary>
    public class MenuColdHeat : NotifyBase
    {
        /// <summary>
        /// A handler receives the changed setting as an enum value plus the menu instance, so a
        /// single subscription can switch on the setting.
        /// </summary>
        public delegate void DataChangleHandler(EMenuColdHeatEvent changleItem, MenuColdHeat source);
        public event DataChangleHandler DataChangle;

        /// <summary>
        /// Backing fields are written only through the property setters, which is what keeps every
        /// change reported.
        /// </summary>
        private int _analyCount, _viewIssueCount, _heatMin, _chartShape;
        private string _chartTheme;
        private bool _view3D, _disDataIndex;

        /// <summary>
        /// No equality check: assigning the current value still raises PropertyChanged and
        /// DataChangle.
        /// </summary>
        public int AnalyCount { get { return _analyCount; } set { _analyCount = value; Changed(EMenuColdHeatEvent.AnalyCount); } }
        public int ViewIssueCount { get { return _viewIssueCount; } set { _viewIssueCount = value; Changed(EMenuColdHeatEvent.ViewIssueCount); } }
        public int HeatMin { get { return _heatMin; } set { _heatMin = value; Changed(EMenuColdHeatEvent.HeatMin); } }
        public int ChartShape { get { return _chartShape; } set { _chartShape = value; Changed(EMenuColdHeatEvent.ChartShape); } }
        public string ChartTheme { get { return _chartTheme; } set { _chartTheme = value; Changed(EMenuColdHeatEvent.ChartTheme); } }
        public bool View3D { get { return _view3D; } set { _view3D = value; Changed(EMenuColdHeatEvent.View3D); } }
        public bool DisDataIndex { get { return _disDataIndex; } set { _disDataIndex = value; Changed(EMenuColdHeatEvent.DisDataIndex); } }
        /// <summary>所选位置（由图表页设置，不触发事件）</summary>
        public List<Enum> AnalyPositionItems { get; set; }

        /// <summary>
        /// PropertyChanged comes first, using item.ToString(); each enum member passed here has the
        /// same name as its property, so bindings refresh. For example, setting HeatMin raises
        /// PropertyChanged("HeatMin") and then DataChangle(EMenuColdHeatEvent.HeatMin, this).
        /// </summary>
        private void Changed(EMenuColdHeatEvent item)
        {
            OnPropertyChanged(item.ToString());
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            DataChangleHandler handler = DataChangle;
            if (handler != null) handler(item, this);
        }
    }

    /// <summary>
    /// 遗漏分析菜单；每项改变触发 DataChangle
    /// </summary>
    public class MenuMissing : NotifyBase
    {
        /// <summary>
        /// Reuses EMenuColdHeatEvent, whose AnalyPosition, AnalyType and AnalyStat members exist
        /// for this menu's settings.
        /// </summary>
        public delegate void DataChangleHandler(EMenuColdHeatEvent changleItem, MenuMissing source);
        public event DataChangleHandler DataChangle;

        /// <summary>
        /// Written only through the setters below, so every change goes through Changed.
        /// </summary>
        private int _analyPosition, _analyType, _analyStat, _chartShape;
        private string _chartTheme;
        private bool _view3D, _disDataIndex;

        /// <summary>遗漏目标号码（AnalyType = 0 时）</summary>
        public int AnalyPosition { get { return _analyPosition; } set { _analyPosition = value; Changed(EMenuColdHeatEvent.AnalyPosition); } }
        public int AnalyType { get { return _analyType; } set { _analyType = value; Changed(EMenuColdHeatEvent.AnalyType); } }
        /// <summary>
        /// Like each setter here, it raises both events even when the value is unchanged.
        /// </summary>
        public int AnalyStat { get { return _analyStat; } set { _analyStat = value; Changed(EMenuColdHeatEvent.AnalyStat); } }
        public int ChartShape { get { return _chartShape; } set { _chartShape = value; Changed(EMenuColdHeatEvent.ChartShape); } }
        public string ChartTheme { get { return _chartTheme; } set { _chartTheme = value; Changed(EMenuColdHeatEvent.ChartTheme); } }
        public bool View3D { get { return _view3D; } set { _view3D = value; Changed(EMenuColdHeatEvent.View3D); } }
        public bool DisDataIndex { get { return _disDataIndex; } set { _disDataIndex = value; Changed(EMenuColdHeatEvent.DisDataIndex); } }
        /// <summary>所选位置（由图表页设置，不触发事件）</summary>
        public List<Enum> AnalyPositionItems { get; set; }

        /// <summary>
        /// Raises the same two events in the same order as MenuColdHeat.Changed; the property names
        /// again match the enum member names.
        /// </summary>
        private void Changed(EMenuColdHeatEvent item)
        {
            OnPropertyChanged(item.ToString());
            DataChangleHandler handler = DataChangle;
            if (handler != null) handler(item, this);
        }
    }

    /// <summary>
    /// 当红指标菜单；每项改变触发 DataChangle
    /// </summary>
    public class MenuIndexSum : NotifyBase
    {
        /// <summary>
        /// Also keyed by EMenuColdHeatEvent, using its DataCount, ShowCount and RefLine members.
        /// </summary>
        public delegate void DataChangleHandler(EMenuColdHeatEvent changleItem, MenuIndexSum source);
        public event DataChangleHandler DataChangle;

        /// <summary>
        /// Backing fields for the index chart settings; they change only through the setters, which
        /// always notify.
        /// </summary>
        private int _dataCount, _showCount, _refLine, _chartShape;
        private string _chartTheme;
        private bool _view3D, _disDataIndex;

        public int DataCount { get { return _dataCount; } set { _dataCount = value; Changed(EMenuColdHeatEvent.DataCount); } }
        public int ShowCount { get { return _showCount; } set { _showCount = value; Changed(EMenuColdHeatEvent.ShowCount); } }
        public int RefLine { get { return _refLine; } set { _refLine = value; Changed(EMenuColdHeatEvent.RefLine); } }
        public int ChartShape { get { return _chartShape; } set { _chartShape = value; Changed(EMenuColdHeatEvent.ChartShape); } }
        public string ChartTheme { get { return _chartTheme; } set { _chartTheme = value; Changed(EMenuColdHeatEvent.ChartTheme); } }
        public bool View3D { get { return _view3D; } set { _view3D = value; Changed(EMenuColdHeatEvent.View3D); } }
        public bool DisDataIndex { get { return _disDataIndex; } set { _disDataIndex = value; Changed(EMenuColdHeatEvent.DisDataIndex); } }
        /// <summary>所选指标（由图表页设置，不触发事件）</summary>
        public ListViewChoiceItem AnalyPositionItem { get; set; }

        /// <summary>
        /// Raises PropertyChanged first and then DataChangle, exactly as in the other chart menus.
        /// </summary>
        private void Changed(EMenuColdHeatEvent item)
        {
            OnPropertyChanged(item.ToString());
            DataChangleHandler handler = DataChangle;
            if (handler != null) handler(item, this);
        }
    }

    /// <summary>
    /// 走势图表菜单；每项改变触发 DataChangle
    /// </summary>
    public class MenuIndexTrend : NotifyBase
    {
        /// <summary>
        /// Uses its own EMenuIndexTrendEvent, so trend handlers switch over a smaller set of five
        /// settings.
        /// </summary>
        public delegate void DataChangleHandler(EMenuIndexTrendEvent changleItem, MenuIndexTrend source);
        public event DataChangleHandler DataChangle;

        /// <summary>
        /// Holds the trend chart settings; there is no chart shape or reference-line field here,
        /// unlike MenuIndexSum.
        /// </summary>
        private int _dataCount, _showCount;
        private string _chartTheme;
        private bool _view3D, _disDataIndex;

        public int DataCount { get { return _dataCount; } set { _dataCount = value; Changed(EMenuIndexTrendEvent.DataCount); } }
        public int ShowCount { get { return _showCount; } set { _showCount = value; Changed(EMenuIndexTrendEvent.ShowCount); } }
        public string ChartTheme { get { return _chartTheme; } set { _chartTheme = value; Changed(EMenuIndexTrendEvent.ChartTheme); } }
        public bool View3D { get { return _view3D; } set { _view3D = value; Changed(EMenuIndexTrendEvent.View3D); } }
        public bool DisDataIndex { get { return _disDataIndex; } set { _disDataIndex = value; Changed(EMenuIndexTrendEvent.DisDataIndex); } }
        /// <summary>所选指标（由图表页设置，不触发事件）</summary>
        public ListViewChoiceItem AnalyPositionItem { get; set; }

        /// <summary>
        /// Property names again equal EMenuIndexTrendEvent member names, so one ToString serves
        /// PropertyChanged.
        /// </summary>
        private void Changed(EMenuIndexTrendEvent item)
        {
            OnPropertyChanged(item.ToString());
            DataChangleHandler handler = DataChangle;
            if (handler != null) handler(item, this);
        }
    }

    /// <summary>
    /// 缩水工具
    /// </summary>
    public class MenuNarrowTool
    {
        /// <summary>sender 为所选 ENarrowToolType</summary>
        public event EventHandler NarrowToolChoiceItemChanged;

        /// <summary>
        /// Default is ENarrowToolType.None (value 0) until a tool is chosen.
        /// </summary>
        private ENarrowToolType _narrowToolChoiceItem;

        /// <summary>
        /// Raised on every assignment, even when the same tool is chosen again; the boxed enum
        /// value goes to AppCore.Raise in place of the menu.
        /// </summary>
        public ENarrowToolType NarrowToolChoiceItem { get { return _narrowToolChoiceItem; } set { _narrowToolChoiceItem = value; AppCore.Raise(NarrowToolChoiceItemChanged, value); } }
        /// <summary>所选工具的全部号码（CoreMeth.FormatNarrowBinding 填入）</summary>
        public List<string[]> NumberSpace { get; set; } = new List<string[]>();
    }
}
