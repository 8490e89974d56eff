/*
 * Keeps lottery data polling running without end: each poll of UpNewset runs on a task, and its
 * completion handler starts the next one. Failed polls are counted, and at set counts the server
 * address is fetched again and stored for later requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using kwBasemo;
using elreTra.UpApp;
using kwControl;

namespace ixdaDex.ViewModel
{
    class UpLottery
    {
        private UpNewset _upNewset;
        private int _serErrorCount;
        /// <summary>
        /// Failure counts at which the server address is refreshed, such as the 10th and 30th
        /// failure in a row; the largest value also caps the counting.
        /// </summary>
        private List<int> _serErrorNumber;      //服务器自动升级限制错误次数

        internal void StartUpDate()
        {
            _upNewset = new UpNewset();
            _upNewset.UpCompleted += _upNewset_UpCompleted;
            _serErrorCount = 0;
            _serErrorNumber = new List<int> { 10, 30, 60, 100, 200, 320, 640, 1280, 2560, 5120, 10240, 20480, 40960, 81888, 200000 };
            StartUpTask();
        }
        private void StartUpTask()
        {
            {
                Task.Factory.StartNew(() => {

                    _upNewset.StartUp();

                }
                );

            }
        }
        private void _upNewset_UpCompleted(object sender, EventArgs e)
        {
            try
            {
                var isupSucceed = (bool?)sender;
                // A null result, from a poll skipped because automatic updates are off or cut
                // short by an exception, neither resets nor counts a failure.
                if (isupSucceed == true)
                {
                    _serErrorCount = 0;
                    return;
                }
                // Once the count passes 200000 it stops rising, so no further address refreshes
                // happen until a success resets it.
                if (isupSucceed == false && _serErrorCount <= _serErrorNumber.Max())
                {
                    _serErrorCount++;
                    if (_serErrorNumber.Contains(_serErrorCount))
                    {
                        SerUri ser = new SerUri();
                        ser.SerUriCompleted += ser_SerUriCompleted;
                        ser.GetSerUri(App.HelpwinPathProject._SerAddress);
                    }
                }
            }
            finally
            {
                // Always queues the next poll, even if the code above throws; UpNewset.StartUp
                // itself waits out the delay between polls.
                StartUpTask();
            }
        }
        void ser_SerUriCompleted(string serUri)
        {
            // The new address becomes the base for UpNewset's later request URLs.
            App.HelpwinPathProject._WebAppUri = serUri;
        }
    }
}
