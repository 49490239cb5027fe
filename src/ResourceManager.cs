using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace DRAVEVIO.Robotics.Paint.Resources
{
    /// <summary>
    /// Loads the strings of the program's resources file, Resources.xml beside the program. The
    /// file holds one Type element per owner type; an owner gets the strings of its own type or,
    /// failing that, of its nearest base type that has them.
    /// </summary>
    public class ResourceManager
    {
        private static ResourceManager m_Instance;
        private XmlDocument m_xmlDocument;

        private ResourceManager()
        {
            m_xmlDocument = new XmlDocument();
            m_xmlDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources.xml"));
        }

        public static ResourceManager Instance
        {
            get
            {
                if (m_Instance == null)
                    m_Instance = new ResourceManager();
                return m_Instance;
            }
        }

        /// <summary>
        /// Returns null when neither the owner's type nor a base type has resources.
        /// </summary>
        public Resources LoadResources(object owner)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                XmlNode xmlType = m_xmlDocument.DocumentElement.SelectSingleNode("Type[@Name='" + type.Name + "']");
                if (xmlType == null)
                    continue;

                Dictionary<string, string> dicStrings = new Dictionary<string, string>();
                foreach (XmlElement xmlString in xmlType.SelectNodes("String"))
                {
                    dicStrings[xmlString.GetAttribute("Key")] = xmlString.InnerText;
                }
                return new Resources(dicStrings);
            }
            return null;
        }
    }
}
