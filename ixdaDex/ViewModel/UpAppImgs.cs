/*
 * Periodically asks a web service for the current advertisement records and refreshes each locally
 * held advertisement whose server record differs. StartUp creates a timer. Each timer tick builds
 * a request from the machine code, game type and program file version, then starts an asynchronous
 * download. The completion handler compares six held adverts in App.AppCoreProject with the server
 * list by AdvType. It replaces each changed one, calls MainHelper.ImgTestDown with that advert's
 * file path and, for five of them, publishes a change code on the dispatcher thread. Any exception
 * in the handler is caught and ignored, so updates stop where it occurred until the next tick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using kwBasety.Classs;
using elreTra;
using kwBasemo;
using kwBasety.Static;
using ProtocolArgs = elreTra.ProtocolArgs;

namespace ixdaDex.ViewModel
{
    /// <summary>
    /// 更新广告页，通知服务器 程序-Ver 广告-Ver
    /// 自动更新广告文件
    /// </summary>
    class UpAppImgs
    {
        /// <summary>
        /// Kept in a field so the System.Threading.Timer stays referenced while this object lives.
        /// </summary>
        private Timer _timer;

        /// <summary>
        /// 启动时检测
        /// </summary>
        internal void StartUp()
        {
            // Due time 60000 ms and period 180000 ms give a first check one minute after StartUp,
            // then one every three minutes.
            _timer = new Timer(TimerTick, null, 1000 * 60 * 1, 1000 * 60 * 3);//1分钟以后第一次更新，之后每180秒再次更新
        }
        /// <summary>
        /// 测试广告
        /// </summary>
        private void TestAdverImg()
        {
            // The program version sent to the server comes from AssemblyFileVersionAttribute, not
            // the assembly version.
            string appVersion = Application.ResourceAssembly.GetCustomAttributes(typeof(System.Reflection.AssemblyFileVersionAttribute), false).OfType<System.Reflection.AssemblyFileVersionAttribute>().First().Version;
            var url = App.HelpwinPathProject._WebAppUri + GlobalMemory._WebAppUri_AppAdverState;
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add(GlobalMemory._WebAppUriParaName_PCID, App.AppCoreProject.UserInfo.PcID);//机器码
            parameters.Add(GlobalMemory._WebAppUriParaName_GameType, App.AppCoreProject.GameType.ToString());//赌场类型ID
            parameters.Add(GlobalMemory._WebAppUriParaName_AppVer, appVersion);//程序版本

            WebSerApp web = new WebSerApp();
            web.DownCompleted += new WebSerApp.DelegateDownData(web_DownCompleted);
            // Returns before the reply arrives; web_DownCompleted later receives the deserialized
            // list as its sender argument.
            web.SerDownAsyn<List<ProtocolArgs.AppAdver>>(url, parameters);//异步
        }

        /// <summary>
        /// 验证下载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void web_DownCompleted(object sender, ServerArgs e)
        {
            // Unsubscribes first, so the one-off WebSerApp instance holds no handler once its
            // reply is handled.
            e.Source.DownCompleted -= web_DownCompleted;//摘除交易事件
            try
            {
                // Only a reply with empty error text and a non-null payload is processed;
                // otherwise nothing changes until the next tick.
                if (string.IsNullOrEmpty(e.Error) && sender != null)
                {
                    // If the payload is another type, this yields null and TestAppImg's
                    // FirstOrDefault throws, which the catch below absorbs.
                    List<ProtocolArgs.AppAdver> serverAdvers = sender as List<ProtocolArgs.AppAdver>;

                    AppAdver changedAdver;
                    //主广告
                    changedAdver = TestAppImg(App.AppCoreProject.AppAdverMain, serverAdvers);
                    if (changedAdver != null)
                    {
                        App.AppCoreProject.AppAdverMain = changedAdver;
                        MainHelper.ImgTestDown(App.AppCoreProject.AppAdverMain, App.HelpwinPathProject._AdvMainFilePath);
                    }

                    //标题
                    changedAdver = TestAppImg(App.AppCoreProject.AppAdverTitle, serverAdvers);
                    if (changedAdver != null)
                    {
                        App.AppCoreProject.AppAdverTitle = changedAdver;
                        MainHelper.ImgTestDown(App.AppCoreProject.AppAdverTitle, App.HelpwinPathProject._AdvTitleFilePath);
                        // Code 1 marks the title image; codes 2 to 5 follow for the other adverts
                        // in the order below.
                        AppAdverImgUpChangedEvent(1);
                    }

                    //标题提示
                    changedAdver = TestAppImg(App.AppCoreProject.AppAdverTitleTip, serverAdvers);
                    if (changedAdver != null)
                    {
                        App.AppCoreProject.AppAdverTitleTip = changedAdver;
                        MainHelper.ImgTestDown(App.AppCoreProject.AppAdverTitleTip, App.HelpwinPathProject._AdvTipFilePath);
                        AppAdverImgUpChangedEvent(2);
                    }
                    //左侧
                    changedAdver = TestAppImg(App.AppCoreProject.AppAdverLeft, serverAdvers);
                    if (changedAdver != null)
                    {
                        App.AppCoreProject.AppAdverLeft = changedAdver;
                        MainHelper.ImgTestDown(App.AppCoreProject.AppAdverLeft, App.HelpwinPathProject._AdvLeftFilePath);
                        AppAdverImgUpChangedEvent(3);
                    }
                    //投注记录
                    changedAdver = TestAppImg(App.AppCoreProject.AppAdverVovite, serverAdvers);
                    if (changedAdver != null)
                    {
                        App.AppCoreProject.AppAdverVovite = changedAdver;
                        MainHelper.ImgTestDown(App.AppCoreProject.AppAdverVovite, App.HelpwinPathProject._VoviteFilePath);
                        AppAdverImgUpChangedEvent(4);
                    }
                    //投資公式
                    changedAdver = TestAppImg(App.AppCoreProject.AppAdverFormulaGif, serverAdvers);
                    if (changedAdver != null)
                    {
                        App.AppCoreProject.AppAdverFormulaGif = changedAdver;
                        MainHelper.ImgTestDown(App.AppCoreProject.AppAdverFormulaGif, App.HelpwinPathProject._FormulaGifFilePath);
                        AppAdverImgUpChangedEvent(5);
                    }



                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 测试单个广告
        /// </summary>
        /// <param name="appImg"></param>
        private AppAdver TestAppImg(AppAdver appImg, List<ProtocolArgs.AppAdver> list)
        {
            // Picks the first server entry with the same AdvType as the held advert.
            var serverAdver = list.FirstOrDefault(p=> p.AdvType == appImg?.AdvType);
            // A difference in any of DownUri, FileMD5 or UseState makes the joined strings differ;
            // a missing server entry or a null held advert skips the update.
            if (serverAdver != null && appImg != null && !string.Concat(appImg.DownUri, appImg.FileMD5, appImg.UseState).Equals(string.Concat(serverAdver.DownUri, serverAdver.FileMD5, serverAdver.UseState)))
            {
                // Returns a new object, so the caller replaces the App property instead of
                // changing the held instance.
                return new AppAdver()
                {
                    AdvType = serverAdver.AdvType,
                    DownUri = serverAdver.DownUri,
                    FileMD5 = serverAdver.FileMD5,
                    UseState = serverAdver.UseState
                };//更新文件
            }
            // Null tells the caller the advert is unchanged and nothing is downloaded or
            // published.
            return null;
        }
        /// <summary>
        /// 定时器回调
        /// </summary>
        /// <param name="state"></param>
        private void TimerTick(object state)
        {
            // Forces a full garbage collection before each check, on the timer's thread-pool
            // thread.
            GC.Collect();//清理一下
            TestAdverImg();//测试广告
        }

        /// <summary>
        /// 广告更新了
        /// </summary>
        /// <param name="upType">1-标题;2-标题提示;3-左侧广告;4-投注记录;5-投资公式</param>
        private void AppAdverImgUpChangedEvent(int upType)
        {
            // Invoke runs the write on the application's dispatcher thread and waits for it, so
            // views bound to AppAdverImgUpChanged see the change from the UI thread.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                App.AppCoreProject.AppAdverImgUpChanged = upType;
            }));
        }
    }
}
