/*
 * Loads the demo plug-in from a throwaway site folder the way the site does and checks what it
 * reads from the shipped Data.xml. MakeSiteFolder copies the demo assembly and Data.xml from the
 * test output folder into a fresh temporary folder. LoadDemo searches that folder's Dlls for
 * plug-ins and picks the demo one out by path.
 */
using System;
using System.IO;
using GenericPluginMasterInterfaceNamespace;
using GenericPluginMasterInterfaceNamespace.Types;
using Xunit;

namespace ScanToSims.Tests
{
    public class PluginTests
    {
        /// <summary>
        /// A site folder as Login.aspx sees it: Data.xml at the root, the demo plug-in in Dlls\.
        /// </summary>
        internal static string MakeSiteFolder()
        {
            string site = Path.Combine(Path.GetTempPath(), "site" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(site, "Dlls"));
            string here = AppDomain.CurrentDomain.BaseDirectory;
            File.Copy(Path.Combine(here, "DradanorDemoData.dll"), Path.Combine(site, "Dlls", "DradanorDemoData.dll"));
            File.Copy(Path.Combine(here, "Data.xml"), Path.Combine(site, "Data.xml"));
            // A .dll-named file that is not an assembly sits beside the demo plug-in; the demo is
            // still found with it there.
            File.WriteAllText(Path.Combine(site, "Dlls", "notes.dll"), "not an assembly");
            return site;
        }

        internal static AvailablePlugin LoadDemo(string site)
        {
            GenericPluginServices services = new GenericPluginServices();
            services.ClosePlugins();
            services.FindPlugins(site + "\\Dlls\\", true);
            return services.AvailablePlugins.Find(site + "\\\\DLLs\\DradanorDemoData.dll");
        }

        [Fact]
        public void FindPlugins_LoadsDemoPluginAndFindKeepsOneInstance()
        {
            string site = MakeSiteFolder();
            AvailablePlugin plugin = LoadDemo(site);

            Assert.NotNull(plugin);
            // Instance gives back the same object on every read, not a new one.
            Assert.Same(plugin.Instance, plugin.Instance);
            Assert.Null(new GenericPluginServices().AvailablePlugins.Find(site + "\\Dlls\\SimsBridge.dll"));
        }

        [Fact]
        public void DemoPlugin_ReadsShippedDataXml()
        {
            string site = MakeSiteFolder();
            AvailablePlugin plugin = LoadDemo(site);

            // The plug-in gets the site folder as its first argument and reads the Data.xml copied
            // there.
            plugin.Instance.Initialize(site, null, null, null);

            Assert.Equal(6, plugin.Instance.GetPupils("Current").Rows.Count);
            Assert.Equal(4, plugin.Instance.GetStaff().Rows.Count);
            SimsBridgeInterface.SimsSetupData setup = plugin.Instance.ReturnSetupData();
            Assert.Equal("Letter", setup.DocumentTypes["LETTER"]);
            Assert.Equal(3, setup.YearGroups.Count);
            Assert.Equal("Oliver", plugin.Instance.GetPupilInformation(101).Forename);
        }
    }
}
