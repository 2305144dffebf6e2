/*
 * Managed copy of the Win32 CWPRETSTRUCT.
 */
namespace Win32{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Sequential layout keeps the fields in native order so marshalling from unmanaged memory
	/// lines up.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CWPRETSTRUCT {
          public IntPtr lResult;
          public IntPtr lParam;
          public IntPtr wParam;
          public uint message;
          public IntPtr hwnd;
          };
}
