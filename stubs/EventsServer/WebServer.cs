// Stands in for the game's events web server (ReadFileFromWeb's feed): a small local web server for a run or a test; serves a folder's files and points a host name at itself
// through WEB_HOSTS, which the UnityWebRequest / WWW stand-in reads. A request gets the file whose name
// ends its path ("/a/bEvents.txt" gets "Events.txt"); others get 404.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

public class WebServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly string hostsBefore = Environment.GetEnvironmentVariable("WEB_HOSTS");

    public WebServer(string hostName, string folder)
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        string[] files = Directory.GetFiles(folder);
        Task.Run(() => Serve(files));
        Environment.SetEnvironmentVariable("WEB_HOSTS", (hostsBefore == null ? "" : hostsBefore + ";") + hostName + "=127.0.0.1:" + port);
        Console.WriteLine("host: web server for " + hostName + " serves " + folder);
    }

    async Task Serve(string[] files)
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            string file = files.Where(f => context.Request.Url.AbsolutePath.EndsWith(Path.GetFileName(f))).OrderBy(f => f.Length).LastOrDefault();
            if (file == null) context.Response.StatusCode = 404;
            else
            {
                byte[] body = File.ReadAllBytes(file);
                context.Response.OutputStream.Write(body, 0, body.Length);
                Console.WriteLine("host: web server sent " + Path.GetFileName(file) + " (" + body.Length + " bytes)");
            }
            context.Response.Close();
        }
    }

    public void Dispose()
    {
        listener.Close();
        Environment.SetEnvironmentVariable("WEB_HOSTS", hostsBefore);
    }
}
