// Stand-in for IIS administration (Microsoft.Web.Administration): the members that
// 002 FileProcessService/FTPSite.cs calls. There is no IIS here: the configuration is kept in
// applicationHost.config, an XML file beside the program, so a site that one run creates is found by
// the next. The site's Start/Stop methods have no server to act on and do nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    public class ServerManager : IDisposable
    {
        private static readonly string configPath = Path.Combine(Path.GetDirectoryName(typeof(ServerManager).Assembly.Location), "applicationHost.config");
        private readonly XDocument document;

        public ServerManager()
        {
            document = File.Exists(configPath) ? XDocument.Load(configPath) : new XDocument(new XElement("configuration"));
        }

        /// <summary>
        /// The server's name or address is not used: the only server is this one.
        /// </summary>
        public static ServerManager OpenRemote(string serverName)
        {
            return new ServerManager();
        }

        public Configuration GetApplicationHostConfiguration()
        {
            return new Configuration(document.Root);
        }

        public SiteCollection Sites
        {
            get { return new SiteCollection(GetApplicationHostConfiguration().GetSection("system.applicationHost/sites").Element); }
        }

        public void CommitChanges()
        {
            document.Save(configPath);
        }

        public void Dispose()
        {
        }
    }

    public class Configuration
    {
        private readonly XElement root;

        internal Configuration(XElement root)
        {
            this.root = root;
        }

        public ConfigurationSection GetSection(string sectionPath)
        {
            // Missing elements along the path are created empty in this stub, so any section path
            // gives a section; the library accepts only sections that its configuration schema
            // declares.
            return new ConfigurationSection(Path(root, sectionPath));
        }

        /// <summary>
        /// The section as it applies to one site, kept under &lt;location path="..."&gt;.
        /// </summary>
        public ConfigurationSection GetSection(string sectionPath, string locationPath)
        {
            XElement location = root.Elements("location").FirstOrDefault(e => (string)e.Attribute("path") == locationPath);
            if (location == null)
            {
                location = new XElement("location", new XAttribute("path", locationPath));
                root.Add(location);
            }
            return new ConfigurationSection(Path(location, sectionPath));
        }

        private static XElement Path(XElement element, string path)
        {
            foreach (string name in path.Split('/'))
                element = ConfigurationElement.Child(element, name);
            return element;
        }
    }

    public class ConfigurationElement
    {
        internal XElement Element { get; }

        internal ConfigurationElement(XElement element)
        {
            Element = element;
        }

        /// <summary>
        /// Values come back as the attribute's text in this stub, or null when the attribute is
        /// absent. Microsoft.Web.Administration returns them typed by the IIS schema, such as a
        /// long for a site's id or a bool for a flag.
        /// </summary>
        public object this[string attributeName]
        {
            get { return (string)Element.Attribute(attributeName); }
            set { Element.SetAttributeValue(attributeName, value); }
        }

        public ConfigurationAttribute GetAttribute(string attributeName)
        {
            return new ConfigurationAttribute(this[attributeName]);
        }

        public ConfigurationElement GetChildElement(string elementName)
        {
            return new ConfigurationElement(Child(Element, elementName));
        }

        /// <summary>
        /// The element's own children (a site's applications, an application's virtual directories).
        /// </summary>
        public ConfigurationElementCollection GetCollection()
        {
            return new ConfigurationElementCollection(Element);
        }

        public ConfigurationElementCollection GetCollection(string collectionName)
        {
            return new ConfigurationElementCollection(Child(Element, collectionName));
        }

        public ConfigurationMethodCollection Methods
        {
            get { return new ConfigurationMethodCollection(); }
        }

        internal static XElement Child(XElement element, string name)
        {
            XElement child = element.Element(name);
            if (child == null)
            {
                child = new XElement(name);
                element.Add(child);
            }
            return child;
        }
    }

    public class ConfigurationSection : ConfigurationElement
    {
        internal ConfigurationSection(XElement element)
            : base(element)
        {
        }
    }

    public class ConfigurationAttribute
    {
        internal ConfigurationAttribute(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }

    public class ConfigurationElementCollection : ConfigurationElement, IEnumerable<ConfigurationElement>
    {
        internal ConfigurationElementCollection(XElement element)
            : base(element)
        {
        }

        /// <summary>
        /// A new element, not yet in the collection: Add puts it there.
        /// </summary>
        public ConfigurationElement CreateElement(string elementTypeName)
        {
            return new ConfigurationElement(new XElement(elementTypeName));
        }

        public ConfigurationElement Add(ConfigurationElement element)
        {
            Element.Add(element.Element);
            return element;
        }

        public IEnumerator<ConfigurationElement> GetEnumerator()
        {
            return Element.Elements().Select(e => new ConfigurationElement(e)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Site : ConfigurationElement
    {
        internal Site(XElement element)
            : base(element)
        {
        }
    }

    public class SiteCollection
    {
        private readonly XElement sites;

        internal SiteCollection(XElement sites)
        {
            this.sites = sites;
        }

        public Site this[string name]
        {
            get
            {
                XElement site = sites.Elements("site").FirstOrDefault(e => string.Equals((string)e.Attribute("name"), name, StringComparison.OrdinalIgnoreCase));
                return site == null ? null : new Site(site);
            }
        }
    }

    public class ConfigurationMethodCollection
    {
        public ConfigurationMethod this[string name]
        {
            get { return new ConfigurationMethod(); }
        }
    }

    public class ConfigurationMethod
    {
        public ConfigurationMethodInstance CreateInstance()
        {
            return new ConfigurationMethodInstance();
        }
    }

    public class ConfigurationMethodInstance
    {
        /// <summary>
        /// No FTP server runs here to start or stop.
        /// </summary>
        public void Execute()
        {
        }
    }
}
