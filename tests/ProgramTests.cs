/*
 * Runs the whole program through the Tsky harness, one job per test. Each test builds a Tsky with
 * the show files it needs, then reads and changes controls by name through C inside Do. It clicks
 * menus and buttons with Click, passing answers for any input or message boxes that open; the
 * message texts come back as an array. Expected show names and year lists are composed from
 * today's clock. Tests that watch the HTML view take LogMark before the action and compare the log
 * lines written after it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dbasic.EnhancedControls;
using Microsoft.Win32;
using Xunit;

// The program's jobs, each through its own controls, menus and message boxes.
public class ProgramTests
{
    /// <summary>
    /// Show is today's two-digit-year offline name: month march with year 06 gives
    /// shows\tonightsky_march06.swf. Tests that create the file swap the backslash for '/'.
    /// </summary>
    static readonly DateTime Now = DateTime.Now;
    static readonly string Month = Now.ToString("MMMM", Dbasic.b4p.cul).ToLower();
    static readonly string Show = "shows\\tonightsky_" + Month + Now.ToString("yy") + ".swf";
    /// <summary>
    /// The log line expected when a show starts: the view is sent to index.htm in the program
    /// folder.
    /// </summary>
    static readonly string Navigate = "htmlview: navigate file://" + Tsky.Dir + "/index.htm";

    static string Banner(Tsky t) { return t.Do(() => t.C<Label>("labban").Text); }

    static void WaitBanner(Tsky t, string show) { Tsky.Wait(() => Banner(t).Contains(show)); }

    // The light's colour: its green part is full, its red part tells yellow from green.
    static string Led(Tsky t)
    {
        // Reads pixel (5,5) of the status bitmap. Yellow and green both have green above 200 and
        // blue below 50, and red above 200 tells yellow. Any other colour returns its text, so a
        // failed assertion shows it.
        Color c = t.Do(() => t.C<CEnhancedImageButton>("buttstatus").MyBitmap.GetPixel(5, 5));
        return c.G > 200 && c.B < 50 ? (c.R > 200 ? "yellow" : "green") : c.ToString();
    }

    static bool On(Tsky t, string name) { return t.Do(() => t.C<Button>(name).Enabled); }

    static bool Ticking(Tsky t, string name) { return t.Do(() => t.C<Timer>(name).Enabled); }

    static void Pick(Tsky t, int month, string year)
    {
        t.Do(() => { t.C<ComboBox>("cmbyear").SelectedItem = year; t.C<ComboBox>("cmbmonth").SelectedIndex = month; });
    }

    [Fact]
    public void Start_ComesUpOnTodaysMonthOfflineWithTheBannerScrolling()
    {
        using (Tsky t = new Tsky())
        {
            // The month list counts from 0, so the current month sits at Month - 1.
            Assert.Equal(Now.Month - 1, t.Do(() => t.C<ComboBox>("cmbmonth").SelectedIndex));
            Assert.Equal(Now.Year.ToString(), t.Do(() => t.C<ComboBox>("cmbyear").Text));
            Assert.Equal("offline", t.Do(() => t.C<Button>("buttonoffline").Text));
            Assert.NotNull(t.Do(() => t.C<CEnhancedImage>("imgscreen").MyBitmap));
            Assert.Equal(Color.FromArgb(128, 128, 128), t.Do(() => ((Bitmap)t.P.mainForm.BackgroundImage).GetPixel(120, 200)));
            string first = Banner(t);
            WaitBanner(t, "shows\\tonights_sky_" + Month + "_" + Now.Year + ".swf");
            // The banner must change on its own while its timer runs.
            Tsky.Wait(() => Banner(t) != first);
            // As many ticks as the banner has characters bring it round to where it was.
            string[] round = t.Do(() =>
            {
                // The timer is stopped so that only the direct calls below move the banner. The
                // tick sub is taken from htSubs under its __main_ name and invoked with no
                // arguments, as RunSub does for an event without values.
                t.C<Timer>("timerbanner").Stop();
                t.C<Button>("cmdthis").PerformClick();
                Delegate tick = (Delegate)t.P.htSubs["__main_timerbanner_tick"];
                tick.DynamicInvoke();
                string before = t.C<Label>("labban").Text;
                for (int i = 0; i < before.Length; i++) tick.DynamicInvoke();
                return new[] { before, t.C<Label>("labban").Text };
            });
            Assert.Equal(round[0], round[1]);
            // Starting the program leaves a myshows folder in the program folder.
            Assert.True(Directory.Exists(Path.Combine(Tsky.Dir, "myshows")));
        }
    }

    [Fact]
    public void YearList_RunsFrom2005ToThisYearAndOneMoreInDecember()
    {
        using (Tsky t = new Tsky())
        {
            // In December the list reaches next year. A last year L gives L - 2004 entries, so
            // 2007 gives 3: 2005, 2006 and 2007.
            int last = Now.Month == 12 ? Now.Year + 1 : Now.Year;
            Assert.Equal(Enumerable.Range(2005, last - 2004).Select(y => y.ToString()), t.Do(() => t.C<ComboBox>("cmbyear").Items.Cast<string>().ToArray()));
        }
    }

    [Fact]
    public void PickingAMonthOrYear_ComposesTheShowAgainAndHidesTheLocalMarker()
    {
        using (Tsky t = new Tsky("myshows/a.swf"))
        {
            // Closing the open form with its default pick selects a local show, which makes the
            // marker button buttfileload visible.
            t.Click("mnuopen");
            t.Do(() => t.C<Form>("frmfileopen").Close());
            Assert.True(t.Do(() => t.C<Button>("buttfileload").Visible));
            t.Do(() => { t.C<ComboBox>("cmbmonth").SelectedIndex = 2; });
            WaitBanner(t, "shows\\tonights_sky_march_" + Now.Year + ".swf");
            Assert.False(t.Do(() => t.C<Button>("buttfileload").Visible));
            t.Do(() => { t.C<ComboBox>("cmbyear").SelectedItem = "2006"; });
            WaitBanner(t, "shows\\tonights_sky_march_2006.swf");
        }
    }

    [Fact]
    public void ShowName_TriesTheThreeOfflineNamesThenTheOnlineNumber()
    {
        // Only these three files exist. March 2006 finds the two-digit-year name first, April
        // finds the full-year name, and May has neither, so the banner shows the name with '_'
        // before the year. Online, the number is month index + 12 × (year - 2005) - 5: July 2005
        // (index 6) gives 1, and January 2006 (index 0) gives 12 - 5 = 7.
        using (Tsky t = new Tsky("shows/tonightsky_march06.swf", "shows/tonights_sky_march2006.swf", "shows/tonights_sky_april2006.swf"))
        {
            Pick(t, 2, "2006");
            WaitBanner(t, "shows\\tonightsky_march06.swf");
            Pick(t, 3, "2006");
            WaitBanner(t, "shows\\tonights_sky_april2006.swf");
            Pick(t, 4, "2006");
            WaitBanner(t, "shows\\tonights_sky_may_2006.swf");
            t.Click("buttonoffline");
            Pick(t, 6, "2005");
            WaitBanner(t, "/db/1/movie.swf");
            Pick(t, 0, "2006");
            WaitBanner(t, "/db/7/movie.swf");
        }
    }

    [Fact]
    public void ThisMonth_GoesBackToTodaysMonthAndYear()
    {
        using (Tsky t = new Tsky())
        {
            // Now.Month % 12 is next month's index, with December wrapping to January (0), so the
            // pick always differs from today's month.
            Pick(t, Now.Month % 12, "2007");
            t.Click("cmdthis");
            Assert.Equal(Now.Month - 1, t.Do(() => t.C<ComboBox>("cmbmonth").SelectedIndex));
            Assert.Equal(Now.Year.ToString(), t.Do(() => t.C<ComboBox>("cmbyear").Text));
        }
    }

    [Fact]
    public void OnlineOffline_FlipsTheModeItsLabelAndTheShow()
    {
        using (Tsky t = new Tsky())
        {
            t.Click("buttonoffline");
            Assert.Equal("online", t.Do(() => t.C<Button>("buttonoffline").Text));
            // The same online number as above, worked out for today's month and year.
            WaitBanner(t, "http://hubblesite.org/explore_astronomy/tonights_sky/db/" + (Now.Month - 1 + 12 * (Now.Year - 2005) - 5) + "/movie.swf");
            t.Click("buttonoffline");
            Assert.Equal("offline", t.Do(() => t.C<Button>("buttonoffline").Text));
            WaitBanner(t, "shows\\tonights_sky_");
        }
    }

    [Fact]
    public void Play_WritesIndexAndSendsTheSmallViewThere()
    {
        using (Tsky t = new Tsky(Show.Replace('\\', '/')))
        {
            long mark = Tsky.LogMark;
            t.Click("buttstart");
            Assert.Contains("value=\"" + Show + "\"", File.ReadAllText(Path.Combine(Tsky.Dir, "index.htm")));
            // Starting a show clears the view and then sends it to index.htm, whose value holds
            // the show's path with backslashes.
            Assert.Equal(new[] { "htmlview: clear", Navigate }, Tsky.LogSince(mark));
            Assert.Equal("green", Led(t));
            Assert.True(On(t, "buttstop"));
            Assert.False(On(t, "buttstart"));
            Assert.False(On(t, "buttonoffline"));
            // While a show plays, the banner timer stops and the banner shows the show's name
            // after one space.
            Assert.False(Ticking(t, "timerbanner"));
            Assert.Equal(" " + Show, Banner(t));
        }
    }

    [Fact]
    public void Play_RefusesShowsBeforeJuly2005AndMissingFiles()
    {
        using (Tsky t = new Tsky())
        {
            // Index 5 of 2005 is June, before the first show. July with no file is reported
            // missing. Online, the full-screen button also refuses June 2005, and no index.htm
            // gets written.
            Pick(t, 5, "2005");
            Assert.Equal(new[] { "The first available show is of July 2005" }, t.Click("buttstart", "OK"));
            Pick(t, 6, "2005");
            Assert.Equal(new[] { "Show not found or not yet available." }, t.Click("buttstart", "OK"));
            t.Click("buttonoffline");
            Pick(t, 5, "2005");
            Assert.Equal(new[] { "The first available show is of July 2005" }, t.Click("buttfull", "OK"));
            Assert.True(On(t, "buttstart"));
            Assert.False(File.Exists(Path.Combine(Tsky.Dir, "index.htm")));
        }
    }

    [Fact]
    public void Stop_ClearsTheViewAndSetsTheButtonsBack()
    {
        using (Tsky t = new Tsky(Show.Replace('\\', '/')))
        {
            t.Click("buttstart");
            long mark = Tsky.LogMark;
            t.Click("buttstop");
            Assert.Equal(new[] { "htmlview: clear" }, Tsky.LogSince(mark));
            Assert.Equal("yellow", Led(t));
            Assert.False(On(t, "buttstop"));
            Assert.True(On(t, "buttstart"));
            Assert.True(On(t, "buttonoffline"));
            Assert.True(Ticking(t, "timerbanner"));
        }
    }

    [Fact]
    public void FullScreen_OpensTheFormWithItsViewAndItsXButtonSetsBack()
    {
        using (Tsky t = new Tsky(Show.Replace('\\', '/')))
        {
            Form full = t.C<Form>("frmhtml");
            long mark = Tsky.LogMark;
            t.Click("buttfull");
            Assert.True(t.Do(() => full.Visible));
            // The log holds two clears before the navigate.
            Assert.Equal(new[] { "htmlview: clear", "htmlview: clear", Navigate }, Tsky.LogSince(mark));
            Assert.Contains("value=\"" + Show + "\"", File.ReadAllText(Path.Combine(Tsky.Dir, "index.htm")));
            mark = Tsky.LogMark;
            t.Click("buttclosels");
            Assert.Equal(new[] { "htmlview: clear" }, Tsky.LogSince(mark));
            // The full-screen form is hidden, not disposed, as CEnhancedForm does with a form
            // other than the main form, so it can be shown again.
            Assert.False(t.Do(() => full.Visible));
            Assert.False(t.Do(() => full.IsDisposed));
            Assert.True(On(t, "buttstart"));
            Assert.False(On(t, "buttstop"));
            Assert.True(Ticking(t, "timerbanner"));
            Assert.Equal("yellow", Led(t));
        }
    }

    [Fact]
    public void OpenLocalFlash_ListsSortedShowsAndThePickBecomesTheShow()
    {
        using (Tsky t = new Tsky("myshows/b.swf", "myshows/C.swf", "myshows/a.swf", "myshows/notes.txt"))
        {
            Form list = t.C<Form>("frmfileopen");
            t.Click("mnuopen");
            Assert.True(t.Do(() => list.Visible));
            // Only .swf files are listed, ordered without regard to case, and the first is
            // selected.
            Assert.Equal(new[] { "a.swf", "b.swf", "C.swf" }, t.Do(() => t.C<ListBox>("lstfiles").Items.Cast<string>().ToArray()));
            Assert.Equal(0, t.Do(() => t.C<ListBox>("lstfiles").SelectedIndex));
            t.Do(() => { t.C<ListBox>("lstfiles").SelectedIndex = 1; list.Close(); });
            WaitBanner(t, "myshows\\b.swf (offline)");
            Assert.True(t.Do(() => t.C<Button>("buttfileload").Visible));
            t.Click("mnuopen");
            // Closing with nothing selected keeps the show already chosen.
            t.Do(() => { t.C<ListBox>("lstfiles").SelectedIndex = -1; list.Close(); });
            Assert.False(t.Do(() => list.Visible));
            WaitBanner(t, "myshows\\b.swf (offline)");
        }
    }

    [Fact]
    public void StatusButtonAndLocalMarker_ExplainThemselves()
    {
        using (Tsky t = new Tsky("myshows/a.swf"))
        {
            // The status button and the local marker each answer a click with one message.
            Assert.Equal(new[] { "Orange when playback is stopped, green when playing." }, t.Click("buttstatus", "OK"));
            t.Click("mnuopen");
            t.Do(() => t.C<Form>("frmfileopen").Close());
            Assert.Equal(new[] { "When visible, a local flash show is selected." }, t.Click("buttfileload", "OK"));
        }
    }

    [Fact]
    public void About_ShowsItsTextAndIconAndComesBackAfterClosing()
    {
        using (Tsky t = new Tsky())
        {
            Form about = t.C<Form>("frmabout");
            t.Click("mnuabout");
            Assert.True(t.Do(() => about.Visible));
            string text = t.Do(() => t.C<Label>("lababout").Text);
            Assert.Contains(" for the Desktop\r\n", text);
            Assert.Contains(".NET Ver " + Environment.Version + "\r\n", text);
            Assert.Equal(Color.FromArgb(128, 128, 128), t.Do(() => ((Bitmap)about.BackgroundImage).GetPixel(26, 31)));
            Assert.Equal(Color.FromArgb(64, 0, 0), t.Do(() => ((Bitmap)about.BackgroundImage).GetPixel(45, 31)));
            // The about form also hides on close instead of being disposed, so mnuabout shows it
            // again.
            t.Do(() => about.Close());
            Assert.False(t.Do(() => about.Visible || about.IsDisposed));
            t.Click("mnuabout");
            Assert.True(t.Do(() => about.Visible));
        }
    }

    [Fact]
    public void Registration_AWrongKeyOrCancelStartsTheMinuteReminder()
    {
        using (Tsky t = new Tsky())
        {
            // The input box gets the text and the message box gets OK. A wrong key starts the
            // reminder timer at 60000 ms, one minute.
            Assert.Equal(new[] { "Wrong registration key!" }, t.Click("mnuregister", "not the key", "OK"));
            Assert.True(Ticking(t, "timerreg"));
            Assert.Equal(60000, t.Do(() => t.C<Timer>("timerreg").Interval));
            t.Do(() => { t.C<Timer>("timerreg").Enabled = false; });
            // Cancel shows no message but starts the reminder as well.
            Assert.Empty(t.Click("mnuregister", "Cancel"));
            Assert.True(Ticking(t, "timerreg"));
            Assert.True(t.Do(() => t.C<MenuItem>("mnuregister").Enabled));
            // A short interval makes the reminder fire within the test. Once its box is answered,
            // the timer runs again.
            t.Do(() => { t.C<Timer>("timerreg").Interval = 100; });
            Assert.StartsWith("Please register ", t.Answer("OK"));
            Tsky.Wait(() => Ticking(t, "timerreg"));
        }
    }

    [Fact]
    public void RegistrationCheck_WithNoStoredOwnerStartsTheReminder()
    {
        using (Tsky t = new Tsky())
        {
            Assert.False(Ticking(t, "timerreg"));
            // Calls the registration sub straight from htSubs as a no-argument delegate, with no
            // owner stored.
            t.Do(() => ((Dbasic.b4p.del0)t.P.htSubs["__main_registration"])());
            Assert.True(Ticking(t, "timerreg"));
            Assert.True(t.Do(() => t.C<MenuItem>("mnuregister").Enabled));
        }
    }

    [Fact]
    public void Exit_AsksFirstAndOnYesStoresThePathAndEnds()
    {
        using (Tsky t = new Tsky())
        {
            // No leaves the program running. Yes stores the program's path under the current
            // user's registry key, and the program then empties htControls and htStreams and
            // disposes its other forms.
            Assert.StartsWith("Sure to close ", Assert.Single(t.Click("mnuexit", "No")));
            Assert.True(t.Do(() => t.P.mainForm.Visible));
            Form about = t.C<Form>("frmabout");
            t.Click("mnuexit", "Yes");
            Tsky.Wait(() => t.Ended);
            using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\ZalroVia\\Tsky"))
                Assert.Equal(Tsky.Dir + "\\tsky.exe", key.GetValue("Path"));
            Assert.Empty(t.P.htControls);
            Assert.Empty(t.P.htStreams);
            Assert.True(about.IsDisposed);
        }
    }

    [Fact]
    public void SystemMenu_FlipsTheBacklightCheckAndMinimizes()
    {
        using (Tsky t = new Tsky())
        {
            MenuItem backlight = t.C<MenuItem>("mnubacklight");
            Assert.True(t.Do(() => backlight.Checked));
            // The check flips on each click.
            t.Click("mnubacklight");
            Assert.False(t.Do(() => backlight.Checked));
            t.Click("mnubacklight");
            Assert.True(t.Do(() => backlight.Checked));
            t.Click("mnuminimize");
            Tsky.Wait(() => t.Do(() => t.P.mainForm.WindowState) == FormWindowState.Minimized);
        }
    }

    [Fact]
    public void TrayIconClick_ShowsTheMainFormAgain()
    {
        using (Tsky t = new Tsky())
        {
            t.Click("mnuminimize");
            Tsky.Wait(() => t.Do(() => t.P.mainForm.WindowState) == FormWindowState.Minimized);
            object icon = new object();
            t.Do(() =>
            {
                // A plain object takes the tray icon's place. MetapelEruim finds its name,
                // __main_ni, and runs __main_ni_click, which brings the main form back to normal.
                t.P.CEnhancedObject.htShemotAzamim.Add(icon, "__main_ni");
                t.P.CEnhancedObject.MetapelEruim(icon, EventArgs.Empty);
            });
            Tsky.Wait(() => t.Do(() => t.P.mainForm.WindowState) == FormWindowState.Normal);
            Assert.True(t.Do(() => t.P.mainForm.Visible));
        }
    }

    [Fact]
    public void Errors_ShowTheDialogContinueRestartsTheTimersItPausedAndNoEnds()
    {
        using (Tsky t = new Tsky())
        {
            // Without the myshows folder the open-file sub fails and the error box opens. Begin is
            // used because the box stays open. While it is open the banner timer is paused; Yes
            // continues and restarts it, and timerreg stays off as it was. No ends the program
            // with quitFlag set.
            Directory.Delete(Path.Combine(Tsky.Dir, "myshows"));
            t.Begin(() => t.C<MenuItem>("mnuopen").PerformClick());
            Tsky.Wait(() => t.OpenBox);
            Assert.False(Ticking(t, "timerbanner"));
            Assert.StartsWith("An error occurred on sub __main_mnuopen_click.", t.Answer("Yes"));
            Tsky.Wait(() => Ticking(t, "timerbanner"));
            Assert.False(Ticking(t, "timerreg"));
            t.Click("mnuopen", "No");
            Tsky.Wait(() => t.Ended);
            Assert.True(t.P.quitFlag);
            Assert.Empty(t.P.htControls);
        }
    }

    [Fact]
    public void CompareEqual_TakesEmptyAndZeroAsEqualOnTheSidesEachAllows()
    {
        // A b4p built without its constructor is enough for these comparisons. CompareEqual takes
        // "" and "0" as equal either way. LCompareEqual does so only with the empty text on the
        // left, and RCompareEqual only with it on the right. RCompareEqual also keeps case.
        Dbasic.b4p p = (Dbasic.b4p)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Dbasic.b4p));
        Assert.True(p.CompareEqual("", "0"));
        Assert.True(p.CompareEqual("0", ""));
        Assert.False(p.CompareEqual("", "1"));
        Assert.True(p.LCompareEqual("", "0"));
        Assert.False(p.LCompareEqual("0", ""));
        Assert.False(p.RCompareEqual("", "0"));
        Assert.True(p.RCompareEqual("0", ""));
        Assert.True(p.RCompareEqual("a", "a"));
        Assert.False(p.RCompareEqual("a", "A"));
    }
}
