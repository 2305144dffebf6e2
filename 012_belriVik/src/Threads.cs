/*
 * Shows the data service's threads in a details list view. Load triggers a refresh, and each
 * refresh asks a new AdminClient for thread status and rebuilds every row from scratch. Clicking a
 * column header passes sorting to ColumnSorter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using teldaLix;

namespace belriVik
{
    public partial class Threads : Form
    {
        public Threads()
        {
            InitializeComponent();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            AdminClient ac = new AdminClient();

            lvThreads.Items.Clear();

            List<ServerThread> list = new List<ServerThread>();
            ac.GetServerThreadStatus(ref list);
            foreach (ServerThread one in list)
            {
                // Subitems are added in column order: ID, description, started value, last
                // shutdown check seconds.
                ListViewItem lvi = lvThreads.Items.Add(one.m_dwThreadId.ToString());
                lvi.SubItems.Add(one.m_Description);
                lvi.SubItems.Add(one.m_wasStarted.ToString());
                lvi.SubItems.Add(one.m_LastShutdownCheckSecs.ToString());
            }
        }

        private void lvThreads_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ColumnSorter.Sort(lvThreads, e);
        }

        private void Threads_Load(object sender, EventArgs e)
        {
            // Null sender and args are fine because the refresh handler uses neither.
            btnRefresh_Click(null, null);
        }
    }
}
