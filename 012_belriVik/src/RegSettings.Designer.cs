namespace belriVik
{
    partial class RegSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cb_restorelogging = new System.Windows.Forms.CheckBox();
            this.cb_retainss = new System.Windows.Forms.CheckBox();
            this.cb_backuplogging = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cb_notifications = new System.Windows.Forms.CheckBox();
            this.cb_dumps = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtTimeout = new System.Windows.Forms.TextBox();
            this.cb_timeout = new System.Windows.Forms.CheckBox();
            this.cb_enc = new System.Windows.Forms.CheckBox();
            this.cb_udp = new System.Windows.Forms.CheckBox();
            this.Logging = new System.Windows.Forms.GroupBox();
            this.cb_truncation = new System.Windows.Forms.CheckBox();
            this.cb_fileio = new System.Windows.Forms.CheckBox();
            this.cb_bgtasks = new System.Windows.Forms.CheckBox();
            this.cb_verbqueue = new System.Windows.Forms.CheckBox();
            this.cb_httpreq = new System.Windows.Forms.CheckBox();
            this.cb_cloud = new System.Windows.Forms.CheckBox();
            this.cb_general = new System.Windows.Forms.CheckBox();
            this.cb_verbose = new System.Windows.Forms.CheckBox();
            this.cb_info = new System.Windows.Forms.CheckBox();
            this.cb_warnings = new System.Windows.Forms.CheckBox();
            this.cb_errors = new System.Windows.Forms.CheckBox();
            this.cb_loggingenabled = new System.Windows.Forms.CheckBox();
            this.cb_ctrllogging = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.Logging.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cb_restorelogging);
            this.groupBox1.Controls.Add(this.cb_retainss);
            this.groupBox1.Controls.Add(this.cb_backuplogging);
            this.groupBox1.Location = new System.Drawing.Point(325, 211);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(190, 114);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Background backup / restore";
            // 
            // cb_restorelogging
            // 
            this.cb_restorelogging.AutoSize = true;
            this.cb_restorelogging.Location = new System.Drawing.Point(6, 58);
            this.cb_restorelogging.Name = "cb_restorelogging";
            this.cb_restorelogging.Size = new System.Drawing.Size(163, 17);
            this.cb_restorelogging.TabIndex = 7;
            this.cb_restorelogging.Text = "Enable restore helper logging";
            this.cb_restorelogging.UseVisualStyleBackColor = true;
            // 
            // cb_retainss
            // 
            this.cb_retainss.AutoSize = true;
            this.cb_retainss.Location = new System.Drawing.Point(6, 81);
            this.cb_retainss.Name = "cb_retainss";
            this.cb_retainss.Size = new System.Drawing.Size(171, 17);
            this.cb_retainss.TabIndex = 6;
            this.cb_retainss.Text = "Retain auto backup snapshots";
            this.cb_retainss.UseVisualStyleBackColor = true;
            // 
            // cb_backuplogging
            // 
            this.cb_backuplogging.AutoSize = true;
            this.cb_backuplogging.Location = new System.Drawing.Point(6, 35);
            this.cb_backuplogging.Name = "cb_backuplogging";
            this.cb_backuplogging.Size = new System.Drawing.Size(167, 17);
            this.cb_backuplogging.TabIndex = 5;
            this.cb_backuplogging.Text = "Enable backup helper logging";
            this.cb_backuplogging.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cb_notifications);
            this.groupBox2.Controls.Add(this.cb_dumps);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.txtTimeout);
            this.groupBox2.Controls.Add(this.cb_timeout);
            this.groupBox2.Controls.Add(this.cb_enc);
            this.groupBox2.Controls.Add(this.cb_udp);
            this.groupBox2.Location = new System.Drawing.Point(12, 211);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(293, 180);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Client / server (RFSDK) settings";
            // 
            // cb_notifications
            // 
            this.cb_notifications.AutoSize = true;
            this.cb_notifications.Location = new System.Drawing.Point(6, 124);
            this.cb_notifications.Name = "cb_notifications";
            this.cb_notifications.Size = new System.Drawing.Size(148, 17);
            this.cb_notifications.TabIndex = 10;
            this.cb_notifications.Text = "Disable client notifications";
            this.cb_notifications.UseVisualStyleBackColor = true;
            // 
            // cb_dumps
            // 
            this.cb_dumps.AutoSize = true;
            this.cb_dumps.Location = new System.Drawing.Point(6, 101);
            this.cb_dumps.Name = "cb_dumps";
            this.cb_dumps.Size = new System.Drawing.Size(124, 17);
            this.cb_dumps.TabIndex = 9;
            this.cb_dumps.Text = "Disable crash dumps";
            this.cb_dumps.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(193, 82);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(20, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "ms";
            // 
            // txtTimeout
            // 
            this.txtTimeout.Enabled = false;
            this.txtTimeout.Location = new System.Drawing.Point(138, 75);
            this.txtTimeout.Name = "txtTimeout";
            this.txtTimeout.Size = new System.Drawing.Size(51, 20);
            this.txtTimeout.TabIndex = 7;
            // 
            // cb_timeout
            // 
            this.cb_timeout.AutoSize = true;
            this.cb_timeout.Enabled = false;
            this.cb_timeout.Location = new System.Drawing.Point(6, 78);
            this.cb_timeout.Name = "cb_timeout";
            this.cb_timeout.Size = new System.Drawing.Size(117, 17);
            this.cb_timeout.TabIndex = 6;
            this.cb_timeout.Text = "Set request timeout";
            this.cb_timeout.UseVisualStyleBackColor = true;
            // 
            // cb_enc
            // 
            this.cb_enc.AutoSize = true;
            this.cb_enc.Enabled = false;
            this.cb_enc.Location = new System.Drawing.Point(6, 55);
            this.cb_enc.Name = "cb_enc";
            this.cb_enc.Size = new System.Drawing.Size(183, 17);
            this.cb_enc.TabIndex = 5;
            this.cb_enc.Text = "Disable protocol traffic encryption";
            this.cb_enc.UseVisualStyleBackColor = true;
            // 
            // cb_udp
            // 
            this.cb_udp.AutoSize = true;
            this.cb_udp.Enabled = false;
            this.cb_udp.Location = new System.Drawing.Point(6, 32);
            this.cb_udp.Name = "cb_udp";
            this.cb_udp.Size = new System.Drawing.Size(190, 17);
            this.cb_udp.TabIndex = 4;
            this.cb_udp.Text = "Disable UDP discovery broadcasts";
            this.cb_udp.UseVisualStyleBackColor = true;
            // 
            // Logging
            // 
            this.Logging.Controls.Add(this.cb_truncation);
            this.Logging.Controls.Add(this.cb_fileio);
            this.Logging.Controls.Add(this.cb_bgtasks);
            this.Logging.Controls.Add(this.cb_verbqueue);
            this.Logging.Controls.Add(this.cb_httpreq);
            this.Logging.Controls.Add(this.cb_cloud);
            this.Logging.Controls.Add(this.cb_general);
            this.Logging.Controls.Add(this.cb_verbose);
            this.Logging.Controls.Add(this.cb_info);
            this.Logging.Controls.Add(this.cb_warnings);
            this.Logging.Controls.Add(this.cb_errors);
            this.Logging.Controls.Add(this.cb_loggingenabled);
            this.Logging.Controls.Add(this.cb_ctrllogging);
            this.Logging.Location = new System.Drawing.Point(12, 12);
            this.Logging.Name = "Logging";
            this.Logging.Size = new System.Drawing.Size(503, 180);
            this.Logging.TabIndex = 8;
            this.Logging.TabStop = false;
            this.Logging.Text = "Logging";
            // 
            // cb_truncation
            // 
            this.cb_truncation.AutoSize = true;
            this.cb_truncation.Location = new System.Drawing.Point(6, 53);
            this.cb_truncation.Name = "cb_truncation";
            this.cb_truncation.Size = new System.Drawing.Size(144, 17);
            this.cb_truncation.TabIndex = 17;
            this.cb_truncation.Text = "Disable log file truncation";
            this.cb_truncation.UseVisualStyleBackColor = true;
            // 
            // cb_fileio
            // 
            this.cb_fileio.AutoSize = true;
            this.cb_fileio.Location = new System.Drawing.Point(357, 145);
            this.cb_fileio.Name = "cb_fileio";
            this.cb_fileio.Size = new System.Drawing.Size(79, 17);
            this.cb_fileio.TabIndex = 16;
            this.cb_fileio.Text = "Log file I/O";
            this.cb_fileio.UseVisualStyleBackColor = true;
            // 
            // cb_bgtasks
            // 
            this.cb_bgtasks.AutoSize = true;
            this.cb_bgtasks.Location = new System.Drawing.Point(357, 122);
            this.cb_bgtasks.Name = "cb_bgtasks";
            this.cb_bgtasks.Size = new System.Drawing.Size(132, 17);
            this.cb_bgtasks.TabIndex = 15;
            this.cb_bgtasks.Text = "Log background tasks";
            this.cb_bgtasks.UseVisualStyleBackColor = true;
            // 
            // cb_verbqueue
            // 
            this.cb_verbqueue.AutoSize = true;
            this.cb_verbqueue.Location = new System.Drawing.Point(357, 99);
            this.cb_verbqueue.Name = "cb_verbqueue";
            this.cb_verbqueue.Size = new System.Drawing.Size(101, 17);
            this.cb_verbqueue.TabIndex = 14;
            this.cb_verbqueue.Text = "Log verb queue";
            this.cb_verbqueue.UseVisualStyleBackColor = true;
            // 
            // cb_httpreq
            // 
            this.cb_httpreq.AutoSize = true;
            this.cb_httpreq.Location = new System.Drawing.Point(357, 76);
            this.cb_httpreq.Name = "cb_httpreq";
            this.cb_httpreq.Size = new System.Drawing.Size(114, 17);
            this.cb_httpreq.TabIndex = 13;
            this.cb_httpreq.Text = "Log HTTP request";
            this.cb_httpreq.UseVisualStyleBackColor = true;
            // 
            // cb_cloud
            // 
            this.cb_cloud.AutoSize = true;
            this.cb_cloud.Location = new System.Drawing.Point(357, 53);
            this.cb_cloud.Name = "cb_cloud";
            this.cb_cloud.Size = new System.Drawing.Size(73, 17);
            this.cb_cloud.TabIndex = 12;
            this.cb_cloud.Text = "Log cloud";
            this.cb_cloud.UseVisualStyleBackColor = true;
            // 
            // cb_general
            // 
            this.cb_general.AutoSize = true;
            this.cb_general.Location = new System.Drawing.Point(357, 30);
            this.cb_general.Name = "cb_general";
            this.cb_general.Size = new System.Drawing.Size(82, 17);
            this.cb_general.TabIndex = 11;
            this.cb_general.Text = "Log general";
            this.cb_general.UseVisualStyleBackColor = true;
            // 
            // cb_verbose
            // 
            this.cb_verbose.AutoSize = true;
            this.cb_verbose.Location = new System.Drawing.Point(207, 99);
            this.cb_verbose.Name = "cb_verbose";
            this.cb_verbose.Size = new System.Drawing.Size(85, 17);
            this.cb_verbose.TabIndex = 10;
            this.cb_verbose.Text = "Log verbose";
            this.cb_verbose.UseVisualStyleBackColor = true;
            // 
            // cb_info
            // 
            this.cb_info.AutoSize = true;
            this.cb_info.Location = new System.Drawing.Point(207, 76);
            this.cb_info.Name = "cb_info";
            this.cb_info.Size = new System.Drawing.Size(98, 17);
            this.cb_info.TabIndex = 9;
            this.cb_info.Text = "Log information";
            this.cb_info.UseVisualStyleBackColor = true;
            // 
            // cb_warnings
            // 
            this.cb_warnings.AutoSize = true;
            this.cb_warnings.Location = new System.Drawing.Point(207, 53);
            this.cb_warnings.Name = "cb_warnings";
            this.cb_warnings.Size = new System.Drawing.Size(89, 17);
            this.cb_warnings.TabIndex = 8;
            this.cb_warnings.Text = "Log warnings";
            this.cb_warnings.UseVisualStyleBackColor = true;
            // 
            // cb_errors
            // 
            this.cb_errors.AutoSize = true;
            this.cb_errors.Location = new System.Drawing.Point(207, 30);
            this.cb_errors.Name = "cb_errors";
            this.cb_errors.Size = new System.Drawing.Size(73, 17);
            this.cb_errors.TabIndex = 7;
            this.cb_errors.Text = "Log errors";
            this.cb_errors.UseVisualStyleBackColor = true;
            // 
            // cb_loggingenabled
            // 
            this.cb_loggingenabled.AutoSize = true;
            this.cb_loggingenabled.Location = new System.Drawing.Point(6, 30);
            this.cb_loggingenabled.Name = "cb_loggingenabled";
            this.cb_loggingenabled.Size = new System.Drawing.Size(157, 17);
            this.cb_loggingenabled.TabIndex = 4;
            this.cb_loggingenabled.Text = "Enable data service logging";
            this.cb_loggingenabled.UseVisualStyleBackColor = true;
            // 
            // cb_ctrllogging
            // 
            this.cb_ctrllogging.AutoSize = true;
            this.cb_ctrllogging.Location = new System.Drawing.Point(6, 145);
            this.cb_ctrllogging.Name = "cb_ctrllogging";
            this.cb_ctrllogging.Size = new System.Drawing.Size(168, 17);
            this.cb_ctrllogging.TabIndex = 3;
            this.cb_ctrllogging.Text = "Enable control service logging";
            this.cb_ctrllogging.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(444, 364);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(71, 27);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(367, 364);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(71, 27);
            this.btnApply.TabIndex = 10;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // RegSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(533, 413);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.Logging);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "RegSettings";
            this.Text = "Registry settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RegSettings_FormClosing);
            this.Load += new System.EventHandler(this.RegSettings_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.Logging.ResumeLayout(false);
            this.Logging.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox cb_restorelogging;
        private System.Windows.Forms.CheckBox cb_retainss;
        private System.Windows.Forms.CheckBox cb_backuplogging;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtTimeout;
        private System.Windows.Forms.CheckBox cb_timeout;
        private System.Windows.Forms.CheckBox cb_enc;
        private System.Windows.Forms.CheckBox cb_udp;
        private System.Windows.Forms.GroupBox Logging;
        private System.Windows.Forms.CheckBox cb_ctrllogging;
        private System.Windows.Forms.CheckBox cb_loggingenabled;
        private System.Windows.Forms.CheckBox cb_errors;
        private System.Windows.Forms.CheckBox cb_info;
        private System.Windows.Forms.CheckBox cb_warnings;
        private System.Windows.Forms.CheckBox cb_verbose;
        private System.Windows.Forms.CheckBox cb_general;
        private System.Windows.Forms.CheckBox cb_cloud;
        private System.Windows.Forms.CheckBox cb_httpreq;
        private System.Windows.Forms.CheckBox cb_verbqueue;
        private System.Windows.Forms.CheckBox cb_fileio;
        private System.Windows.Forms.CheckBox cb_bgtasks;
        private System.Windows.Forms.CheckBox cb_truncation;
        private System.Windows.Forms.CheckBox cb_dumps;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.CheckBox cb_notifications;
    }
}
