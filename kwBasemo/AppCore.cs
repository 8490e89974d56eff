/*
 * Holds the current game type, the user, the server-sent lists and the ad settings, and announces
 * changes through plain events. The notifying setters store the value first and then raise their
 * event through Raise, which invokes the handlers synchronously on the caller's thread.
 * HelpwinPath builds per-game file paths from the game type in App.AppCoreProject, so switching
 * the game redirects every path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using kwBasety.Classs;
using kwBasety.Enums;

namespace kwBasemo
{
    /// <summary>
    /// 彩种、开奖数据、服务器下发的配置与广告
    /// </summary>
    public class AppCore
    {
        public EGameTypeGroup GameTypeGroup { get; set; }
        public EGameType GameType { get; set; }
        public UserInfo UserInfo { get; set; }
        /// <summary>
        /// The lists start empty rather than null, so readers can enumerate them before the server
        /// fills them.
        /// </summary>
        public List<AppConfig> AppConfig { get; set; } = new List<AppConfig>();
        public List<AppUri> AppUris { get; set; } = new List<AppUri>();
        public List<AppEject> AppEjects { get; set; } = new List<AppEject>();
        public List<AppEoticeTitle> AppEoticeTitle { get; set; } = new List<AppEoticeTitle>();
        public AppAdver AppAdverMain { get; set; }
        public AppAdver AppAdverTitle { get; set; }
        public AppAdver AppAdverTitleTip { get; set; }
        public AppAdver AppAdverLeft { get; set; }
        public AppAdver AppAdverVovite { get; set; }
        public AppAdver AppAdverFormulaGif { get; set; }
        public bool AutoUpLottery { get; set; }

        public event EventHandler LotteryDatacChangedEvent;
        public event EventHandler AppAdverTitleUpChangedEvent;
        public event EventHandler AppAdverTitleTipUpChangedEvent;
        public event EventHandler AppAdverLeftUpChangedEvent;
        public event EventHandler AllAdverWinCompleteEvent;
        public event EventHandler MainWindowIsRenderedEvent;
        /// <summary>sender 为所选 EToolType</summary>
        public event EventHandler UseToolChoiceItemChangedEvent;

        private List<CLottDataItem> _lotteryData = new List<CLottDataItem>();
        private int _appAdverImgUpChanged;
        private bool _allAdverWinComplete, _mainWindowIsRendered;
        private EToolType _useToolChoiceItem;

        /// <summary>
        /// The event fires on every assignment, even of the same list; changing the list in place
        /// raises nothing.
        /// </summary>
        public List<CLottDataItem> LotteryData { get { return _lotteryData; } set { _lotteryData = value; Raise(LotteryDatacChangedEvent, this); } }

        /// <summary>1 标题广告、2 标题提示、3 左侧广告 更新</summary>
        public int AppAdverImgUpChanged
        {
            get { return _appAdverImgUpChanged; }
            set
            {
                _appAdverImgUpChanged = value;
                // The stored value picks the event: 2 raises the tip event, while 0 or 4 are
                // stored with no event, and assigning 1 twice raises the title event twice.
                switch (value)
                {
                    case 1: Raise(AppAdverTitleUpChangedEvent, this); break;
                    case 2: Raise(AppAdverTitleTipUpChangedEvent, this); break;
                    case 3: Raise(AppAdverLeftUpChangedEvent, this); break;
                }
            }
        }

        /// <summary>
        /// Like the other flags, this raises its event whether or not the value changed, so
        /// handlers must read the property.
        /// </summary>
        public bool AllAdverWinComplete { get { return _allAdverWinComplete; } set { _allAdverWinComplete = value; Raise(AllAdverWinCompleteEvent, this); } }
        public bool MainWindowIsRendered { get { return _mainWindowIsRendered; } set { _mainWindowIsRendered = value; Raise(MainWindowIsRenderedEvent, this); } }
        public EToolType UseToolChoiceItem { get { return _useToolChoiceItem; } set { _useToolChoiceItem = value; Raise(UseToolChoiceItemChangedEvent, value); } }

        /// <summary>
        /// Also used by the settings classes in Items.cs; a null handler means there are no
        /// subscribers, and the call is skipped.
        /// </summary>
        internal static void Raise(EventHandler handler, object sender)
        {
            if (handler != null) handler(sender, EventArgs.Empty);
        }
    }

    /// <summary>
    /// 服务器地址与本地文件路径（每个彩种一个目录，位于用户的应用程序数据目录下）
    /// </summary>
    public class HelpwinPath
    {
        /// <summary>服务器地址列表（由启动时的设置填入，以 / 结尾）</summary>
        public List<string> _SerAddress = new List<string>();
        /// <summary>测试连通后选定的服务器地址</summary>
        public string _WebAppUri = string.Empty;

        /// <summary>当前彩种的数据目录（不存在时创建）</summary>
        public string GameFolder
        {
            get
            {
                // For game type G this is the ApplicationData folder joined with ixdaDex and G;
                // CreateDirectory does nothing if the folder exists, so repeated reads succeed.
                string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ixdaDex", App.AppCoreProject.GameType.ToString());
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>
        /// Each path getter reads GameFolder, so asking for a path also creates the folder.
        /// </summary>
        public string _AdvMainFilePath { get { return Path.Combine(GameFolder, "AdvMain.dat"); } }
        public string _AdvTitleFilePath { get { return Path.Combine(GameFolder, "AdvTitle.dat"); } }
        public string _AdvTipFilePath { get { return Path.Combine(GameFolder, "AdvTip.dat"); } }
        public string _AdvLeftFilePath { get { return Path.Combine(GameFolder, "AdvLeft.dat"); } }
        public string _VoviteFilePath { get { return Path.Combine(GameFolder, "Vovite.dat"); } }
        public string _FormulaGifFilePath { get { return Path.Combine(GameFolder, "FormulaGif.dat"); } }
    }
}
