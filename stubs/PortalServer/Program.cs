// Stand-in for the school portal server: the app's API on loopback, with its own data file (portal-data.json:
// accounts, schools, students with their card codes, teachers' codes, the labor menu, photos). What it stores
// (tokens, roll calls, pick-up notices, read marks, device tokens) goes to a state file, read at start and
// written after each change: PORTAL_STATE, by default seldalia-portal-state.json in the temp folder.
//   POST /AppCall   (App.AppCallURL): JSON with SV, answered with base64 of UTF-8 JSON.
//   POST /Api/API   (App.AppWebURL + "/Api/API"): JSON with MenuType, answered with plain JSON.
//   GET  a photo path on the photo hosts (reached through http_proxy).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

// Answers the app's portal calls from a read-only data file and keeps everything it issues or
// counts in one state object, which is written to the state file after each change so that a
// restarted server keeps earlier logins. Every AppCall and Api call runs under one lock, so tables
// are read and changed by one request at a time. A login issues a GUID token mapped to the account
// id. Listing a parent's children issues a further token per child, mapped to "student:" plus the
// student number. All AppCall services except login compare Code with the SHA-1 hex of a prefix,
// the service suffix, TimeUtc and PCODE1, ignoring case. Mark counts each key per day starting at
// 1. So a card's third roll call on a day gets an empty name, a second pick-up notice gets the
// already-sent message, and a teacher's first scan of a day reads 到班 while later ones read 離班.
var dataPath = Environment.GetEnvironmentVariable("PORTAL_DATA") ?? Path.Combine(AppContext.BaseDirectory, "portal-data.json");
var statePath = Environment.GetEnvironmentVariable("PORTAL_STATE") ?? Path.Combine(Path.GetTempPath(), "seldalia-portal-state.json");
var portal = new Portal(JsonNode.Parse(File.ReadAllText(dataPath)), statePath);
var app = WebApplication.CreateBuilder(args).Build();

app.MapPost("/AppCall", async (HttpRequest request) =>
{
    var body = JsonNode.Parse(await new StreamReader(request.Body).ReadToEndAsync());
    var answer = portal.AppCall(body);
    return Results.Text(Convert.ToBase64String(Encoding.UTF8.GetBytes(answer.ToJsonString())));
});
app.MapPost("/Api/API", async (HttpRequest request) =>
{
    var body = JsonNode.Parse(await new StreamReader(request.Body).ReadToEndAsync());
    return Results.Text(portal.Api(body).ToJsonString(), "application/json");
});
app.MapGet("/{**path}", (HttpRequest request, string path) =>
{
    var photo = portal.Photo(request.Host.Host, "/" + path);
    return photo == null ? Results.NotFound() : Results.Bytes(photo, "image/jpeg");
});
app.Run();

class Portal
{
    readonly JsonNode data;
    readonly object gate = new object();
    readonly string statePath;
    /* Tokens: token → account id, or "student:" + student number for a child's token;
       Marks: what was scanned on a day: date + ":11:" + student (once per mark), ":13:" + student, ":15:" + teacher;
       UnRead: owner (as in Tokens) → function → unread count, once it differs from the data file;
       DeviceTokens: account id → the device token it logged in with */
    readonly JsonObject state;

    public Portal(JsonNode data, string statePath)
    {
        this.data = data;
        this.statePath = statePath;
        state = File.Exists(statePath) ? JsonNode.Parse(File.ReadAllText(statePath)).AsObject() : new JsonObject();
        foreach (var table in new[] { "Tokens", "Marks", "UnRead", "DeviceTokens" })
        {
            state[table] ??= new JsonObject();
        }
    }

    JsonObject Table(string name)
    {
        return state[name].AsObject();
    }

    void Save()
    {
        File.WriteAllText(statePath, state.ToJsonString());
    }

    static string S(JsonNode node, string key)
    {
        return node?[key]?.ToString() ?? "";
    }

