using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Linq.Expressions;
using System.Threading;

namespace elreTra.AppUserService
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class FreeUserSerClient : System.ServiceModel.ClientBase<IFreeUserSer>, IFreeUserSer {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FreeUserSerClient() { }
#if NETFRAMEWORK
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FreeUserSerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        { }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FreeUserSerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        { }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FreeUserSerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        { }
#endif
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FreeUserSerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        { }

      #region IFreeUserSer 成员

      private ClientBase<IFreeUserSer>.BeginOperationDelegate onBeginUserLoadingPackDelegate;

      private ClientBase<IFreeUserSer>.EndOperationDelegate onEndUserLoadingPackDelegate;

      private SendOrPostCallback onUserLoadingPackCompletedDelegate;

        public event System.EventHandler<UserLoadingPackCompletedEventArgs> UserLoadingPackCompleted;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SUserLoadPackBack UserLoadingPack(SLoadInfo loadInfo) { return base.Channel.UserLoadingPack(loadInfo);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUserLoadingPack(SLoadInfo loadInfo, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginUserLoadingPack(loadInfo, callback, asyncState);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SUserLoadPackBack EndUserLoadingPack(System.IAsyncResult result) { return base.Channel.EndUserLoadingPack(result);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.IAsyncResult OnBeginUserLoadingPack(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            SLoadInfo loadInfo = ((SLoadInfo)(inValues[0]));
            return this.BeginUserLoadingPack(loadInfo, callback, asyncState);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private object[] OnEndUserLoadingPack(System.IAsyncResult result)
        {
            SUserLoadPackBack retVal = this.EndUserLoadingPack(result);
            return new object[] {
                    retVal};
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnUserLoadingPackCompleted(object state)
        {
            if ((this.UserLoadingPackCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UserLoadingPackCompleted(this, new UserLoadingPackCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UserLoadingPackAsync(SLoadInfo loadInfo) { this.UserLoadingPackAsync(loadInfo, null);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UserLoadingPackAsync(SLoadInfo loadInfo, object userState)
        {
            if ((this.onBeginUserLoadingPackDelegate == null))
            {
                this.onBeginUserLoadingPackDelegate = new BeginOperationDelegate(this.OnBeginUserLoadingPack);
            }
            if ((this.onEndUserLoadingPackDelegate == null))
            {
                this.onEndUserLoadingPackDelegate = new EndOperationDelegate(this.OnEndUserLoadingPack);
            }
            if ((this.onUserLoadingPackCompletedDelegate == null))
            {
                this.onUserLoadingPackCompletedDelegate = new SendOrPostCallback(this.OnUserLoadingPackCompleted);
            }
            base.InvokeAsync(this.onBeginUserLoadingPackDelegate, new object[] {
                        loadInfo}, this.onEndUserLoadingPackDelegate, this.onUserLoadingPackCompletedDelegate, userState);
        }

      private ClientBase<IFreeUserSer>.BeginOperationDelegate onBeginFreeUserReportDelegate;

      private ClientBase<IFreeUserSer>.EndOperationDelegate onEndFreeUserReportDelegate;

      private SendOrPostCallback onFreeUserReportCompletedDelegate;

        public event System.EventHandler<FreeUserReportCompletedEventArgs> FreeUserReportCompleted;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SUserState FreeUserReport(SUserInfo userInfo) { return base.Channel.FreeUserReport(userInfo);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginFreeUserReport(SUserInfo userInfo, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginFreeUserReport(userInfo, callback, asyncState);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SUserState EndFreeUserReport(System.IAsyncResult result) { return base.Channel.EndFreeUserReport(result);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.IAsyncResult OnBeginFreeUserReport(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            SUserInfo userInfo = ((SUserInfo)(inValues[0]));
            return this.BeginFreeUserReport(userInfo, callback, asyncState);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private object[] OnEndFreeUserReport(System.IAsyncResult result)
        {
            SUserState retVal = this.EndFreeUserReport(result);
            return new object[] {
                    retVal};
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnFreeUserReportCompleted(object state)
        {
            if ((this.FreeUserReportCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.FreeUserReportCompleted(this, new FreeUserReportCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FreeUserReportAsync(SUserInfo userInfo) { this.FreeUserReportAsync(userInfo, null);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FreeUserReportAsync(SUserInfo userInfo, object userState)
        {
            if ((this.onBeginFreeUserReportDelegate == null))
            {
                this.onBeginFreeUserReportDelegate = new BeginOperationDelegate(this.OnBeginFreeUserReport);
            }
            if ((this.onEndFreeUserReportDelegate == null))
            {
                this.onEndFreeUserReportDelegate = new EndOperationDelegate(this.OnEndFreeUserReport);
            }
            if ((this.onFreeUserReportCompletedDelegate == null))
            {
                this.onFreeUserReportCompletedDelegate = new SendOrPostCallback(this.OnFreeUserReportCompleted);
            }
            base.InvokeAsync(this.onBeginFreeUserReportDelegate, new object[] {
                        userInfo}, this.onEndFreeUserReportDelegate, this.onFreeUserReportCompletedDelegate, userState);
        }

      private ClientBase<IFreeUserSer>.BeginOperationDelegate onBeginFreeUserOutDelegate;

      private ClientBase<IFreeUserSer>.EndOperationDelegate onEndFreeUserOutDelegate;

      private SendOrPostCallback onFreeUserOutCompletedDelegate;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> FreeUserOutCompleted;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FreeUserOut(SUserInfo userInfo) { base.Channel.FreeUserOut(userInfo);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginFreeUserOut(SUserInfo userInfo, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginFreeUserOut(userInfo, callback, asyncState);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndFreeUserOut(System.IAsyncResult result) { base.Channel.EndFreeUserOut(result);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.IAsyncResult OnBeginFreeUserOut(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            SUserInfo userInfo = ((SUserInfo)(inValues[0]));
            return this.BeginFreeUserOut(userInfo, callback, asyncState);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private object[] OnEndFreeUserOut(System.IAsyncResult result)
        {
            this.EndFreeUserOut(result);
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnFreeUserOutCompleted(object state)
        {
            if ((this.FreeUserOutCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.FreeUserOutCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FreeUserOutAsync(SUserInfo userInfo) { this.FreeUserOutAsync(userInfo, null);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FreeUserOutAsync(SUserInfo userInfo, object userState)
        {
            if ((this.onBeginFreeUserOutDelegate == null))
            {
                this.onBeginFreeUserOutDelegate = new BeginOperationDelegate(this.OnBeginFreeUserOut);
            }
            if ((this.onEndFreeUserOutDelegate == null))
            {
                this.onEndFreeUserOutDelegate = new EndOperationDelegate(this.OnEndFreeUserOut);
            }
            if ((this.onFreeUserOutCompletedDelegate == null))
            {
                this.onFreeUserOutCompletedDelegate = new SendOrPostCallback(this.OnFreeUserOutCompleted);
            }
            base.InvokeAsync(this.onBeginFreeUserOutDelegate, new object[] {
                        userInfo}, this.onEndFreeUserOutDelegate, this.onFreeUserOutCompletedDelegate, userState);
        }

      private ClientBase<IFreeUserSer>.BeginOperationDelegate onBeginGetLotteryIndexDelegate;

      private ClientBase<IFreeUserSer>.EndOperationDelegate onEndGetLotteryIndexDelegate;

      private SendOrPostCallback onGetLotteryIndexCompletedDelegate;

        public event System.EventHandler<GetLotteryIndexCompletedEventArgs> GetLotteryIndexCompleted;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.List<LotteryData> GetLotteryIndex(SUserInfo userInfo, string startIndexIusse) { return base.Channel.GetLotteryIndex(userInfo, startIndexIusse);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLotteryIndex(SUserInfo userInfo, string startIndexIusse, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginGetLotteryIndex(userInfo, startIndexIusse, callback, asyncState);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<LotteryData> EndGetLotteryIndex(System.IAsyncResult result) { return base.Channel.EndGetLotteryIndex(result);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.IAsyncResult OnBeginGetLotteryIndex(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            SUserInfo userInfo = ((SUserInfo)(inValues[0]));
            string startIndexIusse = ((string)(inValues[1]));
            return this.BeginGetLotteryIndex(userInfo, startIndexIusse, callback, asyncState);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private object[] OnEndGetLotteryIndex(System.IAsyncResult result)
        {
            System.Collections.Generic.List<LotteryData> retVal = this.EndGetLotteryIndex(result);
            return new object[] {
                    retVal};
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetLotteryIndexCompleted(object state)
        {
            if ((this.GetLotteryIndexCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetLotteryIndexCompleted(this, new GetLotteryIndexCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetLotteryIndexAsync(SUserInfo userInfo, string startIndexIusse) { this.GetLotteryIndexAsync(userInfo, startIndexIusse, null);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetLotteryIndexAsync(SUserInfo userInfo, string startIndexIusse, object userState)
        {
            if ((this.onBeginGetLotteryIndexDelegate == null))
            {
                this.onBeginGetLotteryIndexDelegate = new BeginOperationDelegate(this.OnBeginGetLotteryIndex);
            }
            if ((this.onEndGetLotteryIndexDelegate == null))
            {
                this.onEndGetLotteryIndexDelegate = new EndOperationDelegate(this.OnEndGetLotteryIndex);
            }
            if ((this.onGetLotteryIndexCompletedDelegate == null))
            {
                this.onGetLotteryIndexCompletedDelegate = new SendOrPostCallback(this.OnGetLotteryIndexCompleted);
            }
            base.InvokeAsync(this.onBeginGetLotteryIndexDelegate, new object[] {
                        userInfo,
                        startIndexIusse}, this.onEndGetLotteryIndexDelegate, this.onGetLotteryIndexCompletedDelegate, userState);
        }

      private ClientBase<IFreeUserSer>.BeginOperationDelegate onBeginGetLotteryNewstDelegate;

      private ClientBase<IFreeUserSer>.EndOperationDelegate onEndGetLotteryNewstDelegate;

      private SendOrPostCallback onGetLotteryNewstCompletedDelegate;

        public event System.EventHandler<GetLotteryNewstCompletedEventArgs> GetLotteryNewstCompleted;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.List<LotteryData> GetLotteryNewst(SUserInfo userInfo) { return base.Channel.GetLotteryNewst(userInfo);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLotteryNewst(SUserInfo userInfo, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginGetLotteryNewst(userInfo, callback, asyncState);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<LotteryData> EndGetLotteryNewst(System.IAsyncResult result) { return base.Channel.EndGetLotteryNewst(result);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.IAsyncResult OnBeginGetLotteryNewst(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            SUserInfo userInfo = ((SUserInfo)(inValues[0]));
            return this.BeginGetLotteryNewst(userInfo, callback, asyncState);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private object[] OnEndGetLotteryNewst(System.IAsyncResult result)
        {
            System.Collections.Generic.List<LotteryData> retVal = this.EndGetLotteryNewst(result);
            return new object[] {
                    retVal};
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetLotteryNewstCompleted(object state)
        {
            if ((this.GetLotteryNewstCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetLotteryNewstCompleted(this, new GetLotteryNewstCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetLotteryNewstAsync(SUserInfo userInfo) { this.GetLotteryNewstAsync(userInfo, null);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetLotteryNewstAsync(SUserInfo userInfo, object userState)
        {
            if ((this.onBeginGetLotteryNewstDelegate == null))
            {
                this.onBeginGetLotteryNewstDelegate = new BeginOperationDelegate(this.OnBeginGetLotteryNewst);
            }
            if ((this.onEndGetLotteryNewstDelegate == null))
            {
                this.onEndGetLotteryNewstDelegate = new EndOperationDelegate(this.OnEndGetLotteryNewst);
            }
            if ((this.onGetLotteryNewstCompletedDelegate == null))
            {
                this.onGetLotteryNewstCompletedDelegate = new SendOrPostCallback(this.OnGetLotteryNewstCompleted);
            }
            base.InvokeAsync(this.onBeginGetLotteryNewstDelegate, new object[] {
                        userInfo}, this.onEndGetLotteryNewstDelegate, this.onGetLotteryNewstCompletedDelegate, userState);
        }

      private ClientBase<IFreeUserSer>.BeginOperationDelegate onBeginGetLotteryAllDelegate;

      private ClientBase<IFreeUserSer>.EndOperationDelegate onEndGetLotteryAllDelegate;

      private SendOrPostCallback onGetLotteryAllCompletedDelegate;

        public event System.EventHandler<GetLotteryAllCompletedEventArgs> GetLotteryAllCompleted;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.List<LotteryData> GetLotteryAll(SUserInfo userInfo) { return base.Channel.GetLotteryAll(userInfo);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLotteryAll(SUserInfo userInfo, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginGetLotteryAll(userInfo, callback, asyncState);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<LotteryData> EndGetLotteryAll(System.IAsyncResult result) { return base.Channel.EndGetLotteryAll(result);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.IAsyncResult OnBeginGetLotteryAll(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            SUserInfo userInfo = ((SUserInfo)(inValues[0]));
            return this.BeginGetLotteryAll(userInfo, callback, asyncState);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private object[] OnEndGetLotteryAll(System.IAsyncResult result)
        {
            System.Collections.Generic.List<LotteryData> retVal = this.EndGetLotteryAll(result);
            return new object[] {
                    retVal};
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetLotteryAllCompleted(object state)
        {
            if ((this.GetLotteryAllCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetLotteryAllCompleted(this, new GetLotteryAllCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetLotteryAllAsync(SUserInfo userInfo) { this.GetLotteryAllAsync(userInfo, null);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetLotteryAllAsync(SUserInfo userInfo, object userState)
        {
            if ((this.onBeginGetLotteryAllDelegate == null))
            {
                this.onBeginGetLotteryAllDelegate = new BeginOperationDelegate(this.OnBeginGetLotteryAll);
            }
            if ((this.onEndGetLotteryAllDelegate == null))
            {
                this.onEndGetLotteryAllDelegate = new EndOperationDelegate(this.OnEndGetLotteryAll);
            }
            if ((this.onGetLotteryAllCompletedDelegate == null))
            {
                this.onGetLotteryAllCompletedDelegate = new SendOrPostCallback(this.OnGetLotteryAllCompleted);
            }
            base.InvokeAsync(this.onBeginGetLotteryAllDelegate, new object[] {
                        userInfo}, this.onEndGetLotteryAllDelegate, this.onGetLotteryAllCompletedDelegate, userState);
        }

      private ClientBase<IFreeUserSer>.BeginOperationDelegate onBeginGetLotteryNewestDelegate;

      private ClientBase<IFreeUserSer>.EndOperationDelegate onEndGetLotteryNewestDelegate;

      private SendOrPostCallback onGetLotteryNewestCompletedDelegate;

        public event System.EventHandler<GetLotteryNewestCompletedEventArgs> GetLotteryNewestCompleted;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public LotteryDataCache GetLotteryNewest(SUserInfo userInfo, string topTag) { return base.Channel.GetLotteryNewest(userInfo, topTag);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLotteryNewest(SUserInfo userInfo, string topTag, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginGetLotteryNewest(userInfo, topTag, callback, asyncState);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public LotteryDataCache EndGetLotteryNewest(System.IAsyncResult result) { return base.Channel.EndGetLotteryNewest(result);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.IAsyncResult OnBeginGetLotteryNewest(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            SUserInfo userInfo = ((SUserInfo)(inValues[0]));
            string topTag = ((string)(inValues[1]));
            return this.BeginGetLotteryNewest(userInfo, topTag, callback, asyncState);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private object[] OnEndGetLotteryNewest(System.IAsyncResult result)
        {
            LotteryDataCache retVal = this.EndGetLotteryNewest(result);
            return new object[] {
                    retVal};
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetLotteryNewestCompleted(object state)
        {
            if ((this.GetLotteryNewestCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetLotteryNewestCompleted(this, new GetLotteryNewestCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetLotteryNewestAsync(SUserInfo userInfo, string topTag) { this.GetLotteryNewestAsync(userInfo, topTag, null);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetLotteryNewestAsync(SUserInfo userInfo, string topTag, object userState)
        {
            if ((this.onBeginGetLotteryNewestDelegate == null))
            {
                this.onBeginGetLotteryNewestDelegate = new BeginOperationDelegate(this.OnBeginGetLotteryNewest);
            }
            if ((this.onEndGetLotteryNewestDelegate == null))
            {
                this.onEndGetLotteryNewestDelegate = new EndOperationDelegate(this.OnEndGetLotteryNewest);
            }
            if ((this.onGetLotteryNewestCompletedDelegate == null))
            {
                this.onGetLotteryNewestCompletedDelegate = new SendOrPostCallback(this.OnGetLotteryNewestCompleted);
            }
            base.InvokeAsync(this.onBeginGetLotteryNewestDelegate, new object[] {
                        userInfo,
                        topTag}, this.onEndGetLotteryNewestDelegate, this.onGetLotteryNewestCompletedDelegate, userState);
        }

      private ClientBase<IFreeUserSer>.BeginOperationDelegate onBeginGetLotteryIndexsDelegate;

      private ClientBase<IFreeUserSer>.EndOperationDelegate onEndGetLotteryIndexsDelegate;

      private SendOrPostCallback onGetLotteryIndexsCompletedDelegate;

        public event System.EventHandler<GetLotteryIndexsCompletedEventArgs> GetLotteryIndexsCompleted;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.List<LotteryData> GetLotteryIndexs(SUserInfo userInfo, string indexIusse) { return base.Channel.GetLotteryIndexs(userInfo, indexIusse);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLotteryIndexs(SUserInfo userInfo, string indexIusse, System.AsyncCallback callback, object asyncState) { return base.Channel.BeginGetLotteryIndexs(userInfo, indexIusse, callback, asyncState);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<LotteryData> EndGetLotteryIndexs(System.IAsyncResult result) { return base.Channel.EndGetLotteryIndexs(result);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.IAsyncResult OnBeginGetLotteryIndexs(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            SUserInfo userInfo = ((SUserInfo)(inValues[0]));
            string indexIusse = ((string)(inValues[1]));
            return this.BeginGetLotteryIndexs(userInfo, indexIusse, callback, asyncState);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private object[] OnEndGetLotteryIndexs(System.IAsyncResult result)
        {
            System.Collections.Generic.List<LotteryData> retVal = this.EndGetLotteryIndexs(result);
            return new object[] {
                    retVal};
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetLotteryIndexsCompleted(object state)
        {
            if ((this.GetLotteryIndexsCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetLotteryIndexsCompleted(this, new GetLotteryIndexsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetLotteryIndexsAsync(SUserInfo userInfo, string indexIusse) { this.GetLotteryIndexsAsync(userInfo, indexIusse, null);}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetLotteryIndexsAsync(SUserInfo userInfo, string indexIusse, object userState)
        {
            if ((this.onBeginGetLotteryIndexsDelegate == null))
            {
                this.onBeginGetLotteryIndexsDelegate = new BeginOperationDelegate(this.OnBeginGetLotteryIndexs);
            }
            if ((this.onEndGetLotteryIndexsDelegate == null))
            {
                this.onEndGetLotteryIndexsDelegate = new EndOperationDelegate(this.OnEndGetLotteryIndexs);
            }
            if ((this.onGetLotteryIndexsCompletedDelegate == null))
            {
                this.onGetLotteryIndexsCompletedDelegate = new SendOrPostCallback(this.OnGetLotteryIndexsCompleted);
            }
            base.InvokeAsync(this.onBeginGetLotteryIndexsDelegate, new object[] {
                        userInfo,
                        indexIusse}, this.onEndGetLotteryIndexsDelegate, this.onGetLotteryIndexsCompletedDelegate, userState);
        }
      #endregion
    }
}
