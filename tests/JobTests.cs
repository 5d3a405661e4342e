/*
 * Runs the program end to end from xUnit. Each test writes processes.txt, and settings.ini unless
 * it is null, beside the executable. It then starts the app on its own STA thread and polls until
 * the main window has a handle. Every later look at a control goes through that window's Invoke or
 * BeginInvoke, so it runs on the program's thread. Get blocks for a value, while Click and Select
 * post their work and return at once, so a modal message box cannot hold up the test. Answer finds
 * that box, reads its text, presses a button and waits for the box to close.
 */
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
    /// <summary>
    /// All facts share these two files in the output folder; xUnit runs the facts of one class one
    /// after another, so each Start overwrites what the previous test left.
    /// </summary>
    static readonly string dir = AppDomain.CurrentDomain.BaseDirectory;
    Thread program;
    b4p app;
    CEnhancedForm form;

    void Start(string processes, string settings) {
        File.WriteAllText(Path.Combine(dir, "processes.txt"), processes);
        // A null settings argument deletes the file, giving the program a first start with nothing
        // kept.
        if (settings == null) File.Delete(Path.Combine(dir, "settings.ini"));
        else File.WriteAllText(Path.Combine(dir, "settings.ini"), settings);
        // app is set only when the constructor returns, so the window is found through
        // Application.OpenForms instead, and app is read only after a Join.
        program = new Thread(() => app = new b4p(new string[0]));
        // Windows Forms needs a single-threaded apartment on the thread that owns its windows.
        program.SetApartmentState(ApartmentState.STA);
        program.Start();
        // Polls up to 200 times at 100 ms, about 20 seconds, until a CEnhancedForm exists and its
        // handle is created, so Invoke on it can work.
        for (int i = 0; form == null || !form.IsHandleCreated; i++) {
            Assert.True(i < 200, "the window did not open");
            Thread.Sleep(100);
            form = Application.OpenForms.OfType<CEnhancedForm>().FirstOrDefault();
        }
    }

    public void Dispose() {
        // Tests that already ended the program skip the close; the Join is capped at 10 seconds so
        // a hung window cannot stop the run.
        if (program.IsAlive) form.BeginInvoke(new MethodInvoker(form.Close));
        program.Join(10000);
    }

    /// <summary>
    /// Invoke queues behind any work posted earlier by Click or Select, so a Get made right after
    /// them sees their effect.
    /// </summary>
    T Get<T>(Func<T> f) { return (T)form.Invoke(f); }

    /// <summary>
    /// Clicks a button or menu item and returns without waiting, since a message box may open.
    /// </summary>
    void Click(string name) {
        form.BeginInvoke(new MethodInvoker(() => {
            // Looks among the buttons placed directly on the form first, then among the top-level
            // menu items; an unknown name makes First throw on the program's thread.
            Button button = form.Controls.OfType<CEnhancedButton>().FirstOrDefault(c => c.name == name);
            if (button != null) button.PerformClick();
            else form.Menu.MenuItems.OfType<CEnhancedMenu>().First(m => m.name == name).PerformClick();
        }));
    }

    void Select(string list, int index) {
        // Setting SelectedIndex raises the list's selection handlers just as a user's pick would.
        form.BeginInvoke(new MethodInvoker(() => List(list).SelectedIndex = index));
    }

    ListBox List(string name) { return form.Controls.OfType<CEnhancedListBox>().First(c => c.name == name); }
    string[] Items(string name) { return Get(() => List(name).Items.Cast<object>().Select(o => o.ToString()).ToArray()); }
    string Label(string name) { return Get(() => form.Controls.OfType<CEnhancedLabel>().First(c => c.name == name).Text); }
    /// <summary>
    /// Line endings are reduced to "\n" so the expected tables need not depend on how the file was
    /// written.
    /// </summary>
    string Table() { return File.ReadAllText(Path.Combine(dir, "processes.txt")).Replace(Environment.NewLine, "\n"); }

    /// <summary>
    /// Waits for the message box, clicks its button and returns its message.
    /// </summary>
    string Answer(string buttonText) {
        // Up to 200 tries at 50 ms, about 10 seconds.
        for (int i = 0; i < 200; i++) {
            // Any visible open form other than the main window is taken to be the message box.
            Form box = Get(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is CEnhancedForm) && f.Visible));
            if (box != null) {
                // The shown text is read from the box's private field msgbox_text by reflection.
                string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.BeginInvoke(new MethodInvoker(box.Controls.OfType<Button>().First(b => b.Text == buttonText).PerformClick));
                while (box.Visible) Thread.Sleep(50);
                return text;
            }
            Thread.Sleep(50);
        }
        throw new Exception("no message box");
    }

    [Fact]
    public void StartListsEveryProcessAndTheSavedNames() {
        // The saved list "b.exe," followed by CRLF yields one kept name, so the trailing empty
        // entry is not listed.
        Start("a.exe\nb.exe\nc.exe\n", "b.exe,\r\n");
        Assert.Equal(new[] { "a.exe", "b.exe", "c.exe" }, Items("__main_list1"));
        Assert.Equal(new[] { "b.exe" }, Items("__main_list2"));
        Assert.Equal("Все процессы: 3", Label("__main_label1"));
        Assert.Equal("Ост. процессы: 1", Label("__main_label2"));
        // On a first start there is no settings.ini yet: the kept list is empty and refresh works.
        Dispose();
        // Clearing form stops the wait in Start from settling on the closed window.
        form = null;
        Start("a.exe\n", null);
        Assert.Equal(new[] { "a.exe" }, Items("__main_list1"));
        Assert.Equal("Ост. процессы: 0", Label("__main_label2"));
        Click("__main_button1");
        // A single open form means the refresh raised no message box.
        Assert.Equal(1, Get(() => Application.OpenForms.Count));
    }

    [Fact]
    public void PickingAProcessKeepsItOnce() {
        Start("a.exe\nb.exe\n", "b.exe,\n");
        Select("__main_list1", 0);
        // A pick from the process list is appended after the saved names.
        Assert.Equal(new[] { "b.exe", "a.exe" }, Items("__main_list2"));
        Assert.Equal("Ост. процессы: 2", Label("__main_label2"));
        Select("__main_list1", 1);
        // Picking b.exe, which is already kept, shows a message and leaves the kept list as it
        // was.
        Assert.Equal("Этот процесс уже добавлен!", Answer("OK"));
        Assert.Equal(new[] { "b.exe", "a.exe" }, Items("__main_list2"));
    }

    [Fact]
    public void ClickingAKeptEntryRemovesIt() {
        Start("a.exe\n", "a.exe,b.exe,\n");
        Select("__main_list2", 0);
        Assert.Equal(new[] { "b.exe" }, Items("__main_list2"));
        Assert.Equal("Ост. процессы: 1", Label("__main_label2"));
    }

    [Fact]
    public void RemoveAllThenAddAll() {
        Start("a.exe\nb.exe\n", "c.exe,\n");
        Click("__main_button5");
        Assert.Empty(Items("__main_list2"));
        Assert.Equal("Ост. процессы: 0", Label("__main_label2"));
        Click("__main_button6");
        Assert.Equal(new[] { "a.exe", "b.exe" }, Items("__main_list2"));
        Assert.Equal("Ост. процессы: 2", Label("__main_label2"));
    }

    [Fact]
    public void SaveWritesTheKeptList() {
        Start("a.exe\nb.exe\n", "a.exe,\n");
        Select("__main_list1", 1);
        Click("__main_button4");
        Assert.Equal("Настройки сохранены!", Answer("OK"));
        // Saving writes each kept name followed by a comma, all on one line.
        Assert.Equal("a.exe,b.exe," + Environment.NewLine, File.ReadAllText(Path.Combine(dir, "settings.ini")));
    }

    [Fact]
    public void RefreshReloadsProcessesAndDropsUnsavedEdits() {
        Start("a.exe\n", "a.exe,\n");
        Click("__main_button5");
        // The table grows after start; the refresh shows b.exe and restores the saved a.exe that
        // was removed before.
        File.AppendAllText(Path.Combine(dir, "processes.txt"), "b.exe\n");
        Click("__main_button1");
        Assert.Equal(new[] { "a.exe", "b.exe" }, Items("__main_list1"));
        Assert.Equal(new[] { "a.exe" }, Items("__main_list2"));
        Assert.Equal("Все процессы: 2", Label("__main_label1"));
    }

    [Fact]
    public void KillEndsTheSelectedProcessAndWithoutOneAsksWhetherToGoOn() {
        Start("a.exe\nb.exe\nc.exe\n", "\n");
        Select("__main_list1", 1);
        Click("__main_button2");
        Assert.Equal(new[] { "a.exe", "c.exe" }, Items("__main_list1"));
        // A kill removes the process's line from processes.txt.
        Assert.Equal("a.exe\nc.exe\n", Table());
        // The refresh after a kill leaves nothing selected.
        Click("__main_button2");
        // With nothing selected the click handler fails; Yes carries on and the list is unchanged.
        Assert.StartsWith("An error occurred on sub __main_button2_click", Answer("Yes"));
        Assert.Equal(new[] { "a.exe", "c.exe" }, Items("__main_list1"));
        Click("__main_button2");
        Answer("No");
        // Answering No to the error box ends the program thread.
        Assert.True(program.Join(10000));
    }

    [Fact]
    public void SweepKillsEveryUnsavedProcessButHw2() {
        Start("a.exe\nb.exe\nhw2.exe\nc.exe\n", "a.exe,c.exe,\n");
        Click("__main_button3");
        // No at the confirmation leaves both the list and the table untouched.
        Assert.Equal("Вы уверены?", Answer("No"));
        Assert.Equal(4, Items("__main_list1").Length);
        Assert.Equal("a.exe\nb.exe\nhw2.exe\nc.exe\n", Table());
        Click("__main_button3");
        Answer("Yes");
        // b.exe is not saved and is killed, while hw2.exe survives although it is not saved
        // either.
        Assert.Equal(new[] { "a.exe", "hw2.exe", "c.exe" }, Items("__main_list1"));
        // A second sweep reads settings.ini afresh.
        File.WriteAllText(Path.Combine(dir, "settings.ini"), "a.exe,\n");
        Click("__main_button3");
        Answer("Yes");
        // With only a.exe saved now, the sweep also kills c.exe.
        Assert.Equal(new[] { "a.exe", "hw2.exe" }, Items("__main_list1"));
        Assert.Equal("a.exe\nhw2.exe\n", Table());
    }

    [Fact]
    public void HelpShowsThenHidesTheHelpText() {
        Start("a.exe\n", "\n");
        Click("__main_menu2");
        // The first text box on the form holds the help text, and each click of the menu item
        // toggles it.
        Assert.True(Get(() => form.Controls.OfType<CEnhancedTextBox>().First().Visible));
        Click("__main_menu2");
        Assert.False(Get(() => form.Controls.OfType<CEnhancedTextBox>().First().Visible));
    }

    [Fact]
    public void AboutShowsTheAboutBox() {
        Start("a.exe\n", "\n");
        Click("__main_menu4");
        Assert.StartsWith("KillProcess v0.1", Answer("OK"));
    }

    [Fact]
    public void ExitEndsTheProgram() {
        Start("a.exe\n", "\n");
        Click("__main_menu1");
        Assert.True(program.Join(10000));
        // After Exit the thread has ended with quitFlag set and htControls emptied.
        Assert.True(app.quitFlag);
        Assert.Empty(app.htControls);
    }
}
