// Stand-in for the game's login server, which is not to be had: a console program that listens on
// 127.0.0.1 at the port given on its command line and answers a form POST of id and pass with one
// line saying whether they match an account in accounts.txt (an id and a pass a line).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;

public class LoginServer
{
    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, string> accounts;

    public LoginServer(int port, string accountsFile)
    {
        accounts = File.ReadAllLines(accountsFile)
            .Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            .Where(f => f.Length == 2)
            .ToDictionary(f => f[0], f => f[1]);
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
        LoginServer server = new LoginServer(port, Path.Combine(AppContext.BaseDirectory, "accounts.txt"));
        server.Start();
        Console.WriteLine("login server on 127.0.0.1:" + port);
        Console.ReadLine();
        server.Stop();
    }

    public void Start()
    {
        listener.Start();
        Task.Run(Serve);
    }

    public void Stop() { listener.Close(); }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            byte[] reply = Encoding.UTF8.GetBytes(Answer(Form(body)));
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }
    }

    static Dictionary<string, string> Form(string body)
    {
        Dictionary<string, string> fields = new Dictionary<string, string>();
        foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] kv = pair.Split('=', 2);
            fields[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
        }
        return fields;
    }

    string Answer(Dictionary<string, string> form)
    {
        string id, pass, stored;
        form.TryGetValue("id", out id);
        form.TryGetValue("pass", out pass);
        if (string.IsNullOrEmpty(id)) return "login failed: no id";
        if (!accounts.TryGetValue(id, out stored)) return "login failed: no such id";
        if (stored != pass) return "login failed: wrong pass";
        return "login ok: " + id;
    }
}
