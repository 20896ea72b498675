// Stand-in for the game's promocode and subscription server (a game's server, not here): a small HTTP server on this
// machine answering what the game reads. The codes file holds one code a line, "CODE REWARD", the reward as the game
// reads it ("100;money;5;jump_tokens"); a used code is marked "used" in the file.
//   GET  ...?key=CODE...               the code's reward, NOT_FOUND or USED
//   POST .../tapi.subscriptions.request  the server's time, in the answer's Date header
// Start: dotnet run --project stubs/PromoServer -- CODES_FILE [PREFIX ...] (by default http://localhost:8080/ and :8081/).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

public static class PromoServer
{
    public static void Main(string[] args)
    {
        if (args.Length == 0) { Console.Error.WriteLine("usage: PromoServer CODES_FILE [PREFIX ...]"); return; }
        var prefixes = args.Length > 1 ? args.Skip(1).ToArray() : new[] { "http://localhost:8080/", "http://localhost:8081/" };
        using (Start(args[0], prefixes))
        {
            Console.WriteLine("Promo server on " + string.Join(" ", prefixes) + "; Enter stops it");
            Console.ReadLine();
        }
    }

    public static HttpListener Start(string codesFile, params string[] prefixes)
    {
        var listener = new HttpListener();
        foreach (var prefix in prefixes) listener.Prefixes.Add(prefix);
        listener.Start();
        listener.BeginGetContext(Serve, (listener, codesFile));
        return listener;
    }

    static void Serve(IAsyncResult result)
    {
        var (listener, codesFile) = ((HttpListener, string))result.AsyncState;
        HttpListenerContext context;
        try { context = listener.EndGetContext(result); listener.BeginGetContext(Serve, result.AsyncState); }
        catch (Exception) { return; } // stopped
        var answer = context.Request.HttpMethod == "POST" ? "OK" : Redeem(codesFile, context.Request.QueryString["key"]);
        context.Response.Headers["Date"] = DateTime.UtcNow.ToString("r");
        var body = Encoding.UTF8.GetBytes(answer);
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }

    static readonly object Lock = new object();

    static string Redeem(string codesFile, string code)
    {
        lock (Lock)
        {
            var lines = File.ReadAllLines(codesFile);
            for (var i = 0; i < lines.Length; i++)
            {
                var parts = lines[i].Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 2 || parts[0] != code) continue;
                if (parts.Length > 2) return "USED";
                lines[i] += " used";
                File.WriteAllLines(codesFile, lines);
                return parts[1];
            }
            return "NOT_FOUND";
        }
    }
}
