/*
 * Converts an imported report definition so it runs against the data source named by
 * DataSourceName. FinalizeConversion walks every page, section and expression element. For each
 * one it inlines the expressions of other named elements in place of their names, then rewrites
 * known computed field tokens into formulas over ledger and stock columns and CategoryHelper or
 * Period calls. The rewriting repeats whole passes until a pass counts no change in the shared
 * _iChangeCount field, so a token whose formula names another token is resolved on a later pass.
 * Rewrites can also rename the owning element, change its aggregate function or set its decimal
 * places through the shared _oExpression field; several depend on the report type in _ReportType,
 * which FinalizeConversion sets before any expansion. Afterwards it may add a TRAN_PERIOD
 * criterion, appends a price type filter for types 112 and 113, and for type 12 wraps the first
 * detail section in a hidden group header and a summary footer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Sage.Designer.Model;
using Sage.Expressions;
using Sage.Query.Engine.DataProvider.Line50;
using Sage.Reporting.Engine.Model;
using Sage.Reporting.Model;

namespace Sage.Reporting.Conversion.Line50
{
    /// <summary>
    /// The report type and the current owner are kept in instance fields, not passed as arguments,
    /// so the public entry point and the private rewriting helpers all read the same values; two
    /// conversions running at once on one instance would overwrite each other's values.
    /// </summary>
    public class ConvertReport : IReportConverter
    {
        /// <summary>
        /// Fixed name returned to callers of the converter interface; nothing in this class reads
        /// it.
        /// </summary>
        public string DataSourceName
        {
            get { return "SageLine50v23"; }
        }

        /// <summary>
        /// Owner element of the text being rewritten, set by ConvertExpressionInternal whenever it
        /// is given a non-null owner; ReplaceExpressionDP and the DISP_MTH rule change its numeric
        /// format, so it must refer to the current owner whenever a rewrite fires.
        /// </summary>
        private IExpression _oExpression;
        /// <summary>
        /// Report type taken from the query attribute named Type, or 0 when that attribute is
        /// absent; FinalizeConversion sets it first, and the rewrite rules read it to choose the
        /// type 12 and type 11 variants of a formula.
        /// </summary>
        private int _ReportType;

        /// <summary>
        /// The order of steps matters: criteria lookups first, then expression, filter and sort
        /// expansion per section, then the TRAN_PERIOD criterion, then the type filter. The type 12
        /// group restructuring comes last because it moves the detail section's already expanded
        /// filter into the new footer.
        /// </summary>
        public void FinalizeConversion(IReport report)
        {
            // Becomes true once any expanded element text contains PERIOD_FROM or PERIOD_TO; plain
            // substring matching means CRITERIA.TRAN_PERIOD_FROM and CRITERIA.TRAN_PERIOD_TO also
            // set it.
            var containsPeriod = false;

            // Pull out the report type..
            _ReportType = report.QueryAttributes.Contains("Type") ? Convert.ToInt32(report.QueryAttributes["Type"].Value) : 0;

            // Each existing criterion gets its lookup query and its display and value columns
            // before any expression work; criteria added later in this method, such as
            // TRAN_PERIOD, do not pass through this step.
            foreach (var criterion in report.Criteria)
            {
                SetCriteriaLookup(criterion, report.Criteria);
            }

            // Every page's expressions are expanded here, although only the first page is
            // restructured further down.
            foreach (var element in report.Pages)
            {
                // Entries are cast straight to IPage, so a page entry of any other type throws
                // InvalidCastException.
                var page = (IPage) element;

                foreach (ISection se in page.Sections)
                {
                    foreach (IReportElement re in se.Elements)
                    {
                        if (re is IExpression)
                        {
                            var expression = (IExpression) re;
                           
                            // An element is expanded once against each section of its own page, in
                            // section order, and the text produced for one section is the input
                            // for the next. A name defined in any section of the same page can
                            // therefore be inlined, while names on other pages are never looked
                            // at.
                            foreach (ISection pageSection in page.Sections)
                            {
                                // The owner is passed along so the rewrite rules can adjust its
                                // name, function and decimal places; the result is stored back
                                // before the next section is tried.
                                expression.Expression = ExpandExpressionReferences(expression.Expression, expression, pageSection.Elements, report);
                                // Checked after every section pass. Many rewritten CATEGORY
                                // formulas and both period labels still contain
                                // CRITERIA.TRAN_PERIOD_FROM or TRAN_PERIOD_TO, so they set the
                                // flag.
                                if (expression.Expression.Contains("PERIOD_FROM") || expression.Expression.Contains("PERIOD_TO"))
                                    containsPeriod = true;
                            }                        
                        }
                    }

                    // Type 12 reports skip filter and sort expansion here; every other report
                    // expands them against each section in turn.
                    if (!((report.QueryAttributes.Contains("Type")) && Convert.ToInt32(report.QueryAttributes["Type"].Value) == 12))
                    {
                        // This overload passes no owner, so ConvertExpressionInternal hands the
                        // text back unchanged and filters get only name inlining; a null or empty
                        // filter is returned as it was.
                        se.FilterExpression = ExpandExpressionReferences(se.FilterExpression, se.Elements, report);
                        // The report-level filter is expanded once per section across all pages,
                        // each time against that section's elements, so names from any section of
                        // any page can end up inlined into it.
                        report.FilterExpression = ExpandExpressionReferences(report.FilterExpression, se.Elements, report);
                        // The sort specification is handled as a single string, exactly like the
                        // filters, and likewise gets name inlining only.
                        report.Sorts = ExpandExpressionReferences(report.Sorts, se.Elements, report);
                    }
                }
            }

            // Reports that use period tokens need a TRAN_PERIOD criterion to supply the range; one
            // is added only if no criterion of that name already exists.
            if (containsPeriod)
            {
                var containsTranPeriod = false;

                foreach (var criterion in report.Criteria)
                {
                    // Names are compared with exact, case-sensitive string equality.
                    if (criterion.Name == "TRAN_PERIOD")
                    {
                        containsTranPeriod = true;
                    }
                }

                if (!containsTranPeriod)
                {
                    // The added criterion defaults to periods 1 through 12, and SetCriteriaLookup
                    // is not called for it.
                    var c2 = new IntegerBetweenCriterion();
                    c2.DefaultLowValue = 1;
                    c2.DefaultHighValue = 12;
                    c2.Name = "TRAN_PERIOD";
                    report.Criteria.Add(c2);
                }
            }

            // Runs after the filter expansion above, so the appended type condition is not itself
            // subject to name inlining.
            AddReportTypeSpecificFilter(report);

            // Add an extra group section
            if ((report.QueryAttributes.Contains("Type")) && Convert.ToInt32(report.QueryAttributes["Type"].Value) == 12)
            {

                // A header grouping on CATEGORY.NAME and a footer that will hold the detail
                // section's elements; both are created before it is known whether a detail section
                // exists.
                var group = new GroupHeaderSection();
                var summaryGroup = new GroupFooterSection();
                ISection detailSection = null;
                // Only the first page's section list is restructured.
                var sections = report.Pages[0].Sections;

                // find the detail section and insert the group sections around it
                for (var i = 0; i < sections.Count; i++)
                {
                    var section = sections[i];

                    // Stops at the first detail section found; any later detail sections are left
                    // where they are.
                    if (section.SectionType == SectionType.DetailSection)
                    {
                        detailSection = section;
                        // Inserting the header at i pushes the detail section to i + 1, so the
                        // footer goes to i + 2, directly after it. Example: [PageHeader, Detail,
                        // PageFooter] with i = 1 becomes [PageHeader, GroupHeader, Detail,
                        // GroupFooter, PageFooter].
                        sections.Insert(i, group);
                        sections.Insert(i + 2, summaryGroup);

                        // Leaving the loop is required: the insertions shifted the list, and
                        // continuing would visit the detail section again at i + 1 and insert a
                        // second pair.
                        break;
                    }
                }

                // The header carries only the grouping and is hidden; the detail section is hidden
                // as well, so its elements show through the footer that receives them.
                group.GroupExpression = "CATEGORY.NAME";
                group.Visible = false;
                // The first page must contain a detail section; otherwise detailSection is still
                // null here and this assignment throws NullReferenceException.
                detailSection.Visible = false;

                // The elements are gathered into a separate list first, so the loop that adds them
                // to the footer is not also enumerating the detail section's collection.
                var temp = new List<IReportElement>();

                // copy all elements from the detail section
                foreach (IReportElement re in detailSection.Elements)
                {
                    temp.Add(re);
                }
                foreach (var re in temp)
                {
                    // The same element objects are added to the footer; nothing here clones them.
                    summaryGroup.Elements.Add(re);
                }

                summaryGroup.Dimension = detailSection.Dimension; // make summary section same size as the detail section

                foreach (var re in temp)
                {
                    var variable = re as Variable;

                    // Only Variable elements whose name starts with CATEGORY. (case-sensitive) are
                    // changed; every other moved element keeps its function and reset section.
                    if (variable != null && variable.Name != null && variable.Name.StartsWith("CATEGORY."))
                    {
                        variable.Function = VariableFunction.Last;
                        variable.ResetSection = summaryGroup;
                    }
                }

                // set all variables in next section to eval summary group
                foreach (var element in sections[sections.IndexOf(summaryGroup) + 1].Elements)
                {
                    // The section directly after the footer must exist; if the footer ended up
                    // last in the list, this index is past the end and the lookup fails. In that
                    // section only variables with the Last function are pointed at the footer for
                    // evaluation.
                    var variable = element as Variable;

                    if (variable != null && variable.Function == VariableFunction.Last)
                    {
                        variable.EvaluateSection = summaryGroup;
                    }
                }

                // move filter expression details -> summary group
                summaryGroup.FilterExpression = detailSection.FilterExpression;
                // The detail filter, already expanded earlier in this method, now applies to the
                // footer, and the detail section is left without a filter.
                detailSection.FilterExpression = null;
            }
        }

        /// <summary>
        ///     Work out how Accrep was referencing data lookups...
        /// </summary>
        public static void SetCriteriaLookup(ICriterion oCriterion, ICriteria oCriteria)
        {

            // The numeric criterion type from the data provider's Criterion helper is the key for
            // the AccRep lookup; it is computed before the select-criterion test.
            int iCriterionType = Sage.Query.Engine.DataProvider.Line50.Criterion.GetCriterionType(oCriterion);

            var criteria = oCriterion as ISelectCriterion;

            // Only select criteria can take a lookup; any other criterion is left as it is.
            if (criteria != null)
            {
                CriterionLookup oLookup = AccRep.GetCriterionLookup(iCriterionType);

                // A null lookup for this criterion type leaves the criterion unchanged.
                if (oLookup != null)
                {
                    criteria.Query = oLookup.GetQuery();
                    // The column shown to the user and the key column stored as the value both
                    // come from the same lookup, so they stay consistent with its query.
                    criteria.DisplayProperty = oLookup.ColumnToShowUser;
                    criteria.ValueProperty = oLookup.PrimaryKeyColumn;
                }
            }
        }

        /// <summary>
        /// A null owner is passed, so ConvertExpressionInternal returns the text unchanged and the
        /// environment argument is never read.
        /// </summary>
        public string ConvertExpression(string expression, IExpressionEnvironment env)
        {
            return ConvertExpressionInternal(expression, null, env);
        }

        /// <summary>
        /// Rewrites known field tokens in one element's text. Each pass of the do-while loop tries
        /// every rule once in the listed order; a rule that fires raises _iChangeCount, and the
        /// loop ends after the first pass where nothing counted. Rules guarded by a comparison with
        /// the whole text fire only when the element is that token alone; the others fire wherever
        /// ContainsToken finds the token. The env argument is not read.
        /// </summary>
        public string ConvertExpressionInternal(string expression, IExpression oExpression, IExpressionEnvironment env)
        {
            // Condition text shared by several formulas; when CATEGORY.FLAG_ASSET_LIABILITY is 1
            // it selects the Debit-wrapped branch.
            var notCalcPeriodEndOrStatement = " (CATEGORY.FLAG_ASSET_LIABILITY = 1) ";

            // With a null owner no rule runs at all and the text comes back unchanged; filters,
            // sorts and the public ConvertExpression always take this path.
            if (oExpression == null)
                return expression;


            // Stored so ReplaceExpressionDP, which has no owner parameter, can set decimal places
            // on this element.
            _oExpression = oExpression;

            // Formulas may contain further tokens, so passes repeat until nothing changes.
            // Example: AUDIT_VAT.BOX_3 becomes (AUDIT_VAT.BOX_1 + AUDIT_VAT.BOX_2) in pass one;
            // pass two finds BOX_1 before a space and BOX_2 before ')' and replaces both; pass
            // three changes nothing. An unguarded rule whose output contains its own token would
            // keep the loop running forever.
            do
            {
                // Reset at the start of every pass; the count is only ever compared with zero, so
                // its size does not matter.
                _iChangeCount = 0;

                // Expression 2301
                ReplaceExpressionDP(2, ref expression, "AUDIT_JOURNAL.SOFA_AMOUNT",
                    "((SOFA_CATEGORY.SOFA_ID < 11) ? Reversed(AUDIT_JOURNAL.AMOUNT) : AUDIT_JOURNAL.AMOUNT)");

                // Expression 2302
                ReplaceExpressionDP(2, ref expression, "AUDIT_JOURNAL.SOFA_CREDIT",
                    "((SOFA_CATEGORY.SOFA_ID < 11) ? Credit(Reversed(AUDIT_JOURNAL.AMOUNT)) : Credit(AUDIT_JOURNAL.AMOUNT))");

                // Expression 2303
                ReplaceExpressionDP(2, ref expression, "AUDIT_JOURNAL.SOFA_DEBIT",
                    "((SOFA_CATEGORY.SOFA_ID < 11) ? Debit(Reversed(AUDIT_JOURNAL.AMOUNT)) : Debit(AUDIT_JOURNAL.AMOUNT))");

                // Expression 2 - changed to all variables...
                ReplaceExpression(ref expression, "AUDIT_VAT.BOX_1", "(( AUDIT_VAT.VAT_BOX == 1) ? AUDIT_VAT.AMOUNT : 0.0)");
                // Boxes 1, 2, 4 and 6 to 9 take AUDIT_VAT.AMOUNT only for rows whose VAT_BOX
                // equals the box number and 0.0 for every other row, so adding up rows yields each
                // box separately.
                ReplaceExpression(ref expression, "AUDIT_VAT.BOX_2", "(( AUDIT_VAT.VAT_BOX == 2) ? AUDIT_VAT.AMOUNT : 0.0)");
                // Box 3 is written in terms of boxes 1 and 2, whose rules were already tried
                // earlier in this pass, so they are expanded on the next pass.
                ReplaceExpression(ref expression, "AUDIT_VAT.BOX_3", "(AUDIT_VAT.BOX_1 + AUDIT_VAT.BOX_2)");
                ReplaceExpression(ref expression, "AUDIT_VAT.BOX_4", "(( AUDIT_VAT.VAT_BOX == 4) ? AUDIT_VAT.AMOUNT : 0.0)");
                // Example: AUDIT_VAT.BOX_5 becomes (BOX_3 - BOX_4) in pass one; pass two expands
                // BOX_3 to (BOX_1 + BOX_2) and BOX_4 to its conditional; pass three expands BOX_1
                // and BOX_2; pass four changes nothing and ends the loop.
                ReplaceExpression(ref expression, "AUDIT_VAT.BOX_5", "(AUDIT_VAT.BOX_3 - AUDIT_VAT.BOX_4)");
                ReplaceExpression(ref expression, "AUDIT_VAT.BOX_6", "(( AUDIT_VAT.VAT_BOX == 6) ? AUDIT_VAT.AMOUNT : 0.0)");
                ReplaceExpression(ref expression, "AUDIT_VAT.BOX_7", "(( AUDIT_VAT.VAT_BOX == 7) ? AUDIT_VAT.AMOUNT : 0.0)");
                ReplaceExpression(ref expression, "AUDIT_VAT.BOX_8", "(( AUDIT_VAT.VAT_BOX == 8) ? AUDIT_VAT.AMOUNT : 0.0)");
                ReplaceExpression(ref expression, "AUDIT_VAT.BOX_9", "(( AUDIT_VAT.VAT_BOX == 9) ? AUDIT_VAT.AMOUNT : 0.0)");


                // Expression 10321
                ReplaceExpressionDP(2, ref expression, "CATEGORY.RAW_MTH",
                    @"Sum( Sage.Expressions.Line50.Period.PeriodAggregate(""NOMINAL_LEDGER.BALANCE_MTH"", CRITERIA.TRAN_PERIOD_FROM, CRITERIA.TRAN_PERIOD_TO))");

                // Expression 10322
                ReplaceExpressionDP(2, ref expression, "CATEGORY.RAW_BF",
                    "Sum(NOMINAL_LEDGER.BALANCE_BF) ");

                // Expression 10323
                ReplaceExpressionDP(2, ref expression, "CATEGORY.RAW_YTD",
                    @"Sage.Expressions.Line50.Period.PeriodAggregate(""NOMINAL_LEDGER.BALANCE_MTH"", 1, CRITERIA.TRAN_PERIOD_TO)");

                // Expression 10324
                ReplaceExpressionDP(2, ref expression, "CATEGORY.RAW_BF_YTD",
                    " NOMINAL_LEDGER.BALANCE_BF +  Sage.Expressions.Line50.Period.PeriodAggregate(\"NOMINAL_LEDGER.BALANCE_MTH\", 1, CRITERIA.TRAN_PERIOD_TO)");

                // Expression 10325
                ReplaceExpressionDP(2, ref expression, "CATEGORY.ACTUAL_MTH",
                    " ((CATEGORY.FLAG_ASSET_LIABILITY = 0) ? " + "  Sage.Expressions.Line50.Period.PeriodAggregate(\"NOMINAL_LEDGER.BALANCE_MTH\", CRITERIA.TRAN_PERIOD_FROM, CRITERIA.TRAN_PERIOD_TO) : " +
                    "  ((CATEGORY.CATEGORY in (1, 7, 8, 9)) ? " + "     Credit(Sage.Expressions.Line50.Period.PeriodAggregate(\"NOMINAL_LEDGER.BALANCE_MTH\", CRITERIA.TRAN_PERIOD_FROM, CRITERIA.TRAN_PERIOD_TO)) : " +
                    "    Debit(Sage.Expressions.Line50.Period.PeriodAggregate(\"NOMINAL_LEDGER.BALANCE_MTH\", CRITERIA.TRAN_PERIOD_FROM, CRITERIA.TRAN_PERIOD_TO)))) ");

                // Expression 10326
                ReplaceExpressionDP(2, ref expression, "CATEGORY.ACTUAL_BF", "SUM(CATEGORY.ACTUAL_MTH)");

                // Expression 10327
                ReplaceExpressionDP(2, ref expression, "CATEGORY.ACTUAL_YTD",
                    " ((CATEGORY.FLAG_ASSET_LIABILITY = 0) ? " + "  Sage.Expressions.Line50.Period.PeriodAggregate(\"NOMINAL_LEDGER.BALANCE_MTH\", 1, CRITERIA.TRAN_PERIOD_TO) : " +
                    "  ((CATEGORY.CATEGORY in (1, 7, 8, 9)) ? " + "     Credit(Sage.Expressions.Line50.Period.PeriodAggregate(\"NOMINAL_LEDGER.BALANCE_MTH\", 1, CRITERIA.TRAN_PERIOD_TO)) : " +
                    "    Debit(Sage.Expressions.Line50.Period.PeriodAggregate(\"NOMINAL_LEDGER.BALANCE_MTH\", 1, CRITERIA.TRAN_PERIOD_TO)))) ");

                // Expression 10328
                ReplaceExpressionDP(2, ref expression, "CATEGORY.ACTUAL_BF_YTD",
                    "(CATEGORY.FLAG_ASSET_LIABILITY = 0) ? " +
                    "     (NOMINAL_LEDGER.BALANCE_BF + CATEGORY.ACTUAL_YTD) :" +
                    "Debit(NOMINAL_LEDGER.BALANCE_BF + CATEGORY.ACTUAL_YTD)");

                // Expression 10329
                if ((expression == "CATEGORY.DISP_MTH") && ((oExpression is Variable) && (((oExpression as Variable)).Function == VariableFunction.Sum)))
                {
                    // The DISP_MTH rules fire only when the whole text is the token and the owner
                    // is a Variable. A Sum variable gets a CategoryHelper.Add formula; a Last
                    // variable in a type 11 report gets CategoryHelper.CategoryValue and is
                    // switched to Sum. Any other owner, or longer text merely containing the
                    // token, keeps it as a plain name. Once replaced, the text no longer equals
                    // the token, so neither branch fires again.
                    string dateTest;
                    string sofaDate;

                    // Accrep reports are coded such that credit is +ve for Accounting, but -ve for report.  
                    // Except sales journal is coded with Debit +ve.............. 
                    if (_ReportType == 12)
                    {
                        // sales journal                        
                        var catsignmtest = " (CATEGORY.CATEGORY in (2, 3, 4, 7, 8, 9)) ";
                        // For type 12 a journal row contributes 0.0 when its date is null or
                        // outside CRITERIA.TRAN_DATE_FROM to TRAN_DATE_TO, or when its transaction
                        // number is outside CRITERIA.TRAN_NUMBER_FROM to TRAN_NUMBER_TO.
                        dateTest =
                            "(AUDIT_JOURNAL.DATE = null or AUDIT_JOURNAL.DATE < CRITERIA.TRAN_DATE_FROM or AUDIT_JOURNAL.DATE > CRITERIA.TRAN_DATE_TO or AUDIT_JOURNAL.TRAN_NUMBER < CRITERIA.TRAN_NUMBER_FROM or AUDIT_JOURNAL.TRAN_NUMBER > CRITERIA.TRAN_NUMBER_TO)";
                        // Shape: date test ? 0.0 : (FLAG_ASSET_LIABILITY test ? Debit of the
                        // amount : the amount), with the amount Reversed for categories 2, 3, 4,
                        // 7, 8 and 9. Add receives false first and 0.0 last, the same first
                        // argument as the other monthly forms.
                        ReplaceExpressionDP(2, ref expression, "CATEGORY.DISP_MTH",
                            "Sage.Expressions.Line50.CategoryHelper.Add(false, CATEGORY.CATEGORY, " + dateTest
                            + " ? 0.0 : " + notCalcPeriodEndOrStatement
                            + " ? ( " + catsignmtest + " ? Debit(Reversed(AUDIT_JOURNAL.AMOUNT)) : Debit(AUDIT_JOURNAL.AMOUNT)) : (" + catsignmtest + " ? Reversed (AUDIT_JOURNAL.AMOUNT) : (AUDIT_JOURNAL.AMOUNT))" + ", 0.0) ");
                    }
                    else
                    {
                        var catsignmtest = " (CATEGORY.CATEGORY in (1, 7, 8, 9)) ";
                        // For other report types the value is the Period aggregate of
                        // NOMINAL_LEDGER.BALANCE_MTH from CRITERIA.TRAN_PERIOD_FROM to
                        // TRAN_PERIOD_TO, not individual journal rows.
                        sofaDate =
                            @" Sage.Expressions.Line50.Period.PeriodAggregate(""NOMINAL_LEDGER.BALANCE_MTH"", CRITERIA.TRAN_PERIOD_FROM, CRITERIA.TRAN_PERIOD_TO) ";
                        // The aggregate is Reversed for categories 1, 7, 8 and 9 and wrapped in
                        // Debit when the FLAG_ASSET_LIABILITY test holds; Add gets
                        // NOMINAL_LEDGER.BALANCE_BF as its last argument where the type 12 form
                        // passes 0.0.
                        ReplaceExpressionDP(2, ref expression, "CATEGORY.DISP_MTH",
                            "Sage.Expressions.Line50.CategoryHelper.Add(false, CATEGORY.CATEGORY, (" + catsignmtest
                            + " ?  ( " + notCalcPeriodEndOrStatement +
                            " ?   Debit (Reversed( " + sofaDate + ")) :          Reversed( " + sofaDate + ")) :  ( " + notCalcPeriodEndOrStatement +
                            " ?   Debit ( " + sofaDate + ") : " + sofaDate + ")), NOMINAL_LEDGER.BALANCE_BF) ");
                    }
                    // Renaming the owner to the token makes it a candidate for inlining by the
                    // reference expansion wherever another element expanded later uses that name.
                    oExpression.Name = @"CATEGORY.DISP_MTH";

                    // set to 2 decimal places instead of units (8)
                    var nfp2 = _oExpression.DataStyle.NumericFormatProvider as ValueNumericFormatProvider;

                    // Only a provider of type ValueNumericFormatProvider is changed; this repeats
                    // the 2 places ReplaceExpressionDP has just set, and any other provider is
                    // left alone.
                    if (nfp2 != null)
                    {
                        nfp2.MaxDecimalPlaces = 2;
                    }
                }
                else if ((expression == "CATEGORY.DISP_MTH") && ((oExpression is Variable) && (((oExpression as Variable)).Function == VariableFunction.Last)) &&
                         _ReportType == 11)
                {
                    // _ReportType 11 is Aged creditors.
                    ReplaceExpressionDP(2, ref expression, "CATEGORY.DISP_MTH",
                        "Sage.Expressions.Line50.CategoryHelper.CategoryValue(CATEGORY.CATEGORY)");

                    (oExpression as Variable).Function = VariableFunction.Sum;
                }

                // Expression 10330
                if ((expression == "CATEGORY.DISP_RATIO_MTH") && ((oExpression is Variable) && (((oExpression as Variable)).Function == VariableFunction.Sum)))
                {
                    // 100 times the period aggregate, Reversed for categories 1, 7, 8 and 9,
                    // divided by Reversed(CATEGORY.PERIOD_SALES_VALUE), handed to
                    // CategoryHelper.AddRatio with false. The YTD rule below uses periods 1 to
                    // TRAN_PERIOD_TO, YTD_SALES_VALUE and true.
                    ReplaceExpressionDP(2, ref expression, "CATEGORY.DISP_RATIO_MTH",
                        "Sage.Expressions.Line50.CategoryHelper.AddRatio(false, CATEGORY.CATEGORY, (" +
                        "100.0 * " +
                        "((CATEGORY.CATEGORY in (1, 7, 8, 9)) ? " +
                        "  Reversed(Sage.Expressions.Line50.Period.PeriodAggregate(\"NOMINAL_LEDGER.BALANCE_MTH\", CRITERIA.TRAN_PERIOD_FROM, CRITERIA.TRAN_PERIOD_TO)) : " +
                        "          Sage.Expressions.Line50.Period.PeriodAggregate(\"NOMINAL_LEDGER.BALANCE_MTH\", CRITERIA.TRAN_PERIOD_FROM, CRITERIA.TRAN_PERIOD_TO)) / " +
                        "          Reversed(CATEGORY.PERIOD_SALES_VALUE)" +
                        "))");
                    oExpression.Name = @"CATEGORY.DISP_RATIO_MTH";
                }

                // Expression 10331
                if ((expression == "CATEGORY.DISP_RATIO_YTD") && ((oExpression is Variable) && (((oExpression as Variable)).Function == VariableFunction.Sum)))
                {
                    ReplaceExpressionDP(2, ref expression, "CATEGORY.DISP_RATIO_YTD",
                        "Sage.Expressions.Line50.CategoryHelper.AddRatio(true, CATEGORY.CATEGORY, " +
                        " (100.0 * " +
                        "((CATEGORY.CATEGORY in (1, 7, 8, 9)) ? " +
                        "  Reversed(Sage.Expressions.Line50.Period.PeriodAggregate(\"NOMINAL_LEDGER.BALANCE_MTH\", 1, CRITERIA.TRAN_PERIOD_TO)) : " +
                        "           Sage.Expressions.Line50.Period.PeriodAggregate(\"NOMINAL_LEDGER.BALANCE_MTH\", 1, CRITERIA.TRAN_PERIOD_TO)) / " +
                        "           Reversed(CATEGORY.YTD_SALES_VALUE)))");
                    oExpression.Name = @"CATEGORY.DISP_RATIO_YTD";
                }

                // Expression 10332
                if ((expression == "CATEGORY.DISP_YTD") && ((oExpression is Variable) && (((oExpression as Variable)).Function == VariableFunction.Sum)))
                {
                    // Type 12 builds the year-to-date value from journal rows; other types use the
                    // nominal ledger aggregate from period 1 to CRITERIA.TRAN_PERIOD_TO.
                    if (_ReportType == 12)
                    {
                        // sales journal

                        var catsigntest = " (CATEGORY.CATEGORY in (1, 5, 6, 7, 8)) ";
                        // A row counts only when dated from DateFromPeriod(1) through
                        // CRITERIA.TRAN_DATE_TO and numbered at least CRITERIA.START_TRAN_NUMBER;
                        // any other row adds 0.0.
                        var dateTestYTD =
                            "(AUDIT_JOURNAL.DATE = null or AUDIT_JOURNAL.DATE < DateFromPeriod(1) or AUDIT_JOURNAL.DATE > CRITERIA.TRAN_DATE_TO or AUDIT_JOURNAL.TRAN_NUMBER < CRITERIA.START_TRAN_NUMBER)";
                        // Add in the invoice discount on to the left side rather than the right, and remove the turnover that isn't within the date range.
                        // The balance is viewed from the prespective of the right side rather than the left (where all the numbers live)
                        ReplaceExpressionDP(2, ref expression, "CATEGORY.DISP_YTD",
                            "(Sage.Expressions.Line50.CategoryHelper.Add(true, CATEGORY.CATEGORY, " + dateTestYTD
                            + " ? 0.0 : " + catsigntest + " ? Reversed (AUDIT_JOURNAL.AMOUNT - CATEGORY.BALANCE_BF) : (AUDIT_JOURNAL.AMOUNT - CATEGORY.BALANCE_BF)" + ", 0.0))");
                    }
                    else

                    {
                        // Same shape as the non type 12 DISP_MTH formula, except the aggregate
                        // starts at period 1 and Add's first argument is true.
                        var catsigntest = " (CATEGORY.CATEGORY in (1, 7, 8, 9)) ";
                        var sofaDate =
                            @" Sage.Expressions.Line50.Period.PeriodAggregate(""NOMINAL_LEDGER.BALANCE_MTH"", 1, CRITERIA.TRAN_PERIOD_TO) ";
                        ReplaceExpressionDP(2, ref expression, "CATEGORY.DISP_YTD",
                            @"Sage.Expressions.Line50.CategoryHelper.Add(true, CATEGORY.CATEGORY, (" 
                                              + catsigntest
                                              + @" ?  ( " + notCalcPeriodEndOrStatement
                                              + @" ?   Debit (Reversed( " + sofaDate + @")) :          Reversed( " + sofaDate + @")) :  ( " + notCalcPeriodEndOrStatement
                                              + @" ?   Debit ( " + sofaDate + @") : " + sofaDate + @")), NOMINAL_LEDGER.BALANCE_BF) ");
                    }
                    oExpression.Name = @"CATEGORY.DISP_YTD";
                }

                // Expression 10333
                if ((expression == "CATEGORY.DISP_BF_YTD") && ((oExpression is Variable) && (((oExpression as Variable)).Function == VariableFunction.Sum)))
                {
                    // sales journal
                    if (_ReportType == 12)
                    {
                        // The type 12 DISP_BF_YTD form has no date test, reverses for the same
                        // category set as type 12 DISP_MTH, and gives Add CATEGORY.BALANCE_BF as
                        // its last argument.
                        var catsigntest = " (CATEGORY.CATEGORY in (2, 3, 4, 7, 8, 9)) ";
                        ReplaceExpressionDP(2, ref expression, "CATEGORY.DISP_BF_YTD",
                            "(Sage.Expressions.Line50.CategoryHelper.Add(true, CATEGORY.CATEGORY, " + notCalcPeriodEndOrStatement
                            + " ? ( " + catsigntest + " ? Debit(Reversed(AUDIT_JOURNAL.AMOUNT)) : Debit(AUDIT_JOURNAL.AMOUNT)) : (" + catsigntest + " ? Reversed (AUDIT_JOURNAL.AMOUNT) :  (AUDIT_JOURNAL.AMOUNT))" + ", CATEGORY.BALANCE_BF))");
                        oExpression.Name = @"CATEGORY.DISP_BF_YTD";
                    }
                    else
                    {
                        var catsigntest = " (CATEGORY.CATEGORY in (1, 7, 8, 9)) ";
                        // Set before the replacement, while the text still equals the token, so
                        // the owner gets the same name the other branches assign.
                        oExpression.Name = expression;
                        // Under the FLAG_ASSET_LIABILITY test, brought-forward balance plus the
                        // aggregate from period 1 is wrapped in Credit for categories 1, 7, 8 and
                        // 9 and in Debit for the rest; without it the same sum is Reversed for
                        // those categories or used as is.
                        ReplaceExpressionDP(2, ref expression, "CATEGORY.DISP_BF_YTD",
                            "Sage.Expressions.Line50.CategoryHelper.Add(true, CATEGORY.CATEGORY, " + notCalcPeriodEndOrStatement + " ? (" + catsigntest +
                            " ?    Credit(NOMINAL_LEDGER.BALANCE_BF + Sage.Expressions.Line50.Period.PeriodAggregate(\"NOMINAL_LEDGER.BALANCE_MTH\", 1, CRITERIA.TRAN_PERIOD_TO))  "
                            + ":    Debit (NOMINAL_LEDGER.BALANCE_BF + Sage.Expressions.Line50.Period.PeriodAggregate(\"NOMINAL_LEDGER.BALANCE_MTH\", 1, CRITERIA.TRAN_PERIOD_TO))) : (" + catsigntest +
                            " ?   Reversed ( NOMINAL_LEDGER.BALANCE_BF + Sage.Expressions.Line50.Period.PeriodAggregate(\"NOMINAL_LEDGER.BALANCE_MTH\", 1, CRITERIA.TRAN_PERIOD_TO) ) :            " +
                            "( NOMINAL_LEDGER.BALANCE_BF + Sage.Expressions.Line50.Period.PeriodAggregate(\"NOMINAL_LEDGER.BALANCE_MTH\", 1, CRITERIA.TRAN_PERIOD_TO) )), NOMINAL_LEDGER.BALANCE_BF)"
                            );
                    }
                }


                // Expression 10334
                if (expression == "CATEGORY.PL_RATIO_MTH")
                {
                    // In each CategoryHelper token rule from here on, a Last variable whose whole
                    // text is the token is first switched to Sum; the replacement that follows is
                    // unguarded, fires wherever ContainsToken finds the token, and does not touch
                    // the function itself.
                    var v = oExpression as Variable;

                    if ((v != null) && v.Function == VariableFunction.Last)
                    {
                        v.Function = VariableFunction.Sum;
                    }
                }

                ReplaceExpressionDP(2, ref expression, "CATEGORY.PL_RATIO_MTH", " Sage.Expressions.Line50.CategoryHelper.PL_RATIO_MTH(CATEGORY.CATEGORY) ");

                // Expression 10335
                if (expression == "CATEGORY.PL_CALC_MTH")
                {
                    var v = oExpression as Variable;

                    if ((v != null) && v.Function == VariableFunction.Last)
                    {
                        v.Function = VariableFunction.Sum;
                    }
                }


                ReplaceExpressionDP(2, ref expression, "CATEGORY.PL_CALC_MTH", " Sage.Expressions.Line50.CategoryHelper.PL_CALC_MTH(CATEGORY.CATEGORY) ");

                // Expression 10336
                if (expression == "CATEGORY.PL_CALC_YTD")
                {
                    var v = oExpression as Variable;

                    if ((v != null) && v.Function == VariableFunction.Last)
                    {
                        v.Function = VariableFunction.Sum;
                    }
                }

                ReplaceExpressionDP(2, ref expression, "CATEGORY.PL_CALC_YTD", " Sage.Expressions.Line50.CategoryHelper.PL_CALC_YTD(CATEGORY.CATEGORY) ");

                // Expression 10337
                if (expression == "CATEGORY.PL_RATIO_YTD")
                {
                    var v = oExpression as Variable;

                    if ((v != null) && v.Function == VariableFunction.Last)
                    {
                        v.Function = VariableFunction.Sum;
                    }
                }

                ReplaceExpressionDP(2, ref expression, "CATEGORY.PL_RATIO_YTD", " Sage.Expressions.Line50.CategoryHelper.PL_RATIO_YTD(CATEGORY.CATEGORY) ");

                // Expression 10338
                if (expression == "CATEGORY.BS_CALC_MTH")
                {
                    var v = oExpression as Variable;

                    if ((v != null) && v.Function == VariableFunction.Last)
                    {
                        v.Function = VariableFunction.Sum;
                    }
                }

                ReplaceExpressionDP(2, ref expression, "CATEGORY.BS_CALC_MTH", "Sage.Expressions.Line50.CategoryHelper.BS_CALC_MTH(CATEGORY.CATEGORY)");

                // Expression 10339
                if (expression == "CATEGORY.BS_CALC_BF_YTD")
                {
                    var v = oExpression as Variable;

                    if ((v != null) && v.Function == VariableFunction.Last)
                    {
                        v.Function = VariableFunction.Sum;
                    }
                }

                ReplaceExpressionDP(2, ref expression, "CATEGORY.BS_CALC_BF_YTD", "Sage.Expressions.Line50.CategoryHelper.BS_CALC_BF_YTD(CATEGORY.CATEGORY)");

                // Expression 10340
                if (expression == "CATEGORY.BUDGET_CALC_MTH")
                {
                    var v = oExpression as Variable;

                    if ((v != null) && v.Function == VariableFunction.Last)
                    {
                        v.Function = VariableFunction.Sum;
                    }
                }

                ReplaceExpressionDP(2, ref expression, "CATEGORY.BUDGET_CALC_MTH", "Sage.Expressions.Line50.CategoryHelper.BUDGET_CALC_MTH(CATEGORY.CATEGORY)");

                // Expression 10341
                if (expression == "CATEGORY.BUDGET_CALC_YTD")
                {
                    var v = oExpression as Variable;

                    if ((v != null) && v.Function == VariableFunction.Last)
                    {
                        v.Function = VariableFunction.Sum;
                    }
                }

                ReplaceExpressionDP(2, ref expression, "CATEGORY.BUDGET_CALC_YTD", "Sage.Expressions.Line50.CategoryHelper.BUDGET_CALC_YTD(CATEGORY.CATEGORY)");

                // Expression 10342
                if ((expression == "CATEGORY.BUDGET_DISP_MTH") && ((oExpression is Variable) && ((oExpression as Variable).Function == VariableFunction.Sum)))
                {
                    // Sum owners get CategoryHelper.AddBudget over the NOMINAL_LEDGER.BUDGET_MTH
                    // aggregate: false with the TRAN_PERIOD range here, true from period 1 in the
                    // YTD rule below.
                    ReplaceExpressionDP(2, ref expression, "CATEGORY.BUDGET_DISP_MTH",
                        "Sage.Expressions.Line50.CategoryHelper.AddBudget(false, CATEGORY.CATEGORY, ( Sage.Expressions.Line50.Period.PeriodAggregate(\"NOMINAL_LEDGER.BUDGET_MTH\", CRITERIA.TRAN_PERIOD_FROM, CRITERIA.TRAN_PERIOD_TO)))");

                    oExpression.Name = @"CATEGORY.BUDGET_DISP_MTH";
                }

                // Expression 10343
                if ((expression == "CATEGORY.BUDGET_DISP_YTD") && ((oExpression is Variable) && ((oExpression as Variable).Function == VariableFunction.Sum)))
                {
                    ReplaceExpressionDP(2, ref expression, "CATEGORY.BUDGET_DISP_YTD",
                        "Sage.Expressions.Line50.CategoryHelper.AddBudget(true, CATEGORY.CATEGORY, ( Sage.Expressions.Line50.Period.PeriodAggregate(\"NOMINAL_LEDGER.BUDGET_MTH\", 1, CRITERIA.TRAN_PERIOD_TO)))");

                    oExpression.Name = @"CATEGORY.BUDGET_DISP_YTD";
                }

                // Expression 10344
                if (expression == "CATEGORY.BUDGET_VAR_CALC_MTH")
                {
                    var v = oExpression as Variable;

                    if ((v != null) && v.Function == VariableFunction.Last)
                    {
                        v.Function = VariableFunction.Sum;
                    }
                }

                // Example: CATEGORY.BUDGET_VAR_CALC_MTH as a Last variable is set to Sum and
                // becomes (CATEGORY.PL_CALC_MTH - CATEGORY.BUDGET_CALC_MTH); those rules sit
                // earlier in the pass, so pass two replaces both with CategoryHelper calls, and
                // pass three changes nothing.
                ReplaceExpressionDP(2, ref expression, "CATEGORY.BUDGET_VAR_CALC_MTH", "(CATEGORY.PL_CALC_MTH - CATEGORY.BUDGET_CALC_MTH)");

                // Expression 10345
                if (expression == "CATEGORY.BUDGET_VAR_CALC_YTD")
                {
                    var v = oExpression as Variable;

                    if ((v != null) && v.Function == VariableFunction.Last)
                    {
                        v.Function = VariableFunction.Sum;
                    }
                }

                // The year-to-date variance resolves the same way, with PL_CALC_YTD and
                // BUDGET_CALC_YTD expanded by their own rules on the following pass.
                ReplaceExpressionDP(2, ref expression, "CATEGORY.BUDGET_VAR_CALC_YTD", "(CATEGORY.PL_CALC_YTD - CATEGORY.BUDGET_CALC_YTD)");

                // Expression 10346
                ReplaceExpressionDP(2, ref expression, "CATEGORY.BUDGET_VAR_DISP_MTH", "(CATEGORY.DISP_MTH - CATEGORY.BUDGET_DISP_MTH)");

                // Expression 10347
                ReplaceExpressionDP(2, ref expression, "CATEGORY.BUDGET_VAR_DISP_YTD", "(CATEGORY.DISP_YTD - CATEGORY.BUDGET_DISP_YTD)");

                // Expression 10348
                if ((expression == "CATEGORY.PRIOR_YEAR_CALC_MTH") && ((oExpression is Variable) && ((oExpression as Variable).Function == VariableFunction.Sum)))
                {
                    // Only categories 1 to 4 contribute a prior-year aggregate; any other category
                    // gives 0.0.
                    ReplaceExpressionDP(2, ref expression, "CATEGORY.PRIOR_YEAR_CALC_MTH",
                        "((CATEGORY.CATEGORY IN (1, 2, 3, 4)) ? Sage.Expressions.Line50.Period.PeriodAggregate(\"NOMINAL_LEDGER.PRIOR_YR_MTH\", CRITERIA.TRAN_PERIOD_FROM, CRITERIA.TRAN_PERIOD_TO) : 0.0 )");

                    oExpression.Name = @"CATEGORY.PRIOR_YEAR_CALC_MTH";
                }
                // Expression 10348
                else if ((expression == "CATEGORY.PRIOR_YEAR_CALC_MTH") && ((oExpression is Variable) && (((oExpression as Variable)).Function == VariableFunction.Last)))
                {
                    // A Last owner switches to the CategoryHelper prior-year value and is changed
                    // to Sum, so on later passes neither branch applies.
                    ReplaceExpressionDP(2, ref expression, "CATEGORY.PRIOR_YEAR_CALC_MTH",
                        "Sage.Expressions.Line50.CategoryHelper.PRIOR_YEAR_DISP_MTH(CATEGORY.CATEGORY)");
                    (oExpression as Variable).Function = VariableFunction.Sum;
                }

                // Expression 10349
                if ((expression == "CATEGORY.PRIOR_YEAR_CALC_YTD") && (oExpression is Variable) && (((oExpression as Variable)).Function == VariableFunction.Sum))
                {
                    ReplaceExpressionDP(2, ref expression, "CATEGORY.PRIOR_YEAR_CALC_YTD",
                        "((CATEGORY.CATEGORY IN (1, 2, 3, 4)) ? Sage.Expressions.Line50.Period.PeriodAggregate(\"NOMINAL_LEDGER.PRIOR_YR_MTH\", 1, CRITERIA.TRAN_PERIOD_TO) : 0.0)");
                    (oExpression as Variable).Function = VariableFunction.Sum;
                }
                // Expression 10349
                else if ((expression == "CATEGORY.PRIOR_YEAR_CALC_YTD") && ((oExpression is Variable) && (((oExpression as Variable)).Function == VariableFunction.Last)))
                {
                    ReplaceExpressionDP(2, ref expression, "CATEGORY.PRIOR_YEAR_CALC_YTD",
                        "Sage.Expressions.Line50.CategoryHelper.PRIOR_YEAR_DISP_YTD(CATEGORY.CATEGORY)");
                    (oExpression as Variable).Function = VariableFunction.Sum;
                }

                // Expression 10350
                if ((expression == "CATEGORY.PRIOR_YEAR_DISP_MTH") && ((oExpression is Variable) && (((oExpression as Variable)).Function == VariableFunction.Sum)))
                {
                    // Both the category test and the FLAG_ASSET_LIABILITY test here only choose
                    // between Debit and the plain prior-year aggregate; unlike DISP_MTH, no branch
                    // applies Reversed.
                    var catsigntest = " (CATEGORY.CATEGORY in (1, 7, 8, 9)) ";
                    var balMth = " Sage.Expressions.Line50.Period.PeriodAggregate(\"NOMINAL_LEDGER.PRIOR_YR_MTH\", CRITERIA.TRAN_PERIOD_FROM, CRITERIA.TRAN_PERIOD_TO) ";
                    ReplaceExpressionDP(2, ref expression, "CATEGORY.PRIOR_YEAR_DISP_MTH",
                        "Sage.Expressions.Line50.CategoryHelper.AddPriorYear(false, CATEGORY.CATEGORY, (" + catsigntest
                                          + " ?  ( " + notCalcPeriodEndOrStatement +
                                          " ?   Debit (( " + balMth + ")) :          ( " + balMth + ")) :  ( " + notCalcPeriodEndOrStatement +
                                          " ?   Debit (( " + balMth + ")) :          ( " + balMth + ")))) ");

                    oExpression.Name = @"CATEGORY.PRIOR_YEAR_DISP_MTH";
                }

                // Expression 10352
                if ((expression == "CATEGORY.PRIOR_YEAR_DISP_YTD") && ((oExpression is Variable) && (((oExpression as Variable)).Function == VariableFunction.Sum)))
                {
                    var catsigntest = " (CATEGORY.CATEGORY in (1, 7, 8, 9)) ";
                    var balMth =
                        @" Sage.Expressions.Line50.Period.PeriodAggregate(""NOMINAL_LEDGER.PRIOR_YR_MTH"", 1, CRITERIA.TRAN_PERIOD_TO) ";
                    ReplaceExpressionDP(2, ref expression, "CATEGORY.PRIOR_YEAR_DISP_YTD",
                        "Sage.Expressions.Line50.CategoryHelper.AddPriorYear(true, CATEGORY.CATEGORY, (" + catsigntest
                                          + " ?  ( " + notCalcPeriodEndOrStatement +
                                          " ?   Debit (( " + balMth + ")) :          ( " + balMth + ")) :  ( " + notCalcPeriodEndOrStatement +
                                          " ?   Debit ( " + balMth + ") : " + balMth + "))) ");
                    oExpression.Name = @"CATEGORY.PRIOR_YEAR_DISP_YTD";
                }

                // Expression 10354
                if (expression == "CATEGORY.PRIOR_YEAR_VAR_CALC_MTH")
                {
                    // The PL_CALC_MTH part is expanded by its own unguarded rule on the next pass,
                    // while the prior-year part is already a CategoryHelper call; the owner is
                    // then set to Sum.
                    ReplaceExpressionDP(2, ref expression, "CATEGORY.PRIOR_YEAR_VAR_CALC_MTH", "(CATEGORY.PL_CALC_MTH - Sage.Expressions.Line50.CategoryHelper.PRIOR_YEAR_DISP_MTH(CATEGORY.CATEGORY))");

                    (oExpression as Variable).Function = VariableFunction.Sum;
                }

                // Expression 10355
                if (expression == "CATEGORY.PRIOR_YEAR_VAR_CALC_YTD")
                {
                    ReplaceExpressionDP(2, ref expression, "CATEGORY.PRIOR_YEAR_VAR_CALC_YTD", "(CATEGORY.PL_CALC_YTD - Sage.Expressions.Line50.CategoryHelper.PRIOR_YEAR_DISP_YTD(CATEGORY.CATEGORY))");

                    (oExpression as Variable).Function = VariableFunction.Sum;
                }

                // Expression 10356
                ReplaceExpressionDP(2, ref expression, "CATEGORY.PRIOR_YEAR_VAR_DISP_MTH", "(CATEGORY.DISP_MTH - CATEGORY.PRIOR_YEAR_DISP_MTH)");

                // Expression 10357 
                ReplaceExpressionDP(2, ref expression, "CATEGORY.PRIOR_YEAR_VAR_DISP_YTD", "(CATEGORY.DISP_YTD - CATEGORY.PRIOR_YEAR_DISP_YTD)");

                // Expression 10358
                ReplaceExpressionDP(2, ref expression, "CATEGORY.SUM_SALES_MTH",
                    "((CATEGORY.CATEGORY > 1) ? 0.0 : Reversed( Sage.Expressions.Line50.Period.PeriodAggregate(\"NOMINAL_LEDGER.BALANCE_MTH\", CRITERIA.TRAN_PERIOD_FROM, CRITERIA.TRAN_PERIOD_TO)))");

                // Expression 10359
                ReplaceExpressionDP(2, ref expression, "CATEGORY.SUM_SALES_YTD",
                    "((CATEGORY.CATEGORY > 1) ? 0.0 : Reversed( Sage.Expressions.Line50.Period.PeriodAggregate(\"NOMINAL_LEDGER.BALANCE_MTH\", 1, CRITERIA.TRAN_PERIOD_TO)))");

                // Expression 10360 
                if ((expression == "CATEGORY.SUM_PL_MTH") && ((oExpression is Variable) && ((oExpression as Variable).Function == VariableFunction.Sum)))
                {
                    // Type 12 routes the helper value through CategoryHelper.Add with false and
                    // 0.0; other report types only reverse the helper value.
                    if (_ReportType == 12)
                    {
                        // sales journal
                        ReplaceExpressionDP(2, ref expression, "CATEGORY.SUM_PL_MTH",
                            "Sage.Expressions.Line50.CategoryHelper.Add(false, CATEGORY.CATEGORY, Sage.Expressions.Line50.CategoryHelper.SUM_PL_MTH(CATEGORY.CATEGORY), 0.0)");
                    }
                    else
                    {
                        ReplaceExpressionDP(2, ref expression, "CATEGORY.SUM_PL_MTH",
                            "Reversed(Sage.Expressions.Line50.CategoryHelper.SUM_PL_MTH(CATEGORY.CATEGORY))");
                    }
                    oExpression.Name = @"CATEGORY.SUM_PL_MTH";
                }

                // Expression 10361 
                if ((expression == "CATEGORY.SUM_PL_YTD") && ((oExpression is Variable) && ((oExpression as Variable).Function == VariableFunction.Sum)))
                {
                    if (_ReportType == 12)
                    {
                        // sales journal
                        ReplaceExpressionDP(2, ref expression, "CATEGORY.SUM_PL_YTD",
                            "Sage.Expressions.Line50.CategoryHelper.Add(true, CATEGORY.CATEGORY, Sage.Expressions.Line50.CategoryHelper.SUM_PL_YTD(CATEGORY.CATEGORY), 0.0)");
                    }
                    else
                    {
                        ReplaceExpressionDP(2, ref expression, "CATEGORY.SUM_PL_YTD",
                            "Reversed(Sage.Expressions.Line50.CategoryHelper.SUM_PL_YTD(CATEGORY.CATEGORY))");
                        // Only the non type 12 branch renames the owner for SUM_PL_YTD.
                        oExpression.Name = @"CATEGORY.SUM_PL_YTD";
                    }
                }

                // Expression 10363
                ReplaceExpressionDP(2, ref expression, "CATEGORY.SUM_CURR_ASSET_MTH", " (Sage.Expressions.Line50.CategoryHelper.SUM_CURR_ASSET_MTH(CATEGORY.CATEGORY)) ");

                // Expression 10364
                ReplaceExpressionDP(2, ref expression, "CATEGORY.SUM_CURR_ASSET_YTD", " (Sage.Expressions.Line50.CategoryHelper.SUM_CURR_ASSET_YTD(CATEGORY.CATEGORY)) ");

                // Expression 10365
                ReplaceExpressionDP(2, ref expression, "CATEGORY.SUM_CAPITAL_MTH", "Sage.Expressions.Line50.CategoryHelper.SUM_CAPITAL_MTH(CATEGORY.CATEGORY)");

                // Expression 10366
                ReplaceExpressionDP(2, ref expression, "CATEGORY.SUM_CAPITAL_YTD", "Sage.Expressions.Line50.CategoryHelper.SUM_CAPITAL_YTD(CATEGORY.CATEGORY)");

                // Expression 10367
                if ((expression == "CATEGORY.PREV_YEAR_ADJ") && ((oExpression is Variable) && ((oExpression as Variable).Function == VariableFunction.Sum)))
                {
                    // Type 12 wraps the helper value in CategoryHelper.Add with true and 0.0
                    // before reversing; other types reverse the helper value alone.
                    if (_ReportType == 12)
                    {
                        ReplaceExpressionDP(2, ref expression, "CATEGORY.PREV_YEAR_ADJ",
                            "Reversed(Sage.Expressions.Line50.CategoryHelper.Add(true, CATEGORY.CATEGORY, Sage.Expressions.Line50.CategoryHelper.PREV_YEAR_ADJ(CATEGORY.CATEGORY), 0.0))");
                    }
                    else
                    {
                        ReplaceExpressionDP(2, ref expression, "CATEGORY.PREV_YEAR_ADJ",
                            "Reversed(Sage.Expressions.Line50.CategoryHelper.PREV_YEAR_ADJ(CATEGORY.CATEGORY))");
                    }
                    oExpression.Name = @"CATEGORY.PREV_YEAR_ADJ";
                }

                // Expression 10368
                if (expression == "CRITERIA.TRAN_PERIOD_FROM")
                {
                    // Guarded by whole-text equality because the label still contains
                    // CRITERIA.TRAN_PERIOD_FROM followed by ',', which ContainsToken would find
                    // again on every pass. The month is START_MONTH + FROM - 1, wrapping into
                    // FINANCIAL_YEAR + 1 above 12. Example: START_MONTH 4, FROM 10 gives 13, so
                    // month 13 % 12 = 1 of the next year. The TO label uses the same arithmetic:
                    // TO 12 gives 15, month 3, day DaysInMonth of that month.
                    ReplaceExpression(ref expression, "CRITERIA.TRAN_PERIOD_FROM",
                        "FormatString(\"Month {0}, {1}\",CRITERIA.TRAN_PERIOD_FROM, DateTimeToFormattedString( (COMPANY.START_MONTH + CRITERIA.TRAN_PERIOD_FROM - 1 <= 12) ? CreateDateTime( COMPANY.FINANCIAL_YEAR, COMPANY.START_MONTH + CRITERIA.TRAN_PERIOD_FROM - 1, 1) :"
                        + "CreateDateTime( COMPANY.FINANCIAL_YEAR + 1, (COMPANY.START_MONTH + CRITERIA.TRAN_PERIOD_FROM - 1) % 12 , 1), \"MMMM yyyy\"))");
                }

                // Expression 10369
                if (expression == "CRITERIA.TRAN_PERIOD_TO")
                {
                    // The TO label uses the last day of the month from DaysInMonth, taken from the
                    // same year and month as the date itself, also in the branch that wraps into the
                    // next calendar year.
                    ReplaceExpression(ref expression, "CRITERIA.TRAN_PERIOD_TO",
                        "FormatString(\"Month {0}, {1}\",CRITERIA.TRAN_PERIOD_TO, DateTimeToFormattedString( (COMPANY.START_MONTH + CRITERIA.TRAN_PERIOD_TO  - 1 <= 12) ? CreateDateTime( COMPANY.FINANCIAL_YEAR, COMPANY.START_MONTH + CRITERIA.TRAN_PERIOD_TO - 1, DaysInMonth(COMPANY.FINANCIAL_YEAR, COMPANY.START_MONTH + CRITERIA.TRAN_PERIOD_TO - 1)) :"
                        + " CreateDateTime( COMPANY.FINANCIAL_YEAR + 1, (COMPANY.START_MONTH + CRITERIA.TRAN_PERIOD_TO - 1) % 12 , DaysInMonth(COMPANY.FINANCIAL_YEAR + 1, (COMPANY.START_MONTH + CRITERIA.TRAN_PERIOD_TO - 1) % 12)), \"MMMM yyyy\"))");
                }

                // Expression 10370 
                if (expression.Contains("NOMINAL_LEDGER.PERIOD_BALANCE"))
                {
                    // Uses substring Contains rather than ContainsToken, so the token is also
                    // replaced at the end of longer text or inside a longer name; the aggregate
                    // runs from period 0 to CRITERIA.BAL_PERIOD.
                    _iChangeCount++;
                    expression = expression.Replace("NOMINAL_LEDGER.PERIOD_BALANCE",
                        "Sage.Expressions.Line50.Period.PeriodAggregate(\"NOMINAL_LEDGER.BALANCE_MTH\", 0, CRITERIA.BAL_PERIOD)");
                }

                // Expression 10451
                var pricePriceexpr = " (PRICE.TYPE=\"S\") ?\n" + GetPriceExpression("", "PRICE", "SALES_LEDGER_CURRENCY", "STOCK") + "\n : \n"
                                     + GetPriceExpression("PRICE_LIST", "PRICE", "PRICE_LIST_CURRENCY", "STOCK");
                // When PRICE.TYPE is S the price is calculated from PRICE with the sales ledger
                // currency and no price list; otherwise PRICE_LIST's static-price flag and
                // PRICE.STORED_PRICE are used with the price list currency. The same text feeds
                // LIST_PRICE_BASE, converted to base with the matching rate and rounded to 2
                // places.
                ReplaceExpressionDP(2, ref expression, "PRICE.SALES_PRICE", pricePriceexpr);

                // Expression 10452
                ReplaceExpressionDP(2, ref expression, "PRICE.LIST_PRICE_BASE",
                    " RoundDP( ForeignToBase( " + "PRICE.TYPE=\"S\" ?\n    SALES_LEDGER_CURRENCY.RATE :\n    PRICE_LIST_CURRENCY.RATE,\n" + pricePriceexpr + "\n), 2) ");

                // Expression 10453
                ReplaceExpression(ref expression, "PRICE.LIST_PRICE_CURRENCY",
                    "PRICE.TYPE=\"S\" ? SALES_LEDGER_CURRENCY.CODE : PRICE_LIST_CURRENCY.CODE");

                // Expression 10693
                ReplaceExpression(ref expression, "SOP_ITEM.CUM_QTY_ALLOC", "Sum( SOP_ITEM.QTY_ALLOCATED) ");

                // Expression 10694
                ReplaceExpression(ref expression, "SOP_ITEM.CUM_QTY_NOT_ALLOC", "Sum( SOP_ITEM.QTY_ORDER - SOP_ITEM.QTY_ALLOCATED - SOP_ITEM.QTY_DELIVERED) ");

                // Expression 10695
                ReplaceExpression(ref expression, "SOP_ITEM.CUM_QTY_FREE_ON_ORDER",
                    " Credit(STOCK.QTY_IN_STOCK - STOCK.QTY_ALLOCATED - SOP_ITEM.CUM_QTY_NOT_ALLOC + STOCK.QTY_ON_ORDER) ");

                // Expression 10696
                ReplaceExpression(ref expression, "SOP_ITEM.CUM_QTY_SHORT",
                    " Credit(STOCK.QTY_IN_STOCK - STOCK.QTY_ALLOCATED - SOP_ITEM.CUM_QTY_NOT_ALLOC + STOCK.QTY_ON_ORDER)");

                // Expression 10697
                ReplaceExpression(ref expression, "SOP_ITEM.CUM_QTY_FREE_STOCK",
                    " STOCK.QTY_IN_STOCK - STOCK.QTY_ALLOCATED - SOP_ITEM.CUM_QTY_NOT_ALLOC ");

                // Expression 10698
                ReplaceExpression(ref expression, "SOP_ITEM.CUM_QTY_REORDER",
                    " (STOCK.QTY_REORDER_LEVEL - (STOCK.QTY_IN_STOCK + STOCK.QTY_ON_ORDER - STOCK.QTY_ALLOCATED) < 0.0) ? Max (SOP_ITEM.CUM_QTY_SHORT, STOCK.QTY_REORDER) : 0.0 ");

                // Expression 10699
                if (expression == "STOCK.CUM_PROFIT_MARGIN")
                {
                    // Each monthly column is multiplied by 1.0 when its month lies between
                    // CRITERIA.TRAN_PERIOD_FROM and TRAN_PERIOD_TO, otherwise by 0.0;
                    // brought-forward counts only when FROM is 0 and future only when TO is 13.
                    // Example: FROM 2, TO 4 keeps months 2, 3 and 4. The margin is 100 * (sales -
                    // cost) / sales over those columns, so sales 200 and cost 150 give 25.
                    ReplaceExpression(ref expression, "STOCK.CUM_PROFIT_MARGIN",
                        "100.0 * " +
                        "(SUM(STOCK.SALES_BF     * ((CRITERIA.TRAN_PERIOD_FROM  = 0                                  )  ? 1.0 : 0.0) + " +
                        "STOCK.SALES_MTH1   * ((CRITERIA.TRAN_PERIOD_FROM <= 1  and CRITERIA.TRAN_PERIOD_TO >= 1)  ? 1.0 : 0.0) + " +
                        "STOCK.SALES_MTH2   * ((CRITERIA.TRAN_PERIOD_FROM <= 2  and CRITERIA.TRAN_PERIOD_TO >= 2)  ? 1.0 : 0.0) + " +
                        "STOCK.SALES_MTH3   * ((CRITERIA.TRAN_PERIOD_FROM <= 3  and CRITERIA.TRAN_PERIOD_TO >= 3)  ? 1.0 : 0.0) + " +
                        "STOCK.SALES_MTH4   * ((CRITERIA.TRAN_PERIOD_FROM <= 4  and CRITERIA.TRAN_PERIOD_TO >= 4)  ? 1.0 : 0.0) + " +
                        "STOCK.SALES_MTH5   * ((CRITERIA.TRAN_PERIOD_FROM <= 5  and CRITERIA.TRAN_PERIOD_TO >= 5)  ? 1.0 : 0.0) + " +
                        "STOCK.SALES_MTH6   * ((CRITERIA.TRAN_PERIOD_FROM <= 6  and CRITERIA.TRAN_PERIOD_TO >= 6)  ? 1.0 : 0.0) + " +
                        "STOCK.SALES_MTH7   * ((CRITERIA.TRAN_PERIOD_FROM <= 7  and CRITERIA.TRAN_PERIOD_TO >= 7)  ? 1.0 : 0.0) + " +
                        "STOCK.SALES_MTH8   * ((CRITERIA.TRAN_PERIOD_FROM <= 8  and CRITERIA.TRAN_PERIOD_TO >= 8)  ? 1.0 : 0.0) + " +
                        "STOCK.SALES_MTH9   * ((CRITERIA.TRAN_PERIOD_FROM <= 9  and CRITERIA.TRAN_PERIOD_TO >= 9)  ? 1.0 : 0.0) + " +
                        "STOCK.SALES_MTH10  * ((CRITERIA.TRAN_PERIOD_FROM <= 10 and CRITERIA.TRAN_PERIOD_TO >= 10) ? 1.0 : 0.0) + " +
                        "STOCK.SALES_MTH11  * ((CRITERIA.TRAN_PERIOD_FROM <= 11 and CRITERIA.TRAN_PERIOD_TO >= 11) ? 1.0 : 0.0) + " +
                        "STOCK.SALES_MTH12  * ((CRITERIA.TRAN_PERIOD_FROM <= 12 and CRITERIA.TRAN_PERIOD_TO >= 12) ? 1.0 : 0.0) + " +
                        "STOCK.SALES_FUTURE * ((                                    CRITERIA.TRAN_PERIOD_TO  = 13) ? 1.0 : 0.0)   ) -  " +
                        "SUM(STOCK.COST_BF     * ((CRITERIA.TRAN_PERIOD_FROM  = 0                                  )  ? 1.0 : 0.0) + " +
                        "STOCK.COST_MTH1   * ((CRITERIA.TRAN_PERIOD_FROM <= 1  and CRITERIA.TRAN_PERIOD_TO >= 1)  ? 1.0 : 0.0) + " +
                        "STOCK.COST_MTH2   * ((CRITERIA.TRAN_PERIOD_FROM <= 2  and CRITERIA.TRAN_PERIOD_TO >= 2)  ? 1.0 : 0.0) + " +
                        "STOCK.COST_MTH3   * ((CRITERIA.TRAN_PERIOD_FROM <= 3  and CRITERIA.TRAN_PERIOD_TO >= 3)  ? 1.0 : 0.0) + " +
                        "STOCK.COST_MTH4   * ((CRITERIA.TRAN_PERIOD_FROM <= 4  and CRITERIA.TRAN_PERIOD_TO >= 4)  ? 1.0 : 0.0) + " +
                        "STOCK.COST_MTH5   * ((CRITERIA.TRAN_PERIOD_FROM <= 5  and CRITERIA.TRAN_PERIOD_TO >= 5)  ? 1.0 : 0.0) + " +
                        "STOCK.COST_MTH6   * ((CRITERIA.TRAN_PERIOD_FROM <= 6  and CRITERIA.TRAN_PERIOD_TO >= 6)  ? 1.0 : 0.0) + " +
                        "STOCK.COST_MTH7   * ((CRITERIA.TRAN_PERIOD_FROM <= 7  and CRITERIA.TRAN_PERIOD_TO >= 7)  ? 1.0 : 0.0) + " +
                        "STOCK.COST_MTH8   * ((CRITERIA.TRAN_PERIOD_FROM <= 8  and CRITERIA.TRAN_PERIOD_TO >= 8)  ? 1.0 : 0.0) + " +
                        "STOCK.COST_MTH9   * ((CRITERIA.TRAN_PERIOD_FROM <= 9  and CRITERIA.TRAN_PERIOD_TO >= 9)  ? 1.0 : 0.0) + " +
                        "STOCK.COST_MTH10  * ((CRITERIA.TRAN_PERIOD_FROM <= 10 and CRITERIA.TRAN_PERIOD_TO >= 10) ? 1.0 : 0.0) + " +
                        "STOCK.COST_MTH11  * ((CRITERIA.TRAN_PERIOD_FROM <= 11 and CRITERIA.TRAN_PERIOD_TO >= 11) ? 1.0 : 0.0) + " +
                        "STOCK.COST_MTH12  * ((CRITERIA.TRAN_PERIOD_FROM <= 12 and CRITERIA.TRAN_PERIOD_TO >= 12) ? 1.0 : 0.0) + " +
                        "STOCK.COST_FUTURE * ((                                    CRITERIA.TRAN_PERIOD_TO  = 13) ? 1.0 : 0.0)   )) /  " +
                        "SUM(STOCK.SALES_BF     * ((CRITERIA.TRAN_PERIOD_FROM  = 0                                  )  ? 1.0 : 0.0) + " +
                        "STOCK.SALES_MTH1   * ((CRITERIA.TRAN_PERIOD_FROM <= 1  and CRITERIA.TRAN_PERIOD_TO >= 1)  ? 1.0 : 0.0) + " +
                        "STOCK.SALES_MTH2   * ((CRITERIA.TRAN_PERIOD_FROM <= 2  and CRITERIA.TRAN_PERIOD_TO >= 2)  ? 1.0 : 0.0) + " +
                        "STOCK.SALES_MTH3   * ((CRITERIA.TRAN_PERIOD_FROM <= 3  and CRITERIA.TRAN_PERIOD_TO >= 3)  ? 1.0 : 0.0) + " +
                        "STOCK.SALES_MTH4   * ((CRITERIA.TRAN_PERIOD_FROM <= 4  and CRITERIA.TRAN_PERIOD_TO >= 4)  ? 1.0 : 0.0) + " +
                        "STOCK.SALES_MTH5   * ((CRITERIA.TRAN_PERIOD_FROM <= 5  and CRITERIA.TRAN_PERIOD_TO >= 5)  ? 1.0 : 0.0) + " +
                        "STOCK.SALES_MTH6   * ((CRITERIA.TRAN_PERIOD_FROM <= 6  and CRITERIA.TRAN_PERIOD_TO >= 6)  ? 1.0 : 0.0) + " +
                        "STOCK.SALES_MTH7   * ((CRITERIA.TRAN_PERIOD_FROM <= 7  and CRITERIA.TRAN_PERIOD_TO >= 7)  ? 1.0 : 0.0) + " +
                        "STOCK.SALES_MTH8   * ((CRITERIA.TRAN_PERIOD_FROM <= 8  and CRITERIA.TRAN_PERIOD_TO >= 8)  ? 1.0 : 0.0) + " +
                        "STOCK.SALES_MTH9   * ((CRITERIA.TRAN_PERIOD_FROM <= 9  and CRITERIA.TRAN_PERIOD_TO >= 9)  ? 1.0 : 0.0) + " +
                        "STOCK.SALES_MTH10  * ((CRITERIA.TRAN_PERIOD_FROM <= 10 and CRITERIA.TRAN_PERIOD_TO >= 10) ? 1.0 : 0.0) + " +
                        "STOCK.SALES_MTH11  * ((CRITERIA.TRAN_PERIOD_FROM <= 11 and CRITERIA.TRAN_PERIOD_TO >= 11) ? 1.0 : 0.0) + " +
                        "STOCK.SALES_MTH12  * ((CRITERIA.TRAN_PERIOD_FROM <= 12 and CRITERIA.TRAN_PERIOD_TO >= 12) ? 1.0 : 0.0) + " +
                        "STOCK.SALES_FUTURE * ((                                    CRITERIA.TRAN_PERIOD_TO  = 13) ? 1.0 : 0.0)   )");
                    if (oExpression != null)
                    {
                        oExpression.Name = @"STOCK.CUM_PROFIT_MARGIN";
                    }
                }

                // Expression 10700
                ReplaceExpression(ref expression, "STOCK.PERIOD_QTY_SOLD",
                    "STOCK.QTY_SOLD_BF     * ((CRITERIA.TRAN_PERIOD_FROM  = 0                                  )  ? 1.0 : 0.0) + " +
                    "STOCK.QTY_SOLD_MTH1   * ((CRITERIA.TRAN_PERIOD_FROM <= 1  and CRITERIA.TRAN_PERIOD_TO >= 1)  ? 1.0 : 0.0) + " +
                    "STOCK.QTY_SOLD_MTH2   * ((CRITERIA.TRAN_PERIOD_FROM <= 2  and CRITERIA.TRAN_PERIOD_TO >= 2)  ? 1.0 : 0.0) + " +
                    "STOCK.QTY_SOLD_MTH3   * ((CRITERIA.TRAN_PERIOD_FROM <= 3  and CRITERIA.TRAN_PERIOD_TO >= 3)  ? 1.0 : 0.0) + " +
                    "STOCK.QTY_SOLD_MTH4   * ((CRITERIA.TRAN_PERIOD_FROM <= 4  and CRITERIA.TRAN_PERIOD_TO >= 4)  ? 1.0 : 0.0) + " +
                    "STOCK.QTY_SOLD_MTH5   * ((CRITERIA.TRAN_PERIOD_FROM <= 5  and CRITERIA.TRAN_PERIOD_TO >= 5)  ? 1.0 : 0.0) + " +
                    "STOCK.QTY_SOLD_MTH6   * ((CRITERIA.TRAN_PERIOD_FROM <= 6  and CRITERIA.TRAN_PERIOD_TO >= 6)  ? 1.0 : 0.0) + " +
                    "STOCK.QTY_SOLD_MTH7   * ((CRITERIA.TRAN_PERIOD_FROM <= 7  and CRITERIA.TRAN_PERIOD_TO >= 7)  ? 1.0 : 0.0) + " +
                    "STOCK.QTY_SOLD_MTH8   * ((CRITERIA.TRAN_PERIOD_FROM <= 8  and CRITERIA.TRAN_PERIOD_TO >= 8)  ? 1.0 : 0.0) + " +
                    "STOCK.QTY_SOLD_MTH9   * ((CRITERIA.TRAN_PERIOD_FROM <= 9  and CRITERIA.TRAN_PERIOD_TO >= 9)  ? 1.0 : 0.0) + " +
                    "STOCK.QTY_SOLD_MTH10  * ((CRITERIA.TRAN_PERIOD_FROM <= 10 and CRITERIA.TRAN_PERIOD_TO >= 10) ? 1.0 : 0.0) + " +
                    "STOCK.QTY_SOLD_MTH11  * ((CRITERIA.TRAN_PERIOD_FROM <= 11 and CRITERIA.TRAN_PERIOD_TO >= 11) ? 1.0 : 0.0) + " +
                    "STOCK.QTY_SOLD_MTH12  * ((CRITERIA.TRAN_PERIOD_FROM <= 12 and CRITERIA.TRAN_PERIOD_TO >= 12) ? 1.0 : 0.0) + " +
                    "STOCK.QTY_SOLD_FUTURE * ((                                    CRITERIA.TRAN_PERIOD_TO  = 13) ? 1.0 : 0.0)   ");

                // Expression 10701
                if (expression == "STOCK.PERIOD_SALES")
                {
                    // Same period mask as the margin but without SUM, so the value is per row; the
                    // owner is renamed only when it is a Sum variable.
                    ReplaceExpression(ref expression, "STOCK.PERIOD_SALES",
                              "STOCK.SALES_BF     * ((CRITERIA.TRAN_PERIOD_FROM  = 0                                  )  ? 1.0 : 0.0) + " +
                              "STOCK.SALES_MTH1   * ((CRITERIA.TRAN_PERIOD_FROM <= 1  and CRITERIA.TRAN_PERIOD_TO >= 1)  ? 1.0 : 0.0) + " +
                              "STOCK.SALES_MTH2   * ((CRITERIA.TRAN_PERIOD_FROM <= 2  and CRITERIA.TRAN_PERIOD_TO >= 2)  ? 1.0 : 0.0) + " +
                              "STOCK.SALES_MTH3   * ((CRITERIA.TRAN_PERIOD_FROM <= 3  and CRITERIA.TRAN_PERIOD_TO >= 3)  ? 1.0 : 0.0) + " +
                              "STOCK.SALES_MTH4   * ((CRITERIA.TRAN_PERIOD_FROM <= 4  and CRITERIA.TRAN_PERIOD_TO >= 4)  ? 1.0 : 0.0) + " +
                              "STOCK.SALES_MTH5   * ((CRITERIA.TRAN_PERIOD_FROM <= 5  and CRITERIA.TRAN_PERIOD_TO >= 5)  ? 1.0 : 0.0) + " +
                              "STOCK.SALES_MTH6   * ((CRITERIA.TRAN_PERIOD_FROM <= 6  and CRITERIA.TRAN_PERIOD_TO >= 6)  ? 1.0 : 0.0) + " +
                              "STOCK.SALES_MTH7   * ((CRITERIA.TRAN_PERIOD_FROM <= 7  and CRITERIA.TRAN_PERIOD_TO >= 7)  ? 1.0 : 0.0) + " +
                              "STOCK.SALES_MTH8   * ((CRITERIA.TRAN_PERIOD_FROM <= 8  and CRITERIA.TRAN_PERIOD_TO >= 8)  ? 1.0 : 0.0) + " +
                              "STOCK.SALES_MTH9   * ((CRITERIA.TRAN_PERIOD_FROM <= 9  and CRITERIA.TRAN_PERIOD_TO >= 9)  ? 1.0 : 0.0) + " +
                              "STOCK.SALES_MTH10  * ((CRITERIA.TRAN_PERIOD_FROM <= 10 and CRITERIA.TRAN_PERIOD_TO >= 10) ? 1.0 : 0.0) + " +
                              "STOCK.SALES_MTH11  * ((CRITERIA.TRAN_PERIOD_FROM <= 11 and CRITERIA.TRAN_PERIOD_TO >= 11) ? 1.0 : 0.0) + " +
                              "STOCK.SALES_MTH12  * ((CRITERIA.TRAN_PERIOD_FROM <= 12 and CRITERIA.TRAN_PERIOD_TO >= 12) ? 1.0 : 0.0) + " +
                              "STOCK.SALES_FUTURE * ((                                    CRITERIA.TRAN_PERIOD_TO  = 13) ? 1.0 : 0.0)   "
                        );
                    if ((oExpression != null)
                        && oExpression is Variable
                        && ((oExpression as Variable).Function == VariableFunction.Sum))
                    {
                        oExpression.Name = @"STOCK.PERIOD_SALES";
                    }
                }

                // Expression 10702
                if (expression == "STOCK.PERIOD_COST")
                {
                    // Cost columns under the same period mask as PERIOD_SALES, with the same
                    // Sum-only rename afterwards.
                    ReplaceExpression(ref expression, "STOCK.PERIOD_COST",
                        "STOCK.COST_BF     * ((CRITERIA.TRAN_PERIOD_FROM  = 0                                  )  ? 1.0 : 0.0) + " +
                        "STOCK.COST_MTH1   * ((CRITERIA.TRAN_PERIOD_FROM <= 1  and CRITERIA.TRAN_PERIOD_TO >= 1)  ? 1.0 : 0.0) + " +
                        "STOCK.COST_MTH2   * ((CRITERIA.TRAN_PERIOD_FROM <= 2  and CRITERIA.TRAN_PERIOD_TO >= 2)  ? 1.0 : 0.0) + " +
                        "STOCK.COST_MTH3   * ((CRITERIA.TRAN_PERIOD_FROM <= 3  and CRITERIA.TRAN_PERIOD_TO >= 3)  ? 1.0 : 0.0) + " +
                        "STOCK.COST_MTH4   * ((CRITERIA.TRAN_PERIOD_FROM <= 4  and CRITERIA.TRAN_PERIOD_TO >= 4)  ? 1.0 : 0.0) + " +
                        "STOCK.COST_MTH5   * ((CRITERIA.TRAN_PERIOD_FROM <= 5  and CRITERIA.TRAN_PERIOD_TO >= 5)  ? 1.0 : 0.0) + " +
                        "STOCK.COST_MTH6   * ((CRITERIA.TRAN_PERIOD_FROM <= 6  and CRITERIA.TRAN_PERIOD_TO >= 6)  ? 1.0 : 0.0) + " +
                        "STOCK.COST_MTH7   * ((CRITERIA.TRAN_PERIOD_FROM <= 7  and CRITERIA.TRAN_PERIOD_TO >= 7)  ? 1.0 : 0.0) + " +
                        "STOCK.COST_MTH8   * ((CRITERIA.TRAN_PERIOD_FROM <= 8  and CRITERIA.TRAN_PERIOD_TO >= 8)  ? 1.0 : 0.0) + " +
                        "STOCK.COST_MTH9   * ((CRITERIA.TRAN_PERIOD_FROM <= 9  and CRITERIA.TRAN_PERIOD_TO >= 9)  ? 1.0 : 0.0) + " +
                        "STOCK.COST_MTH10  * ((CRITERIA.TRAN_PERIOD_FROM <= 10 and CRITERIA.TRAN_PERIOD_TO >= 10) ? 1.0 : 0.0) + " +
                        "STOCK.COST_MTH11  * ((CRITERIA.TRAN_PERIOD_FROM <= 11 and CRITERIA.TRAN_PERIOD_TO >= 11) ? 1.0 : 0.0) + " +
                        "STOCK.COST_MTH12  * ((CRITERIA.TRAN_PERIOD_FROM <= 12 and CRITERIA.TRAN_PERIOD_TO >= 12) ? 1.0 : 0.0) + " +
                        "STOCK.COST_FUTURE * ((                                    CRITERIA.TRAN_PERIOD_TO  = 13) ? 1.0 : 0.0)   "
                        );
                    if ((oExpression != null)
                        && oExpression is Variable
                        && ((oExpression as Variable).Function == VariableFunction.Sum))
                    {
                        oExpression.Name = @"STOCK.PERIOD_COST";
                    }
                }

                if (expression == "STOCK.PERIOD_PROFIT_MARGIN")
                {
                    // Written in terms of PERIOD_SALES and PERIOD_COST, whose rules need the whole
                    // text to equal the token; here they stay as names, which the reference
                    // expansion can resolve from elements renamed to them.
                    ReplaceExpression(ref expression, "STOCK.PERIOD_PROFIT_MARGIN", "100.0 * (STOCK.PERIOD_SALES - STOCK.PERIOD_COST) / STOCK.PERIOD_SALES");
                    oExpression.Name = @"STOCK.PERIOD_PROFIT_MARGIN";
                }

                // Expression 10703

                ReplaceExpression(ref expression, "STOCK.PERIOD_PROFIT",
                    "STOCK.SALES_BF     * ((CRITERIA.TRAN_PERIOD_FROM  = 0                                  )  ? 1.0 : 0.0) + " +
                    "STOCK.SALES_MTH1   * ((CRITERIA.TRAN_PERIOD_FROM <= 1  and CRITERIA.TRAN_PERIOD_TO >= 1)  ? 1.0 : 0.0) + " +
                    "STOCK.SALES_MTH2   * ((CRITERIA.TRAN_PERIOD_FROM <= 2  and CRITERIA.TRAN_PERIOD_TO >= 2)  ? 1.0 : 0.0) + " +
                    "STOCK.SALES_MTH3   * ((CRITERIA.TRAN_PERIOD_FROM <= 3  and CRITERIA.TRAN_PERIOD_TO >= 3)  ? 1.0 : 0.0) + " +
                    "STOCK.SALES_MTH4   * ((CRITERIA.TRAN_PERIOD_FROM <= 4  and CRITERIA.TRAN_PERIOD_TO >= 4)  ? 1.0 : 0.0) + " +
                    "STOCK.SALES_MTH5   * ((CRITERIA.TRAN_PERIOD_FROM <= 5  and CRITERIA.TRAN_PERIOD_TO >= 5)  ? 1.0 : 0.0) + " +
                    "STOCK.SALES_MTH6   * ((CRITERIA.TRAN_PERIOD_FROM <= 6  and CRITERIA.TRAN_PERIOD_TO >= 6)  ? 1.0 : 0.0) + " +
                    "STOCK.SALES_MTH7   * ((CRITERIA.TRAN_PERIOD_FROM <= 7  and CRITERIA.TRAN_PERIOD_TO >= 7)  ? 1.0 : 0.0) + " +
                    "STOCK.SALES_MTH8   * ((CRITERIA.TRAN_PERIOD_FROM <= 8  and CRITERIA.TRAN_PERIOD_TO >= 8)  ? 1.0 : 0.0) + " +
                    "STOCK.SALES_MTH9   * ((CRITERIA.TRAN_PERIOD_FROM <= 9  and CRITERIA.TRAN_PERIOD_TO >= 9)  ? 1.0 : 0.0) + " +
                    "STOCK.SALES_MTH10  * ((CRITERIA.TRAN_PERIOD_FROM <= 10 and CRITERIA.TRAN_PERIOD_TO >= 10) ? 1.0 : 0.0) + " +
                    "STOCK.SALES_MTH11  * ((CRITERIA.TRAN_PERIOD_FROM <= 11 and CRITERIA.TRAN_PERIOD_TO >= 11) ? 1.0 : 0.0) + " +
                    "STOCK.SALES_MTH12  * ((CRITERIA.TRAN_PERIOD_FROM <= 12 and CRITERIA.TRAN_PERIOD_TO >= 12) ? 1.0 : 0.0) + " +
                    "STOCK.SALES_FUTURE * ((                                    CRITERIA.TRAN_PERIOD_TO  = 13) ? 1.0 : 0.0)   " +
                    " - (STOCK.COST_BF    * ((CRITERIA.TRAN_PERIOD_FROM  = 0                                  )  ? 1.0 : 0.0) + " +
                    "STOCK.COST_MTH1   * ((CRITERIA.TRAN_PERIOD_FROM <= 1  and CRITERIA.TRAN_PERIOD_TO >= 1)  ? 1.0 : 0.0) + " +
                    "STOCK.COST_MTH2   * ((CRITERIA.TRAN_PERIOD_FROM <= 2  and CRITERIA.TRAN_PERIOD_TO >= 2)  ? 1.0 : 0.0) + " +
                    "STOCK.COST_MTH3   * ((CRITERIA.TRAN_PERIOD_FROM <= 3  and CRITERIA.TRAN_PERIOD_TO >= 3)  ? 1.0 : 0.0) + " +
                    "STOCK.COST_MTH4   * ((CRITERIA.TRAN_PERIOD_FROM <= 4  and CRITERIA.TRAN_PERIOD_TO >= 4)  ? 1.0 : 0.0) + " +
                    "STOCK.COST_MTH5   * ((CRITERIA.TRAN_PERIOD_FROM <= 5  and CRITERIA.TRAN_PERIOD_TO >= 5)  ? 1.0 : 0.0) + " +
                    "STOCK.COST_MTH6   * ((CRITERIA.TRAN_PERIOD_FROM <= 6  and CRITERIA.TRAN_PERIOD_TO >= 6)  ? 1.0 : 0.0) + " +
                    "STOCK.COST_MTH7   * ((CRITERIA.TRAN_PERIOD_FROM <= 7  and CRITERIA.TRAN_PERIOD_TO >= 7)  ? 1.0 : 0.0) + " +
                    "STOCK.COST_MTH8   * ((CRITERIA.TRAN_PERIOD_FROM <= 8  and CRITERIA.TRAN_PERIOD_TO >= 8)  ? 1.0 : 0.0) + " +
                    "STOCK.COST_MTH9   * ((CRITERIA.TRAN_PERIOD_FROM <= 9  and CRITERIA.TRAN_PERIOD_TO >= 9)  ? 1.0 : 0.0) + " +
                    "STOCK.COST_MTH10  * ((CRITERIA.TRAN_PERIOD_FROM <= 10 and CRITERIA.TRAN_PERIOD_TO >= 10) ? 1.0 : 0.0) + " +
                    "STOCK.COST_MTH11  * ((CRITERIA.TRAN_PERIOD_FROM <= 11 and CRITERIA.TRAN_PERIOD_TO >= 11) ? 1.0 : 0.0) + " +
                    "STOCK.COST_MTH12  * ((CRITERIA.TRAN_PERIOD_FROM <= 12 and CRITERIA.TRAN_PERIOD_TO >= 12) ? 1.0 : 0.0) + " +
                    "STOCK.COST_FUTURE * ((                                    CRITERIA.TRAN_PERIOD_TO  = 13) ? 1.0 : 0.0))   "
                    );

                // Expression 10704

                ReplaceExpression(ref expression, "STOCK.QTY_FREE_ON_ORDER",
                    " STOCK.QTY_IN_STOCK + STOCK.QTY_ON_ORDER - STOCK.QTY_ALLOCATED ");

                // Expression 10705
                ReplaceExpression(ref expression, "STOCK.QTY_SHORT",
                    " STOCK.QTY_REORDER_LEVEL - (STOCK.QTY_IN_STOCK + STOCK.QTY_ON_ORDER - STOCK.QTY_ALLOCATED) ");

                // Expression 10706
                ReplaceExpression(ref expression, "STOCK.QTY_TO_ORDER",
                    " Max(STOCK.QTY_REORDER_LEVEL - (STOCK.QTY_IN_STOCK + STOCK.QTY_ON_ORDER - STOCK.QTY_ALLOCATED), STOCK.QTY_REORDER) ");

                // Expression 10818

                ReplaceExpression(ref expression, "STOCK_CUST_PRICE.SPECIAL_PRICE",
                    "(CUSTOMER_SPECIAL_PRICE.TYPE<>NULL && CUSTOMER_SPECIAL_PRICE.TYPE=\"S\") ? "
                    + GetPriceExpression("", "CUSTOMER_SPECIAL_PRICE", "CURRENCY", "CUSTOMER_SPECIAL_PRICE_STOCK")
                    + " : NULL ");

                // Expression 10819
                ReplaceExpression(ref expression, "STOCK_CUST_PRICE.GROUP_PRICE",
                    "(CUSTOMER_PRICE.TYPE<>NULL && CUSTOMER_PRICE.TYPE=\"P\") ? " +
                    "  CalculateCustomerListPrice(" +
                    "  PRICE_LIST.CALC_METHOD," +
                    "  PRICE_LIST.CALC_VALUE," +
                    "  PRICE_LIST_CURRENCY.RATE," +
                    "  STOCK.LAST_PURCHASE_PRICE," +
                    "  STOCK.SALES_PRICE," +
                    "  PRICE_LIST.HAS_STATIC_PRICES," +
                    "  PRICE_LIST.FIXED_PRICE," +
                    "  2," +
                    " PRICE_LIST.CURRENCY == SALES_LEDGER.CURRENCY, " +
                    CreateRounder("PRICE_LIST") +
                    " ) " +
                    " : NULL");

                // Expression 10820
                ReplaceExpression(ref expression, "STOCK_CUST_PRICE.CUSTOMER_PRICE",
                    "SPECIAL_PRICE<>NULL ? SPECIAL_PRICE : GROUP_PRICE<>NULL ? GROUP_PRICE : RoundDP (BaseToForeign (CURRENCY.RATE, STOCK.SALES_PRICE), 2)"
                    );
                // Expression 10821
                ReplaceExpression(ref expression, "STOCK_CUST_PRICE.PRICE_TYPE",
                    "SPECIAL_PRICE<>NULL ? \"S\" : GROUP_PRICE<>NULL ? \"P\" :  \"\"");

                // Expression 10822
                ReplaceExpression(ref expression, "STOCK_CUST_PRICE.STOCK_CODE", "STOCK.STOCK_CODE");

                // Expression 12042, 12044
                if (expression.Contains("TAX_CODE.TAX_CODE_IN_BOX"))
                {
                    // Replaced by substring matching without raising _iChangeCount, so on its own
                    // it never triggers another pass. The nested conditionals choose one test per
                    // AUDIT_VAT.VAT_BOX value from 0 to 8, and the last test applies to any other
                    // box value.
                    expression = expression.Replace("TAX_CODE.TAX_CODE_IN_BOX",
                        " (AUDIT_VAT.VAT_BOX == 0.0) ? " +
                        "  (TRUE) : " +
                        "  (AUDIT_VAT.VAT_BOX == 1) ? " +
                        "   (AUDIT_VAT.EURO_SALES == 0 && AUDIT_VAT.EURO_PURCHASE == 0.0) : " +
                        "   (AUDIT_VAT.VAT_BOX == 2) ? " +
                        "    (AUDIT_VAT.EURO_PURCHASE != 0 && AUDIT_VAT.RELATED_RATE != 0.0) : " +
                        "    (AUDIT_VAT.VAT_BOX == 3) ? " +
                        "     (FALSE) : " +
                        "     (AUDIT_VAT.VAT_BOX == 4) ? " +
                        "      (AUDIT_VAT.EURO_SALE == 0 && (AUDIT_VAT.EURO_PURCHASE != 0 && AUDIT_VAT.RELATED_RATE != 0.0)) : " +
                        "      (AUDIT_VAT.VAT_BOX == 5) ? " +
                        "       (FALSE) : " +
                        "       (AUDIT_VAT.VAT_BOX == 6) ? " +
                        "        (AUDIT_VAT.EURO_PURCHASE == 0.0) : " +
                        "        (AUDIT_VAT.VAT_BOX == 7) ? " +
                        "         (AUDIT_VAT.EURO_SALE == 0.0) : " +
                        "         (AUDIT_VAT.VAT_BOX == 8) ? " +
                        "          (AUDIT_VAT.EURO_SALE != 0.0) : " +
                        "          (AUDIT_VAT.EURO_PURCHASE != 0.0)");
                }

                // Report 23 PROJECT_EMPLOYEE report has a test for <> "" 
                if (expression.Contains("PROJECT_RESOURCE.REFERENCE <> \"\""))
                {
                    // The replacement has two spaces before the empty literal, so this
                    // single-space pattern does not match its own output on a later pass; it also
                    // does not count as a change.
                    expression = expression.Replace("PROJECT_RESOURCE.REFERENCE <> \"\"",
                        "(PROJECT_RESOURCE.REFERENCE <>  \"\" and PROJECT_RESOURCE.REFERENCE <> null)");
                }
            } while (_iChangeCount > 0);

            // Reached only after a full pass in which no counted replacement happened.
            return expression;
        }

        /// <summary>
        /// Form used for section filters, the report filter and sorts, none of which have an owning
        /// element.
        /// </summary>
        private string ExpandExpressionReferences(string expression, IReportElements elements, IReport report)
        {
            return ExpandExpressionReferences(expression, null, elements, report);
        }

        /// <summary>
        /// For each element of one section: inline that element's expression in place of its name,
        /// subject to the skip rules, then run ConvertExpressionInternal on the whole text.
        /// Conversion therefore runs once per element, so with an empty section the text is
        /// returned untouched, and a null text is returned as null.
        /// </summary>
        private string ExpandExpressionReferences(string expression, IExpression oExpression, IReportElements elements, IReport report)
        {
            foreach (var oElement in elements)
            {
                // Only named expression elements are candidates, and only while the text is
                // non-empty.
                if ((oElement is IExpression) && (!string.IsNullOrEmpty(oElement.Name)) && (!string.IsNullOrEmpty(expression)))
                {
                    var oVariable = oElement as Variable;
                    // Sum variables with Sign set to Calculate are never inlined.
                    if (oVariable != null && oVariable.Function == VariableFunction.Sum &&
                        oVariable.Sign == VariableSign.Calculate)
                        continue;

                    // In type 12 reports, when the owner is a Variable with any function other
                    // than Sum, every candidate is skipped, so its text gets no inlining.
                    if (report.QueryAttributes.Contains("Type") && Convert.ToInt32(report.QueryAttributes["Type"].Value) == 12 &&
                        oExpression is Variable && ((oExpression as Variable).Function != VariableFunction.Sum))
                        continue;
                    if (expression != null && oVariable != null)
                    {
                        // The whole text is looked up as an element name; only a Variable result
                        // feeds the SignAfterGroup test below.
                        var element = Element.FindElementByName(report, expression);

                        // If the text names a variable in a different parent and this candidate
                        // has SignAfterGroup set, the candidate is not inlined. A filter or sort has
                        // no owning element, so for it every variable is in a different parent.
                        if (element is Variable && element != null && element.Parent != oExpression?.Parent && oVariable.SignAfterGroup)
                            continue;
                    }
                    // Escaping makes any regex characters in the name, such as '.', match
                    // literally.
                    var cName = Regex.Escape(oElement.Name);
                    // Parentheses keep the inlined expression together. Example: an element named
                    // TOTAL with expression A + B turns TOTAL * 2 into (A + B) * 2.
                    var cReplacement = string.Format("({0})", ((IExpression) oElement).Expression);

                    // The name must not sit next to identifier characters, '.' or '(' on its left,
                    // or identifier characters or ')' on its right, so names that are part of longer
                    // identifiers are left alone; the neighbours are only looked at, so they stay.
                    // Matching ignores case.
                    var reg = new Regex(string.Format("(?<![A-Za-z0-9_.(]){0}(?![A-Za-z0-9_)])", cName), RegexOptions.IgnoreCase);

                    // Regex.Replace substitutes every occurrence in one call; the loop calls it
                    // once per match found in the text as it stood before the first replacement.
                    for (var match = reg.Match(expression); match.Success; match = match.NextMatch())
                    {
                        expression = reg.Replace(expression, cReplacement);
                    }
                }

                if (expression != null)
                {
                    // Runs after each element whether or not that element was inlined, so when an
                    // owner is given the returned text always has the rewrite rules applied.
                    expression = ConvertExpressionInternal(expression, oExpression, null);
                }
            }
            return expression;
        }

        private string TransformFilter(string FilterExpression)
        {
            return FilterExpression.Replace("LIKE _%", " <> \"\"");
        }

        /// <summary>
        /// True when the text equals the token, or when the token is immediately followed by a
        /// space, ')', '*', or a character from '+' through '/'. Example: AUDIT_VAT.BOX_1 is found
        /// in AUDIT_VAT.BOX_1 + X, but not in AUDIT_VAT.BOX_10 where '0' follows, nor at the end of
        /// X + AUDIT_VAT.BOX_1 where nothing follows.
        /// </summary>
        private bool ContainsToken(string Token, string expression)
        {
            if (Token == expression)
            {
                return true;
            }

            var regex = new Regex(Token + "[ ),+-/*]");
            return regex.Match(expression).Success;
        }

        /// <summary>
        /// Replacements counted in the current pass of ConvertExpressionInternal; raised by
        /// ReplaceExpression, ReplaceExpressionDP and the PERIOD_BALANCE rule.
        /// </summary>
        private int _iChangeCount;

        /// <summary>
        /// Once ContainsToken finds the token, String.Replace swaps every case-sensitive substring
        /// occurrence, with no boundary check, and the pass counts one change however many
        /// occurrences there were.
        /// </summary>
        private void ReplaceExpression(ref string expression, string from, string to)
        {
            if (ContainsToken(from, expression))
            {
                _iChangeCount++;
                expression = expression.Replace(from, to);
            }
        }

        /// <summary>
        /// Works like ReplaceExpression, and also sets the current owner's maximum decimal places
        /// to iDP when its format provider is a ValueNumericFormatProvider; every call in this
        /// class passes 2.
        /// </summary>
        private void ReplaceExpressionDP(int iDP, ref string expression, string from, string to)
        {
            if (ContainsToken(from, expression))
            {
                _iChangeCount++;
                expression = expression.Replace(from, to);

                // set to number of decimal places instead of units (8)
                if (_oExpression != null)
                {
                    var nfp2 = _oExpression.DataStyle.NumericFormatProvider as ValueNumericFormatProvider;

                    if (nfp2 != null)
                    {
                        nfp2.MaxDecimalPlaces = iDP;
                    }
                }
            }
        }

        /// <summary>
        /// Adds an equality condition between PRICE.TYPE and PRICE_LIST.TYPE for report types 112
        /// and 113; any other type, or no Type attribute, leaves the filter unchanged.
        /// </summary>
        private void AddReportTypeSpecificFilter(IReport report)
        {
            if (report.QueryAttributes.Contains("Type"))
            {
                // Compared as text, so only the exact strings 112 or 113 select a condition.
                string reportType = report.QueryAttributes["Type"].Value.ToString();
                string typeFilter = string.Empty;

                if (reportType == "112")
                {
                    typeFilter = "PRICE.TYPE=PRICE_LIST.TYPE";
                }
                else if (reportType == "113")
                {
                    typeFilter = "PRICE_LIST.TYPE=PRICE.TYPE";
                }

                if (!string.IsNullOrEmpty(typeFilter))
                {
                    if (string.IsNullOrEmpty(report.FilterExpression))
                    {
                        report.FilterExpression = typeFilter;
                    }
                    else
                    {
                        // Example: an existing filter A = 1 becomes (A = 1) AND
                        // PRICE.TYPE=PRICE_LIST.TYPE; the parentheses keep the old filter as one
                        // operand of the AND.
                        report.FilterExpression = "(" + report.FilterExpression + ") AND " + typeFilter;
                    }
                }
            }
        }
       

        /// <summary>
        /// Builds a CalculatePrice call over the named tables. With no price list table the
        /// static-price flag is false and the stored price 0.0; with PRICE_LIST and PRICE it passes
        /// PRICE_LIST.HAS_STATIC_PRICES and PRICE.STORED_PRICE.
        /// </summary>
        private string GetPriceExpression(string strPriceListTable, string strPriceTable, string strCurrencyTable, string strStockTable)
        {
            string strUseList = "false";
            string strPriceListPrice = "0.0";

            if (!string.IsNullOrEmpty(strPriceListTable))
            {
                strUseList = strPriceListTable + ".HAS_STATIC_PRICES";
                strPriceListPrice = strPriceTable + ".STORED_PRICE";
            }

            // {0} is the price table for CALC_METHOD and CALC_VALUE, {1} the currency table for
            // RATE, {2} the stock table for both prices, {3} and {4} the flag and stored price;
            // the rounder text is joined into the format string, not passed as an argument.
            return string.Format("  CalculatePrice (\n     {0}.CALC_METHOD,\n     {0}.CALC_VALUE,\n     {1}.RATE,\n     {2}.LAST_PURCHASE_PRICE,\n     {2}.SALES_PRICE,\n     {3},\n     {4},\n     COMPANY.UNIT_DECIMAL_PLACE,\n     " + CreateRounder(strPriceTable) + "\n  )", strPriceTable, strCurrencyTable, strStockTable, strUseList, strPriceListPrice);
        }

        private string GetCustomerPriceExpression(string strPriceTable, string strStockTable)
        {
            return string.Format("CalculateCustomerListPrice(\n   {0}.CALC_METHOD,\n   {0}.CALC_VALUE,\n   CURRENCY.RATE,\n   {1}.LAST_PURCHASE_PRICE,\n   {1}.SALES_PRICE,\n   PRICE_LIST.HAS_STATIC_PRICES,\n   PRICE_LIST.FIXED_PRICE,\n   COMPANY.UNIT_DECIMAL_PLACE,\n   PRICE_LIST.CURRENCY == SALES_LEDGER.CURRENCY,\n" + CreateRounder(strPriceTable) + "\n)", strPriceTable, strStockTable);
        }

        /// <summary>
        /// Builds a CreateRounder call from the four ROUNDER_ columns of the given table; used by
        /// GetPriceExpression and by the GROUP_PRICE rule.
        /// </summary>
        private string CreateRounder(string strPriceTable)
        {
            return string.Format("CreateRounder({0}.ROUNDER_METHOD,{0}.ROUNDER_DIRECTION,{0}.ROUNDER_MULTIPLE_OF,{0}.ROUNDER_ADJUSTMENT)", strPriceTable);
        }
    }
}
