// Stand-in for the home screen's plugin installer (ATPluginInstaller.exe), which config.exe runs as
// "ATPluginInstaller.exe -i logo.plg". The home screen is not rebuilt here: the stand-in reads the
// plg beside itself and prints the plugin it would install and at which position.
using System;
using System.IO;
using System.Xml;

static class ATPluginInstaller
{
    static int Main(string[] args)
    {
        int i = Array.IndexOf(args, "-i");
        if (i < 0 || i + 1 >= args.Length)
        {
            Console.Error.WriteLine("usage: ATPluginInstaller.exe -i <file.plg>");
            return 1;
        }
        string plg = Path.Combine(Path.GetDirectoryName(typeof(ATPluginInstaller).Assembly.Location), args[i + 1]);
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load(plg);
        XmlNode name = doc.SelectSingleNode("/plugin/name");
        XmlNode position = doc.SelectSingleNode("//position");
        Console.WriteLine("ATPluginInstaller: installing " + (name == null ? "?" : name.InnerText) + " from " + args[i + 1] +
            " at position " + (position == null ? "?" : position.InnerText));
        return 0;
    }
}
