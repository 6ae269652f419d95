using System;
using System.IO;
using System.Xml;
using Talrevan.Client.Core.Properties;

namespace Talrevan.Client.Core.Services
{
    /// <summary>
    /// The program's properties, kept between runs in an XML file in the user's application data folder:
    /// read when the service starts, written when it is unloaded.
    /// </summary>
    public class PropertyService : DefaultProperties, IService
    {
        private readonly string fileName;

        public PropertyService()
            : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Talrevan"))
        {
        }

        public PropertyService(string configDirectory)
        {
            fileName = Path.Combine(configDirectory, "TalrevanProperties.xml");
        }

        public virtual void InitializeService()
        {
            // With no saved file, the properties keep their defaults. A malformed file makes Load
            // throw out of InitializeService.
            if (!File.Exists(fileName))
                return;
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            // Every value comes back as a string, because UnloadService writes each one through
            // Convert.ToString.
            foreach (XmlElement property in doc.DocumentElement.SelectNodes("Property"))
                SetProperty(property.GetAttribute("key"), property.GetAttribute("value"));
        }

        public virtual void UnloadService()
        {
            // XmlTextWriter cannot create the folder on a first run. CreateDirectory does nothing
            // when the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            // The whole file is rewritten each time, so keys removed from the service are dropped
            // from it.
            using (XmlTextWriter writer = new XmlTextWriter(fileName, System.Text.Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartElement("Properties");
                foreach (string key in Keys)
                {
                    writer.WriteStartElement("Property");
                    writer.WriteAttributeString("key", key);
                    writer.WriteAttributeString("value", Convert.ToString(GetProperty(key, (object)null)));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }
    }
}
