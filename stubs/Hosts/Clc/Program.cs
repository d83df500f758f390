// Stand-in for the closed-loop program clc.exe that CLCProcess starts (" /fb" after a measurement,
// " /op" from the menu). It reads nothing and drives no press: it reports the file it was started
// as and its arguments on standard output and as a line appended to clc.log beside it.
using System;
using System.IO;
using System.Reflection;

namespace Clc
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string strFile = Assembly.GetExecutingAssembly().Location;
            string strReport = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + strFile + "\t" + string.Join(" ", args);
            Console.WriteLine(strReport);
            File.AppendAllText(Path.Combine(Path.GetDirectoryName(strFile), "clc.log"), strReport + Environment.NewLine);
            return 0;
        }
    }
}
