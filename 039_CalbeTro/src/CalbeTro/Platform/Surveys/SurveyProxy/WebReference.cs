namespace CalbeTro.Platform.Surveys.SurveyProxy {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void AliveCompletedEventHandler(object sender, AliveCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void GetSurveyParametersCompletedEventHandler(object sender, GetSurveyParametersCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void GetSurveyTitleCompletedEventHandler(object sender, GetSurveyTitleCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void GetSurveyURLCompletedEventHandler(object sender, GetSurveyURLCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.surveys.example/SurveyService")]
    public enum SurveyType {
        
        /// <remarks/>
        Normal,
        
        /// <remarks/>
        Silent,
        
        /// <remarks/>
        Error,
        
        /// <remarks/>
        Comments,
        
        /// <remarks/>
        UserSurvey1,
        
        /// <remarks/>
        UserSurvey2,
        
        /// <remarks/>
        UserSurvey3,
        
        /// <remarks/>
        UserSurvey4,
        
        /// <remarks/>
        UserSurvey5,
        
        /// <remarks/>
        UserSurvey6,
    }
    
    /// <summary>
    /// Arguments for the GetSurveyParametersCompleted event.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetSurveyParametersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetSurveyParametersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public CalbeTro.Platform.Surveys.SurveyProxy.Parameters Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CalbeTro.Platform.Surveys.SurveyProxy.Parameters)(this.results[0]));
            }
        }
    }
}
