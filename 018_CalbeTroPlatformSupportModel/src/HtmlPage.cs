/*
 * Turns XML into themed HTML: FromXml loads the XML into a reused XmlDocument, validates it when
 * schemas have been added, runs the XSLT with a dateFormat parameter built from the current
 * culture, stores the output in Html and then UseThemes swaps {{ name }} placeholders for colours
 * read from ThemeSupport. Validation messages are passed on through the XmlValidation event.
 * FunctionCall and FunctionCallCollection keep an ordered list of named calls with their
 * arguments, which Reset and FromXml clear. The XSLT has to be loaded, by the string constructor
 * or through Transform, before FromXml is called.
 */
namespace CalbeTro.Platform.Support.Model
{
    using Sage.Common.Controls;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Xsl;

    public class HtmlPage
    {
        #region Type definitions & member fields

        /// <summary>
        /// A value type, so default(FunctionCall) exists with _initialised false; on such an
        /// instance FunctionName and Parameters throw and equality is always false.
        /// </summary>
        public struct FunctionCall : IEquatable<FunctionCall>
        {
            private readonly string _functionName;
            private readonly object[] _parameters;
            private readonly bool _initialised;

            #region Methods

            /// <summary>
            /// A null parameter array, including the one passed by the single-argument constructor,
            /// is stored as an empty array, so Parameters is never null once initialised.
            /// </summary>
            public FunctionCall(string functionName, params object[] parameters)
            {
                if (String.IsNullOrEmpty(functionName))
                {
                    throw new ArgumentException("functionName cannot be null or empty");
                }
                _functionName = functionName;
                _parameters = parameters ?? new object[0];
                _initialised = true;
            }

            public FunctionCall(string functionName) : this(functionName, null) {}

            /// <summary>
            /// Equal only when both are initialised, names match ordinally, counts match and each
            /// pair of arguments is equal by Equals, with null matching only null; two default
            /// instances are therefore not equal to each other.
            /// </summary>
            public bool Equals(FunctionCall other)
            {
                var equal = false;
                if (Initialised && other.Initialised && string.Equals(FunctionName, other.FunctionName, StringComparison.Ordinal))
                {
                    object[] paramCollection0 = Parameters, paramCollection1 = other.Parameters;
                    if (paramCollection0.Length == paramCollection1.Length)
                    {
                        equal = true;
                        for (var i = 0; i < paramCollection0.Length; i++)
                        {
                            object p0 = paramCollection0[i], p1 = paramCollection1[i];
                            if (p0 == null)
                            {
                                equal = p1 == null;
                            }
                            else
                            {
                                equal = p0.Equals(p1);
                            }
                            if (!equal)
                            {
                                break;
                            }
                        }
                    }
                }
                return equal;
            }

            /// <summary>
            /// A boxed FunctionCall implements IEquatable&lt;FunctionCall&gt;, so the comparison is
            /// handed to the other object with this as argument; any other kind of object gives
            /// false.
            /// </summary>
            public override bool Equals(object obj)
            {
                var eqObj = obj as IEquatable<FunctionCall>;
                bool equal;
                if (eqObj != null)
                {
                    equal = eqObj.Equals(this);
                }
                else
                {
                    equal = false;
                }
                return equal;
            }

            /// <summary>
            /// XOR makes the hash ignore argument order: f(1, 2) and f(2, 1) share a hash while
            /// still being unequal. Uninitialised instances hash to 0.
            /// </summary>
            public override int GetHashCode()
            {
                var code = 0;
                if (Initialised)
                {
                    code = FunctionName.GetHashCode();

                    foreach (object param in Parameters)
                    {
                        code ^= param == null ? 0 : param.GetHashCode();
                    }
                }
                return code;
            }

            /// <summary>
            /// Strings are wrapped in double quotes; any other value, including null, is formatted
            /// as is, null giving an empty string.
            /// </summary>
            private static string FormatArg(object arg)
            {
                var formatSpec = "{0}";
                if (arg is string)
                {
                    formatSpec = "\"{0}\"";
                }
                var result = String.Format(formatSpec, arg);
                return result;
            }

            /// <summary>
            /// Example: FunctionCall("show", "a", 3) gives show( "a", 3 ), with spaces inside the
            /// brackets only when there are arguments, while no arguments gives show().
            /// </summary>
            public override string ToString()
            {
                string result;
                if (Initialised)
                {
                    var sb = new StringBuilder();
                    sb.AppendFormat("{0}(", FunctionName);
                    var parameters = Parameters;
                    if (parameters.Length > 0)
                    {
                        sb.AppendFormat(" {0}", FormatArg(parameters[0]));
                        var count = parameters.Length;
                        for (var i = 1; i < count; i++)
                        {
                            sb.AppendFormat(", {0}", FormatArg(parameters[i]));
                        }
                        sb.Append(" ");
                    }
                    sb.Append(")");
                    result = sb.ToString();
                }
                else
                {
                    result = string.Format("Uninitialised {0}", GetType().Name);
                }
                return result;
            }

