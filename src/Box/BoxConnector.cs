using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using GALRANIA.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

[assembly: InternalsVisibleTo("Tests")]

namespace CB_Box.Box
{
    public class Folder
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
    }

    public class Template
    {
        internal string Key, DisplayName;
        internal IndexField[] Fields;
        public override string ToString() => DisplayName;
    }

    public class IndexField
    {
        public string Id { get; internal set; }
        internal string DisplayName, Type;
        public override string ToString() => $"{DisplayName} ({Type})";
    }

    class BoxException : Exception
    {
        internal readonly HttpStatusCode Status;
        internal BoxException(string message, HttpStatusCode status) : base(message) { Status = status; }
    }

    /// <summary>Box's REST API. CB_BOX_URL (e.g. http://127.0.0.1:8123) replaces Box's hosts.</summary>
    public class BoxConnector
    {
        const string ClientId = "cb_box_export_connector";
        HttpClient m_Client;
        ConnectionSettings m_Settings;
        string m_JobName, m_AccessToken, m_RefreshToken;
        Template m_Template;

        public bool Connected { get; private set; }
        public Folder MainFolder { get; private set; }

        static string Url(string host, string path)
        {
            string standIn = Environment.GetEnvironmentVariable("CB_BOX_URL");
            return (string.IsNullOrEmpty(standIn) ? "https://" + host : standIn.TrimEnd('/')) + path;
        }
        static string ApiUrl => Url("api.box.com", "/2.0");
        static string UploadUrl => Url("upload.box.com", "/api/2.0");

        static JObject Send(HttpClient client, HttpRequestMessage request)
        {
            using (request)
            using (HttpResponseMessage response = Task.Run(() => client.SendAsync(request)).GetAwaiter().GetResult())
            {
                string text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                JObject json = text.TrimStart().StartsWith("{") ? JObject.Parse(text) : new JObject();
                if (!response.IsSuccessStatusCode)
                    throw new BoxException((string)json["message"] ?? (string)json["error_description"] ?? "Box: " + response.ReasonPhrase, response.StatusCode);
                return json;
            }
        }

        /// <summary>{access token, refresh token} from the token endpoint.</summary>
        static string[] RequestTokens(int timeout, params string[] form)
        {
            var pairs = new Dictionary<string, string> { ["client_id"] = ClientId, ["client_secret"] = ClientId };
            for (int i = 0; i < form.Length; i += 2)
                pairs[form[i]] = form[i + 1];
            using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(timeout) })
            {
                JObject json = Send(client, new HttpRequestMessage(HttpMethod.Post, Url("api.box.com", "/oauth2/token")) { Content = new FormUrlEncodedContent(pairs) });
                return new[] { (string)json["access_token"], (string)json["refresh_token"] };
            }
        }

        /// <summary>Password grant, used by the sign-in dialog. Throws Box's message when refused.</summary>
        internal static string[] SignIn(string login, string password, int timeout) => RequestTokens(timeout, "grant_type", "password", "username", login, "password", password);

        void Refresh() => Store(RequestTokens(m_Settings.Timeout, "grant_type", "refresh_token", "refresh_token", m_RefreshToken));

        void Store(string[] tokens)
        {
            m_AccessToken = tokens[0];
            m_RefreshToken = tokens[1];
            m_Settings.SaveTokens(m_JobName, m_AccessToken, m_RefreshToken);
        }

        /// <summary>On 401 (expired access token), refreshes the tokens and sends again once.</summary>
        JObject Call(HttpMethod method, string url, Func<HttpContent> content = null)
        {
            if (null == m_Client)
                throw new InvalidOperationException("Not connected to Box.");
            for (int attempt = 0; ; attempt++)
            {
                var request = new HttpRequestMessage(method, url) { Content = content?.Invoke() };
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", m_AccessToken);
                try
                {
                    return Send(m_Client, request);
                }
                catch (BoxException ex) when (ex.Status == HttpStatusCode.Unauthorized && 0 == attempt)
                {
                    Refresh();
                }
            }
        }

        static Func<HttpContent> Json(JObject body) => () => new StringContent(body.ToString(Formatting.None), Encoding.UTF8, "application/json");

        /// <summary>Signs in with the job's stored tokens, else (interactive) with the sign-in dialog.</summary>
        public void Open(string defaultFolder, string jobName, ConnectionSettings settings, bool interactive)
        {
            Close();
            settings.Connected = false;
            m_Settings = settings;
            m_JobName = jobName;
            m_RefreshToken = settings.LoadRefreshToken(jobName);
            if (null != m_RefreshToken)
                try
                {
                    Refresh();
                }
                catch (BoxException)
                {
                    // Refused: signs in again below.
                }
            if (null == m_AccessToken)
            {
                if (!interactive)
                    throw new Exception("Not signed in to Box. Please log in from the export setup dialog box.");
                using (var dialog = new SignInDialog(settings.Timeout))
                {
                    if (DialogResult.OK != dialog.ShowDialog())
                        return;
                    Store(dialog.Tokens);
                }
            }
            m_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(settings.Timeout) };
            JObject root = Call(HttpMethod.Get, ApiUrl + "/folders/0");
            MainFolder = new Folder { Id = (string)root["id"], Name = (string)root["name"], Path = (string)root["name"] };
            Connected = settings.Connected = true;
        }

        /// <summary>Ends the session; the stored tokens stay for the next Open.</summary>
        public void Close()
        {
            m_Client?.Dispose();
            m_Client = null;
            m_AccessToken = null;
            m_Template = null;
            MainFolder = null;
            Connected = false;
        }

        public Folder[] GetFolders(Folder parent)
        {
            var folders = new List<Folder>();
            for (int offset = 0, total = 1; offset < total; offset += 1000)
            {
                JObject page = Call(HttpMethod.Get, $"{ApiUrl}/folders/{parent.Id}/items?fields=id,type,name&limit=1000&offset={offset}");
                total = (int)page["total_count"];
                foreach (JToken item in page["entries"].Where(i => "folder" == (string)i["type"]))
                    folders.Add(new Folder { Id = (string)item["id"], Name = (string)item["name"], Path = parent.Path + "/" + item["name"] });
            }
            return folders.ToArray();
        }

        public Template[] GetTemplates()
        {
            return Call(HttpMethod.Get, ApiUrl + "/metadata_templates/enterprise?limit=1000")["entries"].Where(t => true != (bool?)t["hidden"]).Select(t => new Template
            {
                Key = (string)t["templateKey"],
                DisplayName = (string)t["displayName"],
                Fields = t["fields"].Select(f => new IndexField { Id = (string)f["key"], DisplayName = (string)f["displayName"], Type = (string)f["type"] }).ToArray()
            }).ToArray();
        }

        public IndexField[] GetIndexFields(Template template) => template.Fields;

        /// <summary>The named template's fields; the template found is the one UploadFile applies.</summary>
        public IndexField[] GetIndexFields(string templateName)
        {
            m_Template = string.IsNullOrEmpty(templateName) ? null : GetTemplates().FirstOrDefault(t => templateName == t.ToString());
            return m_Template?.Fields ?? new IndexField[0];
        }

        /// <summary>destPath: "folder path/name", the name may hold subfolders; missing folders are created.</summary>
        public void UploadFile(string localFile, string destPath, string mime, string description, Dictionary<string, string> fields, string dateFormat)
        {
            string[] names = destPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            Folder folder = MainFolder;
            for (int i = names.Length > 1 && names[0] == folder.Name ? 1 : 0; i < names.Length - 1; i++)
            {
                string name = names[i];
                Folder child = GetFolders(folder).FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
                if (null == child)
                {
                    JObject created = Call(HttpMethod.Post, ApiUrl + "/folders", Json(new JObject { ["name"] = name, ["parent"] = new JObject { ["id"] = folder.Id } }));
                    child = new Folder { Id = (string)created["id"], Name = name, Path = folder.Path + "/" + name };
                }
                folder = child;
            }

            byte[] bytes = File.ReadAllBytes(localFile);
            var attributes = new JObject { ["name"] = names.Last(), ["parent"] = new JObject { ["id"] = folder.Id } };
            JObject uploaded = Call(HttpMethod.Post, UploadUrl + "/files/content", () =>
            {
                var file = new ByteArrayContent(bytes);
                if (!string.IsNullOrEmpty(mime))
                    file.Headers.ContentType = new MediaTypeHeaderValue(mime);
                return new MultipartFormDataContent { { new StringContent(attributes.ToString(Formatting.None)), "attributes" }, { file, "file", Path.GetFileName(localFile) } };
            });
            string fileId = (string)uploaded["entries"][0]["id"];

            if (!string.IsNullOrEmpty(description))
                Call(HttpMethod.Put, $"{ApiUrl}/files/{fileId}", Json(new JObject { ["description"] = description }));

            if (0 == fields.Count)
                return;
            if (null == m_Template)
                throw new Exception("No Box metadata template is selected in the export setup dialog box.");
            var values = new JObject();
            foreach (var pair in fields.Where(p => !string.IsNullOrEmpty(p.Value)))
            {
                IndexField field = m_Template.Fields.FirstOrDefault(f => f.Id == pair.Key);
                if ("date" == field?.Type)
                    values[pair.Key] = EvaluateDateFormat.Instance.Parse(pair.Value, dateFormat).ToString("yyyy-MM-dd'T00:00:00Z'", CultureInfo.InvariantCulture);
                else if ("float" == field?.Type)
                    values[pair.Key] = double.Parse(pair.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
                else
                    values[pair.Key] = pair.Value;
            }
            Call(HttpMethod.Post, $"{ApiUrl}/files/{fileId}/metadata/enterprise/{m_Template.Key}", Json(values));
        }
    }
}
