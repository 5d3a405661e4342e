/*
 * Runs a small form for managing running processes. At start-up it lists the running processes in
 * the left list and loads a comma-separated list of names to keep from settings.ini, in the
 * program's directory, into the right list. Tapping a name in the left list adds it to the kept
 * list, tapping one in the right list removes it, and a button saves the kept list back to
 * settings.ini. Other buttons kill the selected process or, after confirmation, kill every running
 * process not named in the saved file. The constructor fixes the call order: register handlers and
 * build controls, reset globals, run start-up, then run the message loop.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Threading;
using System.Globalization;
using System.Text;
using Dbasic;
using Dbasic.EnhancedControls;
using dzHW;

namespace Dbasic {
public class b4p {
    /// <summary>
    /// Culture used for every number parse and format below, so counters and indices always use a
    /// period as decimal separator whatever the device culture; the false argument keeps user
    /// overrides of that culture out.
    /// </summary>
    public static CultureInfo cul = new CultureInfo("en-US",false);
    public static double scaleX = 1,scaleY = 1,fixX=1,fixY=1;
    public static bool autoScale = false;

    public Color transColor = System.Drawing.Color.Violet;
    public SolidBrush foreBrush = new SolidBrush(System.Drawing.Color.Violet);
    public CEnhancedForm mainForm;
    public CEnhancedForm shownForm;
    public CEnhancedObject CEnhancedObject;
    /// <summary>
    /// Maps each handler name to its delegate (del0 for no arguments, del2 for the two-string
    /// selection handlers); filled by initialize.
    /// </summary>
    public Hashtable htSubs = new Hashtable();
    /// <summary>
    /// Every form, control, list and helper object registered by its name; ShowError and
    /// CloseProgram iterate it, and a second Add with the same name throws.
    /// </summary>
    public CHtControls htControls = new CHtControls();
    public ASCIIEncoding ae = new ASCIIEncoding();
    public string sender = "";
    public CaseInsensitiveComparer caseNotCompare;
    public Comparer caseCompare;
    private Random rnd = new Random();
    public CCompareNumbers numbersCompare;
    /// <summary>
    /// Open file handles keyed by name; each read or write below adds the key "_main_v" and removes
    /// it again right after use, so the next Add with that key does not throw a duplicate-key
    /// exception.
    /// </summary>
    public Hashtable htStreams = new Hashtable();

    private Other Other;
    /// <summary>
    /// Set by ShowError when the user declines to continue and by CloseProgram; once set, ShowError
    /// returns true without showing anything.
    /// </summary>
    public bool quitFlag = false;
    private String[] localVars;
    public String dateFormat;
    public String timeFormat;
    public String b4pdir;
    public static String cPPC;
    public System.Threading.Thread tdRunning;
    public Exception lastError;

    /// <summary>
    /// Delegate shapes for handlers taking zero to three string arguments; every handler returns a
    /// string, an empty one in this file.
    /// </summary>
    public delegate string del0();
    public delegate string del1(string a);
    public delegate string del2(string a, string b);
    public delegate string del3(string a, string b, string c);

#region 
//###################### Subs ######################

            string[] var__main_args = new string [0];
            CEnhancedForm __main_form1;
            CEnhancedTextBox __main_textbox1;
            ArrayList __main_arpro = new ArrayList ();
            CEnhancedButton __main_button4;
            CEnhancedButton __main_button6;
            CEnhancedButton __main_button5;
            ArrayList __main_arproc = new ArrayList ();
            ArrayList __main_arload = new ArrayList ();
            CEnhancedButton __main_button3;
            CEnhancedLabel __main_label2;
            CEnhancedLabel __main_label1;
            CEnhancedListBox __main_list2;
            CEnhancedButton __main_button2;
            CEnhancedButton __main_button1;
            CEnhancedListBox __main_list1;
            CEnhancedMenu __main_menu1;
            CEnhancedMenu __main_menu2;
            CEnhancedMenu __main_menu4;
            dzHW.dzHW __main_a;
            /// <summary>
            /// Holds the string[] returned by GetProcesses; typed object, so each use casts it to
            /// Array or string[].
            /// </summary>
            object var__main_proc = new string[0];
            /// <summary>
            /// Holds the settings.ini text split on commas, as a string[].
            /// </summary>
            object var__main_load = new string[0];
            /// <summary>
            /// Click counter for the help menu, kept as a string: "0" hidden, "1" help text shown;
            /// the handlers that declare a local of the same name do not touch this field.
            /// </summary>
            string var__main_j = "";
    /// <summary>
    /// Windows Forms requires a single-threaded apartment on the UI thread.
    /// </summary>
    [STAThread]
    static void Main(string[] args) {
        // The constructor does all the work, including the message loop, so Main returns only
        // after the shown form closes or loading fails.
        new b4p(args);

    }

    /// <summary>
    /// Controls implementing IEnhancedControl attach the event themselves; any other registered
    /// object is handed, with its name, to CEnhancedObject.
    /// </summary>
    private void AddRuntimeEvent (string name, string eventName, string subName) {
        if (htControls[name] is IEnhancedControl)
            ((IEnhancedControl)htControls[name]).AddRunTimeEvent(eventName,subName);
        else
            CEnhancedObject.AddRunTimeEvent(htControls[name],name,eventName,subName);
    }

    /// <summary>
    /// Treats "" and "0" as equal in either order, otherwise an ordinary string comparison: ("",
    /// "0") and ("0", "") give true, ("0", "00") gives false.
    /// </summary>
    public bool CompareEqual (string lSide, string rSide) {
        if (lSide=="" && rSide=="0" || lSide=="0" && rSide=="") return true;
        else return lSide==rSide;
    }

    /// <summary>
    /// One-sided form: only an empty left side matches a right side of "0"; ("0", "") falls through
    /// to plain equality and gives false.
    /// </summary>
    public bool LCompareEqual (string lSide, string rSide) {
        if (lSide=="" && rSide=="0") return true;
        else return lSide==rSide;
    }

    /// <summary>
    /// Mirror of LCompareEqual: only a left "0" matches an empty right side.
    /// </summary>
    public bool RCompareEqual (string lSide, string rSide) {
        if (lSide=="0" && rSide=="") return true;
        else return lSide==rSide;
    }

    /// <summary>
    /// Reports an exception from the named handler with a Yes/No dialog and returns true when the
    /// program is quitting, false when the user chose to continue.
    /// </summary>
    public bool ShowError(Exception ex, string subName) {
        Cursor.Current = Cursors.Default;
        if (quitFlag) return true;
        // Enabled timers are switched off while the dialog is open and only those are re-enabled
        // afterwards, so timers that were already off stay off.
        ArrayList paused = new ArrayList();
        foreach(DictionaryEntry ent in htControls) {
            object obj = ent.Value;
            if (obj is System.Windows.Forms.Timer) {
                if (((System.Windows.Forms.Timer)obj).Enabled) {
                    ((System.Windows.Forms.Timer)obj).Enabled=false;
                    paused.Add(obj);
                }
            }
        }
        // Answering No marks the program as quitting, closes mainForm when there is one and leaves
        // the paused timers off.
        if (MessageBox.Show("An error occurred on sub " + subName + ".\r\n\r\n" + ex.Message + "\r\nContinue?","Basic4ppc",MessageBoxButtons.YesNo,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1)==DialogResult.No) {
            quitFlag=true;
            if (mainForm!=null) mainForm.Close();
            return true;
        }
        foreach (System.Windows.Forms.Timer tmr in paused) tmr.Enabled=true;
        return false;
    }

    /// <summary>
    /// Shuts down all runtime state: the name map in CEnhancedObject, every open stream, and every
    /// registered object.
    /// </summary>
    public void CloseProgram() {
        quitFlag = true;
        shownForm = null;
        //remove enhancedobject items
        if (CEnhancedObject.htShemotAzamim!=null) CEnhancedObject.htShemotAzamim.Clear();

        // Each stream entry is closed before the table is cleared, so no handle on settings.ini
        // stays open.
        foreach(DictionaryEntry ent in htStreams) {
            ((IStream)ent.Value).Close();
        }
        htStreams.Clear();

        foreach(DictionaryEntry ent in htControls) {
            object obj = ent.Value;
            if (obj is CEnhancedForm) {
                // Secondary forms are closed here; mainForm is left open for its caller.
                if (obj!=mainForm) ((CEnhancedForm)obj).Close();
            }
            else if (obj is System.Windows.Forms.Timer){
                ((System.Windows.Forms.Timer)obj).Enabled=false;
            }
            // Disposal errors are swallowed so one failing object does not stop the rest from
            // being disposed.
            try {
                if (obj!=null && obj is IDisposable) ((IDisposable)obj).Dispose(); 
            }
            catch {}
        }

        // Cleared after the loop because a Hashtable cannot change while it is enumerated.
        htControls.Clear();
        GC.Collect();

        Cursor.Current = Cursors.Default;
    }
#endregion



/// <summary>
/// Builds the whole program and runs it; any exception during set-up or start-up ends in a single
/// error box and the constructor returns.
/// </summary>
public b4p(string[] args) {

try {
    // Both helpers receive this instance and are created before initialize builds the controls.
    CEnhancedObject = new CEnhancedObject(this);
    Other = new Other(this);
    dateFormat="MM/dd/yyyy";
    timeFormat="HH:mm";
    tdRunning = Thread.CurrentThread;

    // On the desktop the code base is a file URI, and GetDirectoryName leaves it as "file:\..." on
    // Windows and "file:/..." under Mono elsewhere; removing the "file:\" or "file:" prefix gives a
    // plain directory. cPPC becomes "false" only when the "file:\" prefix is present and the
    // platform is not Windows CE.
    b4pdir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
    // "true" is the default, kept for any code base without the "file:\" prefix.
    cPPC="true";
    if (b4pdir.StartsWith("file:\\")) {
        b4pdir=b4pdir.Remove(0,6);
        if (Environment.OSVersion.Platform!=PlatformID.WinCE) cPPC="false";
    }
    else if (b4pdir.StartsWith("file:/")) b4pdir=b4pdir.Remove(0,5);

    // Command-line arguments are stored but not read by any handler in this file.
    var__main_args=args;
    autoScale=true;

    
// Must run first: it fills htSubs and creates every control that the start-up code below
// dereferences.
initialize();
// Resets the globals after initialize, so var__main_j starts at "0" and the help text starts
// hidden.
_globals();


// Application.Run only starts when shownForm is non-null after start-up; otherwise the constructor
// returns and the program ends.
__main_app_start(); if (shownForm!=null) Application.Run(shownForm);
} catch(Exception ex){MessageBox.Show("Error loading program.\n" + ex.Message, "Basic4ppc", MessageBoxButtons.OK, MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);}
}

/// <summary>
/// Resets the shared globals to empty arrays and the help counter to "0".
/// </summary>
private string _globals() {
var__main_proc = new string[0];
var__main_load = new string[0];
var__main_j = "0"; return "";}
/// <summary>
/// Empties the kept list and refreshes the counts; settings.ini is unchanged until the save button
/// is used.
/// </summary>
private string __main_button5_click() {
try{                __main_list2.Items.Clear(); __main_obn();
;return "";}
catch(Exception ex) {ShowError(ex, "__main_button5_click");return "";}
}
/// <summary>
/// Tapping a running process adds its name to the kept list unless that exact name is already
/// there.
/// </summary>
private string __main_list1_selectionchanged(string var__main_index, string var__main_value)  {
string var__main_i = ""; try{
                // Every loop here follows one pattern: stop is captured once before the loop, and
                // the index is kept as a string, parsed at the top of each pass and set to step +
                // 1 at the end. With 3 items stop is 2 and indices 0, 1, 2 are read; with 0 items
                // stop is -1 and the body never runs.
                __main_arpro.Clear(); var__main_i = "0"; double stop = __main_list2.Items.Count-1; for (double step = double.Parse(var__main_i,b4p.cul); step <= stop; step++)
{__main_arpro.Add(__main_list2.Items[(int)((var__main_i == "") ? 0 : double.Parse(var__main_i, b4p.cul))].ToString()); var__main_i = (step + 1).ToString(cul);}
// ArrayList.IndexOf uses exact, case-sensitive string equality; a hit shows a message that the
// process is already added, and a miss appends the value.
; if (__main_arpro.IndexOf(var__main_value).ToString(cul)!=(-1).ToString(cul)){MessageBox.Show("Этот процесс уже добавлен!", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1).ToString(cul);}
else 
{__main_list2.Items.Add(var__main_value); }
; __main_obn(); 
;return "";}
catch(Exception ex) {ShowError(ex, "__main_list1_selectionchanged");return "";}
}
/// <summary>
/// Refresh: reloads both lists, running processes on the left and the saved kept list from
/// settings.ini on the right, so unsaved edits to the right list are lost.
/// </summary>
private string __main_button1_click() {
// These locals shadow the fields of the same name; the help-menu counter var__main_j is not
// changed by this loop.
string var__main_i = ""; string var__main_m = ""; string var__main_j = ""; try{ __main_list1.Items.Clear(); var__main_proc = __main_a.GetProcesses();
var__main_i = "0"; double stop = ((Array)var__main_proc).GetLength(0)-1; for (double step = double.Parse(var__main_i,b4p.cul); step <= stop; step++)
{__main_list1.Items.Add(((string[])var__main_proc)[(int)((var__main_i == "") ? 0 : double.Parse(var__main_i, b4p.cul))] ?? ""); var__main_i = (step + 1).ToString(cul);}
// Reads the whole file, closes and unregisters the stream at once, then splits on commas; if
// settings.ini is missing the reader throws and the error goes to ShowError.
; __main_list2.Items.Clear(); htStreams.Add("_main_v", new CStreamReader(Path.Combine(b4pdir, "settings.ini"), Encoding.UTF8));var__main_m = ((System.IO.StreamReader)htStreams["_main_v"]).ReadToEnd();if (htStreams.Contains("_main_v")) {((IStream)htStreams["_main_v"]).Close();htStreams.Remove("_main_v");GC.Collect();};var__main_load = var__main_m.Split(",".ToCharArray());
 // The file is written as "name," for each entry plus a line terminator, so the last split element
 // is the text after the final comma and Length-2 skips it. "a.exe,b.exe,\r\n" splits into 3 parts
 // and loads 2; an empty file gives one part and loads none.
 var__main_j = "0"; stop = ((Array)var__main_load).GetLength(0)-2; for (double step = double.Parse(var__main_j,b4p.cul); step <= stop; step++)
{__main_list2.Items.Add(((string[])var__main_load)[(int)((var__main_j == "") ? 0 : double.Parse(var__main_j, b4p.cul))] ?? ""); var__main_j = (step + 1).ToString(cul);}
;   __main_obn();
;return "";}
catch(Exception ex) {ShowError(ex, "__main_button1_click");return "";}
}
/// <summary>
/// Tapping a name in the kept list removes it at the tapped index; an empty index string is read as
/// 0.
/// </summary>
private string __main_list2_selectionchanged(string var__main_index, string var__main_value)  {
// selectionEvent is turned off for the RemoveAt call and on again after it.
try{                __main_list2.selectionEvent=false;__main_list2.Items.RemoveAt((int)((var__main_index == "") ? 0 : double.Parse(var__main_index, b4p.cul)));__main_list2.selectionEvent=true;  __main_obn(); 

;return "";}
catch(Exception ex) {ShowError(ex, "__main_list2_selectionchanged");return "";}
}
/// <summary>
/// Writes the item counts of both lists into the two labels; every handler that changes a list
/// calls it at its end.
/// </summary>
private string __main_obn() {
try{ __main_label1.Text="Все процессы: " + __main_list1.Items.Count.ToString(b4p.cul);  __main_label2.Text="Ост. процессы: " + __main_list2.Items.Count.ToString(b4p.cul);
;return "";}
catch(Exception ex) {ShowError(ex, "__main_obn");return "";}
}
private string __main_button2_click(){
// Shows the wait cursor, kills the process selected in the left list, then refreshes both lists.
// With nothing selected, SelectedIndex is -1, the item lookup throws and the error goes to
// ShowError before anything is killed.
try{        System.Windows.Forms.Cursor.Current=bool.Parse("true".ToLower(cul))?Cursors.WaitCursor:Cursors.Default; __main_a.KillProcess(__main_list1.Items[__main_list1.SelectedIndex].ToString());  __main_form1.Refresh(); __main_button1_click(); __main_obn();  System.Windows.Forms.Cursor.Current=bool.Parse("false".ToLower(cul))?Cursors.WaitCursor:Cursors.Default;

;return "";}
catch(Exception ex) {ShowError(ex, "__main_button2_click");return "";}
}
/// <summary>
/// Start-up: show the form, load the saved kept list (an empty settings.ini is written if there is
/// none yet), create the dzHW instance and list the running processes.
/// </summary>
private string __main_app_start() {
// The empty file written here lets the read that follows succeed on first run; the split then
// yields one element and no kept names.
string var__main_m = ""; string var__main_i = ""; string var__main_j = ""; try{ __main_form1.show(); if (!File.Exists(Path.Combine(b4pdir, "settings.ini"))) File.WriteAllText(Path.Combine(b4pdir, "settings.ini"), "");    htStreams.Add("_main_v", new CStreamReader(Path.Combine(b4pdir, "settings.ini"), Encoding.UTF8));var__main_m = ((System.IO.StreamReader)htStreams["_main_v"]).ReadToEnd();if (htStreams.Contains("_main_v")) {((IStream)htStreams["_main_v"]).Close();htStreams.Remove("_main_v");GC.Collect();};var__main_load = var__main_m.Split(",".ToCharArray());
     // Same Length-2 bound as in the refresh handler, skipping the text after the last comma.
     var__main_j = "0"; double stop = ((Array)var__main_load).GetLength(0)-2; for (double step = double.Parse(var__main_j,b4p.cul); step <= stop; step++)
{__main_list2.Items.Add(((string[])var__main_load)[(int)((var__main_j == "") ? 0 : double.Parse(var__main_j, b4p.cul))] ?? ""); var__main_j = (step + 1).ToString(cul);}
 // Any earlier instance is first removed from the name map, then the new instance is registered in
 // htControls and in the map under "__main_a".
 if (htControls["__main_a"]!=null)CEnhancedObject.htShemotAzamim.Remove(htControls["__main_a"]);  __main_a = new dzHW.dzHW(); htControls["__main_a"]=__main_a;CEnhancedObject.htShemotAzamim[__main_a]="__main_a";
 // Must follow the creation above, which this handler's process listing depends on.
 var__main_proc = __main_a.GetProcesses();
  var__main_i = "0"; stop = ((Array)var__main_proc).GetLength(0)-1; for (double step = double.Parse(var__main_i,b4p.cul); step <= stop; step++)
{__main_list1.Items.Add(((string[])var__main_proc)[(int)((var__main_i == "") ? 0 : double.Parse(var__main_i, b4p.cul))] ?? ""); var__main_i = (step + 1).ToString(cul);}
;   __main_obn();
;return "";}
catch(Exception ex) {ShowError(ex, "__main_app_start");return "";}
}
/// <summary>
/// Replaces the kept list with a copy of every name currently in the left list.
/// </summary>
private string __main_button6_click() {
string var__main_i = ""; try{ __main_list2.Items.Clear();
var__main_i = "0"; double stop = __main_list1.Items.Count-1; for (double step = double.Parse(var__main_i,b4p.cul); step <= stop; step++)
{__main_list2.Items.Add(__main_list1.Items[(int)((var__main_i == "") ? 0 : double.Parse(var__main_i, b4p.cul))].ToString()); var__main_i = (step + 1).ToString(cul);}
; __main_obn();
;return "";}
catch(Exception ex) {ShowError(ex, "__main_button6_click");return "";}
}
/// <summary>
/// Toggles the help text box: each click adds 1 to the counter; at 1 the box is shown, at 2 it is
/// hidden and the counter returns to "0". From "0" one click gives "1" (shown), the next gives "2"
/// (hidden, reset).
/// </summary>
private string __main_menu2_click() {
// The counter is parsed with an empty string read as 0, so a cleared counter still steps to "1".
try {var__main_j = ((((var__main_j == "") ? 0 : double.Parse(var__main_j, b4p.cul)) + 1)).ToString(cul); if (LCompareEqual(var__main_j,"1")){ __main_textbox1.Visible=bool.Parse("true".ToLower(cul));} if (LCompareEqual(var__main_j,"2")){ __main_textbox1.Visible=bool.Parse("false".ToLower(cul)); var__main_j="0";} 
;return "";}
catch(Exception ex) {ShowError(ex, "__main_menu2_click");return "";}
}
private string __main_menu4_click() {
try{                   MessageBox.Show("KillProcess v0.1 для Windows Mobile.\r\n\r\nАвтор: Иван Петров\r\nВсе права пренадлежат автору © 2011\r\n\r\nhttp://killprocess.example", "О программе", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1).ToString(cul);

;return "";}
catch(Exception ex) {ShowError(ex, "__main_menu4_click");return "";}
}
/// <summary>
/// Saves the kept list: each name is appended with a trailing comma and the file is overwritten; a
/// list holding "a" and "b" writes "a,b," plus a line terminator, which the readers' Length-2 bound
/// expects.
/// </summary>
private string __main_button4_click() {
string var__main_m = ""; string var__main_i = ""; try{ var__main_i = "0"; double stop = __main_list2.Items.Count-1; for (double step = double.Parse(var__main_i,b4p.cul); step <= stop; step++)
{var__main_m = var__main_m + __main_list2.Items[(int)((var__main_i == "") ? 0 : double.Parse(var__main_i, b4p.cul))] + ",";  var__main_i = (step + 1).ToString(cul);}
// The false argument opens the writer in overwrite mode, not append; the stream is closed and
// removed immediately so the key can be added again.
;     htStreams.Add("_main_v", new CStreamWriter(Path.Combine(b4pdir, "settings.ini"),false, Encoding.UTF8));((System.IO.StreamWriter)htStreams["_main_v"]).WriteLine(var__main_m);if (htStreams.Contains("_main_v")) {((IStream)htStreams["_main_v"]).Close();htStreams.Remove("_main_v");GC.Collect();};     MessageBox.Show("Настройки сохранены!", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1).ToString(cul); __main_obn();

;return "";}
catch(Exception ex) {ShowError(ex, "__main_button4_click");return "";}
}
/// <summary>
/// Exits by closing mainForm when one is set, otherwise by tearing everything down through
/// CloseProgram.
/// </summary>
private string __main_menu1_click(){
try{        if (mainForm!=null)mainForm.Close();else CloseProgram();

;return "";}
catch(Exception ex) {ShowError(ex, "__main_menu1_click");return "";}
}
/// <summary>
/// After a Yes answer, kills every running process whose name is not in the kept names and then
/// refreshes both lists.
/// </summary>
private string __main_button3_click() {
// Both work lists are cleared first so entries from an earlier sweep do not carry over.
string var__main_i = ""; string var__main_m = ""; string var__main_j = ""; try{ if (MessageBox.Show("Вы уверены?", "Зачистка", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes){__main_arproc.Clear(); __main_arload.Clear(); var__main_proc = __main_a.GetProcesses();
 
 var__main_i = "0"; double stop = ((Array)var__main_proc).GetLength(0)-1; for (double step = double.Parse(var__main_i,b4p.cul); step <= stop; step++)
{__main_arproc.Add(((string[])var__main_proc)[(int)((var__main_i == "") ? 0 : double.Parse(var__main_i, b4p.cul))] ?? ""); var__main_i = (step + 1).ToString(cul);}
// The kept names come from settings.ini, not from the list on screen, so unsaved changes to the
// right list have no effect on this sweep.
;     htStreams.Add("_main_v", new CStreamReader(Path.Combine(b4pdir, "settings.ini"), Encoding.UTF8));var__main_m = ((System.IO.StreamReader)htStreams["_main_v"]).ReadToEnd();if (htStreams.Contains("_main_v")) {((IStream)htStreams["_main_v"]).Close();htStreams.Remove("_main_v");GC.Collect();};var__main_load = var__main_m.Split(",".ToCharArray());
  var__main_j = "0"; stop = ((Array)var__main_load).GetLength(0)-2; for (double step = double.Parse(var__main_j,b4p.cul); step <= stop; step++)
{__main_arload.Add(((string[])var__main_load)[(int)((var__main_j == "") ? 0 : double.Parse(var__main_j, b4p.cul))] ?? ""); var__main_j = (step + 1).ToString(cul);}
// This name is always added to the kept names on top of the file's entries, so a process with
// exactly that name is never killed here.
; __main_arload.Add( "hw2.exe" );
 // The condition turns "IndexOf is -1" into the text "true". Traced with kept names "a.exe" and
 // "hw2.exe" and the process "b.exe": IndexOf gives -1, the inequality is false, "== false" makes
 // it true, and the lowercased text "true" matches, so KillProcess is called. For "a.exe" it
 // yields "false" and the process is left running.
 var__main_i = "0"; stop = __main_arproc.Count-1; for (double step = double.Parse(var__main_i,b4p.cul); step <= stop; step++)
{  if ((((__main_arload.IndexOf(__main_arproc[(int)((var__main_i == "") ? 0 : double.Parse(var__main_i, b4p.cul))].ToString()).ToString(cul)!=(-1).ToString(cul))==false).ToString(cul).ToLower(cul)).ToLower(cul) == "true"){__main_a.KillProcess(__main_arproc[(int)((var__main_i == "") ? 0 : double.Parse(var__main_i, b4p.cul))].ToString());}
 var__main_i = (step + 1).ToString(cul);}
// Refreshes the lists after the kills; this sits inside the Yes branch, so answering No changes
// nothing.
;   __main_button1_click(); __main_obn();}

;return "";}
catch(Exception ex) {ShowError(ex, "__main_button3_click");return "";}
}

        /// <summary>
        /// Registers every handler by name, then creates each control, sets its layout and colours,
        /// adds it to the form and registers it in htControls under its name.
        /// </summary>
        private void initialize() {
            htSubs.Add("__main_button3_click",new del0(this.__main_button3_click));
            htSubs.Add("__main_menu1_click",new del0(this.__main_menu1_click));
            htSubs.Add("__main_button4_click",new del0(this.__main_button4_click));
            htSubs.Add("__main_menu4_click",new del0(this.__main_menu4_click));
            htSubs.Add("__main_menu2_click",new del0(this.__main_menu2_click));
            htSubs.Add("__main_button6_click",new del0(this.__main_button6_click));
            htSubs.Add("__main_app_start",new del0(this.__main_app_start));
            htSubs.Add("__main_button2_click",new del0(this.__main_button2_click));
            htSubs.Add("__main_obn",new del0(this.__main_obn));
            htSubs.Add("__main_list2_selectionchanged",new del2(this.__main_list2_selectionchanged));
            htSubs.Add("__main_button1_click",new del0(this.__main_button1_click));
            htSubs.Add("__main_list1_selectionchanged",new del2(this.__main_list1_selectionchanged));
            htSubs.Add("__main_button5_click",new del0(this.__main_button5_click));
            //__main_form1
            __main_form1 = new CEnhancedForm(this);
            __main_form1.name = "__main_form1";
            __main_form1.Text = "KillProcess ";
            // The form is painted once with its own background colour over its full size through
            // its graphics object.
            __main_form1.BackColor = Color.FromArgb(-1);
            __main_form1.graphics.FillRectangle(new System.Drawing.SolidBrush(__main_form1.BackColor), 0,0,__main_form1.Width,__main_form1.Height);
            {__main_form1.AddEvents();}
            htControls.Add("__main_form1", __main_form1);
            //__main_textbox1
            __main_textbox1 = new CEnhancedTextBox(this);
            __main_textbox1.name = "__main_textbox1";
            __main_textbox1.Left = 5;
            __main_textbox1.Top = 5;
            __main_textbox1.Width = 230;
            // Holds the help text; it starts hidden and only the help menu toggles it.
            __main_textbox1.Text = "KillProcess - это программа для убивания процессов.\r\nПринцип работы: она убивает все процессы, кроме выбранных вами в Ост. Процессы. Будьте предельно осторожны, потому что KillProcess может закрыть процессы необходимые для работы Windows Mobile, тогда вам придется перезагружать аппарат.\r\nРабота с KillProcess: рекомендуется после установки KillProcess перезагрузить аппарат, и сразу же после включения открыть KillProcessSettings и нажать на кнопку Добавить все. Следом нажать кнопку сохранить и выйти. Это нужно чтобы программа записала минимум необходимых вам и Windows Mobile процессов.";
            __main_textbox1.BackColor = Color.FromArgb(-1);
            __main_textbox1.ForeColor = Color.FromArgb(-16777216);
            __main_textbox1.Enabled = true;
            __main_textbox1.Visible = false;
            __main_textbox1.Height = 260;
            __main_textbox1.Font = new Font(__main_textbox1.Font.Name, 9, __main_textbox1.Font.Style);
            __main_textbox1.multiline = true;
            __main_textbox1.AddEvents();
            __main_form1.Controls.Add(__main_textbox1);
            htControls.Add("__main_textbox1", __main_textbox1);
            // The three work lists are also registered by name, so CloseProgram clears them along
            // with the controls.
            __main_arpro = new ArrayList();
            htControls.Add("__main_arpro", __main_arpro);
            //__main_button4
            __main_button4 = new CEnhancedButton(this);
            __main_button4.name = "__main_button4";
            __main_button4.Left = 85;
            __main_button4.Top = 240;
            __main_button4.Width = 70;
            __main_button4.Height = 25;
            __main_button4.Text = "Сохранить";
            __main_button4.BackColor = Color.FromArgb(-16777216);
            __main_button4.ForeColor = Color.FromArgb(-1);
            __main_button4.Enabled = true;
            __main_button4.Visible = true;
            __main_button4.Font = new Font(__main_button4.Font.Name, 7, __main_button4.Font.Style);
            __main_button4.AddEvents();
            __main_form1.Controls.Add(__main_button4);
            htControls.Add("__main_button4", __main_button4);
            //__main_button6
            __main_button6 = new CEnhancedButton(this);
            __main_button6.name = "__main_button6";
            __main_button6.Left = 165;
            __main_button6.Top = 240;
            __main_button6.Width = 70;
            __main_button6.Height = 25;
            __main_button6.Text = "Добавить все";
            __main_button6.BackColor = Color.FromArgb(-16777216);
            __main_button6.ForeColor = Color.FromArgb(-1);
            __main_button6.Enabled = true;
            __main_button6.Visible = true;
            __main_button6.Font = new Font(__main_button6.Font.Name, 7, __main_button6.Font.Style);
            __main_button6.AddEvents();
            __main_form1.Controls.Add(__main_button6);
            htControls.Add("__main_button6", __main_button6);
            //__main_button5
            __main_button5 = new CEnhancedButton(this);
            __main_button5.name = "__main_button5";
            __main_button5.Left = 5;
            __main_button5.Top = 240;
            __main_button5.Width = 70;
            __main_button5.Height = 25;
            __main_button5.Text = "Удалить все";
            __main_button5.BackColor = Color.FromArgb(-16777216);
            __main_button5.ForeColor = Color.FromArgb(-1);
            __main_button5.Enabled = true;
            __main_button5.Visible = true;
            __main_button5.Font = new Font(__main_button5.Font.Name, 7, __main_button5.Font.Style);
            __main_button5.AddEvents();
            __main_form1.Controls.Add(__main_button5);
            htControls.Add("__main_button5", __main_button5);
            __main_arproc = new ArrayList();
            htControls.Add("__main_arproc", __main_arproc);
            __main_arload = new ArrayList();
            htControls.Add("__main_arload", __main_arload);
            //__main_button3
            __main_button3 = new CEnhancedButton(this);
            __main_button3.name = "__main_button3";
            __main_button3.Left = 85;
            __main_button3.Top = 210;
            __main_button3.Width = 70;
            __main_button3.Height = 25;
            __main_button3.Text = "Зачистка";
            __main_button3.BackColor = Color.FromArgb(-51431);
            __main_button3.ForeColor = Color.FromArgb(-1);
            __main_button3.Enabled = true;
            __main_button3.Visible = true;
            __main_button3.Font = new Font(__main_button3.Font.Name, 7, __main_button3.Font.Style);
            __main_button3.AddEvents();
            __main_form1.Controls.Add(__main_button3);
            htControls.Add("__main_button3", __main_button3);
            //__main_label2
            __main_label2 = new CEnhancedLabel(this);
            __main_label2.name = "__main_label2";
            __main_label2.Left = 125;
            __main_label2.Top = 5;
            __main_label2.Width = 110;
            __main_label2.Height = 20;
            __main_label2.Text = "Ост. процессы:";
            __main_label2.BackColor = Color.FromArgb(-2894893);
            __main_label2.ForeColor = Color.FromArgb(-16777216);
            __main_label2.Enabled = true;
            __main_label2.Visible = true;
            __main_label2.Transparent = true;
            __main_label2.Font = new Font(__main_label2.Font.Name, 9, __main_label2.Font.Style);
            __main_form1.Controls.Add(__main_label2);
            htControls.Add("__main_label2", __main_label2);
            //__main_label1
            __main_label1 = new CEnhancedLabel(this);
            __main_label1.name = "__main_label1";
            __main_label1.Left = 5;
            __main_label1.Top = 5;
            __main_label1.Width = 110;
            __main_label1.Height = 20;
            __main_label1.Text = "Все процессы:";
            __main_label1.BackColor = Color.FromArgb(-2894893);
            __main_label1.ForeColor = Color.FromArgb(-16777216);
            __main_label1.Enabled = true;
            __main_label1.Visible = true;
            __main_label1.Transparent = true;
            __main_label1.Font = new Font(__main_label1.Font.Name, 9, __main_label1.Font.Style);
            __main_form1.Controls.Add(__main_label1);
            htControls.Add("__main_label1", __main_label1);
            //__main_list2
            __main_list2 = new CEnhancedListBox(this);
            __main_list2.name = "__main_list2";
            __main_list2.Left = 125;
            __main_list2.Top = 25;
            __main_list2.Width = 110;
            __main_list2.Height = 180;
            __main_list2.Text = "";
            __main_list2.BackColor = Color.FromArgb(-1);
            __main_list2.ForeColor = Color.FromArgb(-16777216);
            __main_list2.Enabled = true;
            __main_list2.Visible = true;
            __main_list2.Font = new Font(__main_list2.Font.Name, 9, __main_list2.Font.Style);
            __main_form1.Controls.Add(__main_list2);
            htControls.Add("__main_list2", __main_list2);
            // For both list boxes, AddEvents is called after the control has been added to the
            // form and to htControls.
            __main_list2.AddEvents();
            //__main_button2
            __main_button2 = new CEnhancedButton(this);
            __main_button2.name = "__main_button2";
            __main_button2.Left = 5;
            __main_button2.Top = 210;
            __main_button2.Width = 70;
            __main_button2.Height = 25;
            __main_button2.Text = "Убить";
            __main_button2.BackColor = Color.FromArgb(-16777216);
            __main_button2.ForeColor = Color.FromArgb(-1);
            __main_button2.Enabled = true;
            __main_button2.Visible = true;
            __main_button2.Font = new Font(__main_button2.Font.Name, 7, __main_button2.Font.Style);
            __main_button2.AddEvents();
            __main_form1.Controls.Add(__main_button2);
            htControls.Add("__main_button2", __main_button2);
            //__main_button1
            __main_button1 = new CEnhancedButton(this);
            __main_button1.name = "__main_button1";
            __main_button1.Left = 165;
            __main_button1.Top = 210;
            __main_button1.Width = 70;
            __main_button1.Height = 25;
            __main_button1.Text = "Обновить";
            __main_button1.BackColor = Color.FromArgb(-16777216);
            __main_button1.ForeColor = Color.FromArgb(-1);
            __main_button1.Enabled = true;
            __main_button1.Visible = true;
            __main_button1.Font = new Font(__main_button1.Font.Name, 7, __main_button1.Font.Style);
            __main_button1.AddEvents();
            __main_form1.Controls.Add(__main_button1);
            htControls.Add("__main_button1", __main_button1);
            //__main_list1
            __main_list1 = new CEnhancedListBox(this);
            __main_list1.name = "__main_list1";
            __main_list1.Left = 5;
            __main_list1.Top = 25;
            __main_list1.Width = 110;
            __main_list1.Height = 180;
            __main_list1.Text = "";
            __main_list1.BackColor = Color.FromArgb(-1);
            __main_list1.ForeColor = Color.FromArgb(-16777216);
            __main_list1.Enabled = true;
            __main_list1.Visible = true;
            __main_list1.Font = new Font(__main_list1.Font.Name, 9, __main_list1.Font.Style);
            __main_form1.Controls.Add(__main_list1);
            htControls.Add("__main_list1", __main_list1);
            __main_list1.AddEvents();
            //__main_menu1
            __main_menu1 = new CEnhancedMenu(this);
            __main_menu1.name = "__main_menu1";
            __main_menu1.Text = "Выход";
            __main_menu1.Enabled = true;
            __main_menu1.Checked = false;
            // Menus are attached to the form by its registered name rather than by reference.
            __main_menu1.AddToObject("__main_form1");
            __main_menu1.AddEvents();
            htControls.Add("__main_menu1", __main_menu1);
            //__main_menu2
            __main_menu2 = new CEnhancedMenu(this);
            __main_menu2.name = "__main_menu2";
            __main_menu2.Text = "Помощь";
            __main_menu2.Enabled = true;
            __main_menu2.Checked = false;
            __main_menu2.AddToObject("__main_form1");
            __main_menu2.AddEvents();
            htControls.Add("__main_menu2", __main_menu2);
            //__main_menu4
            __main_menu4 = new CEnhancedMenu(this);
            __main_menu4.name = "__main_menu4";
            __main_menu4.Text = "О программе";
            __main_menu4.Enabled = true;
            __main_menu4.Checked = false;
            __main_menu4.AddToObject("__main_form1");
            __main_menu4.AddEvents();
            htControls.Add("__main_menu4", __main_menu4);
        }

}}