            #endregion

            #region Properties

            public string FunctionName
            {
                get
                {
                    if (!Initialised)
                    {
                        throw new InvalidOperationException(UninitialisedStructMsg);
                    }
                    return _functionName;
                }
            }

            /// <summary>
            /// Returns the stored array itself, so changing its elements changes this call's
            /// equality and hash.
            /// </summary>
            public object[] Parameters
            {
                get
                {
                    if (!Initialised)
                    {
                        throw new InvalidOperationException(UninitialisedStructMsg);
                    }
                    return _parameters;
                }
            }

            public bool Initialised
            {
                get { return _initialised; }
            }

            #endregion

            #region Operator overloads

            /// <summary>
            /// An uninitialised left operand gives false straight away; an uninitialised right
            /// operand is caught by Equals.
            /// </summary>
            public static bool operator ==(FunctionCall f1, FunctionCall f2)
            {
                bool result;
                if (f1.Initialised)
                {
                    result = f1.Equals(f2);
                }
                else
                {
                    result = false;
                }
                return result;
            }

            public static bool operator !=(FunctionCall f1, FunctionCall f2)
            {
                return !(f1 == f2);
            }

            #endregion

            private static readonly string UninitialisedStructMsg = "FunctionCall has not been initialised, member access denied";
        }

        /// <summary>
        /// Keeps calls in the order they were appended; Append returns a copy of the struct that
        /// was added.
        /// </summary>
        public class FunctionCallCollection : LinkedList<FunctionCall>
        {
            public FunctionCall Append(string functionName, params object[] args)
            {
                var f = new FunctionCall(functionName, args);
                AddLast(f);
                return f;
            }
        }

        /// <summary>
        /// The numeric values of these enums are passed as part and state ids to ThemeSupport, so
        /// their explicit starting values matter.
        /// </summary>
        private enum LinkLabelPart
        {
            // ReSharper disable once InconsistentNaming
            _llp_text = 1
        } ;

        private enum LinkLabelState
        {
            // ReSharper disable once InconsistentNaming
            _lls_link = 1, // ReSharper disable once InconsistentNaming
            _lls_active, // ReSharper disable once InconsistentNaming
            _lls_disabled, // ReSharper disable once InconsistentNaming
            _lls_visited
        } ;

        private enum WebPagePart
        {
            // ReSharper disable once InconsistentNaming
            _wpp_body = 1, // ReSharper disable once InconsistentNaming
            _wpp_panel, // ReSharper disable once InconsistentNaming
            _wpp_panelHeader
        } ;

        private enum WebPageState
        {
            // ReSharper disable once InconsistentNaming
            _wps_normal = 1, // ReSharper disable once InconsistentNaming
            _wps_data
        } ;

        /// <summary>
        /// Class names handed to ThemeSupport to choose which theme data is read.
        /// </summary>
        private const string LINKLABEL_CLASS = "LinkLabel";
        private const string WEBPAGE_CLASS = "WEBPAGE";

        /// <summary>
        /// Property ids passed to GetThemeColor for each colour lookup.
        /// </summary>
        private const int TMT_BORDERCOLOR = 3801;
        private const int TMT_FILLCOLOR = 3802;
        private const int TMT_TEXTCOLOR = 3803;

        /// <summary>
        /// Property id passed to GetThemeInt to decide whether scrollbar styling is emitted.
        /// </summary>
        private readonly int TMT_VERSION = 607;

        /// <summary>
        /// Kept non-null by the Html setter, so the regex replacements in UseThemes always have a
        /// string to work on.
        /// </summary>
        private string _html;
        private readonly FunctionCallCollection _functionCalls;
        /// <summary>
        /// Reused by every FromXml call, so schemas added through Schemas stay in force across
        /// loads.
        /// </summary>
        private readonly XmlDocument _xml;
        private readonly XslCompiledTransform _xslt;

        #endregion

        public HtmlPage()
        {
            _html = String.Empty;
            _functionCalls = new FunctionCallCollection();
            _xml = new XmlDocument();
            _xslt = new XslCompiledTransform();
        }

        /// <summary>
        /// The XSLT text is parsed and compiled here; invalid stylesheet text makes construction
        /// fail.
        /// </summary>
        public HtmlPage(string xslt) : this()
        {
            if (String.IsNullOrEmpty(xslt))
            {
                throw new ArgumentException("xslt cannot be null or empty");
            }
            _xslt.Load(XmlReader.Create(new StringReader(xslt)));
        }

