/*
 * A Windows Forms user control that lists the transfers an ITransferController reports and lets
 * the user suspend, resume, complete or cancel them. A timer and a Refresh button both call
 * RefreshTransfers. RefreshTransfers adds rows for new transfer IDs, drops rows whose IDs are no
 * longer reported, rewrites changed cells from fresh statistics, and then recomputes which toolbar
 * buttons are enabled. Each row's Tag holds its transfer Guid, and that Guid links the row to
 * every controller call. Several helpers use the backing field _oController directly, so they
 * depend on the Controller getter having run first; RefreshTransfers makes sure of this by
 * starting with AddTransfers.
 */
using System;
using System.Windows.Forms;

namespace CalbeTro.Platform.Installation.Transfer
{
	/// <summary>
	/// Control for doing the list of currently transferring files
	/// associated with software updates.
	/// </summary>
	public class TransfersControl
		: UserControl
	{
		/// <summary>
		/// Constructs a TransfersControl.
		/// </summary>
		public TransfersControl()
		{
			InitializeComponent();
			// A value of -1 marks the interval as never set, so the PollInterval getter falls back
			// to the timer's own interval.
			_iPollInterval = -1;
		}

		/// <summary>
		/// The object that has knowledge of the transfers.
		/// </summary>
		public ITransferController Controller
		{
			get
			{
				if ( _oController == null )
				{
					// The controller is created lazily when none was assigned. Assigning null
					// makes the next read create a fresh BITSTransferController.
					_oController = new BITSTransferController();
				}

				return _oController;
			}
			set
			{ _oController = value; }
		}

		/// <summary>
		/// The time in ms between polling operations.
		/// </summary>
		public int PollInterval
		{
			get
			{
				// Any negative stored value counts as unset. Right after construction the getter
				// returns and caches the designer's 500 ms. After setting -5 it again reports the
				// timer's current interval.
				if ( _iPollInterval < 0 )
				{
					_iPollInterval = oRefreshTimer.Interval;
				}

				return _iPollInterval;
			}
			set
			{
				_iPollInterval = value;
				// Only positive values reach the timer. Setting 0 leaves the timer ticking at its
				// old interval while the getter reports 0.
				if ( value > 0 )
				{
					oRefreshTimer.Interval = value;
					// Setting a positive interval also re-enables the timer.
					oRefreshTimer.Enabled = true;
				}
			}
		}

		#region Private Methods

		/// <summary>
		/// Adds the transfers not yet in the list.
		/// </summary>
		private void AddTransfers()
		{
			bool bFound;
			ITransferStatistics oStatistics;
			ListViewItem oItem;
			// Each reported ID is checked against every row with a linear scan, so the cost grows
			// with transfers times rows.
			foreach ( Guid oTransferID in Controller.Transfers )
			{
				// See wether we already have this one in our list.
				bFound = false;
				foreach ( ListViewItem oExistingItem in oTransfersListView.Items )
				{
					// The unboxing cast requires every row's Tag to be a Guid, which
					// GetListViewItem provides.
					if ( oTransferID == (Guid)oExistingItem.Tag )
					{
						bFound = true;
						break;
					}
				}

				if ( !bFound )
				{
					// We don't, so add the item.
					oStatistics = _oController.GetTransferStatistics( oTransferID );
					oItem = GetListViewItem( oStatistics );
					oTransfersListView.Items.Add( oItem );
				}
			}
		}

		/// <summary>
		/// Removes the transfers that no longer exist.
		/// </summary>
		private void RemoveTransfers()
		{
			// The index advances only when a row is kept, because RemoveAt shifts the following
			// rows down into the current index.
			for ( int iIndex = 0; iIndex < oTransfersListView.Items.Count; )
			{
				ListViewItem oItem = oTransfersListView.Items[iIndex];
				if ( Controller.Transfers.Contains((Guid)oItem.Tag) )
				{
					iIndex++;
				}
				else
				{
					oTransfersListView.Items.RemoveAt( iIndex );
				}
			}
		}

		/// <summary>
		/// Updates all the transfers.
		/// </summary>
		private void UpdateTransfers()
		{
			Guid oTransferID;
			ITransferStatistics oStatistics;
			ListViewItem oItem;
			foreach ( ListViewItem oCurrentItem in oTransfersListView.Items )
			{
				oTransferID = (Guid)oCurrentItem.Tag;
				// Fresh statistics are fetched for every row on each refresh and turned into a
				// throwaway item used only for comparison.
				oStatistics = _oController.GetTransferStatistics( oTransferID );
				oItem = GetListViewItem( oStatistics );
				UpdateTransfer( oCurrentItem, oItem );
			}
		}

		/// <summary>
		/// Updates one transfer.
		/// </summary>
		private void UpdateTransfer( ListViewItem oCurrentItem, ListViewItem oNewItem )
		{
			// The loop starts at 1, so the name cell is never refreshed after a row is added. It
			// assumes both items have the same five subitems that GetListViewItem builds.
			for ( int iIndex = 1; iIndex < oCurrentItem.SubItems.Count; iIndex++ )
			{
				// Only cells whose text differs are assigned, so unchanged cells are left
				// untouched.
				if ( oCurrentItem.SubItems[iIndex].Text != oNewItem.SubItems[iIndex].Text )
				{
					oCurrentItem.SubItems[iIndex].Text = oNewItem.SubItems[iIndex].Text;
				}
			}
		}

		/// <summary>
		/// Updates the list of transfers.
		/// </summary>
		private void RefreshTransfers()
		{
			// Removing after adding means UpdateTransfers only queries IDs the controller still
			// reports. UpdateState runs last so the buttons reflect the final rows and row count.
			AddTransfers();
			RemoveTransfers();
			UpdateTransfers();
			UpdateState();
		}

		/// <summary>
		/// Gets the transfer id of the currently selected item.
		/// </summary>
		private Guid GetSelectedTransferID()
		{
			Guid oTransferID = Guid.Empty;
			// The list has MultiSelect off, so at most one item is selected. Guid.Empty is
			// returned when nothing is selected.
			if ( oTransfersListView.SelectedItems.Count > 0 )
			{
				oTransferID = (Guid)oTransfersListView.SelectedItems[0].Tag;
			}

			return oTransferID;
		}

		/// <summary>
		/// Updates enable state of UI components.
		/// </summary>
		private void UpdateState()
		{
			Guid oTransferID = GetSelectedTransferID();

			// The Guid.Empty test short-circuits, so the controller is not queried while no row is
			// selected.
			oResumeToolStripButton.Enabled = ( oTransferID != Guid.Empty && _oController.CanResumeTransfer(oTransferID) );
			oSuspendToolStripButton.Enabled = ( oTransferID != Guid.Empty && _oController.CanSuspendTransfer(oTransferID) );
			oCompleteToolStripButton.Enabled = ( oTransferID != Guid.Empty && _oController.CanCompleteTransfer(oTransferID) );
			oCancelToolStripButton.Enabled = ( oTransferID != Guid.Empty && _oController.CanCancelTransfer(oTransferID) );
			// Cancel All depends only on there being rows, not on whether any listed transfer can
			// be cancelled.
			oCancelAllToolStripButton.Enabled = ( oTransfersListView.Items.Count > 0);
		}

		/// <summary>
		/// Constructs a ListViewItem from update transfer info.
		/// </summary>
		private ListViewItem GetListViewItem( ITransferStatistics oTransferStatistics )
		{
			ListViewItem oItem = new ListViewItem();
			// Subitem 0 is the item's own text. The order of the cells added here must match the
			// column order Name, State, Bytes Transferred, Rate, Time Remaining.
			oItem.SubItems[0].Text = oTransferStatistics.FriendlyName;
			oItem.SubItems.Add( oTransferStatistics.TransferState.ToString() );
			oItem.SubItems.Add( oTransferStatistics.BytesTransferred.ToString() );
			oItem.SubItems.Add( StringHelper.FormatByteSize(oTransferStatistics.DownloadRate) + "/sec" );
			oItem.SubItems.Add( StringHelper.FormatTimeInterval(oTransferStatistics.TimeRemaining) );
			// The Tag is the key that AddTransfers, RemoveTransfers, UpdateTransfers and
			// GetSelectedTransferID read back.
			oItem.Tag = oTransferStatistics.TransferID;
			return oItem;
		}

		#endregion

		#region Event Handlers

		#region Control Event Handlers

		/// <summary>
		/// Update component state if the selected item changed.
		/// </summary>
		private void oTransferListView_ItemSelectionChanged(
			object sender,
			ListViewItemSelectionChangedEventArgs e )
		{
			UpdateState();
		}

		/// <summary>
		/// Reloads the list of transfers.
		/// </summary>
		private void oRefreshToolStripButton_Click(object sender, EventArgs e)
		{
			RefreshTransfers();
		}

		/// <summary>
		/// Suspends the currently selected update.
		/// </summary>
		private void oSuspendToolStripButton_Click(object sender, EventArgs e)
		{
			Guid oTransferID = GetSelectedTransferID();
			// The check goes back to the controller at click time. The list is not refreshed here,
			// so the row's new state appears on the next timer tick or Refresh click.
			if ( Controller.CanSuspendTransfer(oTransferID) )
			{
				_oController.SuspendTransfer( oTransferID );
			}
		}

		/// <summary>
		/// Resumes the currently selected update.
		/// </summary>
		private void toolStripButtonResume_Click(object sender, EventArgs e)
		{

			Guid oTransferID = GetSelectedTransferID();
			if ( Controller.CanResumeTransfer(oTransferID) )
			{
				_oController.ResumeTransfer( oTransferID );
			}
		}

		/// <summary>
		/// Cancels the currently selected update.
		/// </summary>
		private void oCancelToolStripButton_Click(object sender, EventArgs e)
		{
			Guid oTransferID = GetSelectedTransferID();
			if ( Controller.CanCancelTransfer(oTransferID) )
			{
				_oController.CancelTransfer( oTransferID );
			}
		}

		/// <summary>
		/// Cancels all transfers.
		/// </summary>
		private void oCancelAllToolStripButton_Click(object sender, EventArgs e)
		{
			// Each reported transfer is cancelled only if the controller allows it, and the rest
			// are skipped. Rows vanish on a later refresh once the controller stops reporting
			// them.
			foreach ( Guid oTransferID in Controller.Transfers )
			{
				if ( _oController.CanCancelTransfer(oTransferID) )
				{
					_oController.CancelTransfer( oTransferID );
				}
			}
		}

		/// <summary>
		/// Completes the currently selected update.
		/// </summary>
		private void oCompleteToolStripButton_Click(object sender, EventArgs e)
		{
			Guid oTransferID = GetSelectedTransferID();
			if ( Controller.CanCompleteTransfer(oTransferID) )
			{
				_oController.CompleteTransfer(oTransferID);
			}
		}

		/// <summary>
		/// Periodically refresh the transfer list.
		/// </summary>
		private void oRefreshTimer_Tick(object sender, EventArgs e)
		{
			// Each tick runs a full add, remove, update and button-state pass on the UI thread.
			RefreshTransfers();
		}

		#endregion

		#endregion

		#region Overrides

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				// The components container owns the refresh timer, so disposing it also stops the
				// polling.
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Member Data
		/// <summary>
		/// This backing field is filled on first read of Controller, or earlier by the setter.
		/// </summary>
		private ITransferController _oController;
		/// <summary>
		/// This field holds -1 until PollInterval is set or first read.
		/// </summary>
		private int       _iPollInterval;
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Downloads", System.Windows.Forms.HorizontalAlignment.Left);
            this.oToolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.oTransfersListView = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderState = new System.Windows.Forms.ColumnHeader();
            this.columnBytesTransferred = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderRate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTimeRemaining = new System.Windows.Forms.ColumnHeader();
            this.oToolStrip = new System.Windows.Forms.ToolStrip();
            this.oRefreshToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.oToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.oSuspendToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.oResumeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.oCompleteToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.oCancelToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.oCancelAllToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.oRefreshTimer = new System.Windows.Forms.Timer(this.components);
            this.oToolStripContainer.ContentPanel.SuspendLayout();
            this.oToolStripContainer.TopToolStripPanel.SuspendLayout();
            this.oToolStripContainer.SuspendLayout();
            this.oToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // oToolStripContainer
            // 
            this.oToolStripContainer.BottomToolStripPanelVisible = false;
            // 
            // oToolStripContainer.ContentPanel
            // 
            this.oToolStripContainer.ContentPanel.Controls.Add(this.oTransfersListView);
            this.oToolStripContainer.ContentPanel.Size = new System.Drawing.Size(640, 367);
            this.oToolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oToolStripContainer.LeftToolStripPanelVisible = false;
            this.oToolStripContainer.Location = new System.Drawing.Point(0, 0);
            this.oToolStripContainer.Name = "oToolStripContainer";
            this.oToolStripContainer.RightToolStripPanelVisible = false;
            this.oToolStripContainer.Size = new System.Drawing.Size(640, 392);
            this.oToolStripContainer.TabIndex = 2;
            this.oToolStripContainer.Text = "toolStripContainer1";
            // 
            // oToolStripContainer.TopToolStripPanel
            // 
            this.oToolStripContainer.TopToolStripPanel.Controls.Add(this.oToolStrip);
            // 
            // oTransfersListView
            // 
            this.oTransfersListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.oTransfersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderState,
            this.columnBytesTransferred,
            this.columnHeaderRate,
            this.columnHeaderTimeRemaining});
            this.oTransfersListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oTransfersListView.FullRowSelect = true;
            listViewGroup1.Header = "Downloads";
            listViewGroup1.Name = "listViewGroupDownload";
            this.oTransfersListView.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1});
            this.oTransfersListView.Location = new System.Drawing.Point(0, 0);
            this.oTransfersListView.MultiSelect = false;
            this.oTransfersListView.Name = "oTransfersListView";
            this.oTransfersListView.Size = new System.Drawing.Size(640, 367);
            this.oTransfersListView.TabIndex = 1;
            this.oTransfersListView.UseCompatibleStateImageBehavior = false;
            this.oTransfersListView.View = System.Windows.Forms.View.Details;
            this.oTransfersListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.oTransferListView_ItemSelectionChanged);
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 105;
            // 
            // columnHeaderState
            // 
            this.columnHeaderState.Text = "State";
            this.columnHeaderState.Width = 84;
            // 
            // columnBytesTransferred
            // 
            this.columnBytesTransferred.Text = "Bytes Transferred";
            this.columnBytesTransferred.Width = 203;
            // 
            // columnHeaderRate
            // 
            this.columnHeaderRate.Text = "Rate";
            this.columnHeaderRate.Width = 136;
            // 
            // columnHeaderTimeRemaining
            // 
            this.columnHeaderTimeRemaining.Text = "Time Remaining";
            this.columnHeaderTimeRemaining.Width = 110;
            // 
            // oToolStrip
            // 
            this.oToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.oToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.oToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.oRefreshToolStripButton,
            this.oToolStripSeparator,
            this.oSuspendToolStripButton,
            this.oResumeToolStripButton,
            this.oCompleteToolStripButton,
            this.oCancelToolStripButton,
            this.oCancelAllToolStripButton});
            this.oToolStrip.Location = new System.Drawing.Point(3, 0);
            this.oToolStrip.Name = "oToolStrip";
            this.oToolStrip.Size = new System.Drawing.Size(315, 25);
            this.oToolStrip.TabIndex = 0;
            // 
            // oRefreshToolStripButton
            // 
            this.oRefreshToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.oRefreshToolStripButton.Name = "oRefreshToolStripButton";
            this.oRefreshToolStripButton.Size = new System.Drawing.Size(49, 22);
            this.oRefreshToolStripButton.Text = "Refresh";
            this.oRefreshToolStripButton.ToolTipText = "Refresh the Job list";
            this.oRefreshToolStripButton.Click += new System.EventHandler(this.oRefreshToolStripButton_Click);
            // 
            // oToolStripSeparator
            // 
            this.oToolStripSeparator.Name = "oToolStripSeparator";
            this.oToolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // oSuspendToolStripButton
            // 
            this.oSuspendToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.oSuspendToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.oSuspendToolStripButton.Name = "oSuspendToolStripButton";
            this.oSuspendToolStripButton.Size = new System.Drawing.Size(52, 22);
            this.oSuspendToolStripButton.Text = "Suspend";
            this.oSuspendToolStripButton.ToolTipText = "Calls Job.Suspend";
            this.oSuspendToolStripButton.Click += new System.EventHandler(this.oSuspendToolStripButton_Click);
            // 
            // oResumeToolStripButton
            // 
            this.oResumeToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.oResumeToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.oResumeToolStripButton.Name = "oResumeToolStripButton";
            this.oResumeToolStripButton.Size = new System.Drawing.Size(49, 22);
            this.oResumeToolStripButton.Text = "Resume";
            this.oResumeToolStripButton.ToolTipText = "Calls Job.Resume";
            this.oResumeToolStripButton.Click += new System.EventHandler(this.toolStripButtonResume_Click);
            // 
            // oCompleteToolStripButton
            // 
            this.oCompleteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.oCompleteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.oCompleteToolStripButton.Name = "oCompleteToolStripButton";
            this.oCompleteToolStripButton.Size = new System.Drawing.Size(56, 22);
            this.oCompleteToolStripButton.Text = "Complete";
            this.oCompleteToolStripButton.ToolTipText = "Calls Job.Complete";
            this.oCompleteToolStripButton.Click += new System.EventHandler(this.oCompleteToolStripButton_Click);
            // 
            // oCancelToolStripButton
            // 
            this.oCancelToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.oCancelToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.oCancelToolStripButton.Name = "oCancelToolStripButton";
            this.oCancelToolStripButton.Size = new System.Drawing.Size(43, 22);
            this.oCancelToolStripButton.Text = "Cancel";
            this.oCancelToolStripButton.ToolTipText = "Calls Job.Cancel";
            this.oCancelToolStripButton.Click += new System.EventHandler(this.oCancelToolStripButton_Click);
            // 
            // oCancelAllToolStripButton
            // 
            this.oCancelAllToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.oCancelAllToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.oCancelAllToolStripButton.Name = "oCancelAllToolStripButton";
            this.oCancelAllToolStripButton.Size = new System.Drawing.Size(57, 22);
            this.oCancelAllToolStripButton.Text = "Cancel All";
            this.oCancelAllToolStripButton.ToolTipText = "Calls Job.Cancel on all jobs";
            this.oCancelAllToolStripButton.Click += new System.EventHandler(this.oCancelAllToolStripButton_Click);
            // 
            // oRefreshTimer
            // 
            this.oRefreshTimer.Enabled = true;
            this.oRefreshTimer.Interval = 500;
            this.oRefreshTimer.Tick += new System.EventHandler(this.oRefreshTimer_Tick);
            // 
            // UpdatesControl
            // 
            this.Controls.Add(this.oToolStripContainer);
            this.DoubleBuffered = true;
            this.Name = "UpdatesControl";
            this.Size = new System.Drawing.Size(640, 392);
            this.oToolStripContainer.ContentPanel.ResumeLayout(false);
            this.oToolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.oToolStripContainer.TopToolStripPanel.PerformLayout();
            this.oToolStripContainer.ResumeLayout(false);
            this.oToolStripContainer.PerformLayout();
            this.oToolStrip.ResumeLayout(false);
            this.oToolStrip.PerformLayout();
            this.ResumeLayout(false);
		}

		/// <summary>
		/// This container owns the refresh timer created in InitializeComponent, and Dispose
		/// releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView oTransfersListView;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.ColumnHeader columnHeaderState;
        private System.Windows.Forms.ColumnHeader columnHeaderRate;
        private System.Windows.Forms.ColumnHeader columnBytesTransferred;
        private System.Windows.Forms.ToolStripContainer oToolStripContainer;
        private System.Windows.Forms.ToolStrip oToolStrip;
        private System.Windows.Forms.Timer oRefreshTimer;
        private System.Windows.Forms.ToolStripButton oRefreshToolStripButton;
        private System.Windows.Forms.ToolStripSeparator oToolStripSeparator;
        private System.Windows.Forms.ToolStripButton oResumeToolStripButton;
        private System.Windows.Forms.ToolStripButton oSuspendToolStripButton;
        private System.Windows.Forms.ToolStripButton oCompleteToolStripButton;
        private System.Windows.Forms.ToolStripButton oCancelToolStripButton;
        private System.Windows.Forms.ToolStripButton oCancelAllToolStripButton;
        private System.Windows.Forms.ColumnHeader columnHeaderTimeRemaining;
		#endregion
	}
}
