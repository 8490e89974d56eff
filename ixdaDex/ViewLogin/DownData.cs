/*
 * Drives the startup sequence that gathers server data before login. StartDown first limits
 * concurrent game instances, then asks UpApp for an update address. If an address comes back and
 * the updater executable exists, AppUpdate is raised. Otherwise SerUri resolves the web service
 * address, and StartLoading posts the user-load request. A good response fills AppCoreProject's
 * shared state and raises DownCompleted. Any failure retries once before the cannot-obtain-service
 * tip is reported through DownResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Diagnostics;
using System.Threading;
using elreTra;
using elreTra.UpApp;
using kwBasety;
using kwBasety.Enums;
using kwBasety.Classs;
using static kwBasemo.App;
using kwCon;
using kwCpapi;

namespace ixdaDex.ViewLogin 
{
    /// <summary>
    /// 获取下载数据 
    /// </summary>
    internal class DownData
    {        
        /// <summary>
        /// 载入状态事件
        /// </summary>
        internal event DownEvent DownResult;
        /// <summary>
        /// 加载结束或请求在线验证
        /// </summary>
        internal event EventHandler DownCompleted;
        /// <summary>
        /// 请求更新程序
        /// </summary>
        internal event AppUpdateEvent AppUpdate;
       
        private bool _isUserStartApp;
        /// <summary>
        /// Counts StartLoading calls: the first two send a request and the third reports failure,
        /// so one start allows exactly one retry.
        /// </summary>
        private int _loadingIndex;
        /// <summary>
        /// Both wait loops measure from this start time, so the delays they enforce are totals
        /// since StartDown rather than extra time after the failure.
        /// </summary>
        private DateTime _startLoadTime; //记录程序请求发起时间

        public DownData(bool isUserStartApp) 
        {
            _isUserStartApp = isUserStartApp;
            _loadingIndex = 0;
        }
        #region 事件
        /// <summary>
        /// 发起请求
        /// </summary>
        /// <param name="obj">数据集</param>
        internal void StartDown(object obj)
        {
             _startLoadTime = DateTime.Now;
            //获取是否由游戏启动 
            var games = Enum.GetValues(typeof(EGameType)).Cast<EGameType>().Select(a => a.ToDescription());
            // All running instances of this same executable, this one included, are compared by
            // window title against each game's description. Intersect keeps distinct values, so
            // Count counts distinct matching titles, not processes. For example, six instances
            // each showing a different game give 6 and block loading, while six showing the same
            // game give 1.
            var results = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName)
                .Select(a => a.MainWindowTitle);
            var result = games.Intersect(results);
            if (result != null && result.Count() > 5)
            {
                // Blocks the calling thread in 100 ms steps until 3000 ms after the start. A check
                // that finished after 200 ms therefore sleeps about 2.8 s more before the error
                // tip is raised.
                while (DateTime.Now.Subtract(_startLoadTime).TotalMilliseconds < 3000)
                {
                    Thread.Sleep(100);
                }
                DownResult("center.NotLoaderNew", true);
                return;
            }
            // Reports a progress tip (serError false), then continues asynchronously in
            // ser_UpAppCompleted once UpApp returns an update address.
            DownResult("center.LoadResourcesNew", false);

            var sw = new UpApp();
            sw.UpAppCompleted += ser_UpAppCompleted;
            sw.GetUpAppUri();
        }
        /// <summary>
        /// 请求返回更新地址
        /// </summary>
        private void ser_UpAppCompleted(object sender, EventArgs e)
        {
            // The update address arrives as the sender object's string form. An update is offered
            // only when that string is non-empty and the updater exe is present in the base
            // directory; otherwise startup proceeds to the server address lookup.
            var upAppUri = sender.ToString();
            var upFilePath = AppDomain.CurrentDomain.BaseDirectory + UpApp.UpAppExeName;
            if (!string.IsNullOrEmpty(upAppUri) && System.IO.File.Exists(upFilePath))
            {
                AppUpdate(upAppUri, upFilePath);
            }
            else
            {
                var ser = new SerUri();
                ser.SerUriCompleted += ser_SerUriCompleted;
                ser.GetSerUri(HelpwinPathProject._SerAddress);
            }
        }
        /// <summary>
        /// 分配函数返回结果
        /// </summary>
        private void ser_SerUriCompleted(string serUri)
        {
            // The resolved address must be stored before StartLoading, because StartLoading builds
            // the request URL from this shared value.
            HelpwinPathProject._WebAppUri = serUri;
            StartLoading();
        }
        /// <summary>
        /// 开始加载数据
        /// </summary>
        private void StartLoading()
        {
            // The counter is incremented before the test, so calls 1 and 2 send a request and call
            // 3 falls to the failure branch.
            _loadingIndex++;
            if (_loadingIndex <= 2)
            {                
                //获取当前验证程序版本号
                var appVersion = ((System.Reflection.AssemblyFileVersionAttribute)Application.ResourceAssembly.GetCustomAttributes(typeof(System.Reflection.AssemblyFileVersionAttribute), false)[0])
                    .Version;
                //异步下载服务器信息  
                var web = new WebSerApp();
                // Each attempt creates a fresh WebSerApp with its own subscription. The handler
                // removes that subscription, so it runs once per request.
                web.DownCompleted += web_DownCompleted;
                //添加发送参数
                var dict = new Dictionary<string, string>();
                //添加cpuid和硬盘序列号参数
                var cpzyrjTag = new SetingInfo().GetCpzyrjTag();
                dict.Add("PCID", cpzyrjTag);
                //添加客户端系统参数
                dict.Add("OS", System.Environment.OSVersion.VersionString);
                dict.Add("VERSION", appVersion);
                dict.Add("GAMETYPE", AppCoreProject.GameType.ToString());

                var url = HelpwinPathProject._WebAppUri
                      + "/AppPub.asmx/UserLoad";
                // The reply is delivered to web_DownCompleted, with the deserialized
                // UserLoadResult passed as the sender.
                web.SerDownAsyn<elreTra.ProtocolArgs.UserLoadResult>(url, dict, 20000, 20000);
            }
            else
            {
                // After two requests the start time is usually well past 2000 ms, so this wait
                // often ends immediately; it only pads failures that happen quickly.
                while (DateTime.Now.Subtract(_startLoadTime).TotalMilliseconds < 2000)
                {
                    Thread.Sleep(100);
                }
                DownResult("center.CannotObtainServiceNew", true);
            }
        } 
        /// <summary>
        /// 收到服务器响应的事件（超时或结果）
        /// </summary>
        private void web_DownCompleted(object sender, ServerArgs e)
        {
            e.Source.DownCompleted -= web_DownCompleted;
            try
            {
                // Success requires both an empty Error and a non-null result object; anything else
                // throws into the catch below, which retries.
                if (string.IsNullOrEmpty(e.Error) && sender != null)
                {
                    DownResult("center.VerifyLaunchLoginNew", false);
                    var result = (elreTra.ProtocolArgs.UserLoadResult)sender; 
                    //验证参数数据完整性
                    if (result.LotteryItems.Count <= 500)
                        throw new Exception("center.DataIntegrityWellNew");
                     
                    // The protocol objects are copied into the application's own types on
                    // AppCoreProject, which other parts of the program read after DownCompleted.
                    AppCoreProject.UserInfo = new UserInfo
                    {
                        PcID = result.UserInfo.PcID,
                        UserID = result.UserInfo.UserID,
                        GameType = result.UserInfo.GameType,
                        LoadTime = result.UserInfo.LoadTime
                    };

                    AppCoreProject.AppConfig = result.AppConfig.Select(a => new AppConfig { Tag = a.Tag, Value = a.Value }).ToList();
                    AppCoreProject.AppUris = result.AppUri.Select(a => new AppUri { Uri = a.Uri, UriName = a.UriName }).ToList();
                    AppCoreProject.AppEjects = result.AppEject.Select(a => new AppEject
                    {
                        WinTitle = a.WinTitle,
                        WinType = a.WinType,
                        WinHeight = a.WinHeight,
                        WinWidth = a.WinWidth,
                        ContentUri = a.ContentUri,
                        ContentText = a.ContentText
                    }).ToList();
                    AppCoreProject.AppEoticeTitle = result.AppEoticeTitle.Select(a => new AppEoticeTitle
                    {
                        EoticeTitle = a.EoticeTitle,
                        EoticeTitleStart = a.EoticeTitleStart,
                        EoticeType = a.EoticeType,
                        EoticeUri = a.EoticeUri
                    }).ToList();

                    // Ad slots are chosen by AdvType 0 through 5. Each slot is then paired with
                    // its own local file path in the ImgTestDown calls that follow.
                    AppCoreProject.AppAdverMain = SetAppAdver(result.AppAdver, 0);
                    AppCoreProject.AppAdverTitle = SetAppAdver(result.AppAdver, 1);
                    AppCoreProject.AppAdverTitleTip = SetAppAdver(result.AppAdver, 2);
                    AppCoreProject.AppAdverLeft = SetAppAdver(result.AppAdver, 3);
                    AppCoreProject.AppAdverVovite = SetAppAdver(result.AppAdver, 4);
                    AppCoreProject.AppAdverFormulaGif = SetAppAdver(result.AppAdver, 5);
                     
                    MainHelper.ImgTestDown(AppCoreProject.AppAdverMain, HelpwinPathProject._AdvMainFilePath);                    
                    MainHelper.ImgTestDown(AppCoreProject.AppAdverTitle, HelpwinPathProject._AdvTitleFilePath);
                    MainHelper.ImgTestDown(AppCoreProject.AppAdverTitleTip, HelpwinPathProject._AdvTipFilePath);
                    MainHelper.ImgTestDown(AppCoreProject.AppAdverLeft, HelpwinPathProject._AdvLeftFilePath);
                    MainHelper.ImgTestDown(AppCoreProject.AppAdverVovite, HelpwinPathProject._VoviteFilePath);
                    MainHelper.ImgTestDown(AppCoreProject.AppAdverFormulaGif, HelpwinPathProject._FormulaGifFilePath);

                    //将彩种结果加载到节点
                    LotteryHelper.ReplaceLotteryData(result.LotteryItems, false);
                    ((ISetingInfo)new SetingInfo()).SetMyBox(result.HotGame);
                    
                    // Raised with a null sender, and only after all shared state above has been
                    // assigned.
                    DownCompleted(null, new EventArgs());
                    return;
                }
                throw new Exception("center.VerifyLaunchFailureNew");
            }
            catch (Exception)
            {
                // Every exception, including the two thrown above, leads to a retry. The message
                // is discarded, so a second failure ends in the cannot-obtain-service tip.
                StartLoading();
            }
        }
        #endregion

        #region 功能
        /// <summary>
        /// Returns a copy of the first entry whose AdvType equals index. When none matches, it
        /// returns a placeholder with AdvType -1, empty strings and UseState false, so callers
        /// never receive null.
        /// </summary>
        private AppAdver SetAppAdver(List<elreTra.ProtocolArgs.AppAdver> list, int index)
        { 
            var adv = list.FirstOrDefault(a => a.AdvType == index);
            if (adv != null)
            { 
                return new AppAdver
                {
                    AdvType = adv.AdvType,
                    DownUri = adv.DownUri,
                    FileMD5 = adv.FileMD5,
                    UseState = adv.UseState
                };
            }
            return new AppAdver
            {
                AdvType = -1,
                FileMD5 = string.Empty,
                DownUri = string.Empty,
                UseState = false
            }; 
        } 
        #endregion

        internal delegate void AppUpdateEvent(string upAppUri, string upFilePath);
        /// <summary>
        /// serError is true for the tips that end loading (the instance limit and the service
        /// failure) and false for progress tips.
        /// </summary>
        internal delegate void DownEvent(string tip, bool serError);
    }
}
