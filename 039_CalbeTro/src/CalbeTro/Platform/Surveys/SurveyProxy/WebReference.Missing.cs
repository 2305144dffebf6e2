// The lost half of the web reference: the request types and the completion arguments of the operations
// other than GetSurveyParameters, in the shape of their generated siblings.
namespace CalbeTro.Platform.Surveys.SurveyProxy {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.surveys.example/SurveyService")]
    public partial class Application {
        /// <remarks/>
        public string Name { get; set; }
        /// <remarks/>
        public string Variant { get; set; }
        /// <remarks/>
        public string Version { get; set; }
        /// <remarks/>
        public SurveyType Type { get; set; }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.surveys.example/SurveyService")]
    public partial class PairOfStringString {
        /// <remarks/>
        public string Name { get; set; }
        /// <remarks/>
        public string Value { get; set; }
    }

    /// <summary>Arguments for the AliveCompleted event.</summary>
    public partial class AliveCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal AliveCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }

    /// <summary>Arguments for the GetSurveyTitleCompleted event.</summary>
    public partial class GetSurveyTitleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal GetSurveyTitleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>Arguments for the GetSurveyURLCompleted event.</summary>
    public partial class GetSurveyURLCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal GetSurveyURLCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
