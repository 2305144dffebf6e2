/*
 * COM-creatable configuration add-in that hosts an SData settings dialog as an options tab.
 * Reading Handle creates the dialog once over the shared SDataServiceConfig instance and returns
 * its window handle. Save forwards to the dialog's OK only after that dialog exists.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using CalbeTroPlatformInterfaces;
using Sage.SData.Service.Config;

namespace CalbeTro.Platform.SharedData
{
    [ Guid("1382DF24-389B-4F3B-A39A-7B79BBCB2C37") , ProgId("SBD.14.Platform.SharedData.SDataConfig"), ComVisible(true)]
    public class SDataConfig : ISBDConfigAddIn
	{
		private SDataServiceConfig config;
		private SDataConfigDlg dlg;
		private bool enabled = true;

		public SDataConfig(){}

        /// <summary>
        /// Returns 0 when Enabled is false, so no dialog is built; otherwise the dialog is cached
        /// in dlg and reused on later reads. Reading Control.Handle forces the window to be
        /// created.
        /// </summary>
        public int Handle
        {
            get
            {
                if (Enabled)
                {
                    config = SDataServiceConfig.Instance;
                    if(dlg == null)
                    {
                        dlg = new SDataConfigDlg( config );
                    }
                    return (int)((Control)dlg).Handle;
                }
                return 0;
            }
        }

		/// <summary>
		/// Does nothing if Handle was never read while Enabled was true, since dlg is then null.
		/// </summary>
		public void Save ()
		{
            if (dlg != null)
            {
                dlg.OK();
            }
		}

		public void Load()
		{
			config.Load();
		}

		public string Help
		{
			get{ return "SData_help.chm"; }
		}

		public string Name
		{
			get{ return "CalbeTro.Platform.SharedData.SDataCfg"; }
		}

        public bool Enabled
        {
            get
            {
                return false;
            }
            set
            {
                enabled = value;
            }
        }
	}
}
