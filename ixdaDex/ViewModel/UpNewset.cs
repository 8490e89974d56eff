/*
 * Performs one poll of the server for new lottery draws per StartUp call, spacing calls by a delay
 * the server supplies. StartUp sleeps until that delay since the previous start has passed,
 * downloads the newest data with the last data tag, and stores it. It runs an index test when at
 * least two records were stored. The outcome is reported through UpCompleted as true, false or
 * null.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using kwBasemo;
using elreTra;
using elreTra.ProtocolArgs;

namespace ixdaDex.ViewModel
{
    internal class UpNewset
    {
        internal event EventHandler UpCompleted;

        DateTime _topDownTime;

        /// <summary>
        /// Sent with each request; starts empty and is replaced by the server's tag only after its
        /// data has been stored.
        /// </summary>
        public string _dataTag;
        private int nextDelay;
        public int _nextDelay
        {
            get
            {
                return nextDelay;
            }

            set
            {
                // Values below 1000 are raised to 1000, so a server value of 300 gives a 1000 ms
                // delay.
                nextDelay = value >= 1000 ? value : 1000;
            }
        }

        WebSerApp _web;
        public UpNewset()
        {
            _topDownTime = DateTime.Now;
            _nextDelay = 5000;
            _dataTag = string.Empty;
            _web = new WebSerApp();
        }


        internal void StartUp()
        {
            bool? result = null;
            try
            {
                //执行等待时间
                var delay = (int)(_nextDelay - (DateTime.Now.Subtract(_topDownTime)).TotalMilliseconds);
                // The wait is measured from the previous start: with _nextDelay 5000 and 1200 ms
                // elapsed the thread sleeps 3800 ms, and if more than 5000 ms have passed it does
                // not sleep.
                if (delay > 0)
                {
                    Thread.Sleep(delay);
                }
                _topDownTime = DateTime.Now;
                // When automatic updates are off no request is made and result stays null.
                if (App.AppCoreProject.AutoUpLottery)
                {
                    LotteryItems upInfo = LotteryUpNewest();             //获取服务器彩种包数据
                    // A null reply, including any exception during the download, counts as a
                    // failed poll.
                    if (upInfo == null)
                    {
                        result = false;
                        return;
                    }
                    result = true;
                    _nextDelay = upInfo.NextDelay;
                    if (upInfo.DataList != null && upInfo.DataList.Count >= 1)
                    {
                        // The tag is updated only when data arrives and is stored, and is sent back
                        // so the server can return only newer draws; a failed store (-1) counts as
                        // a failed poll and the same draws are asked for again.
                        var count = LotteryHelper.UpLotteryData(upInfo.DataList, true);
                        if (count < 0)
                        {
                            result = false;
                            return;
                        }
                        _dataTag = upInfo.DataTag;
                        if (count >= 2)                
                        {
                            LotteryIndexTest();                     //开奖指数测试
                        }
                       
                    }
                }
            }
            catch (Exception)
            {
                // An exception leaves result as it was: null, or true if the download had already
                // succeeded.
                return;
            }
            finally
            {
                // Raised from the finally, so the listener hears of every call, including ones
                // that threw.
                UpCompleted(result, new EventArgs());
            }
        }

        #region  下载彩种包升级数据
        private LotteryItems LotteryUpNewest()
        {
            try
            {
                var url = App.HelpwinPathProject._WebAppUri + "ser/vic/lottery/get/newest.ashx";
                var dic = new Dictionary<string, string>();
                dic.Add("game", App.AppCoreProject.GameType.ToString());
                dic.Add("datatag", _dataTag);
                // The timeout grows with the delay: 5000 or less gives 5000 ms, and 8000 gives
                // 10000 ms.
                var timeout = _nextDelay <= 5000 ? 5000 : _nextDelay + 2000;
                return _web.SerDown<LotteryItems>(url, dic, timeout, timeout);
            }
            catch (Exception)
            {
                return null;
            }
        }
        private void LotteryIndexTest()
        {
            var url = App.HelpwinPathProject._WebAppUri + "ser/vic/lottery/get/indextest.ashx";
            var dic = new Dictionary<string, string>();
            dic.Add("game", App.AppCoreProject.GameType.ToString());
            var lotteryList = _web.SerDown<List<LotteryItem>>(url, dic, 10000, 10000);
            // Stored with false rather than the true passed for the main download.
            if (lotteryList != null) LotteryHelper.UpLotteryData(lotteryList, false);

        }
        #endregion
    }
}
