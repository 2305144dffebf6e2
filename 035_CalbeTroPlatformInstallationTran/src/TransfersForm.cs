namespace CalbeTro.Platform.Installation.Transfer
{
	/// <summary>
	/// Form for showing the list of current transfers.
	/// </summary>
	public class TransfersForm
		: System.Windows.Forms.Form
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public TransfersForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The object that has knowledge of the transfers.
		/// </summary>
		public ITransferController Controller
		{
			// The first read creates the control's default controller.
			get
			{ return oUpdatesControl.Controller; }
			set
			{ oUpdatesControl.Controller = value; }
		}

		/// <summary>
		/// The time in ms between polling operations.
		/// </summary>
		public int PollInterval
		{
			get
			{ return oUpdatesControl.PollInterval; }
			// Values of zero or less are stored but leave the control's timer at its current
			// interval.
			set
			{ oUpdatesControl.PollInterval = value; }
		}

		#region Overrides

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is never assigned here, so only base.Dispose runs, and it disposes the
			// docked control.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.oUpdatesControl = new TransfersControl();
            this.SuspendLayout();
            // 
            // oUpdatesControl
            // 
            this.oUpdatesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oUpdatesControl.Location = new System.Drawing.Point(0, 0);
            this.oUpdatesControl.Name = "oUpdatesControl";
            this.oUpdatesControl.Size = new System.Drawing.Size(623, 266);
            this.oUpdatesControl.TabIndex = 0;
            // 
            // UpdatesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(623, 266);
            this.Controls.Add(this.oUpdatesControl);
            this.Name = "UpdatesForm";
            this.Text = "Updates";
            this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components;
		private TransfersControl oUpdatesControl;
		#endregion
	}
}
