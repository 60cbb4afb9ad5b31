// Stands in for Box's API (token, folders, upload, description, metadata) and for the activation
// service, on 127.0.0.1. It keeps <dataDir>/state.json and the bytes in <dataDir>/files/<id>.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CB_Box.StandIn;

public sealed class StandInServer : IDisposable
{
    static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
    readonly HttpListener m_Listener = new HttpListener();
    readonly string m_DataDir, m_Login, m_Password;
    readonly JObject m_State;
    JObject Items => (JObject)m_State["items"];
    public string BaseUrl { get; }

    public StandInServer(int port, string dataDir, string login, string password)
    {
        m_DataDir = dataDir;
        m_Login = login;
        m_Password = password;
        Directory.CreateDirectory(Path.Combine(dataDir, "files"));
        string state = Path.Combine(dataDir, "state.json");
        m_State = File.Exists(state) ? Parse(File.ReadAllText(state)) : new JObject { ["nextId"] = 1, ["tokens"] = new JObject(),
            ["items"] = new JObject { ["0"] = new JObject { ["type"] = "folder", ["name"] = "All Files", ["path"] = "All Files" } } };
        BaseUrl = $"http://127.0.0.1:{port}";
        m_Listener.Prefixes.Add(BaseUrl + "/");
        m_Listener.Start();
        new Thread(Run) { IsBackground = true }.Start();
    }

    public void Dispose() => m_Listener.Close();

