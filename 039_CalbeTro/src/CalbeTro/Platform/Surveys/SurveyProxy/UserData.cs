namespace CalbeTro.Platform.Surveys.SurveyProxy {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.surveys.example/SurveyService")]
    public partial class UserData {
        
        private PairOfStringString[] environmentField;
        
        private PairOfStringString[] applicationField;
        
        private PairOfStringString[] desktopAppsField;
        
        /// <remarks/>
        public PairOfStringString[] Environment {
            get {
                return this.environmentField;
            }
            set {
                this.environmentField = value;
            }
        }
        
        /// <remarks/>
        public PairOfStringString[] Application {
            get {
                return this.applicationField;
            }
            set {
                this.applicationField = value;
            }
        }
        
        /// <remarks/>
        public PairOfStringString[] DesktopApps {
            get {
                return this.desktopAppsField;
            }
            set {
                this.desktopAppsField = value;
            }
        }
    }
}
