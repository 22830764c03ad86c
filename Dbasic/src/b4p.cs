/*
 * Plays monthly .swf sky-show movies on Windows CE or the desktop. The constructor works out the
 * program folder and platform. initialize then builds every form, control, timer and menu and
 * registers each handler by name in htSubs, _globals sets the starting globals, and
 * __main_app_start creates the helper objects, fills the year list and shows the main form.
 * Picking a month and year, or the online/offline toggle, makes __main_composefilename set
 * var__main_swfmovie to a numbered web movie or a local file. Play and full screen validate that
 * choice, write an HTML page embedding it to index.htm and point one of two HTML views at it. Each
 * handler sends its errors to ShowError, and CloseProgram tears down everything held in htControls
 * and htStreams.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using Dbasic.EnhancedControls;
using ELNERIA.Html;

namespace Dbasic {
	/// <summary>
	/// One instance is the whole running program. Its constructor does not return until the message
	/// loop started there ends, and every handler is an instance method that is also reachable by
	/// name through htSubs.
	/// </summary>
	public class b4p {
		/// <summary>
		/// When shownForm is non-null after startup, it is the form the constructor hands to
		/// Application.Run. mainForm is the form that ShowError and __main_mnuexit_click close to
		/// end the program. CloseProgram sets shownForm to null and closes every form except
		/// mainForm.
		/// </summary>
		public CEnhancedForm mainForm,shownForm;
		/// <summary>
		/// Helper built first in the constructor with this instance. It supplies htShemotAzamim,
		/// the object-to-name table that __main_app_start adds each helper object to, along with
		/// GetControlStringOrRef for looking forms up by module and name and the MetapelEruim
		/// handler hooked to the tray icon.
		/// </summary>
		public CEnhancedObject CEnhancedObject;
		public System.Collections.CaseInsensitiveComparer caseNotCompare;
		public System.Collections.Comparer caseCompare;
		public CCompareNumbers numbersCompare;
		/// <summary>
		/// Once true, ShowError returns true without showing any dialog. It is set when the user
		/// declines to continue after an error, and at the start of CloseProgram.
		/// </summary>
		public bool quitFlag;
		/// <summary>
		/// Helper created right after CEnhancedObject. It provides shelling out, bitmap loading,
		/// SubString, FileSearch and the sort comparer used below.
		/// </summary>
		private Other Other;
/// <summary>
/// The del0 to del3 delegate shapes take zero to three string arguments and return a string.
/// initialize wraps each handler in the shape that matches its parameter count.
/// </summary>
public	delegate	string del0();
public Color transColor = Color.Violet;
/// <summary>
/// Fixed en-US culture with user overrides off. Every number-to-string conversion and double.Parse
/// below passes it, so the strings the program compares, such as "2005" or a DialogResult number,
/// don't change with the device's regional settings.
/// </summary>
public static System.Globalization.CultureInfo cul = new System.Globalization.CultureInfo("en-US", false);
public SolidBrush foreBrush = new SolidBrush(Color.Violet);
private string[]  localVars;
public	delegate	string del1(string a);
/// <summary>
/// Maps each handler's name to its delegate. initialize fills it, and Hashtable.Add throws if the
/// same name is registered twice.
/// </summary>
public Hashtable htSubs = new Hashtable();
/// <summary>
/// Maps each control, timer, menu, list and helper object's name to the object. ShowError scans it
/// for timers, and CloseProgram closes, disposes and clears everything in it.
/// </summary>
public Hashtable htControls = new Hashtable();
public System.Text.ASCIIEncoding ae = new System.Text.ASCIIEncoding();
public	delegate	string del2(string a, string b);
public	delegate	string del3(string a, string b, string c);
/// <summary>
/// Set to "MM/dd/yyyy" and "HH:mm" in the constructor.
/// </summary>
public string dateFormat;
public string timeFormat;
/// <summary>
/// Program folder, derived from the assembly's CodeBase in the constructor. Movie files, the
/// myshows folder, index.htm and the registry Path value are all built from it.
/// </summary>
public string b4pdir;
/// <summary>
/// Platform flag held as the string "true" or "false". It is "false" only when the CodeBase folder
/// had a file: prefix and the OS is not Windows CE; in every other case it stays "true".
/// </summary>
private string cPPC;
/// <summary>
/// Thread that ran the constructor, which is also the thread running the message loop.
/// </summary>
public System.Threading.Thread tdRunning;
public string sender = "";
public System.Exception lastError;
/// <summary>
/// Open streams by name. __main_writehtml adds and removes its own entry, and CloseProgram closes
/// whatever is still open.
/// </summary>
public Hashtable htStreams = new Hashtable();
private Random rnd = new System.Random();
private string[]  var__main_args;
/// <summary>
/// Registry subkey path, set in _globals. __main_registration reads its Owner value, and
/// __main_mnuregister_click and __main_registerpath write to it.
/// </summary>
private string var__main_regkey = "";
private Dbasic.EnhancedControls.CEnhancedForm __main_frmhtml;
private Dbasic.EnhancedControls.CEnhancedImageButton __main_buttclosels;
private Dbasic.EnhancedControls.CEnhancedForm __main_frmfileopen;
private Dbasic.EnhancedControls.CEnhancedImageButton __main_imagebutton27;
/// <summary>
/// File list that Other.FileSearch fills when it is given the name "__main_alfiles". initialize
/// registers it under that name in htControls.
/// </summary>
private ArrayList __main_alfiles;
private Dbasic.EnhancedControls.CEnhancedListBox __main_lstfiles;
private Dbasic.EnhancedControls.CEnhancedForm __main_frmabout;
private Dbasic.EnhancedControls.CEnhancedLabel __main_lababout;
private Dbasic.EnhancedControls.CEnhancedForm __main_frmregistration;
private Dbasic.EnhancedControls.CEnhancedButton __main_buttregister;
private Dbasic.EnhancedControls.CEnhancedTextBox __main_txtregister;
private Dbasic.EnhancedControls.CEnhancedLabel __main_label9;
private Dbasic.EnhancedControls.CEnhancedForm __main_frmmain;
private Dbasic.EnhancedControls.CEnhancedLabel __main_labban;
private Dbasic.EnhancedControls.CEnhancedTimer __main_timerbanner;
private Dbasic.EnhancedControls.CEnhancedImageButton __main_buttfileload;
private Dbasic.EnhancedControls.CEnhancedImageButton __main_buttstatus;
private Dbasic.EnhancedControls.CEnhancedImage __main_imgscreen;
private Dbasic.EnhancedControls.CEnhancedImageButton __main_buttonoffline;
private Dbasic.EnhancedControls.CEnhancedImageButton __main_buttstop;
private Dbasic.EnhancedControls.CEnhancedImageButton __main_buttfull;
/// <summary>
/// Year text last read from the year combo by __main_composefilename or __main_checkshowfiles, for
/// example "2024".
/// </summary>
private string var__main_yy = "";
private Dbasic.EnhancedControls.CEnhancedImageButton __main_cmdthis;
private Dbasic.EnhancedControls.CEnhancedCombo __main_cmbyear;
private Dbasic.EnhancedControls.CEnhancedCombo __main_cmbmonth;
private Dbasic.EnhancedControls.CEnhancedImageButton __main_buttstart;
private string var__main_browser = "";
/// <summary>
/// Backlight state as "true" or "false". It starts "true", matching the BackLightOn call at startup
/// and the checked menu item.
/// </summary>
private string var__main_backlight = "";
/// <summary>
/// Current movie. In online mode it is a web address ending in /movie.swf; otherwise it is a path
/// relative to b4pdir under shows\ or myshows\. __main_generatehtml embeds whatever it holds.
/// </summary>
private string var__main_swfmovie = "";
/// <summary>
/// Month name last read from the month combo, for example "March".
/// </summary>
private string var__main_mm = "";
private Dbasic.EnhancedControls.CEnhancedTimer __main_timerreg;
private Dbasic.EnhancedControls.CEnhancedMenu __main_mnumenu;
private Dbasic.EnhancedControls.CEnhancedMenu __main_mnuabout;
private Dbasic.EnhancedControls.CEnhancedMenu __main_mnuregister;
private Dbasic.EnhancedControls.CEnhancedMenu __main_mnusep1;
private Dbasic.EnhancedControls.CEnhancedMenu __main_mnuopen;
private Dbasic.EnhancedControls.CEnhancedMenu __main_mnusep2;
private Dbasic.EnhancedControls.CEnhancedMenu __main_mnuexit;
private Dbasic.EnhancedControls.CEnhancedMenu __main_mnusystem;
private Dbasic.EnhancedControls.CEnhancedMenu __main_mnubacklight;
private Dbasic.EnhancedControls.CEnhancedMenu __main_mnuminimize;
/// <summary>
/// Online mode as "true" or "false". _globals sets "true", and the __main_buttonoffline_click call
/// in __main_app_start flips it, so the program starts offline.
/// </summary>
private string var__main_online = "";
/// <summary>
/// Expected registration key, set in _globals. __main_mnuregister_click compares typed input to it
/// and stores it as Owner, and __main_registration compares the stored Owner to it.
/// </summary>
private string var__main_honyaku = "";
/// <summary>
/// Full-screen HTML view placed on the frmHTML form at 0,0 with size 240x320.
/// </summary>
private ELNERIA.Html.HtmlView __main_hcf;
private NotifyIconNS.NotifyIcon __main_ni;
private Registry.Registry __main_reg;
private System.Hardware __main_hard;
/// <summary>
/// Scrolling banner text. It is padded with ten spaces on each side and rotated one character per
/// banner-timer tick.
/// </summary>
private string var__main_banner = "";
private ControlsExDevice.InputBox __main_input;
/// <summary>
/// Embedded HTML view placed on the main form at -20,-20 with size 280x195. Start plays the movie
/// here.
/// </summary>
private ELNERIA.Html.HtmlView __main_hc;
private FormLib.FormLib __main_flib;
		/// <summary>
		/// Entry point. Constructing b4p runs the whole program, so Main returns only after the
		/// message loop ends or startup fails.
		/// </summary>
		static void Main(string[] args){
			new b4p(args);
		}
		/// <summary>
		/// Attaches a handler name to an event. Enhanced controls register it themselves; any other
		/// object in htControls goes through CEnhancedObject with its name.
		/// </summary>
		private void AddRuntimeEvent(string name, string eventName, string subName){
			if(htControls[name] is IEnhancedControl){
				((IEnhancedControl)htControls[name]).AddRunTimeEvent(eventName, subName);
			}else{
				CEnhancedObject.AddRunTimeEvent(htControls[name],name,eventName,subName);
			}
		}
		/// <summary>
		/// Plain string equality, except that "" and "0" also count as equal in either order.
		/// Because &amp;&amp; binds tighter than ||, the test reads as ("" and "0") or ("0" and
		/// ""). For example, ("", "0") gives true, while ("0", "00") gives false.
		/// </summary>
		public bool CompareEqual(string lSide, string rSide){
			if((lSide == "") && (rSide == "0") || (lSide == "0") && (rSide == "")){
				return true;
			}else{
				return (lSide == rSide);
			}
		}
		/// <summary>
		/// One-sided form of CompareEqual: only an empty left side also matches a right side of
		/// "0". For example, ("", "0") gives true but ("0", "") gives false.
		/// </summary>
		public bool LCompareEqual(string lSide, string rSide){
			if((lSide == "") && (rSide == "0")){
				return true;
			}else{
				return (lSide == rSide);
			}
		}
		/// <summary>
		/// Mirror of LCompareEqual: only a left side of "0" also matches an empty right side.
		/// </summary>
		public bool RCompareEqual(string lSide, string rSide){
			if((lSide == "0") && (rSide == "")){
				return true;
			}else{
				return (lSide == rSide);
			}
		}
		/// <summary>
		/// Reports a handler's exception and returns true when the program should stop. Handlers in
		/// this class call it from their catch blocks and then return "" regardless of the result.
		/// </summary>
		public bool ShowError(Exception ex,string subName){
			// Resets any wait cursor a handler left on before the dialog appears.
			System.Windows.Forms.Cursor.Current = Cursors.Default;
			if(quitFlag){
				return true;
			}else{
				object c;
				// Timers in htControls that were running are switched off while the modal box is
				// open, so their tick handlers can't run or raise further errors behind it. Their
				// list is kept so that only those timers are restarted.
				ArrayList enabledTimers = new ArrayList();
				foreach(System.Collections.DictionaryEntry e in htControls){
					c = e.Value;
					if(c is System.Windows.Forms.Timer){
						if(((System.Windows.Forms.Timer)c).Enabled){
							((System.Windows.Forms.Timer)c).Enabled = false;
							enabledTimers.Add(c);
						}
					}
				}
				// Yes, the default button, continues and No quits. The message names the failing
				// sub so the user can tell which handler broke.
				if(MessageBox.Show("An error occurred on sub " + subName + ".\r\n\r\n" + ex.Message + "\r\nContinue?",
				 "Basic4ppc",MessageBoxButtons.YesNo,MessageBoxIcon.Stop,MessageBoxDefaultButton.Button1)		 == DialogResult.No){
					// Setting quitFlag first makes any later ShowError return silently. If
					// mainForm is null, nothing is closed here.
					quitFlag = true;
					if(mainForm != null){
						mainForm.Close();
					}
					return true;
				}else{
					// Only timers this call stopped are switched back on; timers that were already
					// off stay off.
					foreach(System.Windows.Forms.Timer co in enabledTimers){
						co.Enabled = true;
					}
					return false;
				}

			}
		}
		/// <summary>
		/// Releases everything the program holds: streams, forms, timers and disposable objects
		/// registered in htControls. It finishes with a forced garbage collection.
		/// </summary>
		public void CloseProgram(){
			// Set first so that errors raised during teardown don't bring up ShowError's dialog.
			quitFlag = true;
			shownForm = null;
			if(CEnhancedObject.htShemotAzamim != null){
				CEnhancedObject.htShemotAzamim.Clear();
			}
			// Closes each stream still open, for example one left behind when __main_writehtml
			// failed partway.
			foreach(System.Collections.DictionaryEntry entry in htStreams){
				((IStream)entry.Value).Close();
			}
			htStreams.Clear();
			Object o;
			foreach(System.Collections.DictionaryEntry de in htControls){
				o = de.Value;
				// mainForm is not closed here, but like every other IDisposable entry it still
				// reaches the Dispose call below.
				if(o is CEnhancedForm && o != mainForm){
					((CEnhancedForm)o).Close();
				}else if(o is System.Windows.Forms.Timer){
					((System.Windows.Forms.Timer)o).Enabled = false;
				}
				// Dispose failures are swallowed so that one bad object doesn't stop the rest of
				// the teardown.
				try{
					if(o != null && o is IDisposable){
						((IDisposable)o).Dispose();
					}
				}catch{}
			}
			// The table is cleared only after the loop, because removing entries while enumerating
			// a Hashtable would throw.
			htControls.Clear();
			System.GC.Collect();
			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}
		/// <summary>
		/// Startup sequence. Any exception before or during the message loop falls to the single
		/// catch, which shows "Error loading program" and lets Main return.
		/// </summary>
		public b4p(string[] args){
			try{
				CEnhancedObject = new Dbasic.EnhancedControls.CEnhancedObject(this);
				Other = new Other(this);
				dateFormat = "MM/dd/yyyy";
				timeFormat = "HH:mm";
				// Records the UI thread before any control is built.
				tdRunning = System.Threading.Thread.CurrentThread;
				// CodeBase comes back as a URI-like path. Stripping its 6-character "file:\"
				// prefix gives a plain folder, for example "file:\\Program Files\tsky" becomes
				// "\Program Files\tsky". Mono on Linux gives "file:/tmp/tsky", where only the
				// 5-character "file:" is stripped, so that "/tmp/tsky" stays.
				b4pdir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
				// Defaults to "true"; only the prefixed-path branch below can change it to
				// "false".
				cPPC = "true";
				if(b4pdir.StartsWith("file:\\") || b4pdir.StartsWith("file:/")){
					b4pdir = b4pdir.Remove(0,b4pdir.StartsWith("file:/") ? 5 : 6);
					if(System.Environment.OSVersion.Platform != System.PlatformID.WinCE){
						cPPC = "false";
					}
				}
				// initialize must run before __main_app_start, which fills and reads controls such
				// as the year combo. _globals must also run before it, because the registration
				// check uses var__main_regkey and var__main_honyaku and the first file-name pass
				// reads var__main_online.
				var__main_args = args;
initialize();
				_globals();
				__main_app_start();
				// shownForm is null if startup never picked a form to show. In that case the
				// constructor returns without running a message loop.
				if(shownForm != null){
					Application.Run(shownForm);
				}
			}catch(System.Exception ex){System.Windows.Forms.MessageBox.Show("Error loading program.\n" + ex.Message,"Basic4ppc",MessageBoxButtons.OK,MessageBoxIcon.Stop,MessageBoxDefaultButton.Button1);}
		}
		/// <summary>
		/// Starting values for the program's globals. It returns "" like every other sub.
		/// </summary>
		string _globals(){
			var__main_online = "true";
			var__main_backlight = "true";
			var__main_honyaku = "<REGISTRATION_KEY>";
			var__main_regkey = "Software\\ZalroVia\\Tsky";
			return "";
		}
		/// <summary>
		/// Leaves full-screen playback. It clears the full-screen view, closes its form and
		/// restores the same button, timer and status-LED state that Stop restores.
		/// </summary>
		string __main_buttclosels_click(){
			try{
				__main_hcf.Clear();
				// true.ToString().ToLower(cul) is "true", so this pattern, used throughout, tests
				// whether cPPC is "true" in any letter case.
				if(cPPC.ToLower(cul) == true.ToString().ToLower(cul)){
					// On Windows CE it runs the ppcorient helper paired with the one
					// __main_buttfull_click starts on entry.
					Other.Shell("ppcorient\\prtr0.exe","");
				}
				__main_frmhtml.close();
				__main_buttstop.Enabled = false;
				__main_buttstart.Enabled = true;
				__main_buttonoffline.Enabled = true;
				__main_timerbanner.Enabled = true;
				__main_buttstatus.MyBitmap = Other.GetBitmapFromString("led-y.gif");
				return "";
			}catch(System.Exception ex){
				ShowError(ex,"__main_buttclosels_click");
				return "";
			}
		}
		/// <summary>
		/// Selects the current month and year in the combos, hides the local-file indicator and
		/// recomputes the movie name.
		/// </summary>
		string __main_cmdthis_click(){
			try{
				__main_buttfileload.Visible = false;
				// DateTime.Month runs from 1 to 12 and the month combo lists January first, so
				// March gives index 2.
				__main_cmbmonth.SelectedIndex = System.DateTime.Now.Month - 1;
				// The year combo starts at "2005" (see __main_app_start), so the index is Year -
				// 2005; 2024 gives index 19. A clock set before 2005 gives a negative index, which
				// throws into ShowError.
				__main_cmbyear.SelectedIndex = System.DateTime.Now.Year - 2005;
				__main_composefilename();
				return "";}catch(System.Exception ex){ShowError(ex,"__main_cmdthis_click");return "";}}
		/// <summary>
		/// On startup, and only on Windows CE, it checks whether the Owner value under
		/// var__main_regkey matches the expected key. A registered copy has its Registration menu
		/// disabled; otherwise the 60-second nag timer is started.
		/// </summary>
		string __main_registration(){
			try{
				// RCompareEqual treats an Owner of "0" as equal to an empty key and otherwise
				// compares exactly.
				if(RCompareEqual(Other.GetStringFromObject(__main_reg.GetValue((string)var__main_regkey,"Owner")),var__main_honyaku)){
					// bool.Parse(false.ToString().ToLower(cul)) is just false, and the same
					// pattern with true is just true.
					__main_mnuregister.Enabled = bool.Parse(false.ToString().ToLower(cul));
					return "";}else{
					__main_timerreg.Enabled = bool.Parse(true.ToString().ToLower(cul));
					return "";}
			}catch(System.Exception ex){
				ShowError(ex,"__main_registration");
				return "";
			}
		}
		/// <summary>
		/// If mainForm is set, closing it starts the normal close path; otherwise CloseProgram
		/// tears down directly.
		/// </summary>
		string __main_mnuexit_click(){
			try{
				if(mainForm != null){
					mainForm.Close();
				}else{
					CloseProgram();
				}
				return "";
			}catch(System.Exception ex){
				ShowError(ex,"__main_mnuexit_click");
				return "";
			}
		}
		/// <summary>
		/// Explains the "L" indicator, which __main_frmfileopen_close makes visible after a file is
		/// picked from myshows.
		/// </summary>
		string __main_buttfileload_click(){
			try{
				MessageBox.Show("When visible, a local flash show is selected."," Function",MessageBoxButtons.OK,MessageBoxIcon.Asterisk,MessageBoxDefaultButton.Button1);
				return "";
			}catch(System.Exception ex){
				ShowError(ex,"__main_buttfileload_click");
				return "";
			}
		}
		/// <summary>
		/// Toggles the forced backlight and keeps the menu check mark in step with it.
		/// </summary>
		string __main_mnubacklight_click(){
			try{
				// Any value other than "true", "false" included, becomes "true", and "true"
				// becomes "false".
				var__main_backlight = (!(var__main_backlight.ToLower(cul) == true.ToString().ToLower(cul))).ToString().ToLower(cul);
				if(var__main_backlight.ToLower(cul) == true.ToString().ToLower(cul)){
					__main_hard.BackLightOn();
					__main_mnubacklight.Checked = true;
				}else{
					__main_hard.BackLightNormal();
					__main_mnubacklight.Checked = false;
				}
				return "";
			}catch(System.Exception ex){
				ShowError(ex,"__main_mnubacklight_click");
				return "";
			}
		}
		/// <summary>
		/// Close handler of the file-open form. The selected myshows file becomes the current
		/// movie, the banner marks it offline and the "L" indicator appears.
		/// </summary>
		string __main_frmfileopen_close(){
			string var__main_index = "";
			try{
				var__main_index = __main_lstfiles.SelectedIndex.ToString(cul);
				// SelectedIndex is -1 when nothing is selected, as after an empty search. The
				// handler then returns and leaves the previous movie in place.
				if((var__main_index == "" ? 0 : double.Parse(var__main_index,cul))  <  0){
					return "";}
				// The list shows bare file names (see __main_mnuopen_click), so the myshows\
				// prefix is added back here. Index 2 takes the third listed name.
				var__main_swfmovie = "myshows\\" + __main_lstfiles.Items[(int)(var__main_index == "" ? 0 : double.Parse(var__main_index,cul))].ToString();
				var__main_banner = "          " + var__main_swfmovie + " (offline)          ";
				__main_buttfileload.Visible = true;
				return "";
			}catch(System.Exception ex){
				ShowError(ex,"__main_frmfileopen_close");
				return "";
			}
		}
		/// <summary>
		/// Any year change hides the "L" indicator, because __main_composefilename replaces a
		/// myshows pick with the month-based name.
		/// </summary>
		string __main_cmbyear_selectionchanged(string var__main_index,string var__main_value){
			try{
				__main_buttfileload.Visible = false;
				__main_composefilename();
				return "";
			}catch(System.Exception ex){
				ShowError(ex,"__main_cmbyear_selectionchanged");
				return "";
			}
		}
		/// <summary>
		/// Registration reminder. It repeats every 60000 ms while the copy is unregistered.
		/// </summary>
		string __main_timerreg_tick(){
			try{
				// The timer is off while the modal box is open, so further ticks can't stack up
				// more reminders; it restarts after the box is dismissed.
				__main_timerreg.Enabled = bool.Parse(false.ToString().ToLower(cul));
				((int)System.Windows.Forms.MessageBox.Show((string)("Please register Tonight's Sky.\r\nhttp://www.tsky.example/pocket/tsky.html"),(string)(" Unregistered Software"),(global::System.Windows.Forms.MessageBoxButtons)(System.Windows.Forms.MessageBoxButtons.OK),(global::System.Windows.Forms.MessageBoxIcon)(System.Windows.Forms.MessageBoxIcon.Asterisk),(global::System.Windows.Forms.MessageBoxDefaultButton)(System.Windows.Forms.MessageBoxDefaultButton.Button1))).ToString(cul);
				__main_timerreg.Enabled = bool.Parse(true.ToString().ToLower(cul));
				return "";
			}catch(System.Exception ex){
				ShowError(ex,"__main_timerreg_tick");
				return "";
			}
		}
		/// <summary>
		/// Flips online mode and recomputes the movie name for the same month and year. Unlike the
		/// combo handlers, it does not hide the "L" indicator.
		/// </summary>
		string __main_buttonoffline_click(){
			try{
				var__main_online = (!(var__main_online.ToLower(cul) == true.ToString().ToLower(cul))).ToString().ToLower(cul);
				__main_composefilename();
				return "";
			}catch(System.Exception ex){
				ShowError(ex,"__main_buttonoffline_click");
				return "";
			}
		}
		/// <summary>
		/// Tray-icon click, which brings the main form back.
		/// </summary>
		string __main_ni_click(){
			try{
				__main_frmmain.show();
				return "";
			}catch(System.Exception ex){
				ShowError(ex,"__main_ni_click");
				return "";
			}
		}
		/// <summary>
		/// Prompts for a registration key with the nag timer paused. A match is stored as Owner
		/// under var__main_regkey and the menu is disabled; a wrong non-empty entry is reported.
		/// </summary>
		string __main_mnuregister_click(){
			string var__main_index = "";
			try{
				// The pause prevents the reminder from popping up over the input box.
				__main_timerreg.Enabled = bool.Parse(false.ToString().ToLower(cul));
				var__main_index = __main_input.Show("Please enter your registration key\r\nand press the [OK] button."
				 ,"Registration","",0,0);
				// An exact, case-sensitive match is required.
				if(var__main_index == var__main_honyaku){
					// Uses the same root key value that __main_app_start and __main_registerpath
					// pass.
					__main_reg.RootKey((uint)(2147483649));
					__main_reg.SetStringValue(var__main_regkey,"Owner",var__main_honyaku);
					((int)System.Windows.Forms.MessageBox.Show((string)("The software is now registered. Thank you!"),(string)(" Confirmation"),(global::System.Windows.Forms.MessageBoxButtons)(System.Windows.Forms.MessageBoxButtons.OK),(global::System.Windows.Forms.MessageBoxIcon)(System.Windows.Forms.MessageBoxIcon.Asterisk),(global::System.Windows.Forms.MessageBoxDefaultButton)(System.Windows.Forms.MessageBoxDefaultButton.Button1))).ToString(cul);
					__main_mnuregister.Enabled = bool.Parse(false.ToString().ToLower(cul));
					return "";
				}else if(var__main_index != ""){
					((int)System.Windows.Forms.MessageBox.Show((string)("Wrong registration key!"),(string)(" Error"),(global::System.Windows.Forms.MessageBoxButtons)(System.Windows.Forms.MessageBoxButtons.OK),(global::System.Windows.Forms.MessageBoxIcon)(System.Windows.Forms.MessageBoxIcon.Hand),(global::System.Windows.Forms.MessageBoxDefaultButton)(System.Windows.Forms.MessageBoxDefaultButton.Button1))).ToString(cul);
				}
				// Reached after a wrong or empty entry. It turns the nag timer on, even if it was
				// off before the menu was used.
				__main_timerreg.Enabled = bool.Parse(true.ToString().ToLower(cul));
				return "";
			}catch(System.Exception ex){
				ShowError(ex,"__main_mnuregister_click");
				return "";
			}
		}
		/// <summary>
		/// Turns the month/year selection and online mode into var__main_swfmovie and the banner
		/// text. The button caption is set to the current mode.
		/// </summary>
		string __main_composefilename(){
			string var__main_index = "";
			try{
				if(var__main_online.ToLower(cul) == true.ToString().ToLower(cul)){
					__main_buttonoffline.Text = "online";
					// Show number counted from July 2005. For example, July 2005 is 6 + 12×0 − 5 =
					// 1, January 2006 is 0 + 12×1 − 5 = 7, and March 2024 is 2 + 228 − 5 = 225.
					var__main_index = (__main_cmbmonth.SelectedIndex + 12*__main_cmbyear.SelectedIndex - 5).ToString(cul);
					var__main_swfmovie = "http://hubblesite.org/explore_astronomy/tonights_sky/db/" + var__main_index + "/movie.swf";
				}else{
					__main_buttonoffline.Text = "offline";
					// Offline names are built from the combo texts, for example "March" and
					// "2024".
					var__main_mm = __main_cmbmonth.Items[__main_cmbmonth.SelectedIndex].ToString();
					var__main_yy = __main_cmbyear.Items[__main_cmbyear.SelectedIndex].ToString();
					// First try: lowercase month plus two characters of the year starting at
					// position 2, for example shows\tonightsky_march24.swf.
					var__main_swfmovie = "shows\\tonightsky_" + var__main_mm.ToLower(cul) + Other.SubString(var__main_yy,2,2) + ".swf";
					if(!System.IO.File.Exists(System.IO.Path.Combine(b4pdir
			 ,var__main_swfmovie))){
						// Second try, for example shows\tonights_sky_march2024.swf, used when the
						// first file isn't found under b4pdir.
						var__main_swfmovie = "shows\\tonights_sky_" + var__main_mm.ToLower(cul) + var__main_yy.ToLower(cul) + ".swf";}
					if(!System.IO.File.Exists(System.IO.Path.Combine(b4pdir
			 ,var__main_swfmovie))){
						// Third try, for example shows\tonights_sky_march_2024.swf. If it is
						// missing too, this name stays and __main_checkshowfiles reports the show
						// as not found.
						var__main_swfmovie = "shows\\tonights_sky_" + var__main_mm.ToLower(cul) + "_" + var__main_yy.ToLower(cul) + ".swf";}}
				// The padding gives the banner tick its blank gap between repeats.
				var__main_banner = "          " + var__main_swfmovie + "          ";
				return "";
			}catch(System.Exception ex){
				ShowError(ex,"__main_composefilename");
				return "";
			}
		}
		/// <summary>
		/// Second half of startup. It creates the helper objects, checks registration, fills the
		/// year list, builds the two HTML views, draws the static images, selects this month in
		/// offline mode and shows the main form.
		/// </summary>
		string __main_app_start(){
			string var__main_index = "";
			double var__main_start;
			double var__main_step;
			try{
				// Each helper follows the same pattern: drop any old entry by name, create it,
				// register it in htControls and add it to htShemotAzamim if absent. A second run
				// therefore doesn't throw on duplicate names.
				htControls.Remove("__main_reg");
				__main_reg = new Registry.Registry();
				htControls.Add("__main_reg",__main_reg);
				if(!(CEnhancedObject.htShemotAzamim.Contains(__main_reg))){
					CEnhancedObject.htShemotAzamim.Add(__main_reg,"__main_reg");}
				__main_reg.RootKey((uint)(2147483649));
				htControls.Remove("__main_input");
				__main_input = new ControlsExDevice.InputBox();
				htControls.Add("__main_input",__main_input);
				if(!(CEnhancedObject.htShemotAzamim.Contains(__main_input))){
					CEnhancedObject.htShemotAzamim.Add(__main_input,"__main_input");}
				// The registration check and tray icon run only on Windows CE; the desktop skips
				// both.
				if(cPPC.ToLower(cul) == true.ToString().ToLower(cul)){
					__main_registration();
				}
				htControls.Remove("__main_hard");
				__main_hard = new System.Hardware();
				htControls.Add("__main_hard",__main_hard);
				if(!(CEnhancedObject.htShemotAzamim.Contains(__main_hard))){
					CEnhancedObject.htShemotAzamim.Add(__main_hard,"__main_hard");}
				// Backlight is forced on at start, matching var__main_backlight "true" and the
				// checked menu item.
				__main_hard.GCCollect();
				__main_hard.BackLightOn();
				if(cPPC.ToLower(cul) == true.ToString().ToLower(cul)){
					htControls.Remove("__main_ni");
					__main_ni = new NotifyIconNS.NotifyIcon();
					htControls.Add("__main_ni",__main_ni);
					if(!(CEnhancedObject.htShemotAzamim.Contains(__main_ni))){
						CEnhancedObject.htShemotAzamim.Add(__main_ni,"__main_ni");}
					// The tray icon's click goes to CEnhancedObject's generic handler; the icon is
					// then added.
					__main_ni.Click += new System.EventHandler(CEnhancedObject.MetapelEruim);
					__main_ni.Add();
					var__main_browser = "\\windows\\iexplore.exe";
				}else{
					var__main_browser = "c:\\program files\\internet explorer\\iexplore.exe";
				}
				// Adds years from 2005 to the current year. In 2024 that is "2005" through "2024",
				// 20 items, so the item index equals Year − 2005 as __main_cmdthis_click expects.
				var__main_index = "2005";
				var__main_start = System.DateTime.Now.Year;
				var__main_step = (var__main_index == "" ? 0 : double.Parse(var__main_index,cul));
				while((var__main_step <= var__main_start)){
					__main_cmbyear.Items.Add(var__main_index);
					var__main_index = (var__main_step = var__main_step + 1).ToString(cul);
				}
				// In December the next year is also added, so January shows of the coming year can
				// be selected.
				if(System.DateTime.Now.Month.ToString(cul) == "12"){
					__main_cmbyear.Items.Add((System.DateTime.Now.Year + 1).ToString(cul));}
				htControls.Remove("__main_hcf");
				// The full-screen view is built on the frmHTML form and shown later by
				// __main_buttfull_click.
				__main_hcf = new ELNERIA.Html.HtmlView((Form)CEnhancedObject.GetControlStringOrRef("main","frmHTML"),0,0,240,320);
				htControls.Add("__main_hcf",__main_hcf);
				if(!(CEnhancedObject.htShemotAzamim.Contains(__main_hcf))){
					CEnhancedObject.htShemotAzamim.Add(__main_hcf,"__main_hcf");}
				__main_hcf.EnableShrink = false;
				htControls.Remove("__main_hc");
				// The embedded view sits inside the main form above the month/year row. Start
				// navigates it; Stop and full screen clear it.
				__main_hc = new ELNERIA.Html.HtmlView((Form)CEnhancedObject.GetControlStringOrRef("main","frmMain"),-20,-20,280,195);
				htControls.Add("__main_hc",__main_hc);
				if(!(CEnhancedObject.htShemotAzamim.Contains(__main_hc))){
					CEnhancedObject.htShemotAzamim.Add(__main_hc,"__main_hc");}
				__main_hc.EnableShrink = false;
				__main_imgscreen.MyBitmap = Other.GetBitmapFromString("tns240.gif");
				__main_frmmain.drawImage(__main_frmmain.graphics,Other.GetBitmapFromString("planet240.jpg")
			 ,0,155,240,304);
				// This first pass computes the name in online mode. The toggle on the next line
				// then flips to offline and recomputes it, so offline is the startup mode.
				__main_cmdthis_click();
				__main_buttonoffline_click();
				__main_timerbanner.Enabled = true;
				// The myshows folder is created at startup so the open dialog always has a folder
				// to search. CreateDirectory does nothing if it already exists.
				System.IO.Directory.CreateDirectory(System.IO.Path.Combine(b4pdir
			 ,"myshows"));
				// Overrides the 14-pixel height set in initialize.
				__main_labban.Height = 16;
				__main_frmmain.show();
				return "";}catch(System.Exception ex){ShowError(ex,"__main_app_start");return "";}}
		/// <summary>
		/// Runs when the main form closes. It asks for confirmation and records the program path in
		/// the registry.
		/// </summary>
		string __main_exitprogram(){
			string var__main_index = "";
			try{
				// The dialog result is held as its integer text so that it can be compared with
				// DialogResult.No's number. It is never empty, so LCompareEqual acts as plain
				// equality here.
				var__main_index = ((int)MessageBox.Show("Sure to close Tonight's Sky?"," Confirmation",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1)).ToString(cul);
				// Answering No cancels the close and keeps the program running.
				if(LCompareEqual(var__main_index,((int)DialogResult.No).ToString(cul))){
					__main_frmmain.cancelClose = true;
					return "";}
				// Called on every confirmed exit, so the Path value tracks the current program
				// folder.
				__main_registerpath();
				__main_hard.GCCollect();
				return "";
			}catch(System.Exception ex){
				ShowError(ex,"__main_exitprogram");
				return "";
			}
		}
		/// <summary>
		/// Writes a minimal HTML page that embeds var__main_swf through an object tag with an embed
		/// fallback. The page has zero margins and a black background, and width and height are
		/// inserted verbatim.
		/// </summary>
		string __main_writehtml(string var__main_swf,string var__main_width,string var__main_height){
			string var__main_index = "";
			try{
				var__main_index += "<html>\r\n";
				// Each '"'.ToString(cul) is a literal double quote, producing attributes such as
				// topmargin="0".
				var__main_index = var__main_index + "<body topmargin=" + '"'.ToString(cul) + "0" + '"'.ToString(cul) + " bottommargin="
			 + '"'.ToString(cul) + "0" + '"'.ToString(cul) + " leftmargin=" + '"'.ToString(cul) + "0" + '"'.ToString(cul) + " rightmargin="
			 + '"'.ToString(cul) + "0" + '"'.ToString(cul) + " bgcolor=" + '"'.ToString(cul) + "#000000" + '"'.ToString(cul) + ">\r\n";
				// The width and height arguments must already include their quotes;
				// __main_generatehtml passes "\"275\"" and "\"195\"".
				var__main_index = var__main_index + "<object classid=" + '"'.ToString(cul) + "clsid:D27CDB6E-AE6D-11cf-96B8-444553540000"
			 + '"'.ToString(cul) + " codebase=" + '"'.ToString(cul) + "http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6,0,29,0"
			 + '"'.ToString(cul) + " width=" + var__main_width + " height=" + var__main_height + ">\r\n";
				var__main_index = var__main_index + "<param name=" + '"'.ToString(cul) + "movie" + '"'.ToString(cul) + " value="
			 + '"'.ToString(cul) + var__main_swf + '"'.ToString(cul) + ">\r\n";
				var__main_index = var__main_index + "<param name=" + '"'.ToString(cul) + "quality" + '"'.ToString(cul) + " value="
			 + '"'.ToString(cul) + "high" + '"'.ToString(cul) + ">\r\n";
				var__main_index = var__main_index + "<param name=" + '"'.ToString(cul) + "allowScriptAccess" + '"'.ToString(cul)
			 + " value=" + '"'.ToString(cul) + "sameDomain" + '"'.ToString(cul) + " />\r\n";
				var__main_index = var__main_index + "<embed src="
			 + '"'.ToString(cul) + var__main_swf + '"'.ToString(cul) + "width=" + var__main_width + " height=" + var__main_height + " quality="
			 + '"'.ToString(cul) + "high" + '"'.ToString(cul) + " pluginspage=" + '"'.ToString(cul) + "http://www.macromedia.com/go/getflashplayer"
			 + '"'.ToString(cul) + " type=" + '"'.ToString(cul) + "application/x-shockwave-flash" + '"'.ToString(cul) + "></embed>\r\n";
				var__main_index = var__main_index + "</object>\r\n";
				var__main_index = var__main_index + "</body></html>\r\n";
				// When b4pdir is rooted, as after the prefix strip, the second argument is a
				// rooted path too, and Path.Combine returns it unchanged: b4pdir\index.htm. A key
				// already present in htStreams would make Add throw into ShowError.
				htStreams.Add("_main_c1",new CStreamWriter(System.IO.Path.Combine(b4pdir
			 ,b4pdir + "\\index.htm"),false,System.Text.Encoding.UTF8));
				((System.IO.StreamWriter)htStreams["_main_c1"]).WriteLine(var__main_index);
				// The writer is closed and deregistered before the views navigate to the file.
				// Registering it meant CloseProgram could still close it if WriteLine threw.
				if(htStreams.Contains("_main_c1")){
					((IStream)htStreams["_main_c1"]).Close();
					htStreams.Remove("_main_c1");
					GC.Collect();
				}
				return "";}catch(System.Exception ex){ShowError(ex,"__main_writehtml");return "";}}
		string __main_cmbmonth_selectionchanged(string var__main_index, string var__main_value){
			try{
				__main_buttfileload.Visible = false;
				__main_composefilename();
				return "";
			}catch(System.Exception ex){
				ShowError(ex,"__main_cmbmonth_selectionchanged");
				return "";
			}
		}
		/// <summary>
		/// Builds the about text, choosing the first line by platform and including the runtime
		/// version reported by the hardware helper, then draws the icon and shows the about form.
		/// </summary>
		string __main_mnuabout_click(){
			string var__main_index = "";
			try{
				if(cPPC.ToLower(cul) == true.ToString().ToLower(cul)){
					var__main_index = "Tonight's Sky for the Pocket PC\r\n";
				}else{
					var__main_index = "Tonight's Sky for the Desktop\r\n";
				}
				var__main_index = var__main_index + "Ver 0.61 (beta) for QVGA\r\n";
				var__main_index = var__main_index + "Provided as-is without liability.\r\n";
				var__main_index = var__main_index + "\r\n";
				var__main_index = var__main_index + "Alex Sample\r\n";
				var__main_index = var__main_index + "contact@tsky.example\r\n";
				var__main_index = var__main_index + "www.tsky.example/pocket/\r\n";
				var__main_index = var__main_index + "Basic4PPC Ver 6.50\r\n";
				var__main_index = var__main_index + "HTMLViewer: K. Author\r\n";
				// The version comes from the hardware helper created in __main_app_start.
				var__main_index = var__main_index + ".NET Ver " + __main_hard.NetVersion + "\r\n";
				var__main_index = var__main_index + "\r\n";
				var__main_index = var__main_index + "All shows take place from the vantage of the Northern Hemisphere. Tonight's Sky is a generous service of www.hubblesite.org.\r\n";
				var__main_index = var__main_index + "Credit: NASA and STScI";
				__main_frmabout.drawImage(__main_frmabout.graphics,Other.GetBitmapFromString("tsky.gif")
			 ,10,15,42,47);
				__main_lababout.Text = var__main_index;
				__main_frmabout.show();
				return "";
			}catch(System.Exception ex){
				ShowError(ex,"__main_mnuabout_click");
				return "";
			}
		}
		/// <summary>
		/// Explains the status LED. Play and full screen set the green image after validation,
		/// while Stop and closing full screen restore the yellow one.
		/// </summary>
		string __main_buttstatus_click(){
			try{
				MessageBox.Show("Orange when playback is stopped, green when playing."," Function",MessageBoxButtons.OK,MessageBoxIcon.Asterisk,MessageBoxDefaultButton.Button1);
				return "";
			}catch(System.Exception ex){
				ShowError(ex,"__main_buttstatus_click");
				return "";
			}
		}
		/// <summary>
		/// Validates the current selection before playback and returns the string "true" or
		/// "false". After an exception it returns "", and callers, which test only for "false",
		/// then go ahead.
		/// </summary>
		string __main_checkshowfiles(){
			string var__main_index = "";
			try{
				if(!(var__main_online.ToLower(cul) == true.ToString().ToLower(cul))){
					var__main_mm = __main_cmbmonth.Items[__main_cmbmonth.SelectedIndex].ToString();
					var__main_yy = __main_cmbyear.Items[__main_cmbyear.SelectedIndex].ToString();
					// Offline shows before July 2005 are refused; the month index below 6 covers
					// January to June.
					if(LCompareEqual(var__main_yy,"2005") && __main_cmbmonth.SelectedIndex  <  6){
						MessageBox.Show("The first available show is of July 2005"," Tonight's Sky",MessageBoxButtons.OK,MessageBoxIcon.Asterisk,MessageBoxDefaultButton.Button1);
						return "false";}
					// Checks the exact file __main_composefilename or the file-open picker chose,
					// relative to b4pdir.
					if(!System.IO.File.Exists(System.IO.Path.Combine(b4pdir
			 ,var__main_swfmovie))){
						MessageBox.Show("Show not found or not yet available."," Tonight's Sky",MessageBoxButtons.OK,MessageBoxIcon.Asterisk,MessageBoxDefaultButton.Button1);
						return "false";}
				}else{
					// Same numbering as __main_composefilename. June 2005 gives 5 + 0 − 5 = 0,
					// which is below 1 and refused.
					var__main_index = (__main_cmbmonth.SelectedIndex + 12*__main_cmbyear.SelectedIndex - 5).ToString(cul);
					if((var__main_index == "" ? 0 : double.Parse(var__main_index,cul))  <  1){
						MessageBox.Show("The first available show is of July 2005"," Tonight's Sky",MessageBoxButtons.OK,MessageBoxIcon.Asterisk,MessageBoxDefaultButton.Button1);
						return "false";}
				}
				// Green means a show is about to play. Online shows are not checked for existence
				// here.
				__main_buttstatus.MyBitmap = Other.GetBitmapFromString("led-g.gif");
				return "true";
			}catch(System.Exception ex){
				ShowError(ex,"__main_checkshowfiles");
				return "";
			}
		}
		/// <summary>
		/// Plays the current movie in the embedded view. It validates, writes index.htm and
		/// navigates to it, hides the static image and locks the controls that Stop unlocks.
		/// </summary>
		string __main_buttstart_click(){
			try{
				// Only an exact "false" stops here.
				if(__main_checkshowfiles().ToLower(cul) == false.ToString().ToLower(cul)){
					return "";
				}
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				__main_timerbanner.Enabled = false;
				__main_labban.Text = " " + var__main_swfmovie;
				__main_hard.GCCollect();
				// The page must be written before the navigation below reads it.
				__main_generatehtml();
				__main_hc.Clear();
				// Clearing first drops any page already loaded in the view.
				__main_hc.Navigate("file://" + b4pdir + "/index.htm");
				// Hiding the image uncovers the view behind it.
				__main_imgscreen.Visible = false;
				__main_buttstop.Enabled = true;
				__main_buttstart.Enabled = false;
				// The online/offline toggle is locked during playback, so the file name can't
				// change under a running show. Stop, or closing full screen, unlocks it again.
				__main_buttonoffline.Enabled = false;
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				return "";
			}catch(System.Exception ex){
				ShowError(ex,"__main_buttstart_click");
				return "";
			}
		}
		/// <summary>
		/// Writes index.htm for the current movie at 275x195, close to the embedded view's 280x195
		/// size.
		/// </summary>
		string __main_generatehtml(){
			try{
				__main_writehtml(var__main_swfmovie,'"'.ToString(cul) + "275" + '"'.ToString(cul),'"'.ToString(cul) + "195" + '"'.ToString(cul));
				return "";}catch(System.Exception ex){ShowError(ex,"__main_generatehtml");return "";}}
		/// <summary>
		/// Stops embedded playback by clearing the view. It shows the static image again, sets the
		/// yellow LED and restores the start, offline and banner state.
		/// </summary>
		string __main_buttstop_click(){
try{
				__main_hard.GCCollect();
				__main_imgscreen.Visible = true;
				__main_buttstatus.MyBitmap = Other.GetBitmapFromString("led-y.gif");
				// Clearing the view is what stops the running movie.
				__main_hc.Clear();
				__main_buttstop.Enabled = false;
				__main_buttstart.Enabled = true;
				__main_buttonoffline.Enabled = true;
				__main_timerbanner.Enabled = true;
				return "";
			}catch(System.Exception ex){
				ShowError(ex,"__main_buttstop_click");
				return "";
			}
		}
		/// <summary>
		/// Plays the current movie full screen. It validates, writes index.htm, stops any embedded
		/// playback, makes a fresh FormLib, switches frmHTML to full screen and shows it, then
		/// navigates the full-screen view.
		/// </summary>
		string __main_buttfull_click(){
			try{
				if(__main_checkshowfiles().ToLower(cul) == false.ToString().ToLower(cul)){
					return "";
				}
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				__main_hard.GCCollect();
				__main_timerbanner.Enabled = false;
				__main_generatehtml();
				__main_hc.Clear();
				// The static image returns on the main form while the full-screen form is up.
				__main_imgscreen.Visible = true;
				if(__main_flib != null){
					// Skipped on the first call, when no FormLib exists yet.
					CEnhancedObject.htShemotAzamim.Remove(__main_flib);}
				htControls.Remove("__main_flib");
				// A fresh FormLib is created for each full-screen play, after any old one is
				// removed from htShemotAzamim and by name from htControls.
				__main_flib = new FormLib.FormLib((Form)CEnhancedObject.GetControlStringOrRef("main","frmHTML"),this);
				htControls.Add("__main_flib",__main_flib);
				if(!(CEnhancedObject.htShemotAzamim.Contains(__main_flib))){
					CEnhancedObject.htShemotAzamim.Add(__main_flib,"__main_flib");}
				// cPPC holds "true" or "false", so bool.Parse turns the platform flag straight
				// into FullScreen's argument.
				__main_flib.FullScreen(bool.Parse(cPPC.ToLower(cul)));
				__main_frmhtml.show();
				// On Windows CE it runs the ppcorient helper that __main_buttclosels_click pairs
				// on exit.
				if(cPPC.ToLower(cul) == true.ToString().ToLower(cul)){
					Other.Shell("ppcorient\\lndsc90.exe","");
				}
				// Navigation happens after the form is shown and, on Windows CE, after the helper
				// has run.
				__main_hcf.Clear();
				__main_hcf.Navigate("file://" + b4pdir + "/index.htm");
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				return "";
			}catch(System.Exception ex){
				ShowError(ex,"__main_buttfull_click");
				return "";
			}
		}
		/// <summary>
		/// Worked example: "ab  " becomes "b  a" on one tick and "  ab" after two more.
		/// </summary>
		string __main_timerbanner_tick(){
			try{
				// Runs every 200 ms while the banner timer is on. It moves the first character to
				// the end, so the text keeps its length and scrolls. The ten spaces of padding
				// on each side space the repeats apart.
				var__main_banner = Other.SubString(var__main_banner,1,var__main_banner.Length - 1) + Other.SubString(var__main_banner,0,1);
				__main_labban.Text = var__main_banner;
				return "";
			}catch(System.Exception ex){
				ShowError(ex,"__main_timerbanner_tick");
				return "";
			}
		}
		/// <summary>
		/// The main form's close event; __main_exitprogram can cancel it.
		/// </summary>
		string __main_frmmain_close(){
			try{
				__main_exitprogram();
				return "";
			}catch(System.Exception ex){
				ShowError(ex,"__main_frmmain_close");
				return "";
			}
		}
		/// <summary>
		/// Refills the file-open list with the .swf files found in myshows, selects the first one
		/// if any, and shows the form. Picking happens in __main_frmfileopen_close.
		/// </summary>
		string __main_mnuopen_click(){
string var__main_index = "";
			double var_start;
			double var_step;
try{
				__main_alfiles.Clear();
				__main_lstfiles.Items.Clear();
				// Both collections are cleared first so that repeated opens don't stack up old
				// results.
				var__main_index = Other.FileSearch("__main_alfiles","myshows","*.swf").ToString(cul);
				// The list is sorted before display, so the list order and __main_alfiles order
				// match.
				__main_alfiles.Sort(Other.GetComparar(1));
				var__main_index = "0";
				// The loop runs from 0 to Count − 1; with no files, start is −1 and nothing is
				// added.
				var_start = __main_alfiles.Count - 1;
				var_step = (var__main_index == "" ? 0 : double.Parse(var__main_index,cul));
				while((var_step <= var_start)){
					// Only the file name is shown, and the close handler adds myshows\ back.
					__main_lstfiles.Items.Add(System.IO.Path.GetFileName(__main_alfiles[(int)(var__main_index == "" ? 0 : double.Parse(var__main_index,cul))].ToString()));
					var__main_index = (var_step = var_step + 1).ToString(cul);
				}
				// With no files nothing is selected, so closing the form changes nothing.
				if(__main_alfiles.Count  >  0){
					__main_lstfiles.SelectedIndex = 0;}
				__main_frmfileopen.show();
				return "";}catch(System.Exception ex){ShowError(ex,"__main_mnuopen_click");return "";}}
		/// <summary>
		/// Stores the program's executable path as Path under var__main_regkey.
		/// </summary>
		string __main_registerpath(){
			try{
				__main_reg.RootKey((uint)(2147483649));
				// The subkey is created before the value is written to it.
				__main_reg.CreateSubKey("",var__main_regkey);
				__main_reg.SetStringValue(var__main_regkey,"Path",b4pdir + "\\tsky.exe");
				return "";}catch(System.Exception ex){ShowError(ex,"__main_registerpath");return "";}}
		/// <summary>
		/// Hides the program behind the device's Today screen.
		/// </summary>
		string __main_mnuminimize_click(){
			try{
				__main_hard.ShowTodayScreen();
				return "";
			}catch(System.Exception ex){
				ShowError(ex,"__main_mnuminimize_click");
				return "";
			}
		}

/// <summary>
/// Builds the UI in one pass: it registers every handler name and then creates each form, control,
/// timer and menu. Each object has its properties set and its events wired, is added to its parent
/// form's Controls and is registered in htControls by name; a repeated name would make Add throw
/// into the constructor's catch.
/// </summary>
private void initialize()
{
// The two selection-changed handlers take two strings and are wrapped as del2; __main_writehtml
// takes three and is wrapped as del3. All the other subs take none and use del0.
htSubs.Add ("__main_mnuminimize_click", new del0(__main_mnuminimize_click));
htSubs.Add ("__main_registerpath", new del0(__main_registerpath));
htSubs.Add ("__main_mnuopen_click", new del0(__main_mnuopen_click));
htSubs.Add ("__main_frmmain_close", new del0(__main_frmmain_close));
htSubs.Add ("__main_timerbanner_tick", new del0(__main_timerbanner_tick));
htSubs.Add ("__main_buttfull_click", new del0(__main_buttfull_click));
htSubs.Add ("__main_buttstop_click", new del0(__main_buttstop_click));
htSubs.Add ("__main_generatehtml", new del0(__main_generatehtml));
htSubs.Add ("__main_buttstart_click", new del0(__main_buttstart_click));
htSubs.Add ("__main_checkshowfiles", new del0(__main_checkshowfiles));
htSubs.Add ("__main_buttstatus_click", new del0(__main_buttstatus_click));
htSubs.Add ("__main_mnuabout_click", new del0(__main_mnuabout_click));
htSubs.Add ("__main_cmbmonth_selectionchanged", new del2(__main_cmbmonth_selectionchanged));
htSubs.Add ("__main_writehtml", new del3(__main_writehtml));
htSubs.Add ("__main_exitprogram", new del0(__main_exitprogram));
htSubs.Add ("__main_app_start", new del0(__main_app_start));
htSubs.Add ("__main_composefilename", new del0(__main_composefilename));
htSubs.Add ("__main_mnuregister_click", new del0(__main_mnuregister_click));
htSubs.Add ("__main_ni_click", new del0(__main_ni_click));
htSubs.Add ("__main_buttonoffline_click", new del0(__main_buttonoffline_click));
htSubs.Add ("__main_timerreg_tick", new del0(__main_timerreg_tick));
htSubs.Add ("__main_cmbyear_selectionchanged", new del2(__main_cmbyear_selectionchanged));
htSubs.Add ("__main_frmfileopen_close", new del0(__main_frmfileopen_close));
htSubs.Add ("__main_mnubacklight_click", new del0(__main_mnubacklight_click));
htSubs.Add ("__main_buttfileload_click", new del0(__main_buttfileload_click));
htSubs.Add ("__main_mnuexit_click", new del0(__main_mnuexit_click));
htSubs.Add ("__main_registration", new del0(__main_registration));
htSubs.Add ("__main_cmdthis_click", new del0(__main_cmdthis_click));
htSubs.Add ("__main_buttclosels_click", new del0(__main_buttclosels_click));
// Full-screen form that __main_buttfull_click shows and the X button closes.
__main_frmhtml = new Dbasic.EnhancedControls.CEnhancedForm(this);
__main_frmhtml.name = "__main_frmhtml";
__main_frmhtml.Text = "Tonight's Sky";
// -16777216 is 0xFF000000, opaque black, the same color as the page's #000000 background. -1 is
// opaque white.
__main_frmhtml.BackColor = System.Drawing.Color.FromArgb(-16777216);
// The back buffer is filled with the form's color before any images are drawn on it.
__main_frmhtml.graphics.FillRectangle(new System.Drawing.SolidBrush(__main_frmhtml.BackColor),0,0,__main_frmhtml.Width,__main_frmhtml.Height);__main_frmhtml.AddEvents();
htControls.Add ("__main_frmhtml",__main_frmhtml);
__main_buttclosels = new Dbasic.EnhancedControls.CEnhancedImageButton(this);
__main_buttclosels.name = "__main_buttclosels";
__main_buttclosels.Left = (int)0;
__main_buttclosels.Top = (int)220;
__main_buttclosels.Width = (int)20;
__main_buttclosels.Height = (int)20;
__main_buttclosels.Text = "X";
__main_buttclosels.BackColor = System.Drawing.Color.FromArgb(-2830136);
__main_buttclosels.ForeColor = System.Drawing.Color.FromArgb(-32768);
__main_buttclosels.imageMode = "cCenterImage";
// bool.Parse of "true" or "false" just yields that value.
__main_buttclosels.Transparent = bool.Parse("false".ToString().ToLower(cul));
__main_buttclosels.Enabled = bool.Parse("true".ToString().ToLower(cul));
__main_buttclosels.Visible = bool.Parse("true".ToString().ToLower(cul));
__main_buttclosels.MyBitmap = Other.GetBitmapFromResource("b4p.black.gif");
// Only the size changes; the font name and style are kept.
__main_buttclosels.Font = new System.Drawing.Font(__main_buttclosels.Font.Name,9f,__main_buttclosels.Font.Style);
__main_buttclosels.AddEvents();
__main_frmhtml.Controls.Add(__main_buttclosels);
htControls.Add ("__main_buttclosels",__main_buttclosels);
__main_frmfileopen = new Dbasic.EnhancedControls.CEnhancedForm(this);
__main_frmfileopen.name = "__main_frmfileopen";
__main_frmfileopen.Text = "Tonight's Sky";
__main_frmfileopen.BackColor = System.Drawing.Color.FromArgb(-2302756);
__main_frmfileopen.graphics.FillRectangle(new System.Drawing.SolidBrush(__main_frmfileopen.BackColor),0,0,__main_frmfileopen.Width,__main_frmfileopen.Height);__main_frmfileopen.AddEvents();
htControls.Add ("__main_frmfileopen",__main_frmfileopen);
__main_imagebutton27 = new Dbasic.EnhancedControls.CEnhancedImageButton(this);
__main_imagebutton27.name = "__main_imagebutton27";
__main_imagebutton27.Left = (int)0;
__main_imagebutton27.Top = (int)0;
__main_imagebutton27.Width = (int)242;
__main_imagebutton27.Height = (int)20;
__main_imagebutton27.Text = "Local Show Files";
__main_imagebutton27.BackColor = System.Drawing.Color.FromArgb(-2830136);
__main_imagebutton27.ForeColor = System.Drawing.Color.FromArgb(-1);
__main_imagebutton27.imageMode = "cStretchImage";
__main_imagebutton27.Transparent = bool.Parse("false".ToString().ToLower(cul));
__main_imagebutton27.Enabled = bool.Parse("false".ToString().ToLower(cul));
__main_imagebutton27.Visible = bool.Parse("true".ToString().ToLower(cul));
__main_imagebutton27.MyBitmap = Other.GetBitmapFromResource("b4p.black.gif");
__main_imagebutton27.Font = new System.Drawing.Font(__main_imagebutton27.Font.Name,9f,__main_imagebutton27.Font.Style);
__main_imagebutton27.AddEvents();
__main_frmfileopen.Controls.Add(__main_imagebutton27);
htControls.Add ("__main_imagebutton27",__main_imagebutton27);
// A plain list registered by name, so Other.FileSearch can fill it given "__main_alfiles".
__main_alfiles = new System.Collections.ArrayList();
htControls.Add ("__main_alfiles",__main_alfiles);
__main_lstfiles = new Dbasic.EnhancedControls.CEnhancedListBox(this);
__main_lstfiles.name = "__main_lstfiles";
__main_lstfiles.Left = (int)0;
__main_lstfiles.Top = (int)20;
__main_lstfiles.Width = (int)240;
__main_lstfiles.Height = (int)255;
__main_lstfiles.Text = "";
__main_lstfiles.BackColor = System.Drawing.Color.FromArgb(-12582912);
__main_lstfiles.ForeColor = System.Drawing.Color.FromArgb(-1);
__main_lstfiles.Enabled = bool.Parse("true".ToString().ToLower(cul));
__main_lstfiles.Visible = bool.Parse("true".ToString().ToLower(cul));
__main_lstfiles.Font = new System.Drawing.Font(__main_lstfiles.Font.Name,9f,__main_lstfiles.Font.Style);
__main_frmfileopen.Controls.Add(__main_lstfiles);
htControls.Add ("__main_lstfiles",__main_lstfiles);
__main_lstfiles.AddEvents();
__main_frmabout = new Dbasic.EnhancedControls.CEnhancedForm(this);
__main_frmabout.name = "__main_frmabout";
__main_frmabout.Text = "Tonight's Sky";
__main_frmabout.BackColor = System.Drawing.Color.FromArgb(-12582912);
__main_frmabout.graphics.FillRectangle(new System.Drawing.SolidBrush(__main_frmabout.BackColor),0,0,__main_frmabout.Width,__main_frmabout.Height);__main_frmabout.AddEvents();
htControls.Add ("__main_frmabout",__main_frmabout);
__main_lababout = new Dbasic.EnhancedControls.CEnhancedLabel(this);
__main_lababout.name = "__main_lababout";
__main_lababout.Left = (int)50;
__main_lababout.Top = (int)15;
__main_lababout.Width = (int)185;
__main_lababout.Height = (int)255;
__main_lababout.Text = "";
__main_lababout.BackColor = System.Drawing.Color.FromArgb(-12582912);
__main_lababout.ForeColor = System.Drawing.Color.FromArgb(-1);
__main_lababout.Enabled = bool.Parse("true".ToString().ToLower(cul));
__main_lababout.Visible = bool.Parse("true".ToString().ToLower(cul));
__main_lababout.Font = new System.Drawing.Font(__main_lababout.Font.Name,9f,__main_lababout.Font.Style);
__main_frmabout.Controls.Add(__main_lababout);
htControls.Add ("__main_lababout",__main_lababout);
__main_frmregistration = new Dbasic.EnhancedControls.CEnhancedForm(this);
__main_frmregistration.name = "__main_frmregistration";
__main_frmregistration.Text = "Tonight's Sky";
__main_frmregistration.BackColor = System.Drawing.Color.FromArgb(-2302756);
__main_frmregistration.graphics.FillRectangle(new System.Drawing.SolidBrush(__main_frmregistration.BackColor),0,0,__main_frmregistration.Width,__main_frmregistration.Height);__main_frmregistration.AddEvents();
htControls.Add ("__main_frmregistration",__main_frmregistration);
__main_buttregister = new Dbasic.EnhancedControls.CEnhancedButton(this);
__main_buttregister.name = "__main_buttregister";
__main_buttregister.Left = (int)180;
__main_buttregister.Top = (int)55;
__main_buttregister.Width = (int)35;
__main_buttregister.Height = (int)22;
__main_buttregister.Text = "OK";
__main_buttregister.BackColor = System.Drawing.Color.FromArgb(-2830136);
__main_buttregister.ForeColor = System.Drawing.Color.FromArgb(-16777216);
__main_buttregister.Enabled = bool.Parse("true".ToString().ToLower(cul));
__main_buttregister.Visible = bool.Parse("true".ToString().ToLower(cul));
__main_buttregister.Font = new System.Drawing.Font(__main_buttregister.Font.Name,9f,__main_buttregister.Font.Style);
__main_buttregister.AddEvents();
__main_frmregistration.Controls.Add(__main_buttregister);
htControls.Add ("__main_buttregister",__main_buttregister);
__main_txtregister = new Dbasic.EnhancedControls.CEnhancedTextBox(this);
__main_txtregister.name = "__main_txtregister";
__main_txtregister.Left = (int)25;
__main_txtregister.Top = (int)55;
__main_txtregister.Width = (int)145;
__main_txtregister.Height = (int)22;
__main_txtregister.Text = "torvetro";
__main_txtregister.BackColor = System.Drawing.Color.FromArgb(-1);
__main_txtregister.ForeColor = System.Drawing.Color.FromArgb(-16777216);
__main_txtregister.Enabled = bool.Parse("true".ToString().ToLower(cul));
__main_txtregister.Visible = bool.Parse("true".ToString().ToLower(cul));
__main_txtregister.Font = new System.Drawing.Font(__main_txtregister.Font.Name,9f,__main_txtregister.Font.Style);
__main_txtregister.multiline = bool.Parse("false".ToString().ToLower(cul));
__main_txtregister.AddEvents();
__main_frmregistration.Controls.Add(__main_txtregister);
htControls.Add ("__main_txtregister",__main_txtregister);
__main_label9 = new Dbasic.EnhancedControls.CEnhancedLabel(this);
__main_label9.name = "__main_label9";
__main_label9.Left = (int)0;
__main_label9.Top = (int)0;
__main_label9.Width = (int)240;
__main_label9.Height = (int)20;
__main_label9.Text = " Tonight's Sky Registration";
__main_label9.BackColor = System.Drawing.Color.FromArgb(-12582912);
__main_label9.ForeColor = System.Drawing.Color.FromArgb(-1);
__main_label9.Enabled = bool.Parse("true".ToString().ToLower(cul));
__main_label9.Visible = bool.Parse("true".ToString().ToLower(cul));
__main_label9.Font = new System.Drawing.Font(__main_label9.Font.Name,11f,__main_label9.Font.Style);
__main_frmregistration.Controls.Add(__main_label9);
htControls.Add ("__main_label9",__main_label9);
// Main form: banner, image area, month/year row, play controls and menus.
__main_frmmain = new Dbasic.EnhancedControls.CEnhancedForm(this);
__main_frmmain.name = "__main_frmmain";
__main_frmmain.Text = "Tonight's Sky";
__main_frmmain.BackColor = System.Drawing.Color.FromArgb(-8703695);
__main_frmmain.graphics.FillRectangle(new System.Drawing.SolidBrush(__main_frmmain.BackColor),0,0,__main_frmmain.Width,__main_frmmain.Height);__main_frmmain.AddEvents();
htControls.Add ("__main_frmmain",__main_frmmain);
__main_labban = new Dbasic.EnhancedControls.CEnhancedLabel(this);
__main_labban.name = "__main_labban";
__main_labban.Left = (int)0;
__main_labban.Top = (int)163;
__main_labban.Width = (int)485;
__main_labban.Height = (int)14;
__main_labban.Text = "";
__main_labban.BackColor = System.Drawing.Color.FromArgb(-16777216);
__main_labban.ForeColor = System.Drawing.Color.FromArgb(-1);
__main_labban.Enabled = bool.Parse("true".ToString().ToLower(cul));
__main_labban.Visible = bool.Parse("true".ToString().ToLower(cul));
__main_labban.Font = new System.Drawing.Font(__main_labban.Font.Name,8f,__main_labban.Font.Style);
__main_frmmain.Controls.Add(__main_labban);
htControls.Add ("__main_labban",__main_labban);
__main_timerbanner = new Dbasic.EnhancedControls.CEnhancedTimer(this);
__main_timerbanner.name = "__main_timerbanner";
// The banner timer starts off; __main_app_start turns it on, and each tick fires every 200 ms.
__main_timerbanner.Enabled = bool.Parse("false".ToString().ToLower(cul));
__main_timerbanner.Interval = (int)200;
__main_timerbanner.AddEvents();
htControls.Add ("__main_timerbanner",__main_timerbanner);
__main_buttfileload = new Dbasic.EnhancedControls.CEnhancedImageButton(this);
__main_buttfileload.name = "__main_buttfileload";
__main_buttfileload.Left = (int)80;
__main_buttfileload.Top = (int)230;
__main_buttfileload.Width = (int)20;
__main_buttfileload.Height = (int)18;
__main_buttfileload.Text = "L";
__main_buttfileload.BackColor = System.Drawing.Color.FromArgb(-2830136);
__main_buttfileload.ForeColor = System.Drawing.Color.FromArgb(-1);
__main_buttfileload.imageMode = "cStretchImage";
__main_buttfileload.Transparent = bool.Parse("false".ToString().ToLower(cul));
__main_buttfileload.Enabled = bool.Parse("true".ToString().ToLower(cul));
// Starts hidden. It appears after a myshows file is picked and hides again on any month or year
// change.
__main_buttfileload.Visible = bool.Parse("false".ToString().ToLower(cul));
__main_buttfileload.MyBitmap = Other.GetBitmapFromResource("b4p.led-b.gif");
__main_buttfileload.Font = new System.Drawing.Font(__main_buttfileload.Font.Name,9f,__main_buttfileload.Font.Style);
__main_buttfileload.AddEvents();
__main_frmmain.Controls.Add(__main_buttfileload);
htControls.Add ("__main_buttfileload",__main_buttfileload);
__main_buttstatus = new Dbasic.EnhancedControls.CEnhancedImageButton(this);
__main_buttstatus.name = "__main_buttstatus";
__main_buttstatus.Left = (int)80;
__main_buttstatus.Top = (int)247;
__main_buttstatus.Width = (int)20;
__main_buttstatus.Height = (int)21;
__main_buttstatus.Text = "";
__main_buttstatus.BackColor = System.Drawing.Color.FromArgb(-2830136);
__main_buttstatus.ForeColor = System.Drawing.Color.FromArgb(-16777216);
__main_buttstatus.imageMode = "cStretchImage";
__main_buttstatus.Transparent = bool.Parse("false".ToString().ToLower(cul));
__main_buttstatus.Enabled = bool.Parse("true".ToString().ToLower(cul));
__main_buttstatus.Visible = bool.Parse("true".ToString().ToLower(cul));
__main_buttstatus.MyBitmap = Other.GetBitmapFromResource("b4p.led-y.gif");
__main_buttstatus.Font = new System.Drawing.Font(__main_buttstatus.Font.Name,9f,__main_buttstatus.Font.Style);
__main_buttstatus.AddEvents();
__main_frmmain.Controls.Add(__main_buttstatus);
htControls.Add ("__main_buttstatus",__main_buttstatus);
__main_imgscreen = new Dbasic.EnhancedControls.CEnhancedImage(this);
__main_imgscreen.name = "__main_imgscreen";
__main_imgscreen.Left = (int)0;
__main_imgscreen.Top = (int)0;
__main_imgscreen.Width = (int)240;
__main_imgscreen.Height = (int)145;
__main_imgscreen.BackColor = System.Drawing.Color.FromArgb(-657956);
__main_imgscreen.Enabled = bool.Parse("true".ToString().ToLower(cul));
__main_imgscreen.Visible = bool.Parse("true".ToString().ToLower(cul));

__main_imgscreen.MyImageMode = "cCenterImage";
__main_imgscreen.AddEvents();
__main_frmmain.Controls.Add(__main_imgscreen);
htControls.Add ("__main_imgscreen",__main_imgscreen);
__main_buttonoffline = new Dbasic.EnhancedControls.CEnhancedImageButton(this);
__main_buttonoffline.name = "__main_buttonoffline";
__main_buttonoffline.Left = (int)0;
__main_buttonoffline.Top = (int)248;
__main_buttonoffline.Width = (int)60;
__main_buttonoffline.Height = (int)20;
__main_buttonoffline.Text = "offline";
__main_buttonoffline.BackColor = System.Drawing.Color.FromArgb(-2830136);
__main_buttonoffline.ForeColor = System.Drawing.Color.FromArgb(-32640);
__main_buttonoffline.imageMode = "cStretchImage";
__main_buttonoffline.Transparent = bool.Parse("false".ToString().ToLower(cul));
__main_buttonoffline.Enabled = bool.Parse("true".ToString().ToLower(cul));
__main_buttonoffline.Visible = bool.Parse("true".ToString().ToLower(cul));
__main_buttonoffline.MyBitmap = Other.GetBitmapFromResource("b4p.black.gif");
__main_buttonoffline.Font = new System.Drawing.Font(__main_buttonoffline.Font.Name,8f,__main_buttonoffline.Font.Style);
__main_buttonoffline.AddEvents();
__main_frmmain.Controls.Add(__main_buttonoffline);
htControls.Add ("__main_buttonoffline",__main_buttonoffline);
__main_buttstop = new Dbasic.EnhancedControls.CEnhancedImageButton(this);
__main_buttstop.name = "__main_buttstop";
__main_buttstop.Left = (int)60;
__main_buttstop.Top = (int)248;
__main_buttstop.Width = (int)20;
__main_buttstop.Height = (int)20;
__main_buttstop.Text = "";
__main_buttstop.BackColor = System.Drawing.Color.FromArgb(-2830136);
__main_buttstop.ForeColor = System.Drawing.Color.FromArgb(-1);
__main_buttstop.imageMode = "cStretchImage";
__main_buttstop.Transparent = bool.Parse("false".ToString().ToLower(cul));
// Stop starts disabled and is enabled only while a show plays in the embedded view.
__main_buttstop.Enabled = bool.Parse("false".ToString().ToLower(cul));
__main_buttstop.Visible = bool.Parse("true".ToString().ToLower(cul));
__main_buttstop.MyBitmap = Other.GetBitmapFromResource("b4p.stop.gif");
__main_buttstop.Font = new System.Drawing.Font(__main_buttstop.Font.Name,8f,__main_buttstop.Font.Style);
__main_buttstop.AddEvents();
__main_frmmain.Controls.Add(__main_buttstop);
htControls.Add ("__main_buttstop",__main_buttstop);
__main_buttfull = new Dbasic.EnhancedControls.CEnhancedImageButton(this);
__main_buttfull.name = "__main_buttfull";
__main_buttfull.Left = (int)120;
__main_buttfull.Top = (int)248;
__main_buttfull.Width = (int)120;
__main_buttfull.Height = (int)20;
__main_buttfull.Text = "full screen";
__main_buttfull.BackColor = System.Drawing.Color.FromArgb(-2830136);
__main_buttfull.ForeColor = System.Drawing.Color.FromArgb(-32640);
__main_buttfull.imageMode = "cStretchImage";
__main_buttfull.Transparent = bool.Parse("false".ToString().ToLower(cul));
__main_buttfull.Enabled = bool.Parse("true".ToString().ToLower(cul));
__main_buttfull.Visible = bool.Parse("true".ToString().ToLower(cul));
__main_buttfull.MyBitmap = Other.GetBitmapFromResource("b4p.black.gif");
__main_buttfull.Font = new System.Drawing.Font(__main_buttfull.Font.Name,8f,__main_buttfull.Font.Style);
__main_buttfull.AddEvents();
__main_frmmain.Controls.Add(__main_buttfull);
htControls.Add ("__main_buttfull",__main_buttfull);
__main_cmdthis = new Dbasic.EnhancedControls.CEnhancedImageButton(this);
__main_cmdthis.name = "__main_cmdthis";
__main_cmdthis.Left = (int)150;
__main_cmdthis.Top = (int)144;
__main_cmdthis.Width = (int)91;
__main_cmdthis.Height = (int)22;
__main_cmdthis.Text = "this month";
__main_cmdthis.BackColor = System.Drawing.Color.FromArgb(-8388608);
__main_cmdthis.ForeColor = System.Drawing.Color.FromArgb(-32640);
__main_cmdthis.imageMode = "cStretchImage";
__main_cmdthis.Transparent = bool.Parse("false".ToString().ToLower(cul));
__main_cmdthis.Enabled = bool.Parse("true".ToString().ToLower(cul));
__main_cmdthis.Visible = bool.Parse("true".ToString().ToLower(cul));
__main_cmdthis.MyBitmap = Other.GetBitmapFromResource("b4p.black.gif");
__main_cmdthis.Font = new System.Drawing.Font(__main_cmdthis.Font.Name,8f,__main_cmdthis.Font.Style);
__main_cmdthis.AddEvents();
__main_frmmain.Controls.Add(__main_cmdthis);
htControls.Add ("__main_cmdthis",__main_cmdthis);
__main_cmbyear = new Dbasic.EnhancedControls.CEnhancedCombo(this);
__main_cmbyear.name = "__main_cmbyear";
__main_cmbyear.Left = (int)90;
__main_cmbyear.Top = (int)144;
__main_cmbyear.Width = (int)60;
__main_cmbyear.Height = (int)22;
__main_cmbyear.Text = "";
__main_cmbyear.BackColor = System.Drawing.Color.FromArgb(-8372160);
__main_cmbyear.ForeColor = System.Drawing.Color.FromArgb(-1);
__main_cmbyear.Enabled = bool.Parse("true".ToString().ToLower(cul));
__main_cmbyear.Visible = bool.Parse("true".ToString().ToLower(cul));
__main_cmbyear.Font = new System.Drawing.Font(__main_cmbyear.Font.Name,9f,__main_cmbyear.Font.Style);
__main_frmmain.Controls.Add(__main_cmbyear);
htControls.Add ("__main_cmbyear",__main_cmbyear);__main_cmbyear.AddEvents();
__main_cmbmonth = new Dbasic.EnhancedControls.CEnhancedCombo(this);
__main_cmbmonth.name = "__main_cmbmonth";
__main_cmbmonth.Left = (int)0;
__main_cmbmonth.Top = (int)144;
__main_cmbmonth.Width = (int)91;
__main_cmbmonth.Height = (int)22;
__main_cmbmonth.Text = "";
__main_cmbmonth.BackColor = System.Drawing.Color.FromArgb(-8372160);
__main_cmbmonth.ForeColor = System.Drawing.Color.FromArgb(-1);
__main_cmbmonth.Enabled = bool.Parse("true".ToString().ToLower(cul));
__main_cmbmonth.Visible = bool.Parse("true".ToString().ToLower(cul));
__main_cmbmonth.Font = new System.Drawing.Font(__main_cmbmonth.Font.Name,9f,__main_cmbmonth.Font.Style);
// Calendar order matters: index 0 is January, which __main_cmdthis_click and the show-number
// formula rely on.
__main_cmbmonth.Items.Add("January");
__main_cmbmonth.Items.Add("February");
__main_cmbmonth.Items.Add("March");
__main_cmbmonth.Items.Add("April");
__main_cmbmonth.Items.Add("May");
__main_cmbmonth.Items.Add("June");
__main_cmbmonth.Items.Add("July");
__main_cmbmonth.Items.Add("August");
__main_cmbmonth.Items.Add("September");
__main_cmbmonth.Items.Add("October");
__main_cmbmonth.Items.Add("November");
__main_cmbmonth.Items.Add("December");
__main_frmmain.Controls.Add(__main_cmbmonth);
htControls.Add ("__main_cmbmonth",__main_cmbmonth);__main_cmbmonth.AddEvents();
__main_buttstart = new Dbasic.EnhancedControls.CEnhancedImageButton(this);
__main_buttstart.name = "__main_buttstart";
__main_buttstart.Left = (int)101;
__main_buttstart.Top = (int)248;
__main_buttstart.Width = (int)20;
__main_buttstart.Height = (int)20;
__main_buttstart.Text = "";
__main_buttstart.BackColor = System.Drawing.Color.FromArgb(-2830136);
__main_buttstart.ForeColor = System.Drawing.Color.FromArgb(-32768);
__main_buttstart.imageMode = "cNormalImage";
__main_buttstart.Transparent = bool.Parse("false".ToString().ToLower(cul));
__main_buttstart.Enabled = bool.Parse("true".ToString().ToLower(cul));
__main_buttstart.Visible = bool.Parse("true".ToString().ToLower(cul));
__main_buttstart.MyBitmap = Other.GetBitmapFromResource("b4p.play.gif");
__main_buttstart.Font = new System.Drawing.Font(__main_buttstart.Font.Name,10f,__main_buttstart.Font.Style);
__main_buttstart.AddEvents();
__main_frmmain.Controls.Add(__main_buttstart);
htControls.Add ("__main_buttstart",__main_buttstart);
__main_timerreg = new Dbasic.EnhancedControls.CEnhancedTimer(this);
__main_timerreg.name = "__main_timerreg";
__main_timerreg.Enabled = bool.Parse("false".ToString().ToLower(cul));
// 60000 ms makes the registration reminder once a minute. It starts off and is turned on by
// __main_registration or __main_mnuregister_click.
__main_timerreg.Interval = (int)60000;
__main_timerreg.AddEvents();
htControls.Add ("__main_timerreg",__main_timerreg);
// The top-level Program menu, attached to the main form; the items below attach to it by name.
__main_mnumenu = new Dbasic.EnhancedControls.CEnhancedMenu(this);
__main_mnumenu.name = "__main_mnumenu";
__main_mnumenu.Text = "Program";
__main_mnumenu.Enabled = bool.Parse("true".ToString().ToLower(cul));
__main_mnumenu.Checked = bool.Parse("false".ToString().ToLower(cul));
__main_mnumenu.AddToObject("__main_frmmain");
__main_mnumenu.AddEvents();
htControls.Add ("__main_mnumenu",__main_mnumenu);
__main_mnuabout = new Dbasic.EnhancedControls.CEnhancedMenu(this);
__main_mnuabout.name = "__main_mnuabout";
__main_mnuabout.Text = "About";
__main_mnuabout.Enabled = bool.Parse("true".ToString().ToLower(cul));
__main_mnuabout.Checked = bool.Parse("false".ToString().ToLower(cul));
__main_mnuabout.AddToObject("__main_mnumenu");
__main_mnuabout.AddEvents();
htControls.Add ("__main_mnuabout",__main_mnuabout);
__main_mnuregister = new Dbasic.EnhancedControls.CEnhancedMenu(this);
__main_mnuregister.name = "__main_mnuregister";
__main_mnuregister.Text = "Registration";
__main_mnuregister.Enabled = bool.Parse("true".ToString().ToLower(cul));
__main_mnuregister.Checked = bool.Parse("false".ToString().ToLower(cul));
__main_mnuregister.AddToObject("__main_mnumenu");
__main_mnuregister.AddEvents();
htControls.Add ("__main_mnuregister",__main_mnuregister);
__main_mnusep1 = new Dbasic.EnhancedControls.CEnhancedMenu(this);
__main_mnusep1.name = "__main_mnusep1";
// An item whose text is "-" is drawn as a separator line in the menu.
__main_mnusep1.Text = "-";
__main_mnusep1.Enabled = bool.Parse("true".ToString().ToLower(cul));
__main_mnusep1.Checked = bool.Parse("false".ToString().ToLower(cul));
__main_mnusep1.AddToObject("__main_mnumenu");
__main_mnusep1.AddEvents();
htControls.Add ("__main_mnusep1",__main_mnusep1);
__main_mnuopen = new Dbasic.EnhancedControls.CEnhancedMenu(this);
__main_mnuopen.name = "__main_mnuopen";
__main_mnuopen.Text = "Open Local Flash";
__main_mnuopen.Enabled = bool.Parse("true".ToString().ToLower(cul));
__main_mnuopen.Checked = bool.Parse("false".ToString().ToLower(cul));
__main_mnuopen.AddToObject("__main_mnumenu");
__main_mnuopen.AddEvents();
htControls.Add ("__main_mnuopen",__main_mnuopen);
__main_mnusep2 = new Dbasic.EnhancedControls.CEnhancedMenu(this);
__main_mnusep2.name = "__main_mnusep2";
__main_mnusep2.Text = "-";
__main_mnusep2.Enabled = bool.Parse("true".ToString().ToLower(cul));
__main_mnusep2.Checked = bool.Parse("false".ToString().ToLower(cul));
__main_mnusep2.AddToObject("__main_mnumenu");
__main_mnusep2.AddEvents();
htControls.Add ("__main_mnusep2",__main_mnusep2);
__main_mnuexit = new Dbasic.EnhancedControls.CEnhancedMenu(this);
__main_mnuexit.name = "__main_mnuexit";
__main_mnuexit.Text = "Exit";
__main_mnuexit.Enabled = bool.Parse("true".ToString().ToLower(cul));
__main_mnuexit.Checked = bool.Parse("false".ToString().ToLower(cul));
__main_mnuexit.AddToObject("__main_mnumenu");
__main_mnuexit.AddEvents();
htControls.Add ("__main_mnuexit",__main_mnuexit);
__main_mnusystem = new Dbasic.EnhancedControls.CEnhancedMenu(this);
__main_mnusystem.name = "__main_mnusystem";
__main_mnusystem.Text = "System";
__main_mnusystem.Enabled = bool.Parse("true".ToString().ToLower(cul));
__main_mnusystem.Checked = bool.Parse("false".ToString().ToLower(cul));
__main_mnusystem.AddToObject("__main_frmmain");
__main_mnusystem.AddEvents();
htControls.Add ("__main_mnusystem",__main_mnusystem);
__main_mnubacklight = new Dbasic.EnhancedControls.CEnhancedMenu(this);
__main_mnubacklight.name = "__main_mnubacklight";
__main_mnubacklight.Text = "Force Backlight ON";
__main_mnubacklight.Enabled = bool.Parse("true".ToString().ToLower(cul));
// Starts checked to match the backlight being forced on at startup.
__main_mnubacklight.Checked = bool.Parse("true".ToString().ToLower(cul));
__main_mnubacklight.AddToObject("__main_mnusystem");
__main_mnubacklight.AddEvents();
htControls.Add ("__main_mnubacklight",__main_mnubacklight);
__main_mnuminimize = new Dbasic.EnhancedControls.CEnhancedMenu(this);
__main_mnuminimize.name = "__main_mnuminimize";
__main_mnuminimize.Text = "Minimize";
__main_mnuminimize.Enabled = bool.Parse("true".ToString().ToLower(cul));
__main_mnuminimize.Checked = bool.Parse("false".ToString().ToLower(cul));
__main_mnuminimize.AddToObject("__main_mnusystem");
__main_mnuminimize.AddEvents();
htControls.Add ("__main_mnuminimize",__main_mnuminimize);
}
	}
}