    static JObject Parse(string json) => JsonConvert.DeserializeObject<JObject>(json, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }) ?? new JObject();

    sealed class Refused(int status, string code, string message) : Exception(message)
    {
        public readonly int Status = status;
        public readonly string Code = code;
    }

    void Run()
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = m_Listener.GetContext(); }
            catch (Exception) { return; }
            string path = context.Request.Url.AbsolutePath;
            int status = context.Request.HttpMethod == "POST" && path.Contains("2.0/") ? 201 : 200;
            JObject answer;
            try
            {
                answer = Handle(context.Request, path);
            }
            catch (Exception ex)
            {
                var refused = ex as Refused ?? new Refused(400, "bad_request", ex.Message);
                status = refused.Status;
                answer = path.StartsWith("/oauth2") ? new JObject { ["error"] = refused.Code, ["error_description"] = ex.Message }
                    : new JObject { ["type"] = "error", ["status"] = status, ["code"] = refused.Code, ["message"] = ex.Message };
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    JObject Handle(HttpListenerRequest request, string path)
    {
        var stream = new MemoryStream();
        request.InputStream.CopyTo(stream);
        byte[] body = stream.ToArray();
        string text = Encoding.UTF8.GetString(body);
        if (request.HttpMethod == "POST" && path == "/activate")
            return new JObject { ["activated"] = false, ["message"] = "This activation code is not valid." };
        if (request.HttpMethod == "POST" && path == "/oauth2/token")
            return Token(text);
        var auth = request.Headers["Authorization"];
        if (!path.Contains("2.0/") || auth == null || !auth.StartsWith("Bearer ") || m_State["tokens"][auth.Substring(7)] == null)
            throw new Refused(401, "unauthorized", "Unauthorized");
        string[] s = path.Substring(path.IndexOf("2.0/") + 4).Split('/');
        switch (request.HttpMethod + " " + s[0] + "/" + s.Length)
        {
            case "GET folders/2":
                return Describe(s[1], "folder");
            case "GET folders/3" when s[2] == "items":
                Describe(s[1], "folder");
                var children = Items.Properties().Where(p => (string)p.Value["parent"] == s[1]).Select(p => Describe(p.Name, null)).ToArray();
                int offset = int.TryParse(request.QueryString["offset"], out int o) ? o : 0, limit = int.TryParse(request.QueryString["limit"], out int l) ? l : 100;
                return new JObject { ["total_count"] = children.Length, ["entries"] = new JArray(children.Skip(offset).Take(limit)), ["offset"] = offset, ["limit"] = limit };
            case "POST folders/1":
                JObject folder = Parse(text);
                return Describe(Add("folder", (string)folder["name"], (string)folder["parent"]?["id"]), null);
            case "POST files/2" when s[1] == "content" && path.StartsWith("/api/"):
                return new JObject { ["total_count"] = 1, ["entries"] = new JArray(Describe(Upload(request.ContentType, Latin1.GetString(body)), null)) };
            case "PUT files/2":
                JObject file = Item(s[1], "file"), change = Parse(text);
                if (change["description"] != null)
                    file["description"] = change["description"];
                Save();
                return Describe(s[1], null);
            case "GET metadata_templates/2" when s[1] == "enterprise":
                return Templates();
            case "POST files/5" when s[2] == "metadata":
                return Metadata(s[1], s[3], s[4], Parse(text));
        }
        throw new Refused(404, "not_found", "Not Found");
    }

    JObject Token(string form)
    {
        string Field(string key) => form.Split('&').Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2 && Unescape(p[0]) == key).Select(p => Unescape(p[1])).FirstOrDefault();
        var tokens = (JObject)m_State["tokens"];
        string grant = Field("grant_type");
        if (grant == "password")
        {
            if (Field("username") != m_Login || Field("password") != m_Password)
                throw new Refused(400, "invalid_grant", "Invalid user credentials");
        }
        else if (grant == "refresh_token")
        {
            var used = tokens.Properties().FirstOrDefault(p => (string)p.Value == Field("refresh_token"))
                ?? throw new Refused(400, "invalid_grant", "Invalid refresh token");
            used.Remove();
        }
        else
            throw new Refused(400, "unsupported_grant_type", $"The grant type is not supported: {grant ?? "null"}. Supported values: password, refresh_token");
        string access = Guid.NewGuid().ToString("N"), refresh = Guid.NewGuid().ToString("N");
        tokens[access] = refresh;
        Save();
        return new JObject { ["access_token"] = access, ["expires_in"] = 3600, ["refresh_token"] = refresh, ["token_type"] = "bearer" };
    }

    static string Unescape(string value) => Uri.UnescapeDataString(value.Replace('+', ' '));

    JObject Item(string id, string type) => Items[id] is JObject item && (type == null || (string)item["type"] == type) ? item
        : throw new Refused(404, "not_found", $"Could not find the specified {type ?? "item"} {id}");

    JObject Describe(string id, string type)
    {
        JObject item = Item(id, type);
        return new JObject { ["type"] = item["type"], ["id"] = id, ["name"] = item["name"], ["description"] = item["description"], ["size"] = item["size"] };
    }

    string Add(string type, string name, string parent)
    {
        JObject folder = Item(parent ?? "", "folder");
        if (string.IsNullOrWhiteSpace(name) || name.Contains("/"))
            throw new Refused(400, "item_name_invalid", "Item name invalid");
        if (Items.Properties().Any(p => (string)p.Value["parent"] == parent && string.Equals((string)p.Value["name"], name, StringComparison.OrdinalIgnoreCase)))
            throw new Refused(409, "item_name_in_use", "Item with the same name already exists");
        string id = (string)m_State["nextId"];
        m_State["nextId"] = (int)m_State["nextId"] + 1;
        Items[id] = new JObject { ["type"] = type, ["name"] = name, ["parent"] = parent, ["path"] = folder["path"] + "/" + name };
        Save();
        return id;
    }

    string Upload(string contentType, string body)
    {
        string boundary = "--" + Regex.Match(contentType ?? "", "boundary=\"?([^\";]+)").Groups[1].Value;
        JObject attributes = null;
        foreach (string part in body.Split(new[] { boundary }, StringSplitOptions.None))
        {
            int headerEnd = part.IndexOf("\r\n\r\n");
            if (headerEnd < 0)
                continue;
            string name = Regex.Match(part.Substring(0, headerEnd), "[; ]name=\"?([^\";\r\n]+)").Groups[1].Value, value = part.Substring(headerEnd + 4, part.Length - headerEnd - 6);
            if (name == "attributes")
                attributes = Parse(Encoding.UTF8.GetString(Latin1.GetBytes(value)));
            else if (name == "file")
            {
                if (attributes == null)
                    throw new Refused(400, "metadata_after_file_contents", "Attributes must come before the file");
                string id = Add("file", (string)attributes["name"], (string)attributes["parent"]?["id"]);
                File.WriteAllBytes(Path.Combine(m_DataDir, "files", id), Latin1.GetBytes(value));
                Items[id]["description"] = "";
                Items[id]["size"] = value.Length;
                Save();
                return id;
            }
        }
        throw new Refused(400, "bad_request", "Missing file part");
    }

    static JObject Templates() => Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates.json")));

    JObject Metadata(string id, string scope, string key, JObject values)
    {
        JObject file = Item(id, "file");
        JToken template = Templates()["entries"].FirstOrDefault(t => (string)t["templateKey"] == key && scope.StartsWith("enterprise"))
            ?? throw new Refused(404, "not_found", $"Template not found: {scope}/{key}");
        foreach (var value in values.Properties())
        {
            string type = (string)template["fields"].FirstOrDefault(f => (string)f["key"] == value.Name)?["type"]
                ?? throw new Refused(400, "bad_request", $"{value.Name} is not a field of template {key}");
            if (type == "float" ? !(value.Value.Type is JTokenType.Float or JTokenType.Integer) : value.Value.Type != JTokenType.String
                || type == "date" && !Regex.IsMatch((string)value.Value, @"^\d{4}-\d\d-\d\dT\d\d:\d\d:\d\d(\.\d+)?(Z|[+-]\d\d:\d\d)$"))
                throw new Refused(400, "bad_request", $"Value of {value.Name} is not a valid {type}");
        }
        var metadata = (JObject)(file["metadata"] ??= new JObject());
        if (metadata[key] != null)
            throw new Refused(409, "tuple_already_exists", "Metadata instance already exists");
        metadata[key] = values;
        Save();
        return new JObject(values) { ["$parent"] = "file_" + id, ["$template"] = key, ["$scope"] = template["scope"], ["$version"] = 0 };
    }

    void Save() => File.WriteAllText(Path.Combine(m_DataDir, "state.json"), m_State.ToString());
}

static class Program
{
    static void Main(string[] args)
    {
        using (var server = new StandInServer(int.Parse(args[0]), args[1], args[2], args[3]))
        {
            Console.WriteLine(server.BaseUrl);
            // With stdin closed, it runs until killed.
            if (Console.ReadLine() == null)
                Thread.Sleep(Timeout.Infinite);
        }
    }
}