        #region Properties

        public string Html
        {
            get { return _html; }
            set { _html = value ?? String.Empty; }
        }

        public FunctionCallCollection FunctionCalls
        {
            get { return _functionCalls; }
        }

        /// <summary>
        /// Adding at least one schema here makes FromXml validate the loaded XML.
        /// </summary>
        public XmlSchemaSet Schemas
        {
            get { return _xml.Schemas; }
        }

        /// <summary>
        /// Lets the stylesheet be loaded after using the parameterless constructor.
        /// </summary>
        public XslCompiledTransform Transform
        {
            get { return _xslt; }
        }

        #endregion

        /// <summary>
        /// Fills theme placeholders in Html, matching names inside double braces with any
        /// whitespace around them, so both {{font_color}} and {{ font_color }} are replaced. Each
        /// colour becomes HTML text through ColorTranslator.ToHtml, and each ThemeSupport is
        /// disposed once its lookups are done.
        /// </summary>
        private void UseThemes()
        {
            using (var ts = new ThemeSupport(null, LINKLABEL_CLASS))
            {
                var themableLinkFontColour = ts.GetThemeColor((int) LinkLabelPart._llp_text, (int) LinkLabelState._lls_link,
                                                              TMT_TEXTCOLOR);
                // Every occurrence is replaced, not just the first.
                Html = Regex.Replace(Html, @"{{\s*link_font_colour\s*}}", ColorTranslator.ToHtml(themableLinkFontColour));
            }
            using (var ts = new ThemeSupport(null, WEBPAGE_CLASS))
            {
                // Each colour is looked up by part, state and property id of the WEBPAGE class.
                Color themableFontColour = ts.GetThemeColor((int) WebPagePart._wpp_panelHeader, (int) WebPageState._wps_normal,
                                                            TMT_TEXTCOLOR),
                      themableCategoryColour =
                          ts.GetThemeColor((int) WebPagePart._wpp_panel, (int) WebPageState._wps_normal, TMT_FILLCOLOR),
                      themableCategoryBorder =
                          ts.GetThemeColor((int) WebPagePart._wpp_panel, (int) WebPageState._wps_normal,
                                           TMT_BORDERCOLOR),
                      themableCategoryHeaderBorder =
                          ts.GetThemeColor((int) WebPagePart._wpp_panelHeader, (int) WebPageState._wps_normal, TMT_BORDERCOLOR),
                      themableBackgroundColour =
                          ts.GetThemeColor((int) WebPagePart._wpp_body, (int) WebPageState._wps_normal, TMT_FILLCOLOR),
                      themableFontColour2 =
                          ts.GetThemeColor((int) WebPagePart._wpp_panelHeader, (int) WebPageState._wps_normal, TMT_TEXTCOLOR),
                      themableLabelFontColour =
                          ts.GetThemeColor((int) WebPagePart._wpp_body, (int) WebPageState._wps_normal, TMT_TEXTCOLOR),
                      themableDataFontColour =
                          ts.GetThemeColor((int) WebPagePart._wpp_body, (int) WebPageState._wps_data, TMT_TEXTCOLOR);

                Html = Regex.Replace(Html, @"{{\s*data_font_colour\s*}}", ColorTranslator.ToHtml(themableDataFontColour));
                Html = Regex.Replace(Html, @"{{\s*label_font_colour\s*}}", ColorTranslator.ToHtml(themableLabelFontColour));
                Html = Regex.Replace(Html, @"{{\s*collated_font_colour\s*}}", ColorTranslator.ToHtml(themableFontColour));
                Html = Regex.Replace(Html, @"{{\s*category_back_colour\s*}}", ColorTranslator.ToHtml(themableCategoryColour));
                Html = Regex.Replace(Html, @"{{\s*category_border_colour\s*}}", ColorTranslator.ToHtml(themableCategoryBorder));
                Html = Regex.Replace(Html, @"{{\s*category_header_border_colour\s*}}", ColorTranslator.ToHtml(themableCategoryHeaderBorder));
                Html = Regex.Replace(Html, @"{{\s*background_color\s*}}", ColorTranslator.ToHtml(themableBackgroundColour));
                Html = Regex.Replace(Html, @"{{\s*font_color\s*}}", ColorTranslator.ToHtml(themableFontColour2));

                // Scrollbar CSS is written only when the theme reports a value of at least 1 for
                // this property; otherwise the placeholder is removed.
                if (ts.GetThemeInt((int) WebPagePart._wpp_panelHeader, 0, TMT_VERSION) >= 1)
                {
                    const string defaultScrollbarFaceColour = @"C8C8C8",
                          defaultScrollbarAlternateColour = @"FFFFFF";
                    var arrowColor = defaultScrollbarFaceColour;
                    var nonXpVersion = new Version(6, 2, 9200, 0);
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= nonXpVersion)
                    {
                        // We are running Windows 8/Server 2012 or better
                        arrowColor = defaultScrollbarAlternateColour;
                    }
                    // Argument {0} puts each CSS rule on its own line, {2} sets the face colour,
                    // {1} the highlight, 3D light, dark shadow, shadow and track colours, and {3}
                    // the arrow colour chosen above.
                    Html = Regex.Replace(Html, @"{{\s*scrollbar_colors\s*}}",
                                         string.Format(
                                             @"scrollbar-face-color: #{2};{0}scrollbar-highlight-color: #{1};{0}scrollbar-3dlight-color: #{1};{0}scrollbar-darkshadow-color: #{1};{0}scrollbar-shadow-color: #{1};{0}scrollbar-track-color: #{1};{0}scrollbar-arrow-color: #{3};",
                                             Environment.NewLine, defaultScrollbarFaceColour,
                                             defaultScrollbarAlternateColour, arrowColor));
                }
                else
                {
                    Html = Regex.Replace(Html, @"{{\s*scrollbar_colors\s*}}", "");
                }
            }
        }

