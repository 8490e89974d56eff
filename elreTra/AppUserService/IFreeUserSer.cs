/*
 * Declares the service contract for the user service, and every operation is exposed both as a
 * synchronous method and as a Begin/End pair. WCF maps a Begin method marked AsyncPattern,
 * together with its End method, onto the same message as the synchronous operation, so both forms
 * share one action name.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace elreTra.AppUserService
{
    /// <summary>
    /// FreeUserSer 服务契约(默认命名:http://tempuri.org/IFreeUserSer/操作名)
    /// </summary>
    [ServiceContract(Namespace = "http://tempuri.org/", Name = "IFreeUserSer")]
    public interface IFreeUserSer
    {
        [OperationContract]
        SUserLoadPackBack UserLoadingPack(SLoadInfo loadInfo);
        /// <summary>
        /// The End method carries no OperationContract attribute and takes the IAsyncResult
        /// returned by Begin; the asyncState passed to Begin comes back in that result.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginUserLoadingPack(SLoadInfo loadInfo, AsyncCallback callback, object asyncState);
        SUserLoadPackBack EndUserLoadingPack(IAsyncResult result);

        [OperationContract]
        SUserState FreeUserReport(SUserInfo userInfo);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginFreeUserReport(SUserInfo userInfo, AsyncCallback callback, object asyncState);
        SUserState EndFreeUserReport(IAsyncResult result);

        /// <summary>
        /// Returns nothing, so the asynchronous form completes with no result value.
        /// </summary>
        [OperationContract]
        void FreeUserOut(SUserInfo userInfo);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginFreeUserOut(SUserInfo userInfo, AsyncCallback callback, object asyncState);
        void EndFreeUserOut(IAsyncResult result);

        /// <summary>
        /// Every lottery query takes the user info first; GetLotteryIndex and GetLotteryIndexs
        /// differ in the name of their issue argument, which becomes the parameter's element name
        /// in the message.
        /// </summary>
        [OperationContract]
        List<LotteryData> GetLotteryIndex(SUserInfo userInfo, string startIndexIusse);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetLotteryIndex(SUserInfo userInfo, string startIndexIusse, AsyncCallback callback, object asyncState);
        List<LotteryData> EndGetLotteryIndex(IAsyncResult result);

        [OperationContract]
        List<LotteryData> GetLotteryNewst(SUserInfo userInfo);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetLotteryNewst(SUserInfo userInfo, AsyncCallback callback, object asyncState);
        List<LotteryData> EndGetLotteryNewst(IAsyncResult result);

        [OperationContract]
        List<LotteryData> GetLotteryAll(SUserInfo userInfo);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetLotteryAll(SUserInfo userInfo, AsyncCallback callback, object asyncState);
        List<LotteryData> EndGetLotteryAll(IAsyncResult result);

        /// <summary>
        /// This is the only query that returns a LotteryDataCache, which adds DataTag and NextDelay
        /// to the list; topTag is passed through as a plain string.
        /// </summary>
        [OperationContract]
        LotteryDataCache GetLotteryNewest(SUserInfo userInfo, string topTag);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetLotteryNewest(SUserInfo userInfo, string topTag, AsyncCallback callback, object asyncState);
        LotteryDataCache EndGetLotteryNewest(IAsyncResult result);

        [OperationContract]
        List<LotteryData> GetLotteryIndexs(SUserInfo userInfo, string indexIusse);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetLotteryIndexs(SUserInfo userInfo, string indexIusse, AsyncCallback callback, object asyncState);
        List<LotteryData> EndGetLotteryIndexs(IAsyncResult result);
    }
}
