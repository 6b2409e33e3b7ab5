// Stand-in for eventlogsmgr.exe, the maker's event-log helper, which is not to be had here.
// "eventlogsmgr.exe TEXT" appends the text as one line to stand-ins.log in the current directory.
namespace eventlogsmgr
{
    using System;
    using System.IO;

    internal static class Program
    {
        private static void Main(string[] args)
        {
            File.AppendAllText("stand-ins.log", "eventlogsmgr: " + string.Join(" ", args) + Environment.NewLine);
        }
    }
}
