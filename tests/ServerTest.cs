using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using CB_Box.Box;
using CB_Box.StandIn;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

// The addresses are process-wide environment variables and the setup test drives real forms.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The stand-in server on a free loopback port, CB_BOX_URL and CB_ACTIVATION_URL pointing at it,
    /// and a job of the test's own whose tokens are cleared at the end.
    /// </summary>
    public abstract class ServerTest : IDisposable
    {
        protected const string Login = "user@example.com", Password = "secret";
        protected readonly string m_Data = Path.Combine(Path.GetTempPath(), "CB_Box-" + Guid.NewGuid().ToString("N"));
        protected readonly string m_Job = "Test " + Guid.NewGuid().ToString("N");
        protected readonly ConnectionSettings m_Settings = new ConnectionSettings { Timeout = 10 };
        protected readonly StandInServer m_Server;

        protected ServerTest()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            m_Server = new StandInServer(port, m_Data, Login, Password);
            Environment.SetEnvironmentVariable("CB_BOX_URL", m_Server.BaseUrl);
            Environment.SetEnvironmentVariable("CB_ACTIVATION_URL", m_Server.BaseUrl + "/activate");
        }

        /// <summary>Signs in with the password grant and stores the job's tokens, as the sign-in dialog does.</summary>
        protected void StoreTokens()
        {
            string[] tokens = BoxConnector.SignIn(Login, Password, 10);
            m_Settings.SaveTokens(m_Job, tokens[0], tokens[1]);
        }

        /// <summary>What the stand-in holds, by id: folders and files with their path, description and metadata.</summary>
        protected JObject Items => (JObject)JsonConvert.DeserializeObject<JObject>(File.ReadAllText(Path.Combine(m_Data, "state.json")), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None })["items"];

        public void Dispose()
        {
            m_Settings.SaveTokens(m_Job, string.Empty, string.Empty);
            m_Server.Dispose();
            Directory.Delete(m_Data, true);
        }
    }
}
