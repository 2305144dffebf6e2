namespace CalbeTro.Platform.Surveys.SurveyProxy {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SurveyServiceSoap", Namespace="http://ws.vendor.example/SurveyService")]
    public class SurveyService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback AliveOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSurveyParametersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSurveyTitleOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSurveyURLOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public SurveyService() {
            this.Url = global::CalbeTro.Platform.Surveys.Properties.Settings.Default.CalbeTro_Platform_Surveys_SurveyProxy_SurveyService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event AliveCompletedEventHandler AliveCompleted;
        
        /// <remarks/>
        public event GetSurveyParametersCompletedEventHandler GetSurveyParametersCompleted;
        
        /// <remarks/>
        public event GetSurveyTitleCompletedEventHandler GetSurveyTitleCompleted;
        
        /// <remarks/>
        public event GetSurveyURLCompletedEventHandler GetSurveyURLCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ws.vendor.example/SurveyService/Alive", RequestNamespace="http://ws.vendor.example/SurveyService", ResponseNamespace="http://ws.vendor.example/SurveyService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool Alive(Application application, int timesLaunched, string locale, string serialNumber) {
            object[] results = this.Invoke("Alive", new object[] {
                        application,
                        timesLaunched,
                        locale,
                        serialNumber});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void AliveAsync(Application application, int timesLaunched, string locale, string serialNumber) {
            this.AliveAsync(application, timesLaunched, locale, serialNumber, null);
        }
        
        /// <remarks/>
        public void AliveAsync(Application application, int timesLaunched, string locale, string serialNumber, object userState) {
            if ((this.AliveOperationCompleted == null)) {
                this.AliveOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAliveOperationCompleted);
            }
            this.InvokeAsync("Alive", new object[] {
                        application,
                        timesLaunched,
                        locale,
                        serialNumber}, this.AliveOperationCompleted, userState);
        }
        
        private void OnAliveOperationCompleted(object arg) {
            if ((this.AliveCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AliveCompleted(this, new AliveCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ws.vendor.example/SurveyService/GetSurveyParameters", RequestNamespace="http://ws.vendor.example/SurveyService", ResponseNamespace="http://ws.vendor.example/SurveyService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Parameters GetSurveyParameters(Application application) {
            object[] results = this.Invoke("GetSurveyParameters", new object[] {
                        application});
            return ((Parameters)(results[0]));
        }
        
        /// <remarks/>
        public void GetSurveyParametersAsync(Application application) {
            this.GetSurveyParametersAsync(application, null);
        }
        
        /// <remarks/>
        public void GetSurveyParametersAsync(Application application, object userState) {
            if ((this.GetSurveyParametersOperationCompleted == null)) {
                this.GetSurveyParametersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSurveyParametersOperationCompleted);
            }
            this.InvokeAsync("GetSurveyParameters", new object[] {
                        application}, this.GetSurveyParametersOperationCompleted, userState);
        }
        
        private void OnGetSurveyParametersOperationCompleted(object arg) {
            if ((this.GetSurveyParametersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSurveyParametersCompleted(this, new GetSurveyParametersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ws.vendor.example/SurveyService/GetSurveyTitle", RequestNamespace="http://ws.vendor.example/SurveyService", ResponseNamespace="http://ws.vendor.example/SurveyService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetSurveyTitle(Application application, int timesLaunched, string locale, string serialNumber) {
            object[] results = this.Invoke("GetSurveyTitle", new object[] {
                        application,
                        timesLaunched,
                        locale,
                        serialNumber});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetSurveyTitleAsync(Application application, int timesLaunched, string locale, string serialNumber) {
            this.GetSurveyTitleAsync(application, timesLaunched, locale, serialNumber, null);
        }
        
        /// <remarks/>
        public void GetSurveyTitleAsync(Application application, int timesLaunched, string locale, string serialNumber, object userState) {
            if ((this.GetSurveyTitleOperationCompleted == null)) {
                this.GetSurveyTitleOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSurveyTitleOperationCompleted);
            }
            this.InvokeAsync("GetSurveyTitle", new object[] {
                        application,
                        timesLaunched,
                        locale,
                        serialNumber}, this.GetSurveyTitleOperationCompleted, userState);
        }
        
        private void OnGetSurveyTitleOperationCompleted(object arg) {
            if ((this.GetSurveyTitleCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSurveyTitleCompleted(this, new GetSurveyTitleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ws.vendor.example/SurveyService/GetSurveyURL", RequestNamespace="http://ws.vendor.example/SurveyService", ResponseNamespace="http://ws.vendor.example/SurveyService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetSurveyURL(Application application, UserData ud, int timesLaunched, string locale, string serialNumber) {
            object[] results = this.Invoke("GetSurveyURL", new object[] {
                        application,
                        ud,
                        timesLaunched,
                        locale,
                        serialNumber});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetSurveyURLAsync(Application application, UserData ud, int timesLaunched, string locale, string serialNumber) {
            this.GetSurveyURLAsync(application, ud, timesLaunched, locale, serialNumber, null);
        }
        
        /// <remarks/>
        public void GetSurveyURLAsync(Application application, UserData ud, int timesLaunched, string locale, string serialNumber, object userState) {
            if ((this.GetSurveyURLOperationCompleted == null)) {
                this.GetSurveyURLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSurveyURLOperationCompleted);
            }
            this.InvokeAsync("GetSurveyURL", new object[] {
                        application,
                        ud,
                        timesLaunched,
                        locale,
                        serialNumber}, this.GetSurveyURLOperationCompleted, userState);
        }
        
        private void OnGetSurveyURLOperationCompleted(object arg) {
            if ((this.GetSurveyURLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSurveyURLCompleted(this, new GetSurveyURLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }

        protected override System.Net.WebRequest GetWebRequest(Uri uri)
        {
            System.Net.HttpWebRequest wr = (System.Net.HttpWebRequest)base.GetWebRequest(uri);
            wr.KeepAlive = false;
            wr.ProtocolVersion = System.Net.HttpVersion.Version10;
            return wr;
        }
    }
}
