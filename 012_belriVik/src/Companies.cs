/*
 * Shows every company from the admin client as an id and data path row, and opens a CompanyInfo
 * dialog for a double-clicked row. The list is filled on Load and on Refresh. _companies holds the
 * same entries, so the double-click can find the record by matching the row's id text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using teldaLix;

namespace belriVik
{
    public class Companies : Form
    {
        private IContainer components;
        private ListView lvCompanies;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader6;
        private Button btnRefresh;
        private Label label1;

        /// <summary>
        /// Kept in step with the list rows and searched by id on double-click.
        /// </summary>
        List<CompanyEx> _companies = new List<CompanyEx>();

        public Companies()
        {
            InitializeComponent();
        }

        private void btnRefresh_Click( object sender, EventArgs e )
        {
            AdminClient ac = new AdminClient();
            lvCompanies.Items.Clear();
            _companies.Clear();
            // The ref parameter replaces _companies with the client's list.
            ac.GetCompanyExList( ref _companies );

            foreach ( var comp in _companies )
            {
                lvCompanies.Items.Add( comp.m_Id.ToString() ).SubItems.Add( comp.m_Path );
            }
        }

        private void lvCompanies_DoubleClick( object sender, EventArgs e )
        {
            // FocusedItem is null when the list has no focused row.
            if ( lvCompanies.FocusedItem == null )
                return;

            foreach ( var comp in _companies )
            {
                // Matches the first-column id text, so the first company with that id is opened.
                if ( comp.m_Id.ToString() == lvCompanies.FocusedItem.Text )
                {
                    CompanyInfo ci = new CompanyInfo( comp );
                    ci.ShowDialog( this );
                    break;
                }
            }
        }

        private void lvCompanies_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ColumnSorter.Sort(lvCompanies, e);
        }

        private void Companies_Load(object sender, EventArgs e)
        {
            btnRefresh_Click( null, null );
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.lvCompanies = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader6 = new ColumnHeader();
            this.btnRefresh = new Button();
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // lvCompanies
            // 
            this.lvCompanies.Columns.AddRange( new ColumnHeader[] {
                this.columnHeader1,
                this.columnHeader6} );
            this.lvCompanies.FullRowSelect = true;
            this.lvCompanies.Location = new Point( 12, 12 );
            this.lvCompanies.Name = "lvCompanies";
            this.lvCompanies.Size = new Size( 777, 279 );
            this.lvCompanies.TabIndex = 5;
            this.lvCompanies.UseCompatibleStateImageBehavior = false;
            this.lvCompanies.View = View.Details;
            this.lvCompanies.ColumnClick += new ColumnClickEventHandler( this.lvCompanies_ColumnClick );
            this.lvCompanies.DoubleClick += new EventHandler( this.lvCompanies_DoubleClick );
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "ID";
            this.columnHeader1.Width = 50;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Dataset";
            this.columnHeader6.Width = 690;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new Point( 703, 297 );
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size( 86, 29 );
            this.btnRefresh.TabIndex = 4;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new EventHandler( this.btnRefresh_Click );
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point( 12, 294 );
            this.label1.Name = "label1";
            this.label1.Size = new Size( 162, 13 );
            this.label1.TabIndex = 6;
            this.label1.Text = "(Double click item for further info)";
            // 
            // Companies
            // 
            this.AutoScaleDimensions = new SizeF( 6F, 13F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size( 801, 338 );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.lvCompanies );
            this.Controls.Add( this.btnRefresh );
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "Companies";
            this.Text = "Companies";
            this.Load += new EventHandler( this.Companies_Load );
            this.ResumeLayout( false );
            this.PerformLayout();
        }
    }
}
