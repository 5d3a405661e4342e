// Stand-in for the dzHW device library, which can't be had here. The device's process table is the
// text file processes.txt beside the executable, one process name a line.
using System;
using System.Collections.Generic;
using System.IO;

namespace dzHW {
/// <summary>
/// Reads and kills the device's processes by name.
/// </summary>
public class dzHW {
    private string table = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "processes.txt");

    /// <summary>
    /// The names of the running processes, in table order.
    /// </summary>
    public string[] GetProcesses() {
        return File.ReadAllLines(table);
    }

    /// <summary>
    /// Ends every process of that name; a name that is not running changes nothing.
    /// </summary>
    public void KillProcess(string name) {
        List<string> left = new List<string>(File.ReadAllLines(table));
        left.RemoveAll(p => p == name);
        File.WriteAllLines(table, left.ToArray());
    }
}}
