// Stand-in for the runtime library's controls (namespace Dbasic.EnhancedControls), which can't be
// had here: real Windows Forms controls with only the members that b4p.cs uses. Each knows its
// name, and AddEvents joins its event to the handler that initialize() registered under that name.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dbasic.EnhancedControls {
public interface IEnhancedControl {
    void AddRunTimeEvent(string eventName, string subName);
}

public class CEnhancedForm : Form, IEnhancedControl {
    private b4p b;
    public string name;
    /// <summary>
    /// Draws on the form's background, an image the size of the client area.
    /// </summary>
    public Graphics graphics;

    public CEnhancedForm(b4p b) {
        this.b = b;
        BackgroundImage = new Bitmap(240, 270);
        graphics = Graphics.FromImage(BackgroundImage);
        // Closing the main form ends the program.
        FormClosed += delegate { if (this==b.mainForm) b.CloseProgram(); };
    }

    /// <summary>
    /// Shows the form as the program's shown form; the first one shown is the main form. Its client
    /// area, below the menu bar, holds the whole layout.
    /// </summary>
    public void show() {
        ClientSize = BackgroundImage.Size;
        b.shownForm = this;
        if (b.mainForm==null) b.mainForm = this;
        Show();
    }

    public void AddEvents() { AddRunTimeEvent("Click", name + "_click"); }
    public void AddRunTimeEvent(string eventName, string subName) { b.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName); }
}

public class CEnhancedTextBox : TextBox, IEnhancedControl {
    private b4p b;
    public string name;
    public bool multiline { set { Multiline = value; } }

    public CEnhancedTextBox(b4p b) { this.b = b; }
    public void AddEvents() { AddRunTimeEvent("Click", name + "_click"); }
    public void AddRunTimeEvent(string eventName, string subName) { b.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName); }
}

public class CEnhancedButton : Button, IEnhancedControl {
    private b4p b;
    public string name;

    public CEnhancedButton(b4p b) { this.b = b; }
    public void AddEvents() { AddRunTimeEvent("Click", name + "_click"); }
    public void AddRunTimeEvent(string eventName, string subName) { b.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName); }
}

public class CEnhancedMenu : MenuItem, IEnhancedControl {
    private b4p b;
    public string name;

    public CEnhancedMenu(b4p b) { this.b = b; }
    public void AddEvents() { AddRunTimeEvent("Click", name + "_click"); }
    public void AddRunTimeEvent(string eventName, string subName) { b.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName); }

    /// <summary>
    /// Puts the item on the menu bar of the form registered under formName.
    /// </summary>
    public void AddToObject(string formName) {
        Form form = (Form)b.htControls[formName];
        if (form.Menu==null) form.Menu = new MainMenu();
        form.Menu.MenuItems.Add(this);
    }
}

public class CEnhancedLabel : Label {
    public string name;
    /// <summary>
    /// A transparent label shows the form behind it instead of its BackColor.
    /// </summary>
    public bool Transparent { set { if (value) BackColor = Color.Transparent; } }

    public CEnhancedLabel(b4p b) {}
}

public class CEnhancedListBox : ListBox {
    private b4p b;
    public string name;
    /// <summary>
    /// While false, selection changes run no handler.
    /// </summary>
    public bool selectionEvent = true;

    public CEnhancedListBox(b4p b) { this.b = b; }

    /// <summary>
    /// A selection runs the del2 registered under name + "_selectionchanged" with the selected index
    /// and the item's text; clearing the selection runs nothing.
    /// </summary>
    public void AddEvents() {
        b4p.del2 sub = (b4p.del2)b.htSubs[name + "_selectionchanged"];
        if (sub==null) return;
        SelectedIndexChanged += delegate {
            if (selectionEvent && SelectedIndex>=0) sub(SelectedIndex.ToString(b4p.cul), Items[SelectedIndex].ToString());
        };
    }
}}
