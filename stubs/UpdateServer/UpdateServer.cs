// Stand-in for the update web service (Aktualizacja.asmx) that Updater asks, run on this machine.
// It answers the SOAP 1.1 document/literal calls of update.pl.brironex.caltavel.Aktualizacja from
// a folder of packages <program>/<Stabilna|Testowa>/<version>.slidaddon, and serves those files.
// The client's fixed address is reached through the http_proxy setting, so requests come in the
// proxy form ("POST http://host/path"); the plain form works as well.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

/// <summary>
/// Each accepted connection is served on a pool thread by Serve. Serve reads the request head byte
/// by byte up to the blank line, and POST bodies of Content-Length bytes go to Soap for an XML
/// answer. Other methods serve a package file under the folder given in the first argument. The
/// listener binds only to loopback, so clients on other machines cannot reach it. A request that
/// throws, such as a body that is not XML, gets no answer at all: the error is logged and the
/// connection just closes, where an ASP.NET web service would answer with a SOAP fault.
/// </summary>
public static class UpdateServer
{
    static string folder;

    static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: UpdateServer.exe <packages folder> [port]");
            return 1;
        }
        folder = args[0];
        int port = args.Length > 1 ? int.Parse(args[1]) : 8080;
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("Update server on 127.0.0.1:" + port + ", packages from " + Path.GetFullPath(folder));
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            ThreadPool.QueueUserWorkItem(_ => Serve(client));
        }
    }

    /// <summary>
    /// The newest version above the asked one among the program's packages of that kind, or "".
    /// </summary>
    static string NewestVersion(string root, string program, string kind, string version)
    {
        string dir = Path.Combine(Path.Combine(root, program), kind);
        if (!Directory.Exists(dir))
            return "";
        Version asked = new Version(version), best = null;
        foreach (string file in Directory.GetFiles(dir, "*.slidaddon"))
        {
            Version v;
            if (Version.TryParse(Path.GetFileNameWithoutExtension(file), out v) && v > asked && (best == null || v > best))
                best = v;
        }
        return best == null ? "" : best.ToString();
    }

    static void Serve(TcpClient client)
    {
        try
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                string head = ReadHead(stream);
                string[] lines = head.Split(new[] { "\r\n" }, StringSplitOptions.None);
                string[] request = lines[0].Split(' ');
                Dictionary<string, string> headers = lines.Skip(1).Where(l => l.Contains(":"))
                    .ToDictionary(l => l.Substring(0, l.IndexOf(':')).Trim().ToLowerInvariant(), l => l.Substring(l.IndexOf(':') + 1).Trim());
                string host = headers.ContainsKey("host") ? headers["host"] : "127.0.0.1";
                string path = request[1].StartsWith("http://") ? new Uri(request[1]).AbsolutePath : request[1].Split('?')[0];
                Console.WriteLine(request[0] + " " + request[1]);
                if (request[0] == "POST")
                {
                    if (headers.ContainsKey("expect") && headers["expect"].StartsWith("100"))
                        Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
                    int length = headers.ContainsKey("content-length") ? int.Parse(headers["content-length"]) : 0;
                    byte[] body = new byte[length];
                    for (int read = 0; read < length; )
                        read += stream.Read(body, read, length - read);
                    Answer(stream, 200, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(Soap(Encoding.UTF8.GetString(body), host)));
                }
                else
                {
                    string file = Path.Combine(folder, Uri.UnescapeDataString(path).TrimStart('/'));
                    if (path.Contains("..") || !File.Exists(file))
                        Answer(stream, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
                    else
                        Answer(stream, 200, "application/octet-stream", File.ReadAllBytes(file));
                }
            }
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.Message);
        }
    }

    /// <summary>
    /// CzyJestAktualizacja gives the newest version above the asked one ("" when none);
    /// PobierzAktualizację and PobierzAktualizacjęSlidAddon give that package's address.
    /// </summary>
    static string Soap(string envelope, string host)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(envelope);
        XmlElement call = doc.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0]
            .ChildNodes.OfType<XmlElement>().First();
        Func<string, string> arg = name => call.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == name).Select(e => e.InnerText).FirstOrDefault() ?? "";
        string program = arg("NazwaProgramu"), kind = arg("Rodzaj");
        string version = NewestVersion(folder, program, kind, arg("WersjaProgramu"));
        string result = version;
        if (call.LocalName.StartsWith("Pobierz") && version != "")
            result = "http://" + host + "/" + Uri.EscapeDataString(program) + "/" + Uri.EscapeDataString(kind) + "/" + version + ".slidaddon";
        string m = call.LocalName;
        return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
            "<" + m + "Response xmlns=\"http://tempuri.org/\"><" + m + "Result>" + SecurityElement.Escape(result) + "</" + m + "Result></" + m + "Response>" +
            "</soap:Body></soap:Envelope>";
    }

    static string ReadHead(NetworkStream stream)
    {
        List<byte> bytes = new List<byte>();
        while (bytes.Count < 4 || !(bytes[bytes.Count - 4] == '\r' && bytes[bytes.Count - 3] == '\n' && bytes[bytes.Count - 2] == '\r' && bytes[bytes.Count - 1] == '\n'))
        {
            int b = stream.ReadByte();
            if (b < 0) break;
            bytes.Add((byte)b);
        }
        return Encoding.UTF8.GetString(bytes.ToArray());
    }

    static void Write(NetworkStream stream, string text)
    {
        byte[] bytes = Encoding.ASCII.GetBytes(text);
        stream.Write(bytes, 0, bytes.Length);
    }

    static void Answer(NetworkStream stream, int status, string type, byte[] body)
    {
        Write(stream, "HTTP/1.1 " + status + (status == 200 ? " OK" : " Error") + "\r\nContent-Type: " + type +
            "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
        stream.Write(body, 0, body.Length);
    }
}
