/*
 * Declares the COM picture interface that ImageWrapper implements so a Bitmap can be passed to COM
 * callers. It is laid out as an IUnknown-based interface, so the vtable follows the declaration
 * order of its members.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using CalbeTroPlatformUIInterfaces;

namespace CalbeTro.Platform.DotNet
{
	/// <summary>
	/// OLE picture interface implemented by the .NET image wrappers.
	/// </summary>
	[ComVisible(true)]
	[Guid("7BF80980-BF32-101A-8BBB-00AA00300CAB")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPicture
	{
		/// <summary>
		/// ImageWrapper creates the GDI bitmap on the first read and returns that same handle on
		/// later reads.
		/// </summary>
		IntPtr Handle { get; }

		void get_hPal(ref IntPtr hPal);

		short Type { get; }

		int Width { get; }

		int Height { get; }

		/// <summary>
		/// ImageWrapper scales the source rectangle onto the destination pixel by pixel and does
		/// not read bounds.
		/// </summary>
		void Render(IntPtr hDC, int x, int y, int cx, int cy, int xSrc, int ySrc, int cxSrc, int cySrc, ref Rectangle bounds);

		void set_hPal(IntPtr hPal);

		IntPtr CurDC { get; }

		void SelectPicture(IntPtr hDC, out IntPtr hDCOut, out IntPtr hBmpOut);

		int KeepOriginalFormat { get; set; }

		void PictureChanged();

		int SaveAsFile(IStream hStream, int saveMemCopy);

		int Attributes { get; }
	}
}
