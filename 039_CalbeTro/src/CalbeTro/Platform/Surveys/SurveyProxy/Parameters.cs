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
    public partial class Parameters {
        
        private int defaultDeferDaysField;
        
        private int daysBeforePromptField;
        
        private int runsBeforePromptField;
        
        private int daysBeforeFirstPromptField;
        
        /// <remarks/>
        public int DefaultDeferDays {
            get {
                return this.defaultDeferDaysField;
            }
            set {
                this.defaultDeferDaysField = value;
            }
        }
        
        /// <remarks/>
        public int DaysBeforePrompt {
            get {
                return this.daysBeforePromptField;
            }
            set {
                this.daysBeforePromptField = value;
            }
        }
        
        /// <remarks/>
        public int RunsBeforePrompt {
            get {
                return this.runsBeforePromptField;
            }
            set {
                this.runsBeforePromptField = value;
            }
        }
        
        /// <remarks/>
        public int DaysBeforeFirstPrompt {
            get {
                return this.daysBeforeFirstPromptField;
            }
            set {
                this.daysBeforeFirstPromptField = value;
            }
        }
    }
}
