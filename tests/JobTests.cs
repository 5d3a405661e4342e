using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dbasic;
using Dbasic.EnhancedControls;
using Xunit;

/// <summary>
/// Each test starts the program as Main does, on a process table and a settings.ini that it writes
/// beside the executable, and works the window as a user would: through the controls, found by
/// their name, on the program's own thread, and by clicking the buttons of each message box.
/// </summary>
public class JobTests : IDisposable {
    static readonly string dir = AppDomain.CurrentDomain.BaseDirectory;
    Thread program;
    CEnhancedForm form;

    void Start(string processes, string settings) {
        File.WriteAllText(Path.Combine(dir, "processes.txt"), processes);
        File.WriteAllText(Path.Combine(dir, "settings.ini"), settings);
        program = new Thread(() => new b4p(new string[0]));
        program.SetApartmentState(ApartmentState.STA);
        program.Start();
        for (int i = 0; form == null || !form.IsHandleCreated; i++) {
            Assert.True(i < 200, "the window did not open");
            Thread.Sleep(100);
            form = Application.OpenForms.OfType<CEnhancedForm>().FirstOrDefault();
        }
    }

    public void Dispose() {
        if (program.IsAlive) form.BeginInvoke(new MethodInvoker(form.Close));
        program.Join(10000);
    }

    T Get<T>(Func<T> f) { return (T)form.Invoke(f); }
    void Do(Action a) { form.Invoke(a); }

    /// <summary>
    /// Clicks a button or menu item and returns without waiting, since a message box may open.
    /// </summary>
    void Click(string name) {
        form.BeginInvoke(new MethodInvoker(() => {
            Button button = form.Controls.OfType<CEnhancedButton>().FirstOrDefault(c => c.name == name);
            if (button != null) button.PerformClick();
            else form.Menu.MenuItems.OfType<CEnhancedMenu>().First(m => m.name == name).PerformClick();
        }));
    }

    ListBox List(string name) { return form.Controls.OfType<CEnhancedListBox>().First(c => c.name == name); }
    string[] Items(string name) { return Get(() => List(name).Items.Cast<object>().Select(o => o.ToString()).ToArray()); }
    string Label(string name) { return Get(() => form.Controls.OfType<CEnhancedLabel>().First(c => c.name == name).Text); }
    string Table() { return File.ReadAllText(Path.Combine(dir, "processes.txt")).Replace(Environment.NewLine, "\n"); }

    /// <summary>
    /// Waits for the message box, clicks its button and returns its message.
    /// </summary>
    string Answer(string buttonText) {
        for (int i = 0; i < 200; i++) {
            Form box = Get(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is CEnhancedForm) && f.Visible));
            if (box != null) {
                string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.BeginInvoke(new MethodInvoker(box.Controls.OfType<Button>().First(b => b.Text == buttonText).PerformClick));
                while (Get(() => Application.OpenForms.Cast<Form>().Contains(box))) Thread.Sleep(50);
                return text;
            }
            Thread.Sleep(50);
        }
        throw new Exception("no message box");
    }

    [Fact]
    public void StartListsProcessesAndSavedNames() {
        Start("a.exe\nb.exe\nc.exe\n", "b.exe,\r\n");
        Assert.Equal(new[] { "a.exe", "b.exe" }, Items("__main_list1"));
        Assert.Equal(new[] { "b.exe" }, Items("__main_list2"));
        Assert.Equal("Все процессы: 2", Label("__main_label1"));
        Assert.Equal("Ост. процессы: 1", Label("__main_label2"));
    }
}
