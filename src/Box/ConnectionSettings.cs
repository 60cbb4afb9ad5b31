using System;
using System.IO;
using GALRANIA.Common;
using Newtonsoft.Json.Linq;

namespace CB_Box.Box
{
    /// <summary>
    /// Connection settings kept with the job: the request timeout. The tokens are stored per user,
    /// outside the job's settings.
    /// </summary>
    public partial class ConnectionSettings
    {
        /// <summary>HTTP timeout of every request, in seconds.</summary>
        public int Timeout { get; set; } = 30;
        /// <summary>Whether the last Open signed in.</summary>
        public bool Connected { get; internal set; }

        public void Serialize(Serializer writer)
        {
            writer.Write(0);
            writer.Write(Timeout);
        }

        public static ConnectionSettings Deserialize(Deserializer reader)
        {
            if (reader.ReadInt32() != 0)
                throw new System.Exception("ConnectionSettings: Unexpected version.");
            return new ConnectionSettings { Timeout = reader.ReadInt32() };
        }

        /// <summary>This user's tokens of each job: {"job": {"access_token": "...", "refresh_token": "..."}}.</summary>
        static string TokenFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GALRANIA", "CB_Box", "tokens.json");

        static JObject ReadTokens()
        {
            try
            {
                return JObject.Parse(File.ReadAllText(TokenFile));
            }
            catch (Exception)
            {
                return new JObject();
            }
        }

        /// <summary>Stores the job's tokens for this user; empty strings clear them.</summary>
        public void SaveTokens(string jobName, string accessToken, string refreshToken)
        {
            JObject tokens = ReadTokens();
            if (string.IsNullOrEmpty(accessToken) && string.IsNullOrEmpty(refreshToken))
                tokens.Remove(jobName ?? string.Empty);
            else
                tokens[jobName ?? string.Empty] = new JObject { ["access_token"] = accessToken, ["refresh_token"] = refreshToken };
            Directory.CreateDirectory(Path.GetDirectoryName(TokenFile));
            File.WriteAllText(TokenFile, tokens.ToString());
        }

        /// <summary>The job's refresh token, or null when none is stored.</summary>
        internal string LoadRefreshToken(string jobName) => (string)ReadTokens()[jobName ?? string.Empty]?["refresh_token"];
    }
}
