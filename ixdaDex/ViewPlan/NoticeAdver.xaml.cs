/*
 * Shows a rotating image advert inside a host grid, driven by a background worker thread. StartRun
 * reads the two storyboards from the control's resources and starts the worker. The worker waits
 * 20 seconds and then walks the AdverImgList with GetNext. For each image it shows the picture,
 * holds it for CloseSpan, may hide it for NextSpan, and then moves on. Every UI change is
 * marshalled to the dispatcher, and the worker pauses while the mouse is over the host grid. The
 * click handlers replay the same storyboards, so they rely on StartRun having run first.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using kwBasemo;
using kwBasety.Structs;
using elreTra;
using kwControl;

namespace ixdaDex.ViewPlan
{
    public partial class NoticeAdver
    {
        /// <summary>
        /// Host grid whose IsMouseOver state holds back every image change while the user is
        /// pointing at it.
        /// </summary>
        private readonly Grid              _parentGrid;
        private readonly AdverImgList      _imgSource;
        /// <summary>
        /// Show and hide storyboards; both stay null until StartRun reads them from Resources, so
        /// the handlers below need StartRun to have run.
        /// </summary>
        private          Storyboard        _storyTop;
        private          Storyboard        _storyDown;

        /// <summary>
        /// 图片广告窗口显示的线程
        /// </summary>
        private Thread _adverThread = null;

        #region  构造函数
        /// <summary>
        /// 图片广告窗口
        /// </summary>
        /// <param name="grid">窗口初始化的容器集</param>
        /// <param name="adverImgList">图片广告容器集</param>
        public NoticeAdver(Grid grid, AdverImgList adverImgList)
        {
            InitializeComponent();

            _parentGrid = grid;
            _imgSource = adverImgList;
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// 动画开始执行
        /// </summary>
        internal void StartRun()
        {
            _storyTop = (Storyboard)Resources["XM_StoryBoardTop"];
            _storyDown = (Storyboard)Resources["XM_StoryBoardDown"];

            // Start takes an object parameter, so it binds as a parameterized thread start and
            // receives null; IsBackground lets the process exit without waiting for the rotation.
            _adverThread = new Thread(Start);
            _adverThread.IsBackground = true;
            _adverThread.Start();
        }

        /// <summary>
        /// 开始执行，第一个图片跳出
        /// </summary>
        private void Start(object state)
        {
            try
            {
                // The first image appears only after a 20 second (20000 ms) delay; GetNext(null)
                // asks the list for its first item.
                Thread.Sleep(20000);
                StartNextImg(_imgSource.GetNext(null));
            }
            catch (ThreadAbortException)
            {
            }
        }

        /// <summary>
        /// 启动下一个图片跳出
        /// </summary>
        /// <param name="imgItem">图片对象</param>
        private void StartNextImg(AdverImgItem imgItem)
        {
            try
            {
                while (imgItem != null)
                {
                    SetImageChildThread(imgItem.ImgSource, imgItem.FileUri);
                    // A negative CloseSpan leaves this image on screen and ends the worker without
                    // hiding it.
                    if (imgItem.CloseSpan < 0)
                    {
                        return;
                    }
                    Thread.Sleep(imgItem.CloseSpan);
                    // A NextSpan of 0 skips the hide step, so the next image replaces this one
                    // directly. For example, CloseSpan 5000 with NextSpan 0 shows each image for 5
                    // s back to back, while NextSpan 3000 adds a 3 s hidden gap.
                    if (imgItem.NextSpan != 0)
                    {
                        SetImageChildThread(null, null);
                        // A negative NextSpan hides the current image and then stops the rotation.
                        if (imgItem.NextSpan < 0)
                        {
                            return;
                        }
                        Thread.Sleep(imgItem.NextSpan);
                    }
                    // Each image loops on to the next, so the cycle ends only when GetNext
                    // returns null or a negative span is met.
                    imgItem = _imgSource.GetNext(imgItem);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 设置图片窗口的内容
        /// </summary>
        /// <param name="imgSource">图片内容</param>
        /// <param name="openUri">图片点击打开的网址</param>
        private void SetImageChildThread(byte[] imgSource, string openUri)
        {

            // Polls every 15 seconds while the pointer is over the host grid, so an image being
            // looked at is neither swapped nor hidden; the check itself runs on the grid's
            // dispatcher.
            while (_parentGrid.Dispatcher.Invoke(new Func<bool>(() => _parentGrid.IsMouseOver)))
            {
                Thread.Sleep(15000);
            }

            // A null image means hide: the panel button is shown and the down storyboard runs.
            // Otherwise the image and its link are set, with a hand cursor only when a link
            // exists, before the top storyboard plays.
            if (imgSource != null)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    BT_AdverImg.SetSource(imgSource);
                    BT_AdverImg.Tag = openUri;
                    BT_AdverImg.Cursor = string.IsNullOrEmpty(openUri) ? null : Cursors.Hand;
                    _storyTop.Begin();
                }));
            }
            else
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    P_ImgDisButton.Visibility = Visibility.Visible;
                    _storyDown.Begin();
                }));
            }

        }

        #endregion

        #region 事件

        /// <summary>
        /// 图片广告的关闭事件
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Same hide as the worker's null-image path, but the worker keeps running and can
            // still show the next image later.
            P_ImgDisButton.Visibility = Visibility.Visible;
            _storyDown.Begin();
        }

        /// <summary>
        /// 图片广告的打开图片事件
        /// </summary>
        private void Menu_Button_OpenImg(object sender, RoutedEventArgs e)
        {
            // Replays the show storyboard over whichever image was set last.
            _storyTop.Begin();
        }

        /// <summary>
        /// 图片广告的鼠标点击图片打开网址事件
        /// </summary>
        private void BT_AdverImg_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Tag holds the link of the last image shown; hiding does not clear it, and it is null
            // when that item had no link.
            if (BT_AdverImg.Tag != null)
            {
                ExtendedFun.OpenUri(BT_AdverImg.Tag.ToString());
            }
        }
        #endregion

        /// <summary>
        /// 关闭后台线程
        /// </summary>
        internal void Close()
        {
            // Clearing the list ends the rotation: the worker's next GetNext returns null.
            _imgSource.Clear();
            BT_AdverImg.CloseGIF();
            GC.ReRegisterForFinalize(this);
        }
    }
}
