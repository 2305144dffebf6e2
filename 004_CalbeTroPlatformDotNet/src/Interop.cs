using System;
using System.Text;
using System.Runtime.InteropServices;

namespace CalbeTro.Platform.DotNet
{
	class Interop
	{
		/// <summary>
		/// No CharSet is given, so strings are marshalled with the default ANSI conversion.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SetWindowText")]
		private extern static int SetWindowTextNative(IntPtr hWnd, string text);

		/// <summary>
		/// Where user32 has no SetWindowText (Mono off Windows), the text is set on the WinForms
		/// control that owns the window.
		/// </summary>
		public static int SetWindowText(IntPtr hWnd, string text)
		{
			try
			{
				return SetWindowTextNative(hWnd, text);
			}
			catch (Exception e) when (e is EntryPointNotFoundException || e is DllNotFoundException)
			{
				System.Windows.Forms.Control control = System.Windows.Forms.Control.FromHandle(hWnd);
				if (control == null)
				{
					return 0;
				}
				control.Text = text;
				return 1;
			}
		}
		
		#region MS.NET Helper Interfaces
		/// <summary>
		/// Retrieves the title or text associated with a window. If the window is a control, the text 
		/// of the control is retrieved. 
		/// </summary>
		/// <remarks> 
		/// <para>
		/// If the target window is owned by another process, the length of time this function takes 
		/// depends on the responsiveness of that process.
		/// </para>
		/// <para>
		/// When sending between processes, if the string sent by the sending process is in the ANSI
		/// character set, then the operating system converts it to Unicode as it crosses the process
		/// boundary. For more information about ANSI and Unicode strings, see Conventions for Function
		/// Prototypes.
		/// </para>
		/// <para>
		/// Unicode and ANSI names 	GetWindowTextW (Unicode) and GetWindowTextA (ANSI)
		/// </para>
		/// <para>Header Winuser.h</para>
		/// </remarks>
		/// <param name="hWnd">
		/// Handle to the window or control containing the text.
		/// </param>
		/// <param name="text">
		/// Pointer to the buffer that will receive the text. If the string is as long or longer than the 
		/// buffer, the string is truncated and terminated with a null character. 
		/// </param>
		/// <param name="count">
		/// Maximum number of characters to copy to the buffer, including the null character. If the text 
		/// exceeds this limit, it is truncated. 
		/// </param>
		/// <returns> 
		/// <para>
		/// If the function succeeds, the return value is the length, in characters, of the copied string,
		/// not including the terminating null character. If the window has no title bar or text, if the 
		/// title bar is empty, or if the window or control handle is invalid, the return value is zero. 
		/// To get extended error information, call GetLastError.
		/// </para>
		/// <para>
		/// This function cannot retrieve the text of an edit control in another application.
		/// </para>
		/// </returns>
		[DllImport("user32.dll")]
		public extern static int GetWindowText(IntPtr hWnd, StringBuilder text, int count);
		#endregion 
		#region GDI Interop
		/// <summary>
		/// Used by ImageWrapper.Render to draw each pixel into the caller's device context; the
		/// color is a COLORREF integer.
		/// </summary>
		[DllImport("gdi32.dll", EntryPoint = "SetPixel")]
		private extern static int SetPixelNative(IntPtr hDC, int x, int y, int color);

		/// <summary>
		/// Where gdi32 has no SetPixel (Mono off Windows), the pixel is drawn through a Graphics
		/// made from the device context.
		/// </summary>
		public static int SetPixel(IntPtr hDC, int x, int y, int color)
		{
			try
			{
				return SetPixelNative(hDC, x, y, color);
			}
			catch (Exception e) when (e is EntryPointNotFoundException || e is DllNotFoundException)
			{
				using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHdc(hDC))
				using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.ColorTranslator.FromWin32(color)))
				{
					graphics.FillRectangle(brush, x, y, 1, 1);
				}
				return color;
			}
		}
		#endregion

		/// <summary>
		/// Private constructor keeps this holder of native declarations from being instantiated.
		/// </summary>
		private Interop ()
		{
		}
	}
}
