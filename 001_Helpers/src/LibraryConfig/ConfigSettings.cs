using System.IO;
using System.Xml.Serialization;

namespace LibraryConfig
{
    /// <summary>
    /// The settings file that the configuration window saves and the batch update applies (XML).
    /// </summary>
    public class ConfigSettings
    {
        public GeneralSettings Settings = new GeneralSettings();

        /// <summary>
        /// Folder filters of the copy/move command.
        /// </summary>
        public string[] Folders;

        public NetworkSettings Network = new NetworkSettings();

        public class GeneralSettings
        {
            public bool ShowStart;
            public bool ShowCopyToFolder;
            public bool ShowManageDiscs;
            public string CopyDrive;
        }

        public class NetworkSettings
        {
            public bool UseNetworkService;
            public string User;
            public string Password;
        }

        /// <summary>
        /// Read a settings file.
        /// </summary>
        public static ConfigSettings Deserialize(string path)
        {
            using (var stream = File.OpenRead(path))
                return (ConfigSettings)new XmlSerializer(typeof(ConfigSettings)).Deserialize(stream);
        }

        /// <summary>
        /// Write the settings file.
        /// </summary>
        public void Serialize(string path)
        {
            using (var stream = File.Create(path))
                new XmlSerializer(typeof(ConfigSettings)).Serialize(stream, this);
        }
    }
}