        /// <summary>
        /// Clears the output and the recorded calls but leaves the XSLT, the schemas and the event
        /// handlers in place.
        /// </summary>
        public void Reset()
        {
            Html = String.Empty;
            FunctionCalls.Clear();
        }

        /// <summary>
        /// Steps run in a fixed order: clear old output, load and validate, transform, then apply
        /// theme colours to the transformed HTML. Errors in loading or transforming propagate, and
        /// at that point Html is already empty.
        /// </summary>
        public void FromXml(string xml)
        {
            if (String.IsNullOrEmpty(xml))
            {
                throw new ArgumentException("xml cannot be null or empty");
            }
            Reset();
            var doc = _xml;
            doc.LoadXml(xml);
            // With no schemas there is nothing to check; when validating, problems go to the
            // handler rather than being thrown.
            if (doc.Schemas.Count > 0)
            {
                doc.Validate(on_xmlValidation);
            }
            // The transform reads the loaded document's serialised text rather than the caller's
            // string.
            xml = doc.OuterXml;
            var reader = XmlReader.Create(new StringReader(xml));
            var sb = new StringBuilder();
            // Auto conformance lets the stylesheet emit a fragment rather than a single-rooted
            // document.
            var settings = new XmlWriterSettings
            {
                ConformanceLevel = ConformanceLevel.Auto
            };
            var args = new XsltArgumentList();
            var currentCulture = CultureInfo.CurrentCulture;
            var dateFormatBuilder = new StringBuilder();
            // The culture's short date pattern is reduced to one letter per part. Example:
            // dd/MM/yyyy becomes DD, MM, YYYY and gives DMY; M/d/yyyy becomes M, D, YYYY and gives
            // mdY, since one-letter parts are lowered.
            var shortDateFormat = currentCulture.DateTimeFormat.ShortDatePattern.ToUpper().Split('/');
            // A pattern that does not split into three parts on slashes leaves the builder empty,
            // so the stylesheet gets an empty dateFormat.
            if (shortDateFormat.Length == 3)
            {
                // Expected formats commonly provided: dd/MM/yyyy, M/d/yyyy, yyyy/M/d etc..
                for (var i = 0; i < 3; i++)
                {
                    if (shortDateFormat[i].Length == 1)
                    {
                        dateFormatBuilder.Append(shortDateFormat[i].ToLower()[0]);
                    }
                    else
                    {
                        dateFormatBuilder.Append(shortDateFormat[i][0]);
                    }
                }
            }
            args.AddParam("dateFormat", string.Empty, dateFormatBuilder.ToString());
            // Throws if no stylesheet has been loaded.
            Transform.Transform(reader, args, XmlWriter.Create(sb, settings));
            Html = sb.ToString();
            // Must come after Html is set, because it edits the transformed text.
            UseThemes();
        }

        /// <summary>
        /// Forwards each validation message to XmlValidation with this page as sender.
        /// </summary>
        private void on_xmlValidation(object sender, ValidationEventArgs e)
        {
            XmlValidation(this, e);
        }

        /// <summary>
        /// Starts with an empty handler, so raising it never hits a null delegate even when nothing
        /// has subscribed.
        /// </summary>
        public event HtmlPageXmlValidationEventHandler XmlValidation = delegate { };
    }
}
