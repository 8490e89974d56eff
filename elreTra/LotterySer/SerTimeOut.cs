/*
 * Tracks commands that await a reply and raises SerTimeOutCompleted for each one whose own span
 * has elapsed. Add records Index, State, send time and a span, using the constructor's span when
 * outTime is null; Remove drops the first matching entry once a reply or error arrives. A
 * threading timer polls the list under the same lock as Add and Remove, and removes each expired
 * entry before raising the event, so a given entry fires at most once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace elreTra.LotterySer
{
    public class SerTimeOut
    {
        private object _listLock;
        private List<CommandTimeOutToken> _list;
        private Timer _timer;
        internal event TimeOutCommandEvent SerTimeOutCompleted;
        internal delegate void TimeOutCommandEvent(short index, string state);

        private int _timeOutSpan { get; set; }
        public SerTimeOut(int timeOutSpan)
        {
            _listLock = new object();
            _list = new List<CommandTimeOutToken>();
            _timeOutSpan = timeOutSpan;

            _timer = new Timer(this.TimerCallback_TimeOut);

            // First check after 3000 ms, then every 1000 ms, so expiry is seen up to about a
            // second late: a 20000 ms span sent at t=0 fires on the first tick at or after 20 s.
            _timer.Change(3000, 1000);
        }

        private void TimerCallback_TimeOut(object state)
        {
            lock (_listLock)
            {
                // The expired entries are copied with ToList first so the list can be modified
                // inside the loop.
                foreach (var item in _list.Where(a => DateTime.Now.Subtract(a.SendTime).TotalMilliseconds >= a.TimeOutSpan).ToList())
                {
                    _list.Remove(item);
                    // Handlers run on the timer thread while the list lock is still held.
                    this.SerTimeOutCompleted(item.Index, item.State);
                }
            }
        }

        public void Add(short index, string state, int? outTime)
        {
            lock (_listLock)
            {
                // No duplicate check here, so the same Index and State can be tracked more than
                // once.
                this._list.Add(new CommandTimeOutToken
                {
                    Index = index,
                    State = state,
                    TimeOutSpan = !outTime.HasValue ? _timeOutSpan : outTime.Value,
                    SendTime = System.DateTime.Now,
                });
            }
        }
        public void Remove(short index, string state)
        {
            lock (_listLock)
            {
                // Only the first match is removed; State null and "" are treated as equal.
                var token = _list.FirstOrDefault(a => a.Index == index && StringEquals(a.State, state));
                if (token != null)
                {
                    _list.Remove(token);
                }
            }
        }
        private bool StringEquals(string a, string b)
        {
            if (string.IsNullOrEmpty(a) && string.IsNullOrEmpty(b))
            {
                return true;
            }
            return string.Equals(a, b);
        }

        private class CommandTimeOutToken
        {
            public short Index { get; set; }
            public string State { get; set; }

            public DateTime SendTime { get; set; }

            public int TimeOutSpan { get; set; }
        }
    }
}
