/*
 * Reads single values from two XML documents: the published update description and the local
 * settings file. Each call loads its document anew and returns the text of the matched element.
 */
using System.Xml;
using System.Xml.XPath;
using Growthanalyzer.Updater.Service;


namespace Growthanalyzer.Updater.Service
{
    public static class SettingsFileService
    {
        public static string ReadTheUpdateXmlFile(string node)
        {
            var updateXmlFile = new XmlDocument();
            updateXmlFile.Load("http://localhost:8080/xampp/growthanalyzer/Update.xml");

            // A missing element makes SelectSingleNode return null, so reading InnerText then
            // throws.
            return updateXmlFile.SelectSingleNode("Update/" + node).InnerText;
        }

        public static string ReadDatabaseSetting(string parrentNode, string node)
        {
            var settingsFile = new XmlDocument();
            settingsFile.Load("C:\\Growthanalyzer\\Resources\\Settings.xml");

            XmlNode databaseNode;
            // Without a parent, e.g. (null, "Version"), the path becomes /Settings/Version.
            if (string.IsNullOrEmpty(parrentNode))
            {
                databaseNode = settingsFile.DocumentElement.SelectSingleNode("/Settings/" + node);
            }
            else
            {
                databaseNode = settingsFile.DocumentElement.SelectSingleNode("/Settings/" + parrentNode + "/" + node);
            }

            return databaseNode.InnerText;
        }
    }
}
