using System;
using System.Globalization;
using System.IO;

namespace GALRANIA.Common
{
    /// <summary>
    /// Licence state of one export connector, kept per machine in a text file of two lines: the
    /// activation code that the activation service accepted and the trial end (yyyy-MM-dd, empty
    /// when the code is not a trial). A missing or corrupt file is not activated.
    /// </summary>
    public class ExportConnectorSettings
    {
        public static ExportConnectorSettings Instance { get; private set; }
        public static event EventHandler Activated;
        public static event EventHandler Expired;

        readonly string m_FileName;
        DateTime? m_TrialEnd;

        ExportConnectorSettings(string stringId, string serialNumber, int licenseLevel)
        {
            m_FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "GALRANIA", stringId + ".licence");
            ExpressId = serialNumber ?? string.Empty;
            ExpressActivated = licenseLevel > 0;
        }

        public static void CreateInstance(string stringId, string serialNumber, int licenseLevel)
        {
            Instance = new ExportConnectorSettings(stringId, serialNumber, licenseLevel);
            Instance.Load();
        }

        public string ExpressId { get; }
        public bool ExpressActivated { get; }
        public string ActivationCode { get; private set; }
        public bool IsActivated => ActivationCode.Length > 0;
        public bool IsExpiring => IsActivated && m_TrialEnd.HasValue;
        public bool IsExpired => IsExpiring && DateTime.Today > m_TrialEnd.Value;

        /// <summary>
        /// Re-reads the stored state. The export runs activated only on a licensed host with an
        /// accepted code whose trial, if any, has not ended.
        /// </summary>
        public bool CheckActivated()
        {
            Load();
            if (IsExpired)
                Expired?.Invoke(this, EventArgs.Empty);
            return ExpressActivated && IsActivated && !IsExpired;
        }

        void Load()
        {
            ActivationCode = string.Empty;
            m_TrialEnd = null;
            try
            {
                string[] lines = File.ReadAllLines(m_FileName);
                m_TrialEnd = lines[1].Length == 0 ? (DateTime?)null : DateTime.ParseExact(lines[1], "yyyy-MM-dd", CultureInfo.InvariantCulture);
                ActivationCode = lines[0];
            }
            catch (Exception)
            {
                // Missing or corrupt: not activated.
            }
        }

        /// <summary>
        /// A folder that cannot be written leaves the stored state as it was, so setup still opens.
        /// </summary>
        public void Save()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(m_FileName));
                File.WriteAllLines(m_FileName, new[] { ActivationCode, m_TrialEnd?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) ?? string.Empty });
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// Stores a code that the activation service accepted.
        /// </summary>
        internal void Store(string code)
        {
            ActivationCode = code;
            m_TrialEnd = null;
            Save();
            Activated?.Invoke(this, EventArgs.Empty);
        }
    }
}
