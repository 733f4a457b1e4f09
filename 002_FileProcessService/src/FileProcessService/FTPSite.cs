/*
 * Creates and manages an IIS FTP site through the Microsoft.Web.Administration configuration API.
 * Create and Exists are static: each call opens a local ServerManager, edits or reads
 * applicationHost.config, and logs failures through ServiceUtils.ErrorLog instead of throwing.
 * Stop and Start are instance methods. They open a remote ServerManager at the address in
 * serverIp, find the site named by sitename, and call the matching runtime method on its ftpServer
 * element. If the site or that element is missing, they throw ApplicationException.
 */
using System;
using Microsoft.Web.Administration;
using ScanToSimsServer;

namespace FileProcessService
{
    public class FtpSite
    {
        /// <summary>
        /// Site name that Start and Stop use as the key into the remote server's Sites collection.
        /// </summary>
        private string sitename = "";
        /// <summary>
        /// Server address that Start and Stop pass to ServerManager.OpenRemote.
        /// </summary>
        private string serverIp = "";

        /// <summary>
        /// Create DMSANET site
        /// </summary>
        /// <param name="portNumber"></param>
        /// <param name="physicalPath"></param>
        public static void Create(string portNumber, string physicalPath)
        {
            // Any exception from either block is logged and swallowed, so the caller gets no
            // failure signal. If the first commit succeeds and the second fails, the site exists
            // without its authorization rule.
            try
            {
                using (ServerManager serverManager = new ServerManager())
                {
                    // The new site element stays in memory and joins the sites collection only
                    // after its bindings, security and application children are filled in.
                    ConfigurationElementCollection sitesCollection = serverManager.GetApplicationHostConfiguration().GetSection("system.applicationHost/sites").GetCollection();
                    ConfigurationElement siteElement = sitesCollection.CreateElement("site");

                    // set an ID or else you get an error (Caused by: The field 'siteId' must be between '1' and '4294967294')
                    siteElement["name"] = "DMSAFTP";
                    // The name is fixed rather than taken from a parameter. The second block uses
                    // this same string as the location path for its authorization rule.
                    siteElement["id"] = 100; 

                    ConfigurationElementCollection bindingsCollection = siteElement.GetCollection("bindings");
                    ConfigurationElement bindingElement = bindingsCollection.CreateElement("binding");
                    bindingElement["protocol"] = "ftp";
                    // IIS binding format is address:port:host, where "*" means all addresses and
                    // the host part is empty. For example, portNumber "21" gives "*:21:". The port
                    // is concatenated without any check.
                    bindingElement["bindingInformation"] = "*:" + portNumber +":";
                    bindingsCollection.Add(bindingElement);

                    //====START ADD SECURITY ELEMENT
                    ConfigurationElement securityElement = siteElement.GetChildElement("ftpServer").GetChildElement("security");
                    ConfigurationElement sslElement = securityElement.GetChildElement("ssl");
                    // With SslAllow on both channels, clients may connect with or without SSL.
                    sslElement["controlChannelPolicy"] = "SslAllow";
                    sslElement["dataChannelPolicy"] = "SslAllow";
                    // need to enable this else you cannot connect to a FTP site (User cannot login)
                    ConfigurationElement authenElement = securityElement.GetChildElement("authentication");
                    ConfigurationElement anonymousElement = authenElement.GetChildElement("anonymousAuthentication");
                    anonymousElement["enabled"] = true;
                    //====END ADD SECURITY ELEMENT

                    ConfigurationElementCollection applicationCollection = siteElement.GetCollection();
                    ConfigurationElement applicationElement = applicationCollection.CreateElement("application");
                    // The root application "/" contains a root virtual directory that maps the
                    // whole FTP site to physicalPath.
                    applicationElement["path"] = "/";

                    ConfigurationElementCollection virtualDirCollection = applicationElement.GetCollection();
                    ConfigurationElement virtualElement = virtualDirCollection.CreateElement("virtualDirectory");
                    virtualElement["path"] = "/";
                    virtualElement["physicalPath"] = physicalPath;
                    virtualDirCollection.Add(virtualElement);

                    applicationCollection.Add(applicationElement);
                    sitesCollection.Add(siteElement);

                    // The site must be committed before the second block runs, because that block
                    // looks up the authorization section at the DMSAFTP location.
                    serverManager.CommitChanges();
                }

                //also need to set the "system.ftpServer/security/authorization" attribute
                //NOTE THE " using" FOR ServerManager must be different !
                //NOTE THE " using" FOR ServerManager must be different !
                using (ServerManager serverManager = new ServerManager())
                {
                    // The second argument is a location path, so the rule added below applies only
                    // to the DMSAFTP site.
                    ConfigurationSection ConfigSection = serverManager.GetApplicationHostConfiguration().GetSection("system.ftpServer/security/authorization", "DMSAFTP");
                    //add Read-write permissions
                    ConfigurationElementCollection ConfigSectionColl = ConfigSection.GetCollection();
                    ConfigurationElement ConfigSectionCollElement = ConfigSectionColl.CreateElement("add");
                    ConfigSectionCollElement["accessType"] = "Allow";
                    ConfigSectionCollElement["users"] = "*";
                    // Together with anonymous authentication enabled above, this grants every
                    // user, anonymous ones included, read and write access.
                    ConfigSectionCollElement["permissions"] = "Read, Write";
                    ConfigSectionColl.Add(ConfigSectionCollElement);

                    serverManager.CommitChanges();
                }

            }
            catch (System.Exception e)
            {
                // Only the top-level exception message is logged; inner exceptions are not.
                ServiceUtils.ErrorLog("FTPSite.Create : " + e.Message);
            }
        }

