using System;
using System.Xml.Serialization;

namespace HouseClient.Updater
{
    [Serializable]
    public class SystemSetting
    {
        private string _clientType;
        private long _clientVersion;
        private long _updaterVersion;

        /// <summary>
        /// Ignored by XmlSerializer, so these values are never written to or read from the XML form
        /// of the setting.
        /// </summary>
        [XmlIgnore]
        public string ClientType
        {
            get { return _clientType; }
            set { _clientType = value; }
        }

        [XmlIgnore]
        public long ClientVersion
        {
            get { return _clientVersion; }
            set { _clientVersion = value; }
        }

        [XmlIgnore]
        public long UpdaterVersion
        {
            get { return _updaterVersion; }
            set { _updaterVersion = value; }
        }

        /// <summary>
        /// DateTime.MinValue formatted as yyyyMMddHHmmss is "00010101000000", so both versions
        /// default to 10101000000.
        /// </summary>
        public SystemSetting()
        {
            ClientType = "2011010101";
            DateTime minTime = DateTime.MinValue;
            ClientVersion = Convert.ToInt64(minTime.ToString("yyyyMMddHHmmss"));
            minTime = DateTime.MinValue;
            UpdaterVersion = Convert.ToInt64(minTime.ToString("yyyyMMddHHmmss"));
        }
    }
}
