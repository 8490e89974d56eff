/*
 * Turns parsed protocol commands into typed callbacks. StartHandleCommand reads each command's
 * numeric Index as an ECommandName, converts its Content bytes from JSON into the type that
 * command's event expects, and raises the matching event with a ServerArgs built from the command.
 * JsonDeserialize is the shared conversion step and yields the type's default value instead of
 * throwing. Handlers run synchronously on the thread that calls StartHandleCommand, and the
 * command is disposed once dispatch ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using elreTra.ProtocolArgs;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.IO;
using elreTra.ProtocolParser;
using System.Runtime.CompilerServices;
namespace elreTra.LotterySer
{
    public class SerEvents
    {
        #region 事件

        /// <summary>
        /// Signature for the connection notification; its result argument is always passed as null
        /// by SendNewSocketConnectEvent.
        /// </summary>
        public delegate void DelegateNewSocketConnect(object result, ServerArgs e);

        public event DelegateNewSocketConnect NewSocketConnectCompleted;

        /// <summary>
        /// Raises NewSocketConnectCompleted with a null result and a fresh, empty ServerArgs, so
        /// subscribers get no data beyond the signal itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SendNewSocketConnectEvent() { if (NewSocketConnectCompleted != null)NewSocketConnectCompleted(null, new ServerArgs()); }

        #endregion

        #region 二级数据实体相关的响应事件

        #region DelegatePutNewestLottery

        /// <summary>
        /// Each delegate below takes the deserialized reply body first and the shared ServerArgs
        /// second; the body type decides which JSON shape JsonDeserialize expects.
        /// </summary>
        public delegate void DelegatePutNewestLottery(LotteryDataInfo result, ServerArgs e);

        public event DelegatePutNewestLottery PutNewestLotteryCompleted;

        #endregion

        #region DelegatePutAdverMainImg

        public delegate void DelegatePutAdverMainImg(AppAdver result, ServerArgs e);

        public event DelegatePutAdverMainImg PutAdverMainImgCompleted;

        #endregion

        #region DelegatePutAdverTitleImg

        public delegate void DelegatePutAdverTitleImg(AppAdver result, ServerArgs e);

        public event DelegatePutAdverTitleImg PutAdverTitleImgCompleted;

        #endregion

        #region DelegatePutAdverTitleTip

        public delegate void DelegatePutAdverTitleTip(AppAdver result, ServerArgs e);

        public event DelegatePutAdverTitleTip PutAdverTitleTipCompleted;

        #endregion

        #region DelegatePutAdverLeftImg

        public delegate void DelegatePutAdverLeftImg(AppAdver result, ServerArgs e);

        public event DelegatePutAdverLeftImg PutAdverLeftImgCompleted;

        #endregion

        #region GetAppEoticeTitle

        public delegate void DelegateGetAppEoticeTitle(List<AppEoticeTitle> result, ServerArgs e);

        #endregion

        #region DelegateUserLoading

        public delegate void DelegateUserLoading(UserLoadResult result, ServerArgs e);

        public event DelegateUserLoading UserLoadingCompleted;

        #endregion

        #region DelegateReportFileInfo

        /// <summary>
        /// The bool result comes from JsonDeserialize&lt;bool&gt;, so a body that fails to parse
        /// reaches subscribers as false.
        /// </summary>
        public delegate void DelegateReportFileInfo(bool result, ServerArgs e);

        public event DelegateReportFileInfo ReportFileInfoCompleted;

        #endregion

        #region DelegateReportAppInfo

        public delegate void DelegateReportAppInfo(bool result, ServerArgs e);

        public event DelegateReportAppInfo ReportAppInfoCompleted;

        #endregion

        #region DelegateGetLotteryCache

        public delegate void DelegateGetLotteryCache(List<LotteryItem> result, ServerArgs e);

        public event DelegateGetLotteryCache GetLotteryCacheCompleted;

        #endregion

        #region DelegateGetLotteryNewest

        public delegate void DelegateGetLotteryNewest(List<LotteryItem> result, ServerArgs e);

        public event DelegateGetLotteryNewest GetLotteryNewestCompleted;

        #endregion

        #region DelegateGetLotteryIndex

        public delegate void DelegateGetLotteryIndex(List<LotteryItem> result, ServerArgs e);

        public event DelegateGetLotteryIndex GetLotteryIndexCompleted;

        #endregion

        #endregion

        #region 协议分析响应事件

        /// <summary>
        /// Entry point for one parsed command; every handler is raised inside this call before it
        /// returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void StartHandleCommand(CommandToken command)
        {
            // Any exception from deserialization or from a subscriber is swallowed here, so one
            // failing handler does not stop later commands from being dispatched.
            try
            {
                // The command's Header is copied into Error and its State into State, so
                // subscribers see them even after the command is disposed.
                ServerArgs e = new ServerArgs { Error = command.Header, State = command.State };
                // The numeric Index is cast directly to the enum; an index with no matching case
                // raises nothing and falls through to disposal.
                switch ((ECommandName)command.Index)
                {
                    case ECommandName.PutNewestLottery:
                        // Deserialization happens only when a subscriber exists, so commands with
                        // no listener cost no JSON parsing.
                        if (PutNewestLotteryCompleted != null)
                            PutNewestLotteryCompleted(JsonDeserialize<LotteryDataInfo>(command.Content), e);
                        break;
                    case ECommandName.PutAdverMainImg:
                        if (PutAdverMainImgCompleted != null)
                            PutAdverMainImgCompleted(JsonDeserialize<AppAdver>(command.Content), e);
                        break;
                    case ECommandName.PutAdverTitleImg:
                        if (PutAdverTitleImgCompleted != null)
                            PutAdverTitleImgCompleted(JsonDeserialize<AppAdver>(command.Content), e);
                        break;
                    case ECommandName.PutAdverTitleTip:
                        if (PutAdverTitleTipCompleted != null)
                            PutAdverTitleTipCompleted(JsonDeserialize<AppAdver>(command.Content), e);
                        break;
                    case ECommandName.PutAdverLeftImg:
                        if (PutAdverLeftImgCompleted != null)
                            PutAdverLeftImgCompleted(JsonDeserialize<AppAdver>(command.Content), e);
                        break;
                    // These commands are recognised but raise no event; their content is discarded
                    // when the command is disposed.
                    case ECommandName.HeartConnect:
                        break;
                    case ECommandName.PutNoticeTitle:
                        break;
                    case ECommandName.GetAppEoticeTitle:
                        break;
                    case ECommandName.GetAppEoticeDetailed:
                        break;
                    case ECommandName.UserLoading:
                        if (UserLoadingCompleted != null)
                            UserLoadingCompleted(JsonDeserialize<UserLoadResult>(command.Content), e);
                        break;
                    case ECommandName.ReportFileInfo:
                        // A JSON body of true gives true; a missing or malformed body gives
                        // default(bool), which is false, so failure and a false reply look the
                        // same to the subscriber.
                        if (ReportFileInfoCompleted != null)
                            ReportFileInfoCompleted(JsonDeserialize<bool>(command.Content), e);
                        break;
                    case ECommandName.ReportAppInfo:
                        if (ReportAppInfoCompleted != null)
                            ReportAppInfoCompleted(JsonDeserialize<bool>(command.Content), e);
                        break;
                    case ECommandName.GetLotteryCache:
                        // A null or unparsable body reaches subscribers as a null list, not an
                        // empty one, so handlers must check for null.
                        if (GetLotteryCacheCompleted != null)
                            GetLotteryCacheCompleted(JsonDeserialize<List<LotteryItem>>(command.Content), e);
                        break;
                    case ECommandName.GetLotteryNewest:
                        if (GetLotteryNewestCompleted != null)
                            GetLotteryNewestCompleted(JsonDeserialize<List<LotteryItem>>(command.Content), e);
                        break;
                    case ECommandName.GetLotteryIndex:
                        if (GetLotteryIndexCompleted != null)
                            GetLotteryIndexCompleted(JsonDeserialize<List<LotteryItem>>(command.Content), e);
                        break;
                }
            }
            catch (Exception subEx) { }
            finally { command.Dispose(); }
        }

        /// <summary>
        /// Content is typed as object, so the byte array cast happens inside the try block below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static T JsonDeserialize<T>(object bytes)
        {
            try
            {
                // A null body skips the serializer and returns default(T): null for reference
                // types, false for bool.
                if (bytes != null)
                {
                    // A new serializer is built per call for the requested type; the JSON shape
                    // must match T's data contract or ReadObject throws.
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
                    // If Content is not a byte array the cast throws InvalidCastException, which
                    // the catch turns into default(T).
                    using (MemoryStream stream = new MemoryStream((byte[])bytes))
                    {
                        return (T)serializer.ReadObject(stream);
                    }
                }
                // Reached only when the body is null; every failure path inside the try also ends
                // in default(T) via the catch.
                return default(T);
            }
            catch (Exception ex) { return default(T); }
        }

        #endregion
    }
}
