using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;

namespace ELNERIA.Html
{
    public class HtmlView:IDisposable
    {
        
        [DllImport("htmlview.dll")]
        static extern bool InitHTMLControl(int hInst );
        [DllImport("coredll.dll")]
        static extern IntPtr CreateWindowEx(	uint exStyle,	string className,	string windowName,	uint style,	int x,	int y,	int w,	int h,	IntPtr hWndParent,	IntPtr hInstance,	int param);
        [DllImport("coredll.dll")]
        static extern IntPtr GetCapture();
        [DllImport("coredll.dll")]
        static extern bool DestroyWindow(IntPtr hwnd);
        [DllImport("coredll.dll")]
        static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);
        [DllImport("coredll.dll")]
        static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);
        [DllImport("coredll.dll")]
        static extern int SendMessage(IntPtr hWnd, UInt32 Msg, UInt32 wParam, UInt32 lParam);
        [DllImport("coredll.dll")]
        static extern int SendMessage(IntPtr hWnd, UInt32 Msg, UInt32 wParam, string lParam);
        [DllImport("coredll.dll")]
        static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        [DllImport("coredll.dll")]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
        [DllImport("coredll.dll")]
        static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);


        const int WS_CHILD = 0x40000000;
        const int WS_VISIBLE = 0x10000000;
        const int WM_USER = 1024;
        const int DTM_ADDTEXTW = (WM_USER + 102);
        const int DTM_ENDOFSOURCE = (WM_USER + 104);
        const int DTM_ENABLESHRINK = (WM_USER + 107);
        const int DTM_ENABLECONTEXTMENU = (WM_USER + 110);
        const int DTM_CLEAR = (WM_USER + 113);
        const int DTM_ZOOMLEVEL = (WM_USER + 116);
        const int DTM_LAYOUTWIDTH = (WM_USER + 117);
        const int DTM_LAYOUTHEIGHT = (WM_USER + 118);
        const int DTM_NAVIGATE = (WM_USER + 120);
        const int DTM_DOCUMENTDISPATCH = (WM_USER + 123);

        protected const int NM_HOTSPOT = 1125;
        protected const int NM_INLINE_IMAGE = 1126;
        protected const int NM_INLINE_SOUND = 1127;
        protected const int NM_TITLE = 1128;
        protected const int NM_META = 1129;
        protected const int NM_BASE = 1130;
        protected const int NM_CONTEXTMENU = 1131;
        protected const int NM_INLINE_XML = 1132;
        protected const int NM_BEFORENAVIGATE = 1133;
        protected const int NM_DOCUMENTCOMPLETE = 1134;
        protected const int NM_NAVIGATECOMPLETE = 1135;
        protected const int NM_TITLECHANGE = 1136;


        Control ctrl;
        HtmlViewMsg _msgWnd;
        public event EventHandler OnHotSpot;
        object[] OnHotSpoteventObject;
        public event EventHandler OnTitle;
        object[] OnTitleeventObject;
        public event EventHandler OnBeforeNavigate;
        object[] OnBeforeNavigateeventObject;

        string _Url;
         public string Url
        {
            get { return _Url; }
        }
        string _Title;
        public string Title
        {
            get { return _Title; }
        }
        string _PostData;
        public string PostData
        {
            get { return _PostData; }
        }

        static HtmlView()
        {
            // Runs once per process before the first instance is created. It registers the window
            // class that the constructor creates by name.
            InitHTMLControl(0);
        }

        IntPtr _myHwnd = IntPtr.Zero;
        IntPtr _hwnd = IntPtr.Zero;
        public HtmlView(Control FormName, int Left, int Top, int Width, int Height)
        {
            
            ctrl = new Control();
            // Setting Capture makes the control's native window the capture window, so GetCapture
            // returns its handle. _myHwnd must be filled before the message window is made,
            // because the HtmlViewMsg constructor parents itself to this handle.
            ctrl.Capture = true;
            _myHwnd = GetCapture();
            // Capture is released right away so the control does not keep taking pointer input.
            ctrl.Capture = false;
            _msgWnd = new HtmlViewMsg(this);
            // The display window starts at zero size. It gets its real size only when the message
            // window receives WM_SIZE, which is why it must be stored in Child here.
            _msgWnd.Child = _hwnd = CreateWindowEx(0, "DISPLAYCLASS", "", (uint)(WS_CHILD | WS_VISIBLE), 0, 0, 0, 0, _msgWnd.Hwnd, IntPtr.Zero, 0);
            // The chain of resizing works like this: the control resizes, the message window is
            // moved, the message window gets WM_SIZE, and the display child is resized.
            // It is hooked before the bounds are set, so that the display child takes the
            // first size too.
            ctrl.Resize+=new EventHandler(ctrl_Resize);
            ctrl.Bounds = new System.Drawing.Rectangle(Left, Top, Width, Height);
            FormName.Controls.Add(ctrl);
            // Event handlers receive this two-element array, not the HtmlView, as sender. Element
            // 0 is the view and element 1 is the event name, so handlers must cast sender to
            // object[].
            OnHotSpoteventObject = new object[2] { this, "OnHotSpot" };
            OnTitleeventObject = new object[2] { this, "OnTitle" };
            OnBeforeNavigateeventObject = new object[2] { this, "OnBeforeNavigate" };
        }
        IntPtr Hwnd
        {
            get { return _myHwnd; }
        }

        ~HtmlView() 
        {
            if (ctrl != null) ctrl.Dispose();
            // The display window is destroyed only if creation returned a handle.
            if (_hwnd != IntPtr.Zero) DestroyWindow(_hwnd);
        }

        public void Dispose() 
        {
            // Handlers are detached first, so no event fires from notifications that arrive during
            // teardown.
            OnHotSpot = null;
            OnTitle = null;
            OnBeforeNavigate = null;
            if (ctrl != null) ctrl.Dispose();
            // The display window is destroyed only if creation returned a handle.
            if (_hwnd != IntPtr.Zero) DestroyWindow(_hwnd);
        }
        void ctrl_Resize(object sender, EventArgs e)
        {
            // The message window is always placed at the control's top-left corner and given the
            // control's full size.
            MoveWindow(_msgWnd.Hwnd, 0, 0, ctrl.Width, ctrl.Height, true);
        }

        public int LayoutWidth
        {
            get
            {
                // The size comes back as the SendMessage return value.
                return SendMessage(_hwnd, DTM_LAYOUTWIDTH, 0, 0);
            }
        }
        public int LayoutHeight
        {
            get
            {
                // The size comes back as the SendMessage return value.
                return SendMessage(_hwnd, DTM_LAYOUTHEIGHT, 0, 0);
            }
        }
        public bool EnableContextMenu
        {
            set
            {
                // The flag goes in lParam as 1 or 0, and wParam is unused.
                SendMessage(_hwnd, DTM_ENABLECONTEXTMENU, 0, (uint)(value == true ? 1 : 0));
            }
        }

        public bool EnableShrink
        {
            set
            {
                // The flag goes in lParam as 1 or 0, and wParam is unused.
                SendMessage(_hwnd, DTM_ENABLESHRINK, 0, (uint)(value == true ? 1 : 0));
            }
        }
        public int ZoomLevel
        {
            set
            {

                // Values are clamped to the range 0 to 4 before sending. For example, 7 becomes 4
                // and -2 becomes 0.
                int zoomlevel = value;
                if (zoomlevel < 0)
                {
                    zoomlevel = 0;
                }
                else
                    if (zoomlevel > 4)
                    {
                        zoomlevel = 4;
                    }
                SendMessage(_hwnd, DTM_ZOOMLEVEL, 0, (uint)zoomlevel);
            }
        }
        public string EncodeUTF8(string UniString)
        {
            // The UTF-8 bytes of the text, one character a byte (code page 28591 maps each byte to
            // the character of that number).
            return (System.Text.Encoding.GetEncoding(28591).GetString(System.Text.Encoding.UTF8.GetBytes(UniString)));
        }
        public string EncodeURL(string url)
        {
            return (System.Web.HttpUtility.UrlEncode(url));

        }
        public string DecodeURL(string url)
        {
            return (System.Web.HttpUtility.UrlDecode(url));
        }

        public void AddText(string txt) 
        {
            // The wide-character message takes the string itself as lParam. The string is
            // marshalled as Unicode.
            SendMessage(_hwnd, DTM_ADDTEXTW, 0, txt);
        }

        public void Clear() 
        {
            SendMessage(_hwnd, DTM_CLEAR, 0, 0);
        }

        public void EndOfSource()
        {
            SendMessage(_hwnd, DTM_ENDOFSOURCE, 0, 0);
        }

        public void Navigate(string url) 
        {
            // The address is passed as a string in lParam.
            SendMessage(_hwnd, DTM_NAVIGATE, 0, url);
        }
        
       
        protected virtual int OnNotifyMessage(ref Microsoft.WindowsCE.Forms.Message m)
        {
            HtmlViewMessage hm;
            // Only the common header is read first. Its code decides which larger structure the
            // same pointer is then read as.
            NmHdr hdr = NmHdr.GetStruct(m.LParam);
            switch (hdr.code)
            {
                case NM_HOTSPOT:
                    {
                        hm = HtmlViewMessage.GetStruct(m.LParam);
                        // target is null when the notification's target pointer is zero.
                        _OnHotSpot(hm.target);
                    } break;
                case NM_TITLE:
                    {
                        hm = HtmlViewMessage.GetStruct(m.LParam);
                        _OnTitle(hm.target);
                    } break;


                case NM_BEFORENAVIGATE:
                    {
                        hm = HtmlViewMessage.GetStruct(m.LParam);
                        // The handler receives the target, data, extra info and cookie flags from
                        // the notification.
                        _OnBeforeNavigate(hm.target, hm.data, hm.exInfo, hm.dwCookieFlags);
                    } break;

                case NM_CONTEXTMENU:
                    {
                        HtmlContextMessage hcm = HtmlContextMessage.GetStruct(m.LParam);
                        string href = hcm.linkHREF;
                        string linkname = hcm.linkName;
                    } break;
            }
            // Every notification, handled or not, gets 0 as its result.
            return 0;
        }

        // Virtual functions, for derived classes.  These are virtual functions so that
        // derived classes of this display control can perform their own processing without
        // having knowledge of individual messages.
        protected virtual void _OnBeforeNavigate(string url)
        {
            
            // Each notification resets the other cached fields. Url, Title and PostData then
            // describe only the latest event.
            _Title = "";
            _PostData = "";
            _Url = url;
            if (OnBeforeNavigate != null) OnBeforeNavigate(OnBeforeNavigateeventObject, null);
        }
        protected virtual void _OnHotSpot(string url)
        {
           
            _Title = "";
            _PostData = "";
            _Url = url;
            if (OnHotSpot != null) OnHotSpot(OnHotSpoteventObject, null);
        }
        protected virtual void _OnTitle(string title)
        {
            // A title arrival clears Url and PostData, so the Url property is empty while the
            // OnTitle handlers run.
            _Url = "";
            _PostData = "";
            _Title = title;
            if (OnTitle != null) OnTitle(OnTitleeventObject, null);
        }
        protected virtual void _OnBeforeNavigate(string url, string postdata, string headers, int flags)
        {
            _Title = "";
            _Url = url;
            // This can be null when the notification carries no data pointer.
            _PostData = postdata;
            if (OnBeforeNavigate != null) OnBeforeNavigate(OnBeforeNavigateeventObject, null);
        }




        // ==================================================================== //
        class HtmlViewMsg : MessageWindow
        {
            const int WM_NOTIFY = 0x004E;
            const int WM_MOVE = 3;
            const int WM_SIZE = 5;
            const int WM_PAINT = 15;
            const int WM_ERASEBKGND = 20;
            const int WM_WINDOWPOSCHANGED = 71;

            const int WS_CAPTION = 0x00C00000;
            const int WS_POPUP = unchecked((int)0x80000000);

            const int GWL_STYLE = -16;

            const int SWP_NOSIZE = 0x0001;
            const int SWP_NOMOVE = 0x0002;
            const int SWP_NOZORDER = 0x0004;
            const int SWP_SHOWWINDOW = 0x0040;

            HtmlView _ctrl;
            IntPtr _child;
            internal IntPtr Child { set { _child = value; } get { return _child; } }
            internal HtmlViewMsg(HtmlView ctrl)
                : base()
            {
                _ctrl = ctrl;

                // remove the border from the message window and make it a visible child
                int sty = HtmlView.GetWindowLong(Hwnd, GWL_STYLE);
                // & binds tighter than |, so the caption and popup bits are cleared first and then
                // WS_CHILD and WS_VISIBLE are added. The message window can only be placed inside
                // a control once it has the child style.
                HtmlView.SetWindowLong(Hwnd, GWL_STYLE, sty & ~(WS_CAPTION | WS_POPUP) | WS_CHILD | WS_VISIBLE);

                // put this message window into the parent window.                
                HtmlView.SetParent(Hwnd, ctrl.Hwnd);

                // tell windows about it
                HtmlView.SetWindowPos(Hwnd, IntPtr.Zero, 0, 0, 0, 0, SWP_SHOWWINDOW | SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER);
            }
            protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message m)
            {

                switch (m.Msg)
                {
                    case WM_SIZE:
                        // For WM_SIZE, lParam packs the new client width in the low 16 bits and
                        // the height in the high 16 bits. For example, 0x00F000A0 gives a width of
                        // 160 and a height of 240.
                        int val = m.LParam.ToInt32();
                        // The display child is stretched to fill the whole message window. Only
                        // its size changes, because SWP_NOZORDER keeps its z-order.
                        HtmlView.SetWindowPos(_child, IntPtr.Zero, 0, 0, val & 0xffff, (val >> 16) & 0xffff, SWP_NOZORDER);
                        break;
                    case WM_NOTIFY:
                        // The value returned by OnNotifyMessage becomes the result of the
                        // WM_NOTIFY message.
                        m.Result = new IntPtr(_ctrl.OnNotifyMessage(ref m));
                        break;
                }
              
                
                // The base procedure runs for every message, including the two handled above.
                base.WndProc(ref m);
            }
        }
    }

    // the htmlview passes messages through the window procedure with an lpGetInfo that
    // is a pointer to this structure.  Test m.Msg == WM_NOTIFY to see if you should expect
    // an instance of this structure, then use code like the following:
    //
    //      NmHdr hdr = (NmHdr)Marshal.PtrToStructure( m.LParam, typeof( NmHdr ) );
    //
    // So far, testing has shown that hwndFrom is 0 and idFrom is the resource of the control,
    // so you should test against your control's resource identifier number.  hwndFrom appears
    // to be an unused field that's part of the handy NMHDR structure defined in commctrl.h,
    // so that could change.  Note that you really don't want to rely on values in there anyway,
    // you should instead try to make your code respond to behavior.
    //
    // http://msdn.microsoft.com/library/default.asp?url=/library/en-us/winui/winui/windowsuserinterface/windowing/commoncontrols/usercontrols/usercontrolsreference/usercontrolstructures/nmhdr.asp
    struct NmHdr
    {
        // "unusual" typedef to match the windows equivalent 32-bit value
        internal IntPtr hwndFrom;       // NOTE: UINT_PTR (see winuser.h): windows code uses a "unusual" typedef
        internal uint idFrom;
        internal uint code;
        static internal NmHdr GetStruct(IntPtr p)
        {
            // PtrToStructure copies the native memory into a new struct. Field order must match
            // the native header exactly.
            return (NmHdr)Marshal.PtrToStructure(p, typeof(NmHdr));
        }
    }

    struct HtmlViewMessage
    {
        /// <summary>
        /// The header comes first so that the same lParam can be read as either NmHdr or this
        /// struct.
        /// </summary>
        internal NmHdr hdr;
        /// <summary>
        /// Field order and sizes must match the native layout, because the struct is read by
        /// position.
        /// </summary>
        internal IntPtr szTarget;
        internal IntPtr szData;
        /// <summary>
        /// This int sits between two pointers. Moving it would shift every field after it.
        /// </summary>
        internal int dwCookieFlags; 
        internal IntPtr szExInfo;
        static internal HtmlViewMessage GetStruct(IntPtr p)
        {
            return (HtmlViewMessage)Marshal.PtrToStructure(p, typeof(HtmlViewMessage));
        }
         
        internal string target
        {
            get
            {
                // A zero pointer yields null instead of an empty string.
                if (szTarget == IntPtr.Zero)
                {
                    return null;
                }
                // The string is read up to its terminating null character.
                return Marshal.PtrToStringUni(szTarget);
            }
        }
        internal string data
        {
            get
            {
                if (szData == IntPtr.Zero) return null;
                return Marshal.PtrToStringUni(szData);
            }
        }

        internal string exInfo
        {
            get
            {
                if (szExInfo == IntPtr.Zero) return null;
                return Marshal.PtrToStringUni(szExInfo);
            }
        }
    }

    struct HtmlContextMessage
    {
        internal const int HTMLCONTEXT_BACKGROUND = 0;
        internal const int HTMLCONTEXT_LINK = 1;
        internal const int HTMLCONTEXT_IMAGE = 2;
        internal const int HTMLCONTEXT_IMAGENOTLOADED = 4;
        internal NmHdr hdr;
        /// <summary>
        /// The point, flags, two string pointers and three ints must stay in this order to line up
        /// with the native structure.
        /// </summary>
        internal System.Drawing.Point pt;
        internal uint uTypeFlags;
        internal IntPtr szLinkHREF;
        internal IntPtr szLinkName;
        internal int dwUnused1;
        internal int dwImageCookie;
        internal int dwUnused2;

        static internal HtmlContextMessage GetStruct(IntPtr p)
        {
            return (HtmlContextMessage)Marshal.PtrToStructure(p, typeof(HtmlContextMessage));
        }

        internal string linkHREF
        {
            get
            {
                // A zero pointer yields null instead of an empty string.
                if (szLinkHREF == IntPtr.Zero) return null;
                return Marshal.PtrToStringUni(szLinkHREF);
            }
        }
        internal string linkName
        {
            get
            {
                // A zero pointer yields null instead of an empty string.
                if (szLinkName == IntPtr.Zero) return null;
                return Marshal.PtrToStringUni(szLinkName);
            }
        }
    }
}
