/*
 * Checks the HtmlView library from a caller's side: where its display sits on a form, the commands
 * it writes to Tsky's log, the zoom limits, its URL and UTF-8 text helpers, and how a notification
 * block becomes an event. Notified feeds hand-built notification blocks to OnNotifyMessage. The
 * events' sender is checked as an array of the view and the event's name. The log tests take
 * LogMark first and compare only the lines written after it.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ELNERIA.Html;
using Xunit;
using Message = Microsoft.WindowsCE.Forms.Message;

// The HTML view library in a caller's hands.
public class HtmlViewTests
{
    // A view that takes notifications laid out as the native ones: the header (hwndFrom, idFrom,
    // code), then the target, data, cookie flags and extra info.
    class Notified : HtmlView
    {
        public Notified(Control on) : base(on, 0, 0, 100, 100) { }

        /// <summary>
        /// Fields are placed by the pointer size p: code at p+4, target at p+8 and data at 2p+8.
        /// With 8-byte pointers that is 12, 16 and 24; with 4-byte pointers it is 8, 12 and 16. The
        /// block is zeroed first, so every field not written, such as the cookie flags and extra
        /// info, reads as 0 or a null pointer. A null string writes a null pointer.
        /// </summary>
        public int Notify(int code, string target, string data)
        {
            int p = IntPtr.Size;
            IntPtr block = Marshal.AllocHGlobal(64);
            for (int i = 0; i < 64; i++) Marshal.WriteByte(block, i, 0);
            Marshal.WriteInt32(block, p + 4, code);
            Marshal.WriteIntPtr(block, p + 8, target == null ? IntPtr.Zero : Marshal.StringToHGlobalUni(target));
            Marshal.WriteIntPtr(block, 2 * p + 8, data == null ? IntPtr.Zero : Marshal.StringToHGlobalUni(data));
            // 0x4E is the number of the Windows notify message (WM_NOTIFY); the block travels in
            // LParam.
            Message m = Message.Create(IntPtr.Zero, 0x4E, IntPtr.Zero, block);
            return OnNotifyMessage(ref m);
        }
    }

    [Fact]
    public void View_SitsOnTheControlAtItsPlaceAndFollowsItsSize()
    {
        using (Form form = new Form())
        using (HtmlView view = new HtmlView(form, 10, 20, 200, 100))
        {
            // The view's display is the control added to the form, so resizing it changes the
            // layout size the view reports.
            Control shown = form.Controls[0];
            Assert.Equal(new Rectangle(10, 20, 200, 100), shown.Bounds);
            Assert.Equal(200, view.LayoutWidth);
            Assert.Equal(100, view.LayoutHeight);
            shown.Size = new Size(150, 80);
            Assert.Equal(150, view.LayoutWidth);
            Assert.Equal(80, view.LayoutHeight);
        }
    }

    [Fact]
    public void Content_NavigatesAddsTextEndsAndClears()
    {
        using (Form form = new Form())
        using (HtmlView view = new HtmlView(form, 0, 0, 240, 320))
        {
            long mark = Tsky.LogMark;
            view.Navigate("file:///tmp/page.htm");
            view.AddText("<p>Hi</p>");
            view.EndOfSource();
            view.Clear();
            Assert.Equal(new[] { "htmlview: navigate file:///tmp/page.htm", "htmlview: addtext <p>Hi</p>", "htmlview: endofsource", "htmlview: clear" }, Tsky.LogSince(mark));
        }
    }

    [Fact]
    public void Settings_KeepTheZoomWithin0To4AndSendTheFlags()
    {
        using (Form form = new Form())
        using (HtmlView view = new HtmlView(form, 0, 0, 240, 320))
        {
            long mark = Tsky.LogMark;
            // 7 is held to 4 and -2 to 0, while 3 lies in range and passes. Each setting sends one
            // command, and the flags go as 1 or 0.
            view.ZoomLevel = 7;
            view.ZoomLevel = -2;
            view.ZoomLevel = 3;
            view.EnableShrink = true;
            view.EnableContextMenu = false;
            Assert.Equal(new[] { "htmlview: zoom 4", "htmlview: zoom 0", "htmlview: zoom 3", "htmlview: shrink 1", "htmlview: contextmenu 0" }, Tsky.LogSince(mark));
        }
    }

    [Fact]
    public void TextHelpers_EncodeAndDecode()
    {
        using (Form form = new Form())
        using (HtmlView view = new HtmlView(form, 0, 0, 240, 320))
        {
            // A space becomes '+' and reserved signs become lowercase %xx. é becomes its two UTF-8
            // bytes, %c3%a9. EncodeUTF8 returns one character per UTF-8 byte, so é (U+00E9) gives
            // U+00C3 U+00A9.
            Assert.Equal("a+b%26c%3d%c3%a9", view.EncodeURL("a b&c=é"));
            Assert.Equal("a b&c=é", view.DecodeURL("a+b%26c%3d%c3%a9"));
            Assert.Equal("h\u00c3\u00a9", view.EncodeUTF8("h\u00e9"));
        }
    }

    [Fact]
    public void Notifications_RaiseTheirEventsWithTheirValues()
    {
        using (Form form = new Form())
        using (Notified view = new Notified(form))
        {
            object[] sender = null;
            view.OnHotSpot += (s, e) => sender = (object[])s;
            view.OnTitle += (s, e) => sender = (object[])s;
            view.OnBeforeNavigate += (s, e) => sender = (object[])s;
            Assert.Equal(0, view.Notify(1125, "http://a/", null));
            Assert.Equal(new object[] { view, "OnHotSpot" }, sender);
            Assert.Equal("http://a/", view.Url);
            // Each notification sets every text field from its own values, so a field it does not
            // carry goes back to "". The title notice empties Url, and the navigate notice empties
            // Title.
            view.Notify(1128, "Page", null);
            Assert.Equal(new object[] { view, "OnTitle" }, sender);
            Assert.Equal("Page", view.Title);
            Assert.Equal("", view.Url);
            view.Notify(1133, "http://b/", "q=1");
            Assert.Equal(new object[] { view, "OnBeforeNavigate" }, sender);
            Assert.Equal("http://b/", view.Url);
            Assert.Equal("q=1", view.PostData);
            Assert.Equal("", view.Title);
            // A null target or data gives null rather than "".
            view.Notify(1133, null, null);
            Assert.Null(view.Url);
            Assert.Null(view.PostData);
        }
    }

    [Fact]
    public void Dispose_DropsTheHandlersAndDestroysTheDisplay()
    {
        using (Form form = new Form())
        {
            Notified view = new Notified(form);
            bool raised = false;
            view.OnHotSpot += (s, e) => raised = true;
            // After Dispose a notification reaches no handler, and the layout width reads 0.
            view.Dispose();
            view.Notify(1125, "http://a/", null);
            Assert.False(raised);
            Assert.Equal(0, view.LayoutWidth);
        }
    }
}
