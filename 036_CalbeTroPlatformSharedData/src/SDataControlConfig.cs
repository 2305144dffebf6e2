/*
 * COM-creatable configuration add-in for SData control settings. It is available only if the SData
 * service configuration assembly can be loaded from the 32-bit Program Files folder. When it is
 * available, Handle builds the dialog once over the shared SDataServiceConfig instance and returns
 * its window handle; Save and Load do nothing.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using CalbeTroPlatformInterfaces;
using Sage.SData.Service.Config;

namespace CalbeTro.Platform.SharedData
{
	[ComVisible(true), ProgId("SBD.14.Platform.SharedData.SDataControlConfig"), Guid("248C5AB7-9188-4F3C-A8A5-F30739CF11D7")]
	public class SDataControlConfig : ISBDConfigAddIn
	{
		private SDataServiceConfig config;
		private SDataControlConfigDlg dlg;

		public SDataControlConfig(){}

		public int Handle
		{
			get
			{
				if(Enabled)
				{
					config = SDataServiceConfig.Instance;
					if(dlg == null)
					{
						dlg = new SDataControlConfigDlg(config);
					}

					return dlg.Handle.ToInt32();
				}
				return 0;
			}
		}
		
		public string Help
		{
			get{ return "SData_help.chm"; }
		}

		public string Name
		{
			get{ return "CalbeTro.Platform.SharedData.SDataCtrlCfg"; }
		}

		public void Save(){}
		public void Load(){}

		public bool Enabled
		{
			get{
				try
				{
					string ProgramFilesFolder = string.Empty;
					// Picks the 32-bit folder. A 64-bit process (IntPtr.Size 8), or a 32-bit
					// process under WOW64 where PROCESSOR_ARCHITEW6432 is set, uses
					// ProgramFiles(x86); only a 32-bit process on 32-bit Windows uses
					// ProgramFiles.
					if(8 == IntPtr.Size || !(String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"))))
						ProgramFilesFolder = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
					else							
						ProgramFilesFolder = Environment.GetEnvironmentVariable("ProgramFiles");

					string DLLPath = ProgramFilesFolder + @"\Sage\Assemblies\SData\Sage.SData.Service.Config.dll";

					// The load succeeding is the whole test: any exception, such as a missing
					// file, makes Enabled false. The assembly stays loaded in the process
					// afterwards.
					System.Reflection.Assembly asm = System.Reflection.Assembly.LoadFrom(DLLPath);

					return true;
				}
				catch(Exception)
				{
					return false;
				}
			}
			// Assignments are ignored; Enabled depends only on the load check.
			set{}
		}
	}
}
