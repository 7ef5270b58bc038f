using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Wave.SecurityCenter
{
    /// <summary>
    /// One plug-in, read from its .esc file, a single element such as
    /// &lt;plugin identifier="example.hello" version="1" order="10" container="HTML" name="Hello" source="hello.html"/&gt;.
    /// The source is taken from the .esc file's folder when it is relative. A Control (or Other)
    /// plug-in's source is an assembly and its class attribute names the Control to show.
    /// A file that can't be read this way throws.
    /// </summary>
    public class Plugin
    {
        public enum ContainerType
        {
            HTML,
            Control,
            Other
        };

        public readonly string Identifier;
        public readonly int Version;
        public readonly int Order;
        public readonly ContainerType Container;
        public readonly string Name;
        public readonly string Source;
        public readonly Type ControlType;

        public Plugin(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlElement e = doc.DocumentElement;
            Identifier = e.GetAttribute("identifier");
            Version = int.Parse(e.GetAttribute("version"));
            Order = int.Parse(e.GetAttribute("order"));
            Container = (ContainerType)Enum.Parse(typeof(ContainerType), e.GetAttribute("container"));
            Name = e.GetAttribute("name");
            Source = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), e.GetAttribute("source"));
            if(Container != ContainerType.HTML)
            {
                ControlType = Assembly.LoadFrom(Source).GetType(e.GetAttribute("class"), true);
            }
        }
    }
}
