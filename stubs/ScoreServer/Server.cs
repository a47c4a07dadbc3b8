// Stand-in for the game's score server (addscore.php, display.php, ranking, banners): in memory, on this machine only.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;

namespace ScoreServer
{
    public static class Server
    {
        const string SecretKey = "mySecretKey";

        static void Main()
        {
            string url = Environment.GetEnvironmentVariable("SCORES_URL") ?? "http://localhost/unity_test/";
            Start(url);
            Console.WriteLine("Score server listening on " + url);
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(string url)
        {
            HttpListener listener = new();
            listener.Prefixes.Add(url);
            listener.Start();
            Dictionary<string, string> names = new();
            Dictionary<string, long> scores = new();
            byte[] blank = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "blank.jpg"));
            Thread thread = new(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context = null;
                    try
                    {
                        context = listener.GetContext();
                        Handle(context, url, blank, names, scores);
                    }
                    catch (Exception)
                    {
                        context?.Response.Abort();
                    }
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return listener;
        }

        static void Handle(HttpListenerContext context, string url, byte[] blank, Dictionary<string, string> names, Dictionary<string, long> scores)
        {
            string path = context.Request.Url.AbsolutePath;
            path = path.Substring(Math.Min(path.Length, new Uri(url).AbsolutePath.Length));
            NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
            string id = form["id"];
            string[] parts = path.Split('/');
            if (path == "banner1.jpg" || path == "banner2.jpg" || (parts.Length == 2 && parts[0] != "" && parts[1] == "picture"))
            {
                Reply(context, 200, blank, "image/jpeg");
            }
            else if (path == "ranking.php")
            {
                StringBuilder text = new();
                foreach (var entry in scores.OrderByDescending(e => e.Value))
                {
                    names.TryGetValue(entry.Key, out string name);
                    text.Append(name + "," + entry.Key + "," + entry.Value + ";");
                }
                Reply(context, 200, text.ToString());
            }
            else if (path != "addscore.php" && path != "display.php" && path != "banner.php")
            {
                Reply(context, 404, "not found");
            }
            else if (path == "addscore.php")
            {
                names[id] = form["name"] ?? "";
                Reply(context, 200, "ok");
            }
            else if (path == "banner.php")
            {
                Reply(context, 200, url + "video" + id + ".mp4");
            }
            else
            {
                string score = form["score"];
                string hash = Convert.ToHexStringLower(MD5.HashData(Encoding.ASCII.GetBytes(score + SecretKey)));
                if (hash != form["hash"])
                {
                    Reply(context, 403, "wrong hash");
                }
                else
                {
                    long value = long.Parse(score);
                    if (!scores.TryGetValue(id, out long best) || value > best)
                    {
                        scores[id] = value;
                    }
                    Reply(context, 200, "ok");
                }
            }
        }

        static void Reply(HttpListenerContext context, int status, string text)
        {
            Reply(context, status, Encoding.UTF8.GetBytes(text), "text/plain; charset=utf-8");
        }

        static void Reply(HttpListenerContext context, int status, byte[] body, string type)
        {
            HttpListenerResponse response = context.Response;
            response.StatusCode = status;
            response.ContentType = type;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
    }
}
