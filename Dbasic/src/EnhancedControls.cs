using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Dbasic.EnhancedControls {
	/// <summary>
	/// A control whose events can be handed to another sub while the program runs.
	/// </summary>
	public interface IEnhancedControl {
		void AddRunTimeEvent(string eventName, string subName);
	}
	/// <summary>
	/// The objects that are not controls, by name, and the subs that events run. A sub is found in
	/// htSubs by its name, and an event's values reach it as text.
	/// </summary>
	public class CEnhancedObject {
		private b4p b4p;
		public Hashtable htShemotAzamim = new Hashtable();
		public CEnhancedObject(b4p b4p){
			this.b4p = b4p;
		}
		public object GetControlStringOrRef(string module, string name){
			return b4p.htControls["__" + module + "_" + name.ToLower(b4p.cul)];
		}
		/// <summary>
		/// Runs the click sub of the object that raised the event, by the name it is registered
		/// under in htShemotAzamim.
		/// </summary>
		public void MetapelEruim(object sender, EventArgs e){
			RunSub(htShemotAzamim[sender] + "_click");
		}
		public void AddRunTimeEvent(object o, string name, string eventName, string subName){
			EventInfo ev = o.GetType().GetEvent(eventName, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);
			ev.AddEventHandler(o, new EventHandler(delegate(object sender, EventArgs e){RunSub(subName);}));
		}
		internal void RunSub(string subName, params string[] args){
			Delegate sub = (Delegate)b4p.htSubs[subName];
			if(sub != null){
				sub.DynamicInvoke(args);
			}
		}
	}
	/// <summary>
	/// The subs that one control's events run. AddEvents names each event's sub
	/// "&lt;control name&gt;_&lt;event&gt;"; AddRunTimeEvent hands an event to another sub.
	/// </summary>
	internal class CEvents {
		private b4p b4p;
		private Hashtable subs = new Hashtable();
		internal CEvents(b4p b4p){
			this.b4p = b4p;
		}
		internal void AddRunTimeEvent(string eventName, string subName){
			subs[eventName] = subName;
		}
		internal EventHandler Handler(string eventName){
			return delegate(object sender, EventArgs e){Raise(eventName);};
		}
		/// <summary>
		/// selectionchanged hands its sub the list's new index and item as text.
		/// </summary>
		internal EventHandler SelectionHandler(){
			return delegate(object sender, EventArgs e){Raise("selectionchanged", ((ListControl)sender).SelectedIndex.ToString(b4p.cul), ((ListControl)sender).Text);};
		}
		internal void Raise(string eventName, params string[] args){
			if(subs.Contains(eventName)){
				b4p.CEnhancedObject.RunSub((string)subs[eventName], args);
			}
		}
	}
	/// <summary>
	/// A form laid out for the 240x320 screen. Its background is a picture that graphics draws
	/// on. Closing runs its close sub, which can keep it open with cancelClose; a form other than
	/// the main form is then hidden, so that show() brings it back. While the program quits, a
	/// form closes without its sub. The main form's real close ends the program.
	/// </summary>
	public class CEnhancedForm : Form, IEnhancedControl {
		private b4p b4p;
		private CEvents events;
		public string name = "";
		public bool cancelClose;
		public Graphics graphics;
		public CEnhancedForm(b4p b4p){
			this.b4p = b4p;
			events = new CEvents(b4p);
			ClientSize = new Size(240, 320);
			BackgroundImage = new Bitmap(240, 320);
			graphics = Graphics.FromImage(BackgroundImage);
		}
		public void AddEvents(){
			events.AddRunTimeEvent("close", name + "_close");
		}
		public void AddRunTimeEvent(string eventName, string subName){
			events.AddRunTimeEvent(eventName, subName);
		}
		public void drawImage(Graphics g, Image image, int left, int top, int right, int bottom){
			g.DrawImage(image, new Rectangle(left, top, right - left, bottom - top));
			Invalidate();
		}
		/// <summary>
		/// Before the message loop has shown the main form, the form becomes the one that b4p runs,
		/// and the main form when there is none yet. (Under Mono, Application.MessageLoop turns
		/// false when any modal box closes, so it can't tell.)
		/// </summary>
		public void show(){
			if(b4p.mainForm == null || !b4p.mainForm.Visible){
				b4p.shownForm = this;
				if(b4p.mainForm == null){
					b4p.mainForm = this;
				}
			}else{
				if(WindowState == FormWindowState.Minimized){
					WindowState = FormWindowState.Normal;
				}
				Show();
				Activate();
			}
		}
		public void close(){
			Close();
		}
		protected override void OnFormClosing(FormClosingEventArgs e){
			base.OnFormClosing(e);
			if(b4p.quitFlag){
				return;
			}
			events.Raise("close");
			if(cancelClose){
				cancelClose = false;
				e.Cancel = true;
			}else if(this != b4p.mainForm){
				e.Cancel = true;
				Hide();
			}
		}
		protected override void OnFormClosed(FormClosedEventArgs e){
			base.OnFormClosed(e);
			if(this == b4p.mainForm){
				b4p.CloseProgram();
			}
		}
	}
	/// <summary>
	/// A button that shows MyBitmap by imageMode ("cStretchImage", "cCenterImage" or
	/// "cNormalImage") with its text over it. Transparent leaves the image's transColor pixels
	/// out.
	/// </summary>
	public class CEnhancedImageButton : Button, IEnhancedControl {
		private b4p b4p;
		private CEvents events;
		private Bitmap bitmap;
		public string name = "";
		public string imageMode = "cStretchImage";
		public bool Transparent;
		public CEnhancedImageButton(b4p b4p){
			this.b4p = b4p;
			events = new CEvents(b4p);
			Click += events.Handler("click");
		}
		public Bitmap MyBitmap {
			get {return bitmap;}
			set {bitmap = value; Invalidate();}
		}
		public void AddEvents(){
			events.AddRunTimeEvent("click", name + "_click");
		}
		public void AddRunTimeEvent(string eventName, string subName){
			events.AddRunTimeEvent(eventName, subName);
		}
		protected override void OnPaint(PaintEventArgs e){
			e.Graphics.Clear(BackColor);
			if(bitmap != null){
				Rectangle place = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
				if(imageMode == "cStretchImage"){
					place = ClientRectangle;
				}else if(imageMode == "cCenterImage"){
					place.Offset((Width - bitmap.Width) / 2, (Height - bitmap.Height) / 2);
				}
				if(Transparent){
					using(Bitmap image = new Bitmap(bitmap)){
						image.MakeTransparent(b4p.transColor);
						e.Graphics.DrawImage(image, place);
					}
				}else{
					e.Graphics.DrawImage(bitmap, place);
				}
			}
			TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText);
		}
	}
	public class CEnhancedButton : Button, IEnhancedControl {
		private CEvents events;
		public string name = "";
		public CEnhancedButton(b4p b4p){
			events = new CEvents(b4p);
			Click += events.Handler("click");
		}
		public void AddEvents(){
			events.AddRunTimeEvent("click", name + "_click");
		}
		public void AddRunTimeEvent(string eventName, string subName){
			events.AddRunTimeEvent(eventName, subName);
		}
	}
	public class CEnhancedLabel : Label, IEnhancedControl {
		private CEvents events;
		public string name = "";
		public CEnhancedLabel(b4p b4p){
			events = new CEvents(b4p);
			Click += events.Handler("click");
		}
		public void AddRunTimeEvent(string eventName, string subName){
			events.AddRunTimeEvent(eventName, subName);
		}
	}
	public class CEnhancedTextBox : TextBox, IEnhancedControl {
		private CEvents events;
		public string name = "";
		public CEnhancedTextBox(b4p b4p){
			events = new CEvents(b4p);
			Click += events.Handler("click");
		}
		public bool multiline {
			get {return Multiline;}
			set {Multiline = value;}
		}
		public void AddEvents(){
			events.AddRunTimeEvent("click", name + "_click");
		}
		public void AddRunTimeEvent(string eventName, string subName){
			events.AddRunTimeEvent(eventName, subName);
		}
	}
	public class CEnhancedListBox : ListBox, IEnhancedControl {
		private CEvents events;
		public string name = "";
		public CEnhancedListBox(b4p b4p){
			events = new CEvents(b4p);
			SelectedIndexChanged += events.SelectionHandler();
		}
		public void AddEvents(){
			events.AddRunTimeEvent("selectionchanged", name + "_selectionchanged");
		}
		public void AddRunTimeEvent(string eventName, string subName){
			events.AddRunTimeEvent(eventName, subName);
		}
	}
	/// <summary>
	/// A drop-down list.
	/// </summary>
	public class CEnhancedCombo : ComboBox, IEnhancedControl {
		private CEvents events;
		public string name = "";
		public CEnhancedCombo(b4p b4p){
			events = new CEvents(b4p);
			DropDownStyle = ComboBoxStyle.DropDownList;
			SelectedIndexChanged += events.SelectionHandler();
		}
		public void AddEvents(){
			events.AddRunTimeEvent("selectionchanged", name + "_selectionchanged");
		}
		public void AddRunTimeEvent(string eventName, string subName){
			events.AddRunTimeEvent(eventName, subName);
		}
	}
	/// <summary>
	/// A picture that shows MyBitmap by MyImageMode, in the image button's three modes.
	/// </summary>
	public class CEnhancedImage : PictureBox, IEnhancedControl {
		private CEvents events;
		public string name = "";
		public CEnhancedImage(b4p b4p){
			events = new CEvents(b4p);
			Click += events.Handler("click");
		}
		public Bitmap MyBitmap {
			get {return (Bitmap)Image;}
			set {Image = value;}
		}
		public string MyImageMode {
			set {SizeMode = value == "cStretchImage" ? PictureBoxSizeMode.StretchImage : value == "cCenterImage" ? PictureBoxSizeMode.CenterImage : PictureBoxSizeMode.Normal;}
		}
		public void AddEvents(){
			events.AddRunTimeEvent("click", name + "_click");
		}
		public void AddRunTimeEvent(string eventName, string subName){
			events.AddRunTimeEvent(eventName, subName);
		}
	}
	public class CEnhancedTimer : System.Windows.Forms.Timer, IEnhancedControl {
		private CEvents events;
		public string name = "";
		public CEnhancedTimer(b4p b4p){
			events = new CEvents(b4p);
			Tick += events.Handler("tick");
		}
		public void AddEvents(){
			events.AddRunTimeEvent("tick", name + "_tick");
		}
		public void AddRunTimeEvent(string eventName, string subName){
			events.AddRunTimeEvent(eventName, subName);
		}
	}
	/// <summary>
	/// A menu item. Its text "-" makes it a separator.
	/// </summary>
	public class CEnhancedMenu : MenuItem, IEnhancedControl {
		private b4p b4p;
		private CEvents events;
		public string name = "";
		public CEnhancedMenu(b4p b4p){
			this.b4p = b4p;
			events = new CEvents(b4p);
			Click += events.Handler("click");
		}
		/// <summary>
		/// Puts the item on the main menu of the form of that name, or under the item of that name.
		/// </summary>
		public void AddToObject(string parentName){
			object parent = b4p.htControls[parentName];
			if(parent is Form){
				if(((Form)parent).Menu == null){
					((Form)parent).Menu = new MainMenu();
				}
				((Form)parent).Menu.MenuItems.Add(this);
			}else{
				((MenuItem)parent).MenuItems.Add(this);
			}
		}
		public void AddEvents(){
			events.AddRunTimeEvent("click", name + "_click");
		}
		public void AddRunTimeEvent(string eventName, string subName){
			events.AddRunTimeEvent(eventName, subName);
		}
	}
}
