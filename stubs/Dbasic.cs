// Stand-in for the runtime library's core classes (namespace Dbasic), which can't be had here:
// written from what b4p.cs calls, with only those members.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;

namespace Dbasic {
/// <summary>
/// A file stream that CloseProgram can close whatever its kind.
/// </summary>
public interface IStream {
    void Close();
}

public class CStreamReader : StreamReader, IStream {
    public CStreamReader(string path, Encoding encoding) : base(path, encoding) {}
}

public class CStreamWriter : StreamWriter, IStream {
    public CStreamWriter(string path, bool append, Encoding encoding) : base(path, append, encoding) {}
}

/// <summary>
/// The program's controls and objects, by name.
/// </summary>
public class CHtControls : Hashtable {}

public class CCompareNumbers {}

public class Other {
    public Other(b4p b) {}
}

/// <summary>
/// Joins objects that are not enhanced controls to the program's handlers.
/// </summary>
public class CEnhancedObject {
    private b4p b;
    /// <summary>
    /// Each registered object, mapped to its name.
    /// </summary>
    public Hashtable htShemotAzamim = new Hashtable();

    public CEnhancedObject(b4p b) {
        this.b = b;
    }

    /// <summary>
    /// Attaches the object's event eventName to the del0 registered in htSubs under subName, which
    /// then runs with sender set to name. A name with no handler attaches nothing.
    /// </summary>
    public void AddRunTimeEvent(object obj, string name, string eventName, string subName) {
        b4p.del0 sub = (b4p.del0)b.htSubs[subName];
        if (sub==null) return;
        EventInfo ev = obj.GetType().GetEvent(eventName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
        ev.AddEventHandler(obj, new EventHandler(delegate { b.sender = name; sub(); }));
    }
}}
