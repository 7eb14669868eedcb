// Stand-in for the game's score server: answers the .php requests on 127.0.0.1 from the scores it
// was sent, kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

public class ScoreServer
{
    public readonly List<(string name, int score)> scores = new List<(string, int)>();
    readonly HttpListener listener = new HttpListener();

    public ScoreServer(int port)
    {
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        Task.Run(() =>
        {
            while (listener.IsListening)
            {
                try { Answer(listener.GetContext()); }
                catch (HttpListenerException) { }
            }
        });
    }

    public void Stop() { listener.Stop(); }

    void Answer(HttpListenerContext context)
    {
        JsonObject answer = new JsonObject { ["success"] = true };
        try
        {
            JsonNode request = JsonNode.Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
            var best = scores.OrderByDescending(s => s.score).Take(10).ToList();
            switch (context.Request.Url.AbsolutePath)
            {
                case "/getLowestScore2d.php":
                    answer["score"] = best.Count < 10 ? 0 : best.Last().score;
                    break;
                case "/addScore2d.php":
                    scores.Add(((string)request["name"], (int)request["score"]));
                    break;
                case "/getScores2d.php":
                    answer["scores"] = new JsonArray(best.Select(s => (JsonNode)new JsonObject { ["name"] = s.name, ["score"] = s.score }).ToArray());
                    break;
                default:
                    answer["success"] = false;
                    break;
            }
        }
        catch (Exception)
        {
            answer = new JsonObject { ["success"] = false };
        }
        byte[] body = Encoding.UTF8.GetBytes(answer.ToJsonString());
        context.Response.ContentType = "application/json";
        context.Response.OutputStream.Write(body);
        context.Response.Close();
    }

    static void Main(string[] args)
    {
        new ScoreServer(int.Parse(args[0]));
        Console.WriteLine($"Score server on http://127.0.0.1:{args[0]}/");
        Thread.Sleep(Timeout.Infinite);
    }
}