    static string Sha1(string text)
    {
        return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(text)));
    }

    IEnumerable<JsonNode> List(string key)
    {
        return data[key]?.AsArray() ?? new JsonArray();
    }

    JsonNode Account(string id)
    {
        return List("Accounts").FirstOrDefault(a => S(a, "Id") == id);
    }

    JsonNode Student(string key, string value)
    {
        return List("Students").FirstOrDefault(s => S(s, key) == value);
    }

    /* who the token stands for, as in Tokens, or null */
    string OwnerId(string token)
    {
        return token != null && Table("Tokens").TryGetPropertyValue(token, out var owner) ? owner.ToString() : null;
    }

    /* what the token stands for: an account, a child (its student record), or nothing */
    JsonNode Owner(string token)
    {
        var owner = OwnerId(token);
        if (owner == null)
        {
            return null;
        }
        return owner.StartsWith("student:") ? Student("StuSno", owner.Substring(8)) : Account(owner);
    }

    JsonObject UnRead(string token)
    {
        return (Table("UnRead")[OwnerId(token)] ?? Owner(token)["UnRead"] ?? new JsonObject()).AsObject();
    }

    bool CodeIs(JsonNode body, string prefix, string svSuffix)
    {
        return string.Equals(S(body, "Code"), Sha1(prefix + svSuffix + S(body, "TimeUtc") + S(data, "PCODE1")), StringComparison.OrdinalIgnoreCase);
    }

    static JsonObject Error(string code)
    {
        return new JsonObject { ["Result"] = "1", ["ErrorMsg"] = code };
    }

    public JsonNode AppCall(JsonNode body)
    {
        lock (gate)
        {
            var token = S(body, "WeChatId");
            switch (S(body, "SV"))
            {
                case "P00301":
                    var id = S(body, "Id");
                    if (id == "" || S(body, "psw") == "")
                    {
                        return Error("00040");
                    }
                    var account = Account(id);
                    if (account == null || account["Enabled"]?.GetValue<bool>() == false)
                    {
                        return Error("00050");
                    }
                    if (S(account, "Password") != S(body, "psw"))
                    {
                        return Error("00060");
                    }
                    var issued = Guid.NewGuid().ToString("N");
                    Table("Tokens")[issued] = id;
                    Table("DeviceTokens")[id] = S(body, "DeviceToken");
                    Save();
                    return new JsonObject { ["Result"] = "0", ["AccessToken"] = issued, ["RoleTypes"] = S(account, "RoleTypes"), ["Relatives"] = S(account, "Relatives"), ["ErrorMsg"] = "" };
                case "P00302":
                    if (Owner(token) == null || !CodeIs(body, token + S(body, "DeviceToken"), "2P00302"))
                    {
                        return Error("00070");
                    }
                    Table("Tokens").Remove(token);
                    Save();
                    return new JsonObject { ["Result"] = "0" };
                case "C00701":
                    if (!CodeIs(body, "", "2C00701"))
                    {
                        return Error("00070");
                    }
                    return new JsonObject { ["Result"] = "0", ["Schools"] = JsonNode.Parse(data["Schools"].ToJsonString()) };
                case "S01001":
                    var parent = Owner(token);
                    if (parent == null || !CodeIs(body, token, "2S01001"))
                    {
                        return Error("00070");
                    }
                    var students = new JsonArray();
                    foreach (var stuSno in parent["Children"]?.AsArray() ?? new JsonArray())
                    {
                        var child = Student("StuSno", stuSno.ToString());
                        var childToken = Guid.NewGuid().ToString("N");
                        Table("Tokens")[childToken] = "student:" + S(child, "StuSno");
                        students.Add(new JsonObject { ["StuName"] = S(child, "Name"), ["SchSNo"] = S(child, "SchSNo"), ["AccessToken"] = childToken });
                    }
                    Save();
                    return new JsonObject { ["Result"] = "0", ["Students"] = students };
                case "S01301":
                case "T01401":
                    var owner = Owner(token);
                    if (owner == null || !CodeIs(body, token, "2" + S(body, "SV")))
                    {
                        return Error("00070");
                    }
                    var unReads = new JsonArray();
                    foreach (var pair in UnRead(token))
                    {
                        unReads.Add(new JsonObject { ["FUN"] = pair.Key, ["UnRead"] = pair.Value.ToString() });
                    }
                    return new JsonObject { ["Result"] = "0", ["UnReads"] = unReads };
                default:
                    return Error("00010");
            }
        }
    }

    public JsonNode Api(JsonNode body)
    {
        lock (gate)
        {
            var token = S(body, "AccessToken");
            var owner = Owner(token);
            var today = DateTime.Today.ToString("yyyyMMdd") + ":";
            switch (S(body, "MenuType"))
            {
                case "3":
                case "4":
                    return new JsonObject { ["useFUN"] = owner == null ? "" : S(owner, "Functions"), ["HomeUrl"] = S(data, "HomeUrl") };
                case "5":
                case "6":
                    if (owner != null)
                    {
                        Table("UnRead")[OwnerId(token)] = new JsonObject();
                        Save();
                    }
                    return new JsonObject();
                case "11":
                    var student = owner == null ? null : Student("Card", S(body, "stuSno"));
                    if (student == null || Mark(today + "11:" + S(student, "StuSno")) > 2)
                    {
                        return new JsonObject { ["NameStudentMSG"] = "" };
                    }
                    return new JsonObject { ["NameStudentMSG"] = S(student, "Name"), ["DefaultSchSNo"] = S(student, "SchSNo") };
                case "13":
                    var pickedUp = owner == null ? null : Student("Card", S(body, "stuSno"));
                    if (pickedUp == null)
                    {
                        return new JsonObject { ["NameStudentMSG"] = "" };
                    }
                    return new JsonObject { ["NameStudentMSG"] = Mark(today + "13:" + S(pickedUp, "StuSno")) > 1 ? "該學生本日已傳送過掃瞄接送通知" : S(pickedUp, "Name") + " 接送通知已傳送" };
                case "15":
                    var teacher = owner == null ? null : List("Teachers").FirstOrDefault(t => S(t, "Code") == S(body, "stuSno"));
                    if (teacher == null)
                    {
                        return new JsonObject { ["NameStudentMSG"] = "" };
                    }
                    return new JsonObject { ["NameStudentMSG"] = S(teacher, "Name") + (Mark(today + "15:" + S(teacher, "Code")) == 1 ? " 到班" : " 離班") };
                case "21":
                    var device = S(body, "DeviceToken");
                    foreach (var account in Table("DeviceTokens").Where(a => device != "" && a.Value.ToString() == device).Select(a => a.Key).ToList())
                    {
                        Table("DeviceTokens")[account] = "";
                    }
                    Save();
                    return new JsonObject();
                case "22":
                    var menu = owner == null ? new JsonArray() : JsonNode.Parse(data["LaborMenu"].ToJsonString()).AsArray();
                    var unRead = owner == null ? null : UnRead(token);
                    foreach (var item in menu)
                    {
                        item["UnRead"] = S(unRead, S(item, "FUN"));
                    }
                    return new JsonObject { ["laborMenu"] = menu };
                default:
                    return new JsonObject();
            }
        }
    }

    int Mark(string key)
    {
        var n = (Table("Marks")[key]?.GetValue<int>() ?? 0) + 1;
        Table("Marks")[key] = n;
        Save();
        return n;
    }

    public byte[] Photo(string host, string path)
    {
        var photos = data["Photos"]?.AsObject();
        if (!List("PhotoHosts").Any(h => h.ToString() == host) || photos == null || !photos.ContainsKey(path))
        {
            return null;
        }
        return Convert.FromBase64String(photos[path].ToString());
    }
}
