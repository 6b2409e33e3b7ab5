// Stand-in for QSNbox.exe, the maker's notice box, which is not to be had here. Instead of showing
// the notice it decodes its one argument and appends it as a line to stand-ins.log in the current
// directory. The argument: two digits of prompt length, R, G and B as three digits each, one size
// digit, the prompt (that many chars), then the title.
namespace QSNbox
{
    using System;
    using System.IO;

    internal static class Program
    {
        private static void Main(string[] args)
        {
            string arg = args[0];
            int length = int.Parse(arg.Substring(0, 2));
            int r = int.Parse(arg.Substring(2, 3));
            int g = int.Parse(arg.Substring(5, 3));
            int b = int.Parse(arg.Substring(8, 3));
            string size = arg.Substring(11, 1);
            string prompt = arg.Substring(12, length);
            string title = arg.Substring(12 + length);
            File.AppendAllText("stand-ins.log", string.Format("QSNbox: {0}: {1} ({2},{3},{4}) size {5}", title, prompt, r, g, b, size) + Environment.NewLine);
        }
    }
}
