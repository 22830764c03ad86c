using System;
using System.Collections.Generic;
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
        ui = new Thread(() => typeof(b4p).GetConstructor(new[] { typeof(string[]) }).Invoke(P, new object[] { new string[0] }));
        ui.IsBackground = true;
        ui.Start();
        Wait(() => P.mainForm != null && P.mainForm.IsHandleCreated && P.mainForm.Visible);
    }

    public T C<T>(string name) { return (T)P.htControls["__main_" + name]; }

    public T Do<T>(Func<T> f) { return (T)P.mainForm.Invoke(f); }

    public void Do(Action a) { P.mainForm.Invoke(a); }

    // For what opens a modal box that the test answers while it is up.
    public void Begin(Action a) { P.mainForm.BeginInvoke(a); }

    // Clicks a button or menu item, and answers the message boxes and the key prompt that come
    // up, in turn, from a timer on the UI thread: a message box with the button named, the prompt
    // with the text (or "Cancel"); one more than answered gets its last button, so that no test
    // hangs. Returns when the click's sub is done, with the message boxes' texts.
    public string[] Click(string name, params string[] answers)
    {
        List<string> texts = new List<string>();
        List<Form> answered = new List<Form>();
        Do(() =>
        {
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && !answered.Contains(f) && (IsBox(f) || f.Text == "Registration"));
                    if (box == null) return;
                    string button = answered.Count < answers.Length ? answers[answered.Count] : box.Controls.OfType<Button>().Last().Text;
                    answered.Add(box);
                    if (IsBox(box)) texts.Add(Text(box));
                    else if (button != "Cancel")
                    {
                        box.Controls.OfType<TextBox>().First().Text = button;
                        button = "OK";
                    }
                    box.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
                };
                timer.Start();
                object c = P.htControls["__main_" + name];
                if (c is MenuItem) ((MenuItem)c).PerformClick(); else ((Button)c).PerformClick();
            }
        });
        return texts.ToArray();
    }

    // Under Mono a message box is a form of this class.
    static bool IsBox(Form f) { return f.GetType().Name == "MessageBoxForm"; }

    static string Text(Form box) { return (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box); }

    public bool Ended { get { return !ui.IsAlive; } }

    public static void Wait(Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++) Thread.Sleep(50);
        Assert.True(done(), "timed out");
    }

    // Waits for a message box that came up by itself, presses one of its buttons, and gives its
    // text.
    public string Answer(string button)
    {
        Form box = null;
        Wait(() => (box = Do(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && IsBox(f)))) != null);
        return Do(() =>
        {
            string text = Text(box);
            box.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
            return text;
        });
    }

    public bool OpenBox { get { return Do(() => Application.OpenForms.Cast<Form>().Any(IsBox)); } }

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
