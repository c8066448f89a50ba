// Stand-in for the vendor's setup programs (NewSetup_Silent.exe, NewSetup_Activex.exe,
// NewSetup_Silent_Paid.exe) that the download site serves and the upgrader starts on exit.
// It installs nothing: it leaves a mark, a file named after itself with ".ran" added.
using System;
using System.IO;
using System.Reflection;

static class NewSetup
{
    static void Main(string[] args)
    {
        File.WriteAllText(Assembly.GetEntryAssembly().Location + ".ran", DateTime.Now.ToString("s") + " " + string.Join(" ", args) + Environment.NewLine);
    }
}
