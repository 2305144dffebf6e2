namespace TmailRes
{
    /// <summary>
    /// Use to abstract the path to the resources, ie map rule to file.
    /// </summary>
    public static class ResourceAcessor
    {
        #region "Const Variables - for selection of htm resources"

        /// <summary>
        /// Selects one HTML page for GetResourcePath. Members take implicit values 0 to 9 in
        /// declaration order, so inserting one shifts the numbers of those after it. Each new
        /// member also needs a path constant and a case, or its lookup yields an empty string.
        /// </summary>
        public enum eResourceType
        {
            BlankHTM,
            ClosingHTM,
            InvalidHTM,
            LoadingHTM,
            NorecsHTM,
            SageL50InvoiceHTM,
            StatsHTM,
            UnknownHTM,
            W_welcomeHTM,
            WelcomeHTM
        }

        //static Reference to DLL
        private const string BLANK_HTM_PATH = "res://TmailRes.dll/HTM/blank.htm";

        private const string CLOSING_HTM_PATH = "res://TmailRes.dll/HTM/closing.htm";

        private const string INVALID_HTM_PATH = "res://TmailRes.dll/HTM/invalid.htm";

        private const string LOADING_HTM_PATH = "res://TmailRes.dll/HTM/loading.htm";

        private const string NO_RECORDS_HTM_PATH = "res://TmailRes.dll/HTM/norecs.htm";

        /// <summary>
        /// Unlike the other pages, this name ends in .html. The path must match the embedded
        /// resource name exactly, extension included.
        /// </summary>
        private const string SAGE_L50_INVOICE_HTM_PATH = "res://TmailRes.dll/HTM/SageL50Invoice.html";

        private const string STATISTICS_HTM_PATH = "res://TmailRes.dll/HTM/stats.htm";

        private const string UNKOWN_HTM_PATH = "res://TmailRes.dll/HTM/Unknown.htm";

        private const string W_WELCOME_HTM_PATH = "res://TmailRes.dll/HTM/W_welcome.htm";

        private const string WELCOME_HTM_PATH = "res://TmailRes.dll/HTM/welcome.htm";

        #endregion

        #region "XSL Resources"

        /// <summary>
        /// XSL Transform to be used when transforming files.
        /// </summary>
        public enum eXSLTransformType
        {
            /// <summary>
            /// Like eResourceType, these members take implicit values in declaration order, and
            /// each one needs a matching case in XSLTransform.
            /// </summary>
            L50ViewBothProd,

            BasdaToHermes,

            eBIS_invoice,

            eBIS_order,

            HermesToBasdaInvoice,

            HermesToBasdaOrder,

            L50ToHermes,

            L50View,

            L50ViewOneProd,

            MessageHist,

            Statistics
        }

        /// <summary>
        /// XSL.
        /// Returns XSL as a string.
        /// </summary>
        public static string XSLTransform(eXSLTransformType ResourceType)
        {
            // Stays empty for a value outside the enum, for example (eXSLTransformType)99, because
            // the default case assigns nothing.
            string XSLString = string.Empty;

            switch (ResourceType)
            {
                // Each case returns the Resources property named like the enum member, so the
                // result is the stylesheet text itself, not a path to it.
                case eXSLTransformType.L50ViewBothProd:
                    XSLString = Resources.L50ViewBothProd;
                    break;

                case eXSLTransformType.BasdaToHermes:
                    XSLString = Resources.BasdaToHermes;
                    break;

                case eXSLTransformType.eBIS_invoice:
                    XSLString = Resources.eBIS_invoice;
                    break;

                case eXSLTransformType.eBIS_order:
                    XSLString = Resources.eBIS_order;
                    break;

                case eXSLTransformType.HermesToBasdaInvoice:
                    XSLString = Resources.HermesToBasdaInvoice;
                    break;

                case eXSLTransformType.HermesToBasdaOrder:
                    XSLString = Resources.HermesToBasdaOrder;
                    break;

                case eXSLTransformType.L50ToHermes:
                    XSLString = Resources.L50ToHermes;
                    break;

                case eXSLTransformType.L50View:
                    XSLString = Resources.L50View;
                    break;

                case eXSLTransformType.L50ViewOneProd:
                    XSLString = Resources.L50ViewOneProd;
                    break;

                case eXSLTransformType.MessageHist:
                    XSLString = Resources.MessageHist;
                    break;

                case eXSLTransformType.Statistics:
                    XSLString = Resources.Statistics;
                    break;

                default:
                    break;
            }

            return XSLString;
        }
        #endregion

        /// <summary>
        /// Returns the full virtual path of the resource being requested.
        /// </summary>
        /// <param name="ResourcePath">The resource being requested</param>
        /// <returns>A full path used for getting the resource.</returns>
        public static string GetResourcePath(eResourceType ResourcePath)
        {
            // Stays empty unless a case matches. A cast such as (eResourceType)10 falls to
            // default, and the caller gets string.Empty, which is not a usable URL.
            string pathString = string.Empty;

            switch (ResourcePath)
            {
                case eResourceType.BlankHTM:
                    pathString = BLANK_HTM_PATH;
                    break;

                case eResourceType.ClosingHTM:
                    pathString = CLOSING_HTM_PATH;
                    break;

                case eResourceType.InvalidHTM:
                    pathString = INVALID_HTM_PATH;
                    break;

                case eResourceType.LoadingHTM:
                    pathString = LOADING_HTM_PATH;
                    break;

                case eResourceType.NorecsHTM:
                    pathString = NO_RECORDS_HTM_PATH;
                    break;

                case eResourceType.SageL50InvoiceHTM:
                    pathString = SAGE_L50_INVOICE_HTM_PATH;
                    break;

                case eResourceType.StatsHTM:
                    pathString = STATISTICS_HTM_PATH;
                    break;

                case eResourceType.UnknownHTM:
                    pathString = UNKOWN_HTM_PATH;
                    break;

                case eResourceType.W_welcomeHTM:
                    pathString = W_WELCOME_HTM_PATH;
                    break;

                case eResourceType.WelcomeHTM:
                    pathString = WELCOME_HTM_PATH;
                    break;

                default:
                    break;
            }

            return pathString;
        }
    }
}
