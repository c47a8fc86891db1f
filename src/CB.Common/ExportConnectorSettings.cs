// The connector's licence state. The maker's activation code check is not part of this code: no
// code is ever accepted, so CheckActivated() and IsActivated answer false, and nothing is ever
// expiring or expired. No key, setting or date passes it.
using System;
using System.IO;

namespace CB.Common
{
    public class ExportConnectorSettings
    {
        /// <summary>
        /// Never raised here, since no code is accepted and nothing expires.
        /// </summary>
#pragma warning disable 67
        public static event EventHandler Activated;
        public static event EventHandler Expired;
#pragma warning restore 67

        public static ExportConnectorSettings Instance { get; private set; }

        private readonly string m_FileName;
        private readonly int m_LicenseLevel;

        private ExportConnectorSettings(string stringId, string expressId, int licenseLevel)
        {
            m_FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CB.Common", stringId + ".txt");
            m_LicenseLevel = licenseLevel;
            ExpressId = expressId;
            ActivationCode = File.Exists(m_FileName) ? File.ReadAllText(m_FileName) : string.Empty;
        }

        /// <summary>
        /// Sets Instance, with the activation code saved for stringId.
        /// </summary>
        public static void CreateInstance(string stringId, string expressId, int licenseLevel)
        {
            Instance = new ExportConnectorSettings(stringId, expressId, licenseLevel);
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(m_FileName));
            File.WriteAllText(m_FileName, ActivationCode);
        }

        /// <summary>
        /// The host's serial number.
        /// </summary>
        public string ExpressId { get; private set; }

        public string ActivationCode { get; set; }

        /// <summary>
        /// Whether the host itself is licensed.
        /// </summary>
        public bool ExpressActivated { get { return 0 < m_LicenseLevel; } }

        public bool CheckActivated()
        {
            return IsActivated;
        }

        public bool IsActivated { get { return false; } }

        public bool IsExpiring { get { return false; } }

        public bool IsExpired { get { return false; } }
    }
}
