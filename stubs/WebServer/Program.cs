// Stands in for the game's web server (jalteto.example): answers the smdog_*.php posts of Main_menu.
// Start: dotnet run --project stubs/WebServer -- --urls http://127.0.0.1:5099 (also ASPNETCORE_URLS;
// default http://127.0.0.1:5099, loopback only). Settings (--Name value or env Name): DataFile, a JSON
// file holding the data across runs (default: memory only); NewsFile (default news.txt beside the
// program). The game reaches it with http_proxy=http://127.0.0.1:5099, proxy-style requests
// ("POST http://jalteto.example/smdog_login.php") are routed by their path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
string urls = builder.Configuration["urls"];
if (string.IsNullOrWhiteSpace(urls)) urls = "http://127.0.0.1:5099";
foreach (string url in urls.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
{
    string host = Uri.TryCreate(url, UriKind.Absolute, out Uri uri) ? uri.Host : "";
    if (host != "127.0.0.1" && host != "localhost" && host != "[::1]")
    {
        Console.Error.WriteLine("WebServer binds to this machine only (127.0.0.1, localhost, [::1]), not " + url);
        return 2;
    }
}
builder.WebHost.UseUrls(urls);

var store = new Store(builder.Configuration["DataFile"]);
string newsFile = builder.Configuration["NewsFile"] ?? Path.Combine(AppContext.BaseDirectory, "news.txt");
Console.WriteLine("WebServer data: " + (store.File ?? "in memory") + "; news: " + newsFile);

var app = builder.Build();

string[] saveFields = { "smdog_vars", "smdog_ai", "smdog_achiv", "smdog_sig", "smdog_pnm", "smdog_biginv", "smdog_minv" };

void Answer(string path, Func<Dictionary<string, string>, IResult> handler)
{
    app.Map("/" + path, async (HttpContext ctx) =>
    {
        var fields = new Dictionary<string, string>();
        if (ctx.Request.HasFormContentType)
            foreach (var kv in await ctx.Request.ReadFormAsync()) fields[kv.Key] = kv.Value.ToString();
        else
            foreach (var kv in ctx.Request.Query) fields[kv.Key] = kv.Value.ToString();
        return handler(fields);
    });
}
IResult Text(string s) => Results.Text(s, "text/plain; charset=utf-8");
string Field(Dictionary<string, string> f, string key, string missing = "") => f.TryGetValue(key, out string v) ? v : missing;
Dictionary<string, string> SaveOf(Dictionary<string, string> f, params string[] more) =>
    saveFields.Concat(more).ToDictionary(k => k, k => Field(f, k, k == "smdog_achiv" || k == "smdog_sig" ? "0" : ""));
// The game splits replies on '#' (parts) and '|' (columns): a name must not carry either.
string Clean(string s) => s.Replace('#', ' ').Replace('|', ' ');

// Register (login) and save (setdata): the save under smdog_ep.
IResult StoreSave(Dictionary<string, string> f)
{
    string ep = Field(f, "smdog_ep");
    if (ep.Length == 0) return Text("ERR R");
    store.Change(d => d.Saves[ep] = SaveOf(f));
    return Text("OK");
}
Answer("smdog_login.php", StoreSave);
Answer("smdog_setdata.php", StoreSave);

// LoadAllServer reads 8 parts: vars, ai, achiv, sig, pnm, biginv, minv and an 8th (empty: no flag).
Answer("smdog_getdata.php", f =>
{
    var save = store.Read(d => d.Saves.TryGetValue(Field(f, "smdog_ep"), out var s) ? s : null);
    if (save == null) return Text("ERR R");
    return Text(string.Join("#", saveFields.Select(k => save[k])) + "#");
});

// Export: the save (with smdog_pid) under a new 5-character PIN; the reply is the PIN alone.
Answer("smdog_export.php", f =>
{
    string pin = null;
    store.Change(d =>
    {
        do pin = RandomNumberGenerator.GetString("ABCDEFGHJKLMNPQRSTUVWXYZ23456789", 5);
        while (d.Pins.ContainsKey(pin));
        d.Pins[pin] = SaveOf(f, "smdog_pid");
    });
    return Text(pin);
});

// ImportServer reads 9 parts: vars, ai, achiv, sig, pnm, biginv, minv, pid and a 9th (empty).
Answer("smdog_import.php", f =>
{
    string pin = Field(f, "smdog_ep").Trim().ToUpperInvariant();
    var save = store.Read(d => d.Pins.TryGetValue(pin, out var s) ? s : null);
    if (save == null) return Text("ERR R");
    return Text(string.Join("#", saveFields.Append("smdog_pid").Select(k => save[k])) + "#");
});

// Leaderboard: records the posting player, answers the best 20 (Main_menu holds 20 rows) as
// name|rank|exp|sys# rows by rank then exp. The reply ends with '#', never with a friend flag.
Answer("smdog_loginfo4.php", f =>
{
    var player = new Dictionary<string, string>
    {
        ["name"] = Clean(Field(f, "smdog_pna")),
        ["rank"] = int.TryParse(Field(f, "smdog_ran"), out int rank) ? rank.ToString() : "0",
        ["exp"] = long.TryParse(Field(f, "smdog_exp"), out long exp) ? exp.ToString() : "0",
        ["sys"] = Clean(Field(f, "smdog_sys", "99")),
    };
    string id = Field(f, "smdog_pid");
    if (id.Length == 0) id = "name:" + player["name"];
    var rows = store.Change(d =>
    {
        d.Players[id] = player;
        return d.Players.Values.OrderByDescending(p => int.Parse(p["rank"])).ThenByDescending(p => long.Parse(p["exp"]))
            .Take(20).Select(p => p["name"] + "|" + p["rank"] + "|" + p["exp"] + "|" + p["sys"] + "#").ToList();
    });
    return Text(string.Concat(rows));
});

Answer("smdog_webinfo.php", f =>
    File.Exists(newsFile) ? Text(File.ReadAllText(newsFile).TrimEnd()) : Results.NotFound("no news file " + newsFile));

Answer("smdog_loginfo.php", f =>
{
    store.Change(d => d.Info[Field(f, "smdog_pid")] = f);
    return Text("OK");
});

app.Run();
return 0;

/// <summary>All data, in memory, written to one JSON file after each change when a file is set.</summary>
class Store
{
    public class Data
    {
        public Dictionary<string, Dictionary<string, string>> Saves { get; set; } = new();
        public Dictionary<string, Dictionary<string, string>> Pins { get; set; } = new();
        public Dictionary<string, Dictionary<string, string>> Players { get; set; } = new();
        public Dictionary<string, Dictionary<string, string>> Info { get; set; } = new();
    }

    public readonly string File;
    readonly Data data = new();

    public Store(string file)
    {
        File = string.IsNullOrWhiteSpace(file) ? null : Path.GetFullPath(file);
        if (File != null && System.IO.File.Exists(File))
            data = JsonSerializer.Deserialize<Data>(System.IO.File.ReadAllText(File)) ?? new Data();
    }

    public T Read<T>(Func<Data, T> read) { lock (data) return read(data); }

    public void Change(Action<Data> change) => Change(d => { change(d); return 0; });

    public T Change<T>(Func<Data, T> change)
    {
        lock (data)
        {
            T result = change(data);
            if (File != null)
            {
                System.IO.File.WriteAllText(File + ".tmp", JsonSerializer.Serialize(data, new JsonSerializerOptions { WriteIndented = true }));
                System.IO.File.Move(File + ".tmp", File, true);
            }
            return result;
        }
    }
}
