/*
 * Rotates banner images inside a given Border, where each image can carry a URI that a click
 * opens. StartRun hooks the click handler and starts a background thread that walks the item list
 * through GetNext. It shows each image for its CloseSpan and then closes it for its NextSpan, with
 * UI work sent to the dispatcher. Before every change it waits while the mouse is over the parent
 * border. Close clears the source list and closes the image shown.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using elreTra;

namespace ixdaDex.View
{
    /// <summary>
    /// 广告控件
    /// </summary>
    public partial class TitleAdver : UserControl
    {
        private Thread _adverThread;//循环广告线程
        private Border _parentBorder;//广告所属的Boder
        private AdverImgList _imgSource;//广告来源

        public TitleAdver(Border border, AdverImgList imgSource)
        {
            InitializeComponent();

            _parentBorder = border;
            _imgSource = imgSource;
        }

        /// <summary>
        /// 启动广告播放
        /// </summary>
        internal void StartRun()
        {
            this.BT_AdvImg.MouseDown += new MouseButtonEventHandler(BT_AdvImg_MouseDown);

            // IsBackground lets the process exit without waiting for this rotation thread.
            _adverThread = new Thread(Start);
            _adverThread.IsBackground = true;
            _adverThread.Start();
        }

        /// <summary>
        /// 鼠标单击按钮时
        /// </summary>
        private void BT_AdvImg_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (this.BT_AdvImg.Tag != null)
            {
                ExtendedFun.OpenUri(this.BT_AdvImg.Tag.ToString());
            }
        }

        /// <summary>
        /// 开始广告
        /// </summary>
        private void Start(object state)
        {
            try
            {
                // Unlike the text rotation, the first image is shown at once, with no initial
                // delay.
                this.StartNextImg(_imgSource.GetNext(null));
            }
            catch (ThreadAbortException)
            {
            }
        }

        private void StartNextImg(AdverImgItem imgItem)
        {
            try
            {
                while (imgItem != null)
                {
                    this.SetImageChild(imgItem.ImgSource, imgItem.FileUri);
                    // A negative CloseSpan keeps the image up and ends the thread; otherwise it
                    // stays for CloseSpan milliseconds, e.g. 3000 for three seconds.
                    if (imgItem.CloseSpan < 0) return;
                    Thread.Sleep(imgItem.CloseSpan);

                    // With NextSpan zero, the next image replaces this one directly; a nonzero
                    // value first closes the image, and a negative one then stops the rotation.
                    if (imgItem.NextSpan != 0)
                    {
                        this.SetImageChild(null, null);

                        if (imgItem.NextSpan < 0) return;
                        Thread.Sleep(imgItem.NextSpan);
                    }
                    // Loops on to the next image, so a long rotation does not grow the stack.
                    imgItem = _imgSource.GetNext(imgItem);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 设置图像到界面
        /// </summary>
        private void SetImageChild(byte[] imgSource, string openUri)
        {
            // Reads IsMouseOver on the UI thread through Invoke; while the banner is hovered, the
            // change is retried every ten seconds.
            while (_parentBorder.Dispatcher.Invoke(new Func<bool>(() => _parentBorder.IsMouseOver)))
            {
                Thread.Sleep(10 * 1000);
            }

            // A null image marks a gap, so the GIF is closed rather than given a new source; the
            // Tag and cursor keep their previous values.
            if (imgSource != null)
            {//添加到界面上
                Application.Current.Dispatcher.Invoke((Action)delegate()
                {
                    this.BT_AdvImg.SetSource(imgSource);
                    this.BT_AdvImg.Tag = openUri;
                    this.BT_AdvImg.Cursor = string.IsNullOrEmpty(openUri) ? null : Cursors.Hand;
                });
            }
            else
            {
                Application.Current.Dispatcher.Invoke((Action)delegate()
                {
                    this.BT_AdvImg.CloseGIF();
                });
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        internal void Close()
        {
            // Clearing the list ends the rotation: the worker's next GetNext returns null.
            _imgSource.Clear();//清除缓存图片
            this.BT_AdvImg.CloseGIF();
            GC.ReRegisterForFinalize(this);
        }
    }
}
