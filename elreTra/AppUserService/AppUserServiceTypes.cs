/*
 * Defines the data contracts and the asynchronous completion arguments for the user service
 * client. Each contract's Name and Namespace must match what the service sends, or
 * DataContractSerializer leaves the members unset. ResultCompletedEventArgs<T> keeps the raw
 * results array from the call and casts its first element only when Result is read; each subclass
 * just fixes T for one operation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace elreTra.AppUserService
{
    /// <summary>
    /// The namespace string is part of the wire format, so it stays verbatim even though these
    /// types live in a different C# namespace.
    /// </summary>
    [DataContract(Name = "SAppUri", Namespace = "http://schemas.datacontract.org/2004/07/Quavitor.FreeUserSer.Connects")]
    public class SAppUri
    {
        [DataMember]
        public string Uri { get; set; }

        [DataMember]
        public string UriName { get; set; }
    }

    [DataContract(Name = "LotteryData", Namespace = "http://schemas.datacontract.org/2004/07/Quavitor.FreeUserSer.Connects")]
    public class LotteryData
    {
        [DataMember]
        public string Expect { get; set; }

        [DataMember]
        public string OpenCode { get; set; }

        [DataMember]
        public string OpenTime { get; set; }
    }

    [DataContract(Name = "LotteryDataCache", Namespace = "http://schemas.datacontract.org/2004/07/Quavitor.FreeUserSer.Connects")]
    public class LotteryDataCache
    {
        /// <summary>
        /// Carries a batch of draws together with a tag and a delay; LotteryItems in the protocol
        /// types has the same three members.
        /// </summary>
        [DataMember]
        public List<LotteryData> DataList { get; set; }

        [DataMember]
        public string DataTag { get; set; }

        [DataMember]
        public int NextDelay { get; set; }
    }

    [DataContract(Name = "SUserState", Namespace = "http://schemas.datacontract.org/2004/07/Quavitor.FreeUserSer.Connects")]
    public class SUserState
    {
        [DataMember]
        public string StateMessage { get; set; }

        [DataMember]
        public bool UserState { get; set; }
    }

    /// <summary>
    /// 异步调用完成参数:Result 为服务返回值
    /// </summary>
    public class ResultCompletedEventArgs<T> : AsyncCompletedEventArgs
    {
        /// <summary>
        /// Holds the values returned by the End call in the order the proxy produced them; only
        /// index 0 is read.
        /// </summary>
        private object[] results;

        public ResultCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public T Result
        {
            get
            {
                // Throws before any cast when the call failed or was cancelled, so a completion
                // handler should check Error and Cancelled before reading Result.
                base.RaiseExceptionIfNecessary();
                // The cast is checked only at run time, so a returned object of another type
                // throws InvalidCastException here rather than in the constructor.
                return (T)this.results[0];
            }
        }
    }

    /// <summary>
    /// There is one subclass for each operation that returns a value; FreeUserOut returns void and
    /// so has none.
    /// </summary>
    public class UserLoadingPackCompletedEventArgs : ResultCompletedEventArgs<SUserLoadPackBack>
    {
        public UserLoadingPackCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class FreeUserReportCompletedEventArgs : ResultCompletedEventArgs<SUserState>
    {
        public FreeUserReportCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetLotteryIndexCompletedEventArgs : ResultCompletedEventArgs<List<LotteryData>>
    {
        public GetLotteryIndexCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetLotteryNewstCompletedEventArgs : ResultCompletedEventArgs<List<LotteryData>>
    {
        public GetLotteryNewstCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetLotteryAllCompletedEventArgs : ResultCompletedEventArgs<List<LotteryData>>
    {
        public GetLotteryAllCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetLotteryNewestCompletedEventArgs : ResultCompletedEventArgs<LotteryDataCache>
    {
        public GetLotteryNewestCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetLotteryIndexsCompletedEventArgs : ResultCompletedEventArgs<List<LotteryData>>
    {
        public GetLotteryIndexsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
}
