/*
 * Shows a rotating line of text tips inside a given Border, where each tip can carry a URI that a
 * click opens. StartRun hooks the click handler and starts a background thread. That thread waits
 * ten seconds, then walks the item list through GetNext, showing each tip for its CloseSpan and
 * blanking it for its NextSpan. Text changes are sent to the dispatcher, and each change waits
 * while the mouse is over the parent border. Close clears the source list and resets the text
 * block.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading;
using elreTra;

namespace ixdaDex.View
{
    /// <summary>
    /// 文本广告
    /// </summary>
    public partial class TextAdver : UserControl
    {
        private Thread _adverThread;//循环广告线程
        private Border _parentBorder;//广告所属的Boder
        private AdverImgList _imgSource;//广告来源

        public TextAdver(Border border, AdverImgList imgSource)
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
            this.TB_TipText.MouseDown += new MouseButtonEventHandler(TB_TipText_MouseDown);

            // IsBackground lets the process exit without waiting for this thread, which sleeps
            // between tips for as long as the list yields items.
            _adverThread = new Thread(Start);
            _adverThread.IsBackground = true;
            _adverThread.Start();
        }

        /// <summary>
        /// 鼠标单击按钮时
        /// </summary>
        private void TB_TipText_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Tag holds the URI of the tip now shown; a blank gap sets it to null, so clicks
            // during a gap do nothing.
            if (this.TB_TipText.Tag != null)
            {
                ExtendedFun.OpenUri(this.TB_TipText.Tag.ToString());
            }
        }

        /// <summary>
        /// 开始广告
        /// </summary>
        private void Start(object state)
        {
            try
            {
                Thread.Sleep(10 * 1000);
                this.StartNextText(_imgSource.GetNext(null));
            }
            catch (ThreadAbortException)
            {
            }
        }

        private void StartNextText(AdverImgItem tipItem)
        {
            try
            {
                while (tipItem != null)
                {
                    this.SetImageChildThread(tipItem.TipText, tipItem.FileUri);
                    // A negative CloseSpan leaves this tip shown for good and ends the rotation;
                    // otherwise the tip stays for CloseSpan milliseconds, e.g. 5000 for five
                    // seconds.
                    if (tipItem.CloseSpan < 0) return;
                    Thread.Sleep(tipItem.CloseSpan);

                    // A NextSpan of zero goes straight to the next tip with no blank gap; a
                    // nonzero value blanks the text first, and a negative one then stops the
                    // rotation.
                    if (tipItem.NextSpan != 0)
                    {
                        this.SetImageChildThread(null, null);

                        if (tipItem.NextSpan < 0) return;
                        Thread.Sleep(tipItem.NextSpan);
                    }
                    // Loops on to the next item, so the stack does not grow while the rotation runs.
                    tipItem = _imgSource.GetNext(tipItem);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 设置图像到界面，在多线程中
        /// </summary>
        private void SetImageChildThread(string tipText, string openUri)
        {
            // Reads IsMouseOver on the UI thread through Invoke; while the pointer is over the
            // border, the change is retried every ten seconds, so a hovered tip is not replaced.
            while (_parentBorder.Dispatcher.Invoke(new Func<bool>(() => _parentBorder.IsMouseOver)))
            {
                Thread.Sleep(10 * 1000);
            }

            //添加到界面上
            Application.Current.Dispatcher.Invoke((Action)delegate()
            {
                this.TB_TipText.Text = tipText;
                this.TB_TipText.Tag = openUri;
                // The hand cursor appears only when the tip has a link to open.
                this.TB_TipText.Cursor = string.IsNullOrEmpty(openUri) ? null : Cursors.Hand;
            });
        }

        /// <summary>
        /// 关闭
        /// </summary>
        internal void Close()
        {
            // Clearing the list ends the rotation: the worker's next GetNext returns null.
            _imgSource.Clear();
            this.TB_TipText.Text = string.Empty;
            this.TB_TipText.Tag = string.Empty;
            this.TB_TipText.Cursor = null;
            GC.ReRegisterForFinalize(this);
        }
    }
}
