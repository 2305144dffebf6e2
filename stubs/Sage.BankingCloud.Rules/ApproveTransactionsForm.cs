// Stand-in for the banking-cloud rules library's approve-transactions dialog: a grid of the columns the
// accounts program names, a date range, pages of transactions, and a click on a header to sort by it.
using System;
using System.Linq;
using System.Windows.Forms;
using Sage.BankingCloud.Rules.Interfaces;

namespace Sage.BankingCloud.Rules.Forms
{
    public class ApproveTransactionsForm : Form
    {
        const int PageSize = 20;
        readonly ITransactionApproval approval;
        readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        readonly DateTimePicker from = new DateTimePicker(), to = new DateTimePicker();
        readonly Label count = new Label { AutoSize = true };
        readonly ColumnSortInformation sort = new ColumnSortInformation { Name = "", SortOrder = ColumnSortOrder.NONE };
        int page;

        public ApproveTransactionsForm(ITransactionApproval transactionApproval)
        {
            approval = transactionApproval;
            Text = "Approve Transactions";
            from.Value = DateTime.Today.AddMonths(-1);
            to.Value = DateTime.Today;
            foreach (Column column in approval.GetTransactionColumns())
                grid.Columns.Add(new DataGridViewTextBoxColumn { Name = column.Name, HeaderText = column.Header, Width = column.Width, SortMode = DataGridViewColumnSortMode.Programmatic });
            grid.ColumnHeaderMouseClick += (s, e) =>
            {
                string name = grid.Columns[e.ColumnIndex].Name;
                sort.SortOrder = sort.Name == name && sort.SortOrder == ColumnSortOrder.ASCENDING ? ColumnSortOrder.DESCENDING : ColumnSortOrder.ASCENDING;
                sort.Name = name;
                ShowPage(0);
            };
            var previous = new Button { Text = "<" };
            var next = new Button { Text = ">" };
            previous.Click += (s, e) => ShowPage(Math.Max(0, page - 1));
            next.Click += (s, e) => ShowPage(page + 1);
            from.ValueChanged += (s, e) => ShowPage(0);
            to.ValueChanged += (s, e) => ShowPage(0);
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            bar.Controls.AddRange(new Control[] { from, to, previous, next, count });
            Controls.Add(grid);
            Controls.Add(bar);
            Load += (s, e) => ShowPage(0);
        }

        void ShowPage(int number)
        {
            var range = new DateRange { fromDate = from.Value.Date, toDate = to.Value.Date };
            var rows = approval.GetTransactionsInfo(range, sort, number * PageSize, PageSize).Cast<object>().ToList();
            if (rows.Count == 0 && number > 0)
                return;
            page = number;
            grid.Rows.Clear();
            foreach (object row in rows)
                grid.Rows.Add(grid.Columns.Cast<DataGridViewColumn>().Select(c => row.GetType().GetProperty(c.Name)?.GetValue(row)).ToArray());
            count.Text = approval.GetTransactionCount() + " transactions";
        }
    }
}
