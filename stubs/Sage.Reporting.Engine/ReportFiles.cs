// Stand-in for the vendor's reporting engine files and conversion (Sage.Reporting.Engine.Model,
// Sage.Reporting.Engine): report and batch-report files (this stand-in's own XML form), file-system shortcuts
// (a text file holding the target path), and the legacy-report conversion that hands a report to the
// IReportConverter plug-in of its data source.
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Sage.Designer.Model;
using Sage.Expressions;
using Sage.Reporting.Engine.Model;
using Sage.Reporting.Model;

namespace Sage.Reporting.Engine.Model
{
    public interface IReportConverter
    {
        string DataSourceName { get; }
        void FinalizeConversion(IReport report);
        string ConvertExpression(string expression, IExpressionEnvironment env);
    }

    /// <summary>
    /// A report file: &lt;Report Type DataSource Filter Sorts&gt; holding &lt;Attribute Name Value/&gt;,
    /// &lt;Criterion Kind Name .../&gt; and &lt;Page&gt;s of &lt;Section Type Filter Visible Width Height
    /// Group&gt;s of &lt;Field/&gt; and &lt;Variable/&gt; elements (Name Expression DecimalPlaces; Function
    /// Sign SignAfterGroup Reset Evaluate, the last two a section's index on its page).
    /// </summary>
    public class ReportFile
    {
        public Report Report { get; private set; }
        public ReportType ReportType => Report.ReportType;

        private static string Attr(XElement e, string name) => (string)e.Attribute(name);

        public static ReportFile LoadFile(string path)
        {
            XElement root = XDocument.Load(path).Root;
            if (root.Name != "Report")
                throw new InvalidDataException(path + " is not a report file");
            var report = new Report
            {
                ReportType = (ReportType)Enum.Parse(typeof(ReportType), Attr(root, "Type") ?? "Standard"),
                DataSource = Attr(root, "DataSource"),
                FilterExpression = Attr(root, "Filter"),
                Sorts = Attr(root, "Sorts"),
            };
            foreach (XElement a in root.Elements("Attribute"))
                report.QueryAttributes.Add(new QueryAttribute { Name = Attr(a, "Name"), Value = Attr(a, "Value") });
            foreach (XElement c in root.Elements("Criterion"))
                report.Criteria.Add(Attr(c, "Kind") == "IntegerBetween"
                    ? (ICriterion)new IntegerBetweenCriterion { Name = Attr(c, "Name"), DefaultLowValue = (int?)c.Attribute("Low") ?? 0, DefaultHighValue = (int?)c.Attribute("High") ?? 0 }
                    : new SelectCriterion { Name = Attr(c, "Name"), Query = Attr(c, "Query"), DisplayProperty = Attr(c, "Display"), ValueProperty = Attr(c, "ValueProperty") });
            foreach (XElement p in root.Elements("Page"))
            {
                var page = new Page();
                report.Pages.Add(page);
                foreach (XElement s in p.Elements("Section"))
                {
                    var type = (SectionType)Enum.Parse(typeof(SectionType), Attr(s, "Type"));
                    Section section = type == SectionType.GroupHeaderSection ? new GroupHeaderSection { GroupExpression = Attr(s, "Group") }
                        : type == SectionType.GroupFooterSection ? new GroupFooterSection() : new Section(type);
                    section.FilterExpression = Attr(s, "Filter");
                    section.Visible = (bool?)s.Attribute("Visible") ?? true;
                    section.Dimension = new SizeF((float?)s.Attribute("Width") ?? 0, (float?)s.Attribute("Height") ?? 0);
                    page.Sections.Add(section);
                }
                var sectionElements = p.Elements("Section").ToList();
                for (int i = 0; i < sectionElements.Count; i++)
                    foreach (XElement e in sectionElements[i].Elements())
                    {
                        ExpressionField field = e.Name == "Variable" ? new Variable
                        {
                            Function = (VariableFunction)Enum.Parse(typeof(VariableFunction), Attr(e, "Function") ?? "Sum"),
                            Sign = (VariableSign)Enum.Parse(typeof(VariableSign), Attr(e, "Sign") ?? "Normal"),
                            SignAfterGroup = (bool?)e.Attribute("SignAfterGroup") ?? false,
                            ResetSection = e.Attribute("Reset") == null ? null : page.Sections[(int)e.Attribute("Reset")],
                            EvaluateSection = e.Attribute("Evaluate") == null ? null : page.Sections[(int)e.Attribute("Evaluate")],
                        } : new ExpressionField();
                        field.Name = Attr(e, "Name");
                        field.Expression = Attr(e, "Expression");
                        if (e.Attribute("DecimalPlaces") != null)
                            ((ValueNumericFormatProvider)field.DataStyle.NumericFormatProvider).MaxDecimalPlaces = (int)e.Attribute("DecimalPlaces");
                        page.Sections[i].Elements.Add(field);
                    }
            }
            return new ReportFile { Report = report };
        }

