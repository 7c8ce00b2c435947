/*
 * Computes the printable area of the default printer's page in hundredths of an inch. It reads
 * paper size and margins from the default page settings, then shifts the rectangle by the
 * printer's physical offset so it lines up with the area the device can print. Any failure falls
 * back to a fixed rectangle, and the measurement graphics and document are always disposed.
 */
using System;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Drawing;

namespace ReportViewerLib
{
	internal class PrinterInterop
	{

		internal static Rectangle GetRealMarginBounds()
		{
			PrintDocument printDoc = null;
			Graphics printGraphics = null;

			Rectangle realMarginBounds = Rectangle.Empty;

			try
			{
				printDoc = new PrintDocument();

				printGraphics = printDoc.DefaultPageSettings.PrinterSettings.CreateMeasurementGraphics();
				realMarginBounds = new Rectangle(printDoc.DefaultPageSettings.Margins.Left,
					printDoc.DefaultPageSettings.Margins.Top,
					printDoc.DefaultPageSettings.PaperSize.Width -
					printDoc.DefaultPageSettings.Margins.Left -
					printDoc.DefaultPageSettings.Margins.Right,
					printDoc.DefaultPageSettings.PaperSize.Height -
					printDoc.DefaultPageSettings.Margins.Top -
					printDoc.DefaultPageSettings.Margins.Bottom);
				int PhysicalOffsetX = 0;
				int PhysicalOffsetY = 0;

				// The device context is borrowed from the graphics object and must be released
				// before that graphics is used again, hence the inner finally.
				IntPtr hdcPrint = printGraphics.GetHdc();
				try
				{
					PhysicalOffsetX = GetDeviceCaps(hdcPrint, DeviceCapsIndex.PhysicalOffsetX);
					PhysicalOffsetY = GetDeviceCaps(hdcPrint, DeviceCapsIndex.PhysicalOffsetY);
				}
				finally
				{
					printGraphics.ReleaseHdc(hdcPrint);
				}

				int horizontalDpiScale = (int)printGraphics.DpiX;
				int verticalDpiScale = (int)printGraphics.DpiY;

				// Physical offsets are in device pixels; multiplying by 100 and dividing by the
				// DPI converts them to hundredths of an inch, with integer division truncating
				// toward zero. For example, an offset of 50 pixels at 600 DPI gives -5000 / 600 =
				// -8, moving the rectangle 8 units left.
				realMarginBounds.Offset((-PhysicalOffsetX * 100) / horizontalDpiScale, (-PhysicalOffsetY * 100) / verticalDpiScale);
			}
			catch(Exception)
			{
				Trace.WriteLineIf(ReportViewer.TraceSwitch.TraceWarning, "Cannot retrieve default printer settings");
				//set page size but margins to maximum available for printer
				realMarginBounds = new Rectangle(100, 100, 650, 900);
			}
			finally
			{
				if (printGraphics != null) printGraphics.Dispose();
				if (printDoc != null) printDoc.Dispose();
			}
			return realMarginBounds;
		}

		[DllImport("gdi32.dll")]
		internal static extern int GetDeviceCaps(IntPtr hDC, DeviceCapsIndex Index);

		internal enum DeviceCapsIndex
		{
			PhysicalOffsetX = 112,
			PhysicalOffsetY = 113
		}
	}
}
