using System;
using System.Drawing;
using CalbeTroCommon;
using CalbeTroPlatformUIInterfaces;

namespace CalbeTro.Platform.DotNet
{
	public class ImageWrapper : IPicture
	{
		private string _strMessage;
		Bitmap _oBitmap;
		IntPtr _hBitmap = IntPtr.Zero;
		
		/// <summary>
		/// A null bitmap is logged but still stored, so later size or pixel calls throw.
		/// </summary>
		public ImageWrapper(Bitmap bitmap)
		{
			if (bitmap == null)
			{
				_strMessage = "bitmap NULL in ImageWrapper(Bitmap bitmap)";
				DALRONOLogger.Log(LogLevel.LL_ERROR, _strMessage);
			}

			_oBitmap = bitmap;
		}

		public IntPtr Handle
		{
			get 
			{
				// GetHbitmap returns a new GDI bitmap on every call, so the handle is created
				// once and reused.
				if (_hBitmap == IntPtr.Zero)
				{
					_hBitmap = _oBitmap.GetHbitmap();
				}
				return _hBitmap;
			}
		} 

		public void get_hPal(ref IntPtr hPal)
		{
			hPal = IntPtr.Zero;
		} 

		public short Type
		{
			get
			{
				// Type 1 marks the picture as a bitmap for OLE callers.
				return 1;
			}
		}
		
		public int Height
		{
			get
			{
				return _oBitmap.Height;
			}
		}

		public int Width
		{
			get
			{
				return _oBitmap.Width;
			}
		}

		public void Render(IntPtr hDC, int x, int y, int cx, int cy, int xSrc, int ySrc, int cxSrc, int cySrc, ref Rectangle bounds)
		{
			// Copies one pixel at a time through SetPixel, so cost grows with cx times cy.
			for (int i = x; i < x + cx; i++)
			{
				for (int j = y; j < y + cy; j++)
				{
					// Scales the destination offset into source space; e.g. with cx 100 and cxSrc
					// 50, destination column x+10 reads source column xSrc+5. A cx or cy of zero
					// skips the loops entirely.
					int posX = (i - x) * cxSrc / cx + xSrc;
					int posY = (j - y) * cySrc / cy + ySrc;
					// SetPixel takes a COLORREF, so the color is converted to Win32 channel order.
					int color = ColorTranslator.ToWin32(_oBitmap.GetPixel(posX, posY));

					Interop.SetPixel(hDC, i, j, color);
				}
			}
		}

		public void set_hPal(IntPtr hPal)
		{
			throw new System.NotSupportedException ();
		} 

		public IntPtr CurDC
		{
			get 
			{
				// Reports no current device context, consistent with SelectPicture not being
				// supported.
				return IntPtr.Zero;
			}
		} 

		public void SelectPicture(IntPtr hDC, out IntPtr hDCOut, out IntPtr hBmpOut)
		{
			throw new System.NotSupportedException ();
		} 

		public int KeepOriginalFormat 
		{
			get
			{
				// Always reports 1; assigned values are discarded.
				return 1;
			}
			set 
			{
			}
		} 

		public void PictureChanged()
		{
			throw new System.NotSupportedException ();
		} 

		public int SaveAsFile(IStream hStream, int saveMemCopy)
		{
			throw new System.NotSupportedException ();
		} 

		public int Attributes
		{
			get
			{
				return 0;
			}
		}
	}
}
