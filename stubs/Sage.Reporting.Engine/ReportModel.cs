// Stand-in for the vendor's report model (Sage.Reporting.Model) and report designer model (Sage.Designer.Model):
// an in-memory report of query attributes, criteria, filter, sorts and pages of sections of elements, the
// members a report converter reads and rewrites.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Sage.Reporting.Model
{
    public enum ReportType { Standard, Label, Letter }

    public enum SectionType { ReportHeaderSection, PageHeaderSection, GroupHeaderSection, DetailSection, GroupFooterSection, PageFooterSection, ReportFooterSection }

    public class QueryAttribute
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class QueryAttributes : List<QueryAttribute>
    {
        public bool Contains(string name) => this.Any(a => a.Name == name);
        public QueryAttribute this[string name] => this.FirstOrDefault(a => a.Name == name);
    }

    public interface ICriterion
    {
        string Name { get; set; }
    }

    public interface ISelectCriterion : ICriterion
    {
        object Query { get; set; }
        string DisplayProperty { get; set; }
        string ValueProperty { get; set; }
    }

    public interface ICriteria : IEnumerable<ICriterion>
    {
        void Add(ICriterion criterion);
    }

    public class Criteria : List<ICriterion>, ICriteria { }

    public class SelectCriterion : ISelectCriterion
    {
        public string Name { get; set; }
        public object Query { get; set; }
        public string DisplayProperty { get; set; }
        public string ValueProperty { get; set; }
    }

    public class IntegerBetweenCriterion : ICriterion
    {
        public string Name { get; set; }
        public int DefaultLowValue { get; set; }
        public int DefaultHighValue { get; set; }
    }

    public interface IReportElement
    {
        string Name { get; set; }
        ISection Parent { get; set; }
    }

    public interface IReportElements : IEnumerable<IReportElement>
    {
        void Add(IReportElement element);
    }

    public class ReportElements : List<IReportElement>, IReportElements
    {
        private readonly ISection _owner;
        public ReportElements(ISection owner) { _owner = owner; }

        public new void Add(IReportElement element)
        {
            if (element.Parent == null)
                element.Parent = _owner;
            base.Add(element);
        }
    }

    public class ValueNumericFormatProvider
    {
        public int MaxDecimalPlaces { get; set; } = 8;
    }

    public class DataStyle
    {
        public object NumericFormatProvider { get; set; } = new ValueNumericFormatProvider();
    }

    public interface IExpression : IReportElement
    {
        string Expression { get; set; }
        DataStyle DataStyle { get; }
    }

    public interface ISection
    {
        SectionType SectionType { get; }
        IReportElements Elements { get; }
        string FilterExpression { get; set; }
        bool Visible { get; set; }
        SizeF Dimension { get; set; }
    }

    public interface IPage
    {
        List<ISection> Sections { get; }
    }

    public class Page : IPage
    {
        public List<ISection> Sections { get; } = new List<ISection>();
    }

    public interface IReport
    {
        QueryAttributes QueryAttributes { get; }
        ICriteria Criteria { get; }
        List<IPage> Pages { get; }
        string FilterExpression { get; set; }
        string Sorts { get; set; }
    }

    public class Report : IReport
    {
        public ReportType ReportType { get; set; }
        public string DataSource { get; set; }
        public QueryAttributes QueryAttributes { get; } = new QueryAttributes();
        public ICriteria Criteria { get; } = new Criteria();
        public List<IPage> Pages { get; } = new List<IPage>();
        public string FilterExpression { get; set; }
        public string Sorts { get; set; }
    }
}

namespace Sage.Designer.Model
{
    using Sage.Reporting.Model;

    public enum VariableFunction { Sum, Last }

    public enum VariableSign { Normal, Calculate }

    public class Section : ISection
    {
        public Section(SectionType type) { SectionType = type; Elements = new ReportElements(this); }
        public SectionType SectionType { get; }
        public IReportElements Elements { get; }
        public string FilterExpression { get; set; }
        public bool Visible { get; set; } = true;
        public SizeF Dimension { get; set; }
    }

    public class GroupHeaderSection : Section
    {
        public GroupHeaderSection() : base(SectionType.GroupHeaderSection) { }
        public string GroupExpression { get; set; }
    }

    public class GroupFooterSection : Section
    {
        public GroupFooterSection() : base(SectionType.GroupFooterSection) { }
    }

    /// <summary>A calculated field: an expression shown as it is on each row.</summary>
    public class ExpressionField : IExpression
    {
        public string Name { get; set; }
        public ISection Parent { get; set; }
        public string Expression { get; set; }
        public DataStyle DataStyle { get; } = new DataStyle();
    }

    /// <summary>An expression aggregated over rows: summed, or the last value, reset at a section.</summary>
    public class Variable : ExpressionField
    {
        public VariableFunction Function { get; set; }
        public VariableSign Sign { get; set; }
        public bool SignAfterGroup { get; set; }
        public ISection ResetSection { get; set; }
        public ISection EvaluateSection { get; set; }
    }

    public static class Element
    {
        public static IReportElement FindElementByName(IReport report, string name) =>
            report.Pages.SelectMany(p => p.Sections).SelectMany(s => s.Elements).FirstOrDefault(e => e.Name == name);
    }
}
