/*
 * Managed declaration of the shell's IInputObject COM interface, plus the MSG and POINTAPI structs
 * its methods pass by reference.
 */
namespace CalbeTro.Platform.Surveys.UI{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Drawing.Design;
	
	/// <summary>
	/// With InterfaceIsIUnknown, methods map to vtable slots in declaration order, so reordering
	/// them breaks calls.
	/// </summary>
	[ComImport,Guid("68284faa-6a48-11d0-8c78-00c04fd918b4"),InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IInputObject
	{
		void UIActivateIO (bool fActivate, ref MSG msg);
		/// <summary>
		/// PreserveSig returns the raw HRESULT as an int instead of throwing on failure.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int HasFocusIO ();
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int TranslateAcceleratorIO (ref MSG msg);

	}
	public struct MSG {
		public IntPtr hwmd;
		public int message;
		public IntPtr wParam;
		public IntPtr lParam;
		public int time;
		public POINTAPI pt;
	}
	public struct POINTAPI {
		public int x;
		public int y;
	}
}
