/*
 * Holds one configuration document in memory, loaded or created by the constructor. Reads and
 * Replace go through Find, a scan of the add elements in document order. Replace and AddValue
 * change only memory, and nothing reaches disk until Save rewrites the whole file.
 */
using System;
using System.IO;
using System.Xml;

namespace Wave.Configuration
{
    /// <summary>
    /// Reads and writes the appSettings of a .NET application configuration file:
    /// &lt;configuration&gt;&lt;appSettings&gt;&lt;add key="..." value="..."/&gt;&lt;/appSettings&gt;&lt;/configuration&gt;.
    /// </summary>
    public class XmlSettingsManager
    {
        private string fileName;
        private XmlDocument document;

        /// <summary>
        /// With create set, a missing file is made, and its folder with it. Without it a missing
        /// file throws.
        /// </summary>
        public XmlSettingsManager(string fileName, string folder, bool create)
        {
            this.fileName = fileName;
            document = new XmlDocument();
            // The create flag matters only for a missing file. An existing file is always loaded,
            // and without create a missing one makes Load throw.
            if(create && !File.Exists(fileName))
            {
                // Save needs the file's folder to exist, so folder should be the one that holds
                // fileName.
                Directory.CreateDirectory(folder);
                document.LoadXml("<configuration><appSettings/></configuration>");
                Save();
            }
            else
            {
                document.Load(fileName);
            }
        }

        public object GetValue(string key, TypeCode type)
        {
            // The stored text is converted, so "True" with TypeCode.Boolean gives true, and text
            // that doesn't parse throws.
            return Convert.ChangeType(GetValue(key), type);
        }

        /// <summary>
        /// A key that is not there throws.
        /// </summary>
        public object GetValue(string key)
        {
            XmlElement setting = Find(key);
            if(setting == null)
            {
                throw new ArgumentException("No setting " + key);
            }
            return setting.GetAttribute("value");
        }

        public bool KeyExists(string key)
        {
            return Find(key) != null;
        }

        public void Replace(string key, object oldValue, object newValue)
        {
            XmlElement setting = Find(key);
            // This compares the stored text before setting it. With "False" stored, Replace(key,
            // false, true) matches Convert.ToString(false) and writes "True". A missing key or any
            // other stored value changes nothing and raises no error.
            if(setting != null && setting.GetAttribute("value") == Convert.ToString(oldValue))
            {
                setting.SetAttribute("value", Convert.ToString(newValue));
            }
        }

        public void AddValue(string key, object value)
        {
            // There is no duplicate check. Adding a key that is already present appends a second
            // element, and Find still returns the first one.
            XmlElement setting = document.CreateElement("add");
            setting.SetAttribute("key", key);
            setting.SetAttribute("value", Convert.ToString(value));
            document.SelectSingleNode("/configuration/appSettings").AppendChild(setting);
        }

        public void Save()
        {
            document.Save(fileName);
        }

        private XmlElement Find(string key)
        {
            foreach(XmlElement setting in document.SelectNodes("/configuration/appSettings/add"))
            {
                if(setting.GetAttribute("key") == key)
                {
                    return setting;
                }
            }
            return null;
        }
    }
}
