using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using Dbasic;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The real program, started through b4p's constructor on a UI thread of its own, and driven
// as a person would: through its controls, its menus and its message boxes.
sealed class Tsky : IDisposable
{
    public static readonly string Dir = Path.GetDirectoryName(typeof(b4p).Assembly.Location);
    public static readonly string Log = Path.Combine(Dir, "htmlview.log");
    public readonly b4p P;
    readonly Thread ui;

    static Tsky()
    {
        Environment.SetEnvironmentVariable("HTMLVIEW_LOG", Log);
    }

    // Starts the program with no shows but the given files (paths under the program folder).
    public Tsky(params string[] files)
    {
        foreach (string folder in new[] { "shows", "myshows" })
            if (Directory.Exists(Path.Combine(Dir, folder))) Directory.Delete(Path.Combine(Dir, folder), true);
        File.Delete(Path.Combine(Dir, "index.htm"));
        foreach (string file in files)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Dir, file)));
            File.WriteAllText(Path.Combine(Dir, file), "");
        }
        // The instance is made first so that the test holds it while its constructor runs the
        // message loop.
        P = (b4p)FormatterServices.GetUninitializedObject(typeof(b4p));
        ui = new Thread(() => { try { typeof(b4p).GetConstructor(new[] { typeof(string[]) }).Invoke(P, new object[] { new string[0] }); } catch (Exception e) { File.WriteAllText("/tmp/dbg.txt", e.ToString()); } });
        ui.IsBackground = true;
        ui.Start();
        Wait(() => P.mainForm != null && P.mainForm.IsHandleCreated && P.mainForm.Visible);
    }

    public T C<T>(string name) { return (T)P.htControls["__main_" + name]; }

    public T Do<T>(Func<T> f) { return (T)P.mainForm.Invoke(f); }

    public void Do(Action a) { P.mainForm.Invoke(a); }

    // For what opens a modal box: the test goes on while it is up.
    public void Begin(Action a) { P.mainForm.BeginInvoke(a); }

    public void Click(string name) { Do(() => ((Button)P.htControls["__main_" + name]).PerformClick()); }

    public void Menu(string name) { Begin(() => ((MenuItem)P.htControls["__main_" + name]).PerformClick()); }

    public bool Ended { get { return !ui.IsAlive; } }

    public static void Wait(Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++) Thread.Sleep(50);
        Assert.True(done(), "timed out");
    }

    Form Box(Func<Form, bool> which)
    {
        Form box = null;
        Wait(() => (box = Do(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && which(f)))) != null);
        return box;
    }

    // Waits for a message box, presses one of its buttons, and gives its text.
    public string Answer(string button)
    {
        Form box = Box(f => f.GetType().Name == "MessageBoxForm");
        return Do(() =>
        {
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
            box.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
            return text;
        });
    }

    // Waits for the key prompt and answers it: a text and OK, or null for Cancel.
    public void AnswerPrompt(string text)
    {
        Form prompt = Box(f => f.Text == "Registration");
        Do(() =>
        {
            if (text != null) prompt.Controls.OfType<TextBox>().First().Text = text;
            prompt.Controls.OfType<Button>().First(b => b.Text == (text == null ? "Cancel" : "OK")).PerformClick();
        });
    }

    public bool OpenBox { get { return Do(() => Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm")); } }

    public static long LogMark { get { return File.Exists(Log) ? new FileInfo(Log).Length : 0; } }

    public static string[] LogSince(long mark)
    {
        if (!File.Exists(Log)) return new string[0];
        using (FileStream s = File.OpenRead(Log))
        {
            s.Position = mark;
            return new StreamReader(s).ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }

    public void Dispose()
    {
        if (ui.IsAlive)
        {
            try { Do(() => { P.quitFlag = true; P.mainForm.Close(); }); } catch (ObjectDisposedException) { } catch (InvalidOperationException) { }
            ui.Join(10000);
        }
    }
}
