using System;
using System.Runtime.InteropServices;

namespace CalbeTro.Platform.DotNet
{
	[Guid("D02E9BDC-FD30-424C-A4B7-70B84CED2FEB")]
	[ComVisible(true)]
	public interface IDotNetHelper
	{
		void GCCollect();
	}

	/// <summary>
	/// Implementation class for the MS .NET Helper interface component.
	/// </summary>
	[ComVisible(true)]
	[ProgId("DALRONO.14.Platform.DotNet.DotNetHelper")]
	[Guid("DE533154-F40E-463E-9704-E45E542556AA")]
	public class DotNetHelper : IDotNetHelper
	{
		/// <summary>
		/// Constructor for the helper class (Default one).
		/// </summary>
		public DotNetHelper()
		{
		}

		/// <summary>
		/// Implementation for the garbage collection method to be called from the COM side. Implements the
		/// garbage collection to free objects allocated or referenced by the .NET side.
		/// </summary>
		[ComVisible(true)]
		public void GCCollect()
		{
			// The second collection reclaims objects whose finalizers ran during the wait, so COM
			// references they held are released in one call.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
		}
	}
}
