// Stand-in for the Windows shell object "wscript.shell", which this machine does not have.
// Interaction.CreateObject finds it by its ProgId in an assembly beside PWRmgr.exe. Run records
// the command in stand-ins.log in the current directory and does not run it: this machine is
// never shut down or restarted.
namespace WScriptStandIn
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;

    [ProgId("wscript.shell")]
    public class WshShell
    {
        public void Run(string command, int windowStyle)
        {
            File.AppendAllText("stand-ins.log", string.Format("wscript.shell: {0} (style {1})", command, windowStyle) + Environment.NewLine);
        }
    }
}
