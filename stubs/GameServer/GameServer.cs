// Stand-in of the game's server (the real one can't be had): a small HTTP server at GAME_SERVER_URL on this machine
// that answers the forms NewWork posts, from the players it keeps in memory while it runs. Billing answers unpaid:
// no request sets a purchase, only a test's own call to Pay.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Web;

public static class GameServer
{
    class Player
    {
        public string id, name, device, referee;
        public int vipLevel, maxSkyLevel;
        public bool refereePaid;
    }

    static readonly List<Player> players = new List<Player>();
    static readonly Dictionary<string, string> purchases = new Dictionary<string, string>();

    public static void Main()
    {
        string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:5080";
        HttpListener listener = Listen(url);
        Console.WriteLine("GameServer listening on " + url);
        Serve(listener);
    }

    public static HttpListener Listen(string url)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add(url.TrimEnd('/') + "/");
        listener.Start();
        return listener;
    }

    /// <summary>Records a purchase that the player's next GetBuyItems answers.</summary>
    public static void Pay(string userId, string items)
    {
        purchases[userId] = items;
    }

    public static void Serve(HttpListener listener)
    {
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            string answer = Answer(context.Request.Url.AbsolutePath.Trim('/'), HttpUtility.ParseQueryString(body));
            context.Response.StatusCode = answer == null ? 404 : 200;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(answer ?? ""));
            context.Response.Close();
        }
    }

    static string Answer(string action, NameValueCollection form)
    {
        Player p = Keep(form);
        switch (action)
        {
            case "Register":
            case "CheckUser":
                return "{}";
            case "NewNotice":
                // 通过天梯第1关的玩家按排名领奖
                int rank = p.maxSkyLevel > 1 ? Rank(p) : 0;
                string notice = "欢迎" + p.name + "来到梦之客! 全服" + players.Count + "位少侠 , 每日按天梯排名发放金币奖励。";
                return JsonSerializer.Serialize(new { notice, rank, count = Math.Max(10, 110 - 10 * rank) });
            case "UploadMaxLevel":
                var lines = Ranked().Take(10).Select((r, i) => (i + 1) + ". " + r.name + " " + r.maxSkyLevel + "关");
                return JsonSerializer.Serialize(new { rank = Rank(p), rankList = string.Join("\n", lines) });
            case "GetReferee":
                // 推荐奖励: 每位新推荐的玩家 100 金币 , 10 积分
                List<Player> referred = players.Where(r => r.referee == p.id && !r.refereePaid).ToList();
                referred.ForEach(r => r.refereePaid = true);
                if (referred.Count == 0) return "[]";
                return JsonSerializer.Serialize(new[] {
                    new { itemID = "0", itemCount = 100 * referred.Count, itemLevel = 0 },
                    new { itemID = "-1", itemCount = 10 * referred.Count, itemLevel = 0 } });
            case "GetBuyItems":
                return purchases.Remove(p.id, out string items) ? items : "[]";
        }
        return null;
    }

    /// <summary>Keeps the player's form: a new player is added, a known one updated; the referee is set once.</summary>
    static Player Keep(NameValueCollection form)
    {
        Player p = players.Find(r => r.id == form["UserID"]);
        if (p == null) players.Add(p = new Player { id = form["UserID"] });
        p.name = form["UserName"];
        p.device = form["UserCpuNo"];
        p.vipLevel = int.Parse(form["VIPLevel"]);
        p.maxSkyLevel = int.Parse(form["maxSkyLevel"]);
        if (string.IsNullOrEmpty(p.referee)) p.referee = form["Referee"];
        return p;
    }

    static List<Player> Ranked()
    {
        return players.OrderByDescending(r => r.maxSkyLevel).ToList();
    }

    static int Rank(Player p)
    {
        return Ranked().IndexOf(p) + 1;
    }
}
