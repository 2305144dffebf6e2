namespace TmailRes {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    resourceMan = new global::System.Resources.ResourceManager("TmailRes.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   The XSL stylesheet L50ViewBothProd (Xsl/L50ViewBothProd.xsl).
        /// </summary>
        internal static string L50ViewBothProd {
            get {
                return ResourceManager.GetString("L50ViewBothProd", resourceCulture);
            }
        }

        /// <summary>
        ///   The XSL stylesheet BasdaToHermes (Xsl/BasdaToHermes.xsl).
        /// </summary>
        internal static string BasdaToHermes {
            get {
                return ResourceManager.GetString("BasdaToHermes", resourceCulture);
            }
        }

        /// <summary>
        ///   The XSL stylesheet eBIS_invoice (Xsl/eBIS_invoice.xsl).
        /// </summary>
        internal static string eBIS_invoice {
            get {
                return ResourceManager.GetString("eBIS_invoice", resourceCulture);
            }
        }

        /// <summary>
        ///   The XSL stylesheet eBIS_order (Xsl/eBIS_order.xsl).
        /// </summary>
        internal static string eBIS_order {
            get {
                return ResourceManager.GetString("eBIS_order", resourceCulture);
            }
        }

        /// <summary>
        ///   The XSL stylesheet HermesToBasdaInvoice (Xsl/HermesToBasdaInvoice.xsl).
        /// </summary>
        internal static string HermesToBasdaInvoice {
            get {
                return ResourceManager.GetString("HermesToBasdaInvoice", resourceCulture);
            }
        }

        /// <summary>
        ///   The XSL stylesheet HermesToBasdaOrder (Xsl/HermesToBasdaOrder.xsl).
        /// </summary>
        internal static string HermesToBasdaOrder {
            get {
                return ResourceManager.GetString("HermesToBasdaOrder", resourceCulture);
            }
        }

        /// <summary>
        ///   The XSL stylesheet L50ToHermes (Xsl/L50ToHermes.xsl).
        /// </summary>
        internal static string L50ToHermes {
            get {
                return ResourceManager.GetString("L50ToHermes", resourceCulture);
            }
        }

        /// <summary>
        ///   The XSL stylesheet L50View (Xsl/L50View.xsl).
        /// </summary>
        internal static string L50View {
            get {
                return ResourceManager.GetString("L50View", resourceCulture);
            }
        }

        /// <summary>
        ///   The XSL stylesheet L50ViewOneProd (Xsl/L50ViewOneProd.xsl).
        /// </summary>
        internal static string L50ViewOneProd {
            get {
                return ResourceManager.GetString("L50ViewOneProd", resourceCulture);
            }
        }

        /// <summary>
        ///   The XSL stylesheet MessageHist (Xsl/MessageHist.xsl).
        /// </summary>
        internal static string MessageHist {
            get {
                return ResourceManager.GetString("MessageHist", resourceCulture);
            }
        }

        /// <summary>
        ///   The XSL stylesheet Statistics (Xsl/Statistics.xsl).
        /// </summary>
        internal static string Statistics {
            get {
                return ResourceManager.GetString("Statistics", resourceCulture);
            }
        }
    }
}
