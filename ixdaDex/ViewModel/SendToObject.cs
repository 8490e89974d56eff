using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using kwBasemo;
using kwCplan;

namespace ixdaDex.ViewModel
{
    /// <summary>
    /// Sends a plan to a list of contacts once, after a delay, on a background thread.
    /// </summary>
    class SendToObject
    {
        internal event EventHandler SendCompleteResult;
        private System.Threading.Timer _threadTimer;
        private List<CSendsList> _qqSendsList;
        private object _sendObject;
        private int _sendSleep;

        internal void SendObject(List<CSendsList> qqSendsList, object sendObject, int delayTime, int sendSleep)
        {
            _qqSendsList = qqSendsList;
            _sendObject = sendObject;
            _sendSleep = sendSleep;
            // Period -1 makes the timer fire once, delayTime ms after this call; it is started only
            // once the field holds it, so a zero delay cannot reach TimerCall first.
            _threadTimer = new System.Threading.Timer(new System.Threading.TimerCallback(TimerCall), null, -1, -1);
            _threadTimer.Change(delayTime, -1);
        }
        private void TimerCall(object state)
        {
            // Stops the timer so the callback cannot run again, and releases it.
            _threadTimer.Change(-1, -1);
            _threadTimer.Dispose();
            var threadSend = new Thread(StartSendTo) { IsBackground = true };
            threadSend.Start();
        }
        private void StartSendTo(object state)
        {
            ICplan cplan = new Cplan();
            var error = cplan.SendToqq(_qqSendsList, _sendObject, _sendSleep);
            if (SendCompleteResult != null)
            {
                // The result is raised on the UI thread, with the error value passed as sender.
                Application.Current.Dispatcher.Invoke(
                    (Action)(() => SendCompleteResult.Invoke(error, new EventArgs())));
            }
        }
    }
}
