using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using SimsBridgeInterface;

namespace GenericPluginMasterInterfaceNamespace
{
    /// <summary>
    /// Loads the plug-ins (implementations of ISimsBridgeInterface) that stand as DLLs in a folder.
    /// </summary>
    public class GenericPluginServices
    {
        private Types.AvailablePlugins colAvailablePlugins = new Types.AvailablePlugins();

        public Types.AvailablePlugins AvailablePlugins
        {
            get { return colAvailablePlugins; }
            set { colAvailablePlugins = value; }
        }

        /// <summary>
        /// Loads every DLL of the folder that holds a type implementing ISimsBridgeInterface, one
        /// instance per DLL. DLLs that do not load are skipped. With clearFirst the plug-ins found
        /// before are dropped.
        /// </summary>
        public void FindPlugins(string path, bool clearFirst)
        {
            if (clearFirst)
                ClosePlugins();

            string folder = Types.AvailablePlugins.ResolvePath(path);
            if (!Directory.Exists(folder))
                return;

            foreach (string file in Directory.GetFiles(folder, "*.dll"))
            {
                try
                {
                    AddPlugin(file);
                }
                catch (Exception) { }
            }
        }

        public void ClosePlugins()
        {
            colAvailablePlugins.Clear();
        }

        private void AddPlugin(string fileName)
        {
            Assembly pluginAssembly = Assembly.LoadFrom(fileName);
            Type[] types;
            try
            {
                types = pluginAssembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                types = ex.Types.Where(t => t != null).ToArray();
            }

            Type pluginType = types.FirstOrDefault(t => t.IsPublic && t.IsClass && !t.IsAbstract && typeof(ISimsBridgeInterface).IsAssignableFrom(t));
            if (pluginType == null)
                return;

            Types.AvailablePlugin plugin = new Types.AvailablePlugin();
            plugin.AssemblyPath = fileName;
            plugin.Instance = (ISimsBridgeInterface)Activator.CreateInstance(pluginType);
            colAvailablePlugins.Add(plugin);
        }
    }

    namespace Types
    {
        /// <summary>
        /// The plug-ins found by GenericPluginServices.FindPlugins.
        /// </summary>
        public class AvailablePlugins : CollectionBase
        {
            public void Add(AvailablePlugin pluginToAdd)
            {
                List.Add(pluginToAdd);
            }

            /// <summary>
            /// The plug-in loaded from the given DLL path, or null.
            /// </summary>
            public AvailablePlugin Find(string pluginPath)
            {
                string wanted = ResolvePath(pluginPath);
                foreach (AvailablePlugin plugin in List)
                {
                    if (string.Equals(ResolvePath(plugin.AssemblyPath), wanted, StringComparison.OrdinalIgnoreCase))
                        return plugin;
                }
                return null;
            }

            /// <summary>
            /// Turns a path built with backslashes, doubled separators or another letter case
            /// (Dlls / DLLs) into the full path of what stands on disk.
            /// </summary>
            internal static string ResolvePath(string path)
            {
                string[] parts = path.Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                string current = Path.GetPathRoot(Path.GetFullPath(path.Replace('\\', '/')));
                foreach (string part in parts)
                {
                    string next = Path.Combine(current, part);
                    if (!File.Exists(next) && !Directory.Exists(next) && Directory.Exists(current))
                    {
                        string match = Directory.GetFileSystemEntries(current)
                            .FirstOrDefault(e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase));
                        if (match != null)
                            next = match;
                    }
                    current = next;
                }
                return Path.GetFullPath(current);
            }
        }

        public class AvailablePlugin
        {
            private ISimsBridgeInterface myInstance = null;
            private string myAssemblyPath = "";

            /// <summary>
            /// The one object of the plug-in, the same on every access.
            /// </summary>
            public ISimsBridgeInterface Instance
            {
                get { return myInstance; }
                set { myInstance = value; }
            }

            public string AssemblyPath
            {
                get { return myAssemblyPath; }
                set { myAssemblyPath = value; }
            }
        }
    }
}
