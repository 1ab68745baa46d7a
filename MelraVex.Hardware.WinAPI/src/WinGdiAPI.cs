/*
 * Declares gdi32 entry points for drawing on a device context. CreatePen makes a pen, SelectObject
 * puts it into the context, and MoveToEx and LineTo then draw with it. SetPixel and TextOut draw
 * directly. Colors are COLORREF values laid out as 0x00BBGGRR, so pure red is 0x000000FF.
 * SelectObject returns the object it replaced, which has to be selected back before the pen is
 * freed with DeleteObject.
 */
using System;
using System.Runtime.InteropServices;

namespace MelraVex.Hardware.WinAPI
{
    public static class WinGdiAPI
    {
        [DllImport("gdi32.dll", EntryPoint = "SetTextColor")]
        public static extern UInt32 SetTextColor(IntPtr hdc, UInt32 crColor);

        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject(IntPtr hObject);

        public enum PS_
        {
            SOLID = 0,
            DASH = 1,
            DOT = 2,
            DASHDOT = 3,
            DASHDOTDOT = 4,
            NULL = 5,
            INSIDEFRAME = 6
        }

        [DllImport("gdi32.dll", EntryPoint = "CreatePen")]
        public static extern IntPtr CreatePen(PS_ fnPenStyle, Int32 width, UInt32 crColor);

        [DllImport("gdi32.dll", EntryPoint = "SelectObject")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

        /// <summary>
        /// CharSet.Unicode makes the runtime bind the wide TextOutW, so cbString counts characters,
        /// not bytes.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "TextOut", CharSet = CharSet.Unicode)]
        public static extern bool TextOut(IntPtr hdc, Int32 x, Int32 y, string lpString, Int32 cbString);

        [DllImport("gdi32.dll", EntryPoint = "SetPixel")]
        public static extern UInt32 SetPixel(IntPtr hdc, Int32 x, Int32 y, UInt32 crColor);

        [DllImport("gdi32.dll", EntryPoint = "MoveToEx")]
        public static extern bool MoveToEx(IntPtr hdc, Int32 x, Int32 y, IntPtr lpPoint);

        [DllImport("gdi32.dll", EntryPoint = "LineTo")]
        public static extern bool LineTo(IntPtr hdc, Int32 x, Int32 y);


    }
}
