// Stand-in for Microsoft.WindowsCE.Forms, the handheld's MessageWindow and Message, which the
// HTML view (lanreNix.cs) uses. The message window is a window of the native stand-in
// (htmlview.c) whose procedure calls WndProc, so it takes what the stand-in sends it.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.WindowsCE.Forms
{
    public struct Message
    {
        IntPtr hwnd;
        int msg;
        IntPtr wparam;
        IntPtr lparam;
        IntPtr result;
        public IntPtr HWnd { get { return hwnd; } set { hwnd = value; } }
        public int Msg { get { return msg; } set { msg = value; } }
        public IntPtr WParam { get { return wparam; } set { wparam = value; } }
        public IntPtr LParam { get { return lparam; } set { lparam = value; } }
        public IntPtr Result { get { return result; } set { result = value; } }

        public static Message Create(IntPtr hWnd, int msg, IntPtr wparam, IntPtr lparam)
        {
            Message m = new Message();
            m.hwnd = hWnd;
            m.msg = msg;
            m.wparam = wparam;
            m.lparam = lparam;
            return m;
        }
    }

    public class MessageWindow
    {
        delegate IntPtr WindowProcedure(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        [DllImport("coredll.dll")]
        static extern IntPtr CreateWindowEx(uint exStyle, string className, string windowName, uint style, int x, int y, int w, int h, IntPtr hWndParent, IntPtr hInstance, int param);
        [DllImport("coredll.dll")]
        static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, WindowProcedure procedure);
        const int GWL_WNDPROC = -4;

        // Kept here so that the procedure lives as long as the window.
        WindowProcedure procedure;
        IntPtr hwnd;

        public MessageWindow()
        {
            procedure = new WindowProcedure(Procedure);
            hwnd = CreateWindowEx(0, "MessageWindow", "", 0, 0, 0, 0, 0, IntPtr.Zero, IntPtr.Zero, 0);
            SetWindowLong(hwnd, GWL_WNDPROC, procedure);
        }

        public IntPtr Hwnd
        {
            get { return hwnd; }
        }

        IntPtr Procedure(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            Message m = Message.Create(hWnd, msg, wParam, lParam);
            WndProc(ref m);
            return m.Result;
        }

        protected virtual void WndProc(ref Message m)
        {
        }
    }
}
