using System;
using System.Drawing;
using System.Windows.Forms;
using teldaLix;

namespace belriVik
{
    /// <summary>
    /// A window listing rows in the pattern of Threads: filled on load and by Refresh from the
    /// selected data service, sorted by clicking a column.
    /// </summary>
    public class ListForm : Form
    {
        protected ListView lv;
        private Button btnRefresh;

        public ListForm(string title, params string[] columns)
        {
            lv = new ListView { Location = new Point(12, 12), Size = new Size(777, 279), View = View.Details, FullRowSelect = true, Name = "lv" };
            foreach (string column in columns)
                lv.Columns.Add(column, 760 / columns.Length);
            lv.ColumnClick += (s, e) => ColumnSorter.Sort(lv, e);
            btnRefresh = new Button { Location = new Point(703, 297), Size = new Size(86, 29), Text = "Refresh", Name = "btnRefresh" };
            btnRefresh.Click += (s, e) => RefreshRows();
            Controls.AddRange(new Control[] { lv, btnRefresh });
            ClientSize = new Size(801, 338);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            MaximizeBox = false;
            Text = title;
            // Rows are first filled on Load, not in the constructor, so Fill overrides run after
            // derived constructors have set their fields, such as CrashDumps' list.
            Load += (s, e) => RefreshRows();
        }

        private void RefreshRows()
        {
            // Cleared first so a refresh replaces the rows instead of appending to them.
            lv.Items.Clear();
            Fill(new AdminClient());
        }

        protected virtual void Fill(AdminClient ac)
        {
        }

        /// <summary>
        /// values[0] is the item text and the rest become subitems in order; a call with no values
        /// throws.
        /// </summary>
        protected void AddRow(params object[] values)
        {
            ListViewItem lvi = lv.Items.Add(Convert.ToString(values[0]));
            for (int i = 1; i < values.Length; i++)
                lvi.SubItems.Add(Convert.ToString(values[i]));
        }
    }
}
