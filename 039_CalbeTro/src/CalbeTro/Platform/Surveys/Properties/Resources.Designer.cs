namespace CalbeTro.Platform.Surveys.Properties {
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CalbeTro.Platform.Surveys.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string CloseSurveyCaption {
            get {
                return ResourceManager.GetString("CloseSurveyCaption", resourceCulture);
            }
        }
        
        internal static string CompanyPlaceholder {
            get {
                return ResourceManager.GetString("CompanyPlaceholder", resourceCulture);
            }
        }
        
        internal static string DeferCaption {
            get {
                return ResourceManager.GetString("DeferCaption", resourceCulture);
            }
        }
        
        internal static string error {
            get {
                return ResourceManager.GetString("error", resourceCulture);
            }
        }
        
        internal static string HaveYourSayCaption {
            get {
                return ResourceManager.GetString("HaveYourSayCaption", resourceCulture);
            }
        }
        
        internal static string HelpCaption {
            get {
                return ResourceManager.GetString("HelpCaption", resourceCulture);
            }
        }
        
        internal static string NoButton {
            get {
                return ResourceManager.GetString("NoButton", resourceCulture);
            }
        }
        
        internal static string NoCaption {
            get {
                return ResourceManager.GetString("NoCaption", resourceCulture);
            }
        }
        
        internal static string OptBackCaption {
            get {
                return ResourceManager.GetString("OptBackCaption", resourceCulture);
            }
        }
        
        internal static string PrivacyCaption {
            get {
                return ResourceManager.GetString("PrivacyCaption", resourceCulture);
            }
        }
        
        internal static string PrivacyLink {
            get {
                return ResourceManager.GetString("PrivacyLink", resourceCulture);
            }
        }
        
        internal static string Prompt1 {
            get {
                return ResourceManager.GetString("Prompt1", resourceCulture);
            }
        }
        
        internal static string Prompt2 {
            get {
                return ResourceManager.GetString("Prompt2", resourceCulture);
            }
        }
        
        internal static string Prompt3 {
            get {
                return ResourceManager.GetString("Prompt3", resourceCulture);
            }
        }
        
        internal static string PromptCaption {
            get {
                return ResourceManager.GetString("PromptCaption", resourceCulture);
            }
        }
        
        internal static string PromptTitleCaption {
            get {
                return ResourceManager.GetString("PromptTitleCaption", resourceCulture);
            }
        }
        
        internal static string start {
            get {
                return ResourceManager.GetString("start", resourceCulture);
            }
        }
        
        internal static string YesButton {
            get {
                return ResourceManager.GetString("YesButton", resourceCulture);
            }
        }
        
        internal static string YesCaption {
            get {
                return ResourceManager.GetString("YesCaption", resourceCulture);
            }
        }
    }
}