        public void Save(string path)
        {
            var root = new XElement("Report", new XAttribute("Type", Report.ReportType), new XAttribute("DataSource", Report.DataSource ?? ""));
            if (Report.FilterExpression != null) root.Add(new XAttribute("Filter", Report.FilterExpression));
            if (Report.Sorts != null) root.Add(new XAttribute("Sorts", Report.Sorts));
            foreach (QueryAttribute a in Report.QueryAttributes)
                root.Add(new XElement("Attribute", new XAttribute("Name", a.Name), new XAttribute("Value", Convert.ToString(a.Value, CultureInfo.InvariantCulture))));
            foreach (ICriterion c in Report.Criteria)
            {
                var between = c as IntegerBetweenCriterion;
                var select = c as ISelectCriterion;
                root.Add(new XElement("Criterion", new XAttribute("Kind", between != null ? "IntegerBetween" : "Select"), new XAttribute("Name", c.Name),
                    between == null ? null : new object[] { new XAttribute("Low", between.DefaultLowValue), new XAttribute("High", between.DefaultHighValue) },
                    select?.Query == null ? null : new XAttribute("Query", select.Query),
                    select?.DisplayProperty == null ? null : new XAttribute("Display", select.DisplayProperty),
                    select?.ValueProperty == null ? null : new XAttribute("ValueProperty", select.ValueProperty)));
            }
            foreach (IPage page in Report.Pages)
            {
                var p = new XElement("Page");
                root.Add(p);
                foreach (ISection s in page.Sections)
                {
                    var section = new XElement("Section", new XAttribute("Type", s.SectionType), new XAttribute("Visible", s.Visible),
                        new XAttribute("Width", s.Dimension.Width), new XAttribute("Height", s.Dimension.Height),
                        s.FilterExpression == null ? null : new XAttribute("Filter", s.FilterExpression),
                        (s as GroupHeaderSection)?.GroupExpression == null ? null : new XAttribute("Group", ((GroupHeaderSection)s).GroupExpression));
                    p.Add(section);
                    foreach (IReportElement e in s.Elements)
                    {
                        var x = e as IExpression;
                        var v = e as Variable;
                        var nfp = x?.DataStyle.NumericFormatProvider as ValueNumericFormatProvider;
                        section.Add(new XElement(v != null ? "Variable" : "Field",
                            e.Name == null ? null : new XAttribute("Name", e.Name),
                            x?.Expression == null ? null : new XAttribute("Expression", x.Expression),
                            nfp == null ? null : new XAttribute("DecimalPlaces", nfp.MaxDecimalPlaces),
                            v == null ? null : new object[] { new XAttribute("Function", v.Function), new XAttribute("Sign", v.Sign), new XAttribute("SignAfterGroup", v.SignAfterGroup) },
                            v?.ResetSection == null ? null : new XAttribute("Reset", page.Sections.IndexOf(v.ResetSection)),
                            v?.EvaluateSection == null ? null : new XAttribute("Evaluate", page.Sections.IndexOf(v.EvaluateSection))));
                    }
                }
            }
            new XDocument(root).Save(path);
        }
    }

    /// <summary>A batch report: a file whose root is &lt;BatchReport&gt;, listing &lt;Report Path/&gt;s run together.</summary>
    public static class BatchReportFile
    {
        public static bool IsBatchReport(string path) =>
            File.Exists(path) && XDocument.Load(path).Root.Name == "BatchReport";
    }

    /// <summary>A shortcut to a file: a text file whose first line is the target's path.</summary>
    public class FileSystemShortcut
    {
        public string Path { get; set; }

        public void Load(string shortcutFile)
        {
            Path = File.ReadAllLines(shortcutFile).FirstOrDefault()?.Trim();
            if (string.IsNullOrEmpty(Path))
                throw new InvalidDataException("Shortcut " + shortcutFile + " has no target");
        }

        public void Save(string shortcutFile)
        {
            File.WriteAllText(shortcutFile, Path + Environment.NewLine);
        }
    }
}

namespace Sage.Reporting.Engine
{
    /// <summary>Converting a legacy report: its data source's converter plug-in finalises the report model.</summary>
    public static class ReportConversion
    {
        /// <summary>The converter for a data source among the assemblies beside the engine.</summary>
        public static IReportConverter FindConverter(string dataSource)
        {
            string folder = Path.GetDirectoryName(typeof(ReportConversion).Assembly.Location);
            foreach (string file in Directory.GetFiles(folder, "*.dll"))
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(file).GetTypes();
                }
                catch (Exception)
                {
                    // not an assembly, or one whose types do not load here: no converter in it
                    continue;
                }
                foreach (Type t in types.Where(t => typeof(IReportConverter).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface))
                {
                    var converter = (IReportConverter)Activator.CreateInstance(t);
                    if (string.Equals(converter.DataSourceName, dataSource, StringComparison.OrdinalIgnoreCase))
                        return converter;
                }
            }
            throw new InvalidOperationException("No report converter for data source " + dataSource);
        }

        public static void ConvertFile(string input, string output)
        {
            ReportFile file = ReportFile.LoadFile(input);
            FindConverter(file.Report.DataSource).FinalizeConversion(file.Report);
            file.Save(output);
        }
    }
}