        /// <summary>
        /// does DMSANET site exists
        /// </summary>
        /// <param name="name"></param>
        public static bool Exists(string name)
        {
            //check site exists
            bool doesItExists = false;
            try
            {
                using (ServerManager serverManager = new ServerManager())
                {
                    ConfigurationSection sitesSection = serverManager.GetApplicationHostConfiguration().GetSection("system.applicationHost/sites");
                    ConfigurationElementCollection sitesCollection = sitesSection.GetCollection();
                    foreach (ConfigurationElement siteElement in sitesCollection)
                    {
                        // The comparison is ordinal and ignores case, so "dmsaftp" matches a site
                        // named "DMSAFTP".
                        if (siteElement.GetAttribute("name").Value.ToString().Equals(name, StringComparison.OrdinalIgnoreCase))
                        {
                            // got it.. break
                            doesItExists = true;
                            break;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                ServiceUtils.ErrorLog("FTPSite.Exists : " + e.Message);
            }
            
            // False means either that no site matched or that reading the configuration threw an
            // exception.
            return doesItExists;
        }

        public void Stop()
        {
            // Unlike Create and Exists, this method has no catch block, so connection errors and
            // failures from Execute reach the caller.
            using (ServerManager mgr = ServerManager.OpenRemote(serverIp))
            {
                Site site = mgr.Sites[this.sitename];
                if (site == null)
                {
                    throw new System.ApplicationException(string.Format(
                        "Cannot find sitename '{0}' on server '{1}'",
                        sitename, serverIp));
                }

                ConfigurationElement configRootElem = site.GetChildElement("ftpServer");
                if (configRootElem == null)
                {
                    throw new System.ApplicationException(string.Format(
                        "Sitename '{0}' does not contain 'ftpServer' child element", sitename));
                }

                // This calls the FTP server's runtime Stop method on the site. It changes the
                // site's running state and does not edit the configuration file, so no
                // CommitChanges is needed.
                ConfigurationMethod method = configRootElem.Methods["Stop"];
                ConfigurationMethodInstance Instance = method.CreateInstance();
                Instance.Execute();
            }
        }

        /// <summary>
        /// Mirrors Stop, with the same lookups and exceptions, but invokes the ftpServer element's
        /// Start method.
        /// </summary>
        public void Start()
        {
            using (ServerManager manager = ServerManager.OpenRemote(serverIp))
            {
                Site site = manager.Sites[sitename];
                if (site == null)
                {
                    throw new System.ApplicationException(string.Format(
                        "Cannot find sitename '{0}' on server '{1}'",
                        sitename, serverIp));
                }

                ConfigurationElement configRootElem = site.GetChildElement("ftpServer");
                if (configRootElem == null)
                {
                    throw new System.ApplicationException(string.Format(
                        "Sitename '{0}' does not contain 'ftpServer' child element", sitename));
                }

                ConfigurationMethod method = configRootElem.Methods["Start"];
                ConfigurationMethodInstance Instance = method.CreateInstance();
                Instance.Execute();
            }
        }
    }
}
