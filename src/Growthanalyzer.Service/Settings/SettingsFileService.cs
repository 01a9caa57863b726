namespace Growthanalyzer.Service.Settings
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;

    /// <summary>
    /// Every method loads the settings XML afresh and, if it writes, saves the whole file. Nothing
    /// is cached between calls.
    /// </summary>
    public static class SettingsFileService
    {
        /// <summary>
        /// Method to read the update settings.
        /// </summary>
        /// <param name="node">sting.</param>
        /// <returns>string.</returns>
        public static string ReadTheUpdateXmlFile(string node)
        {
            XmlDocument xmldoc = new XmlDocument();
            // Fetched over HTTP on every call. If the node is missing, InnerText on null throws.
            xmldoc.Load(@"http://localhost:8080/xampp/growthanalyzer/Update.xml");

            return xmldoc.SelectSingleNode("Update/"+node).InnerText;
        }

        /// <summary>
        /// Method to change a setting in the file.
        /// </summary>
        /// <param name="parrentNode">string.</param>
        /// <param name="childNode">string.</param>
        /// <param name="value">string.</param>
        public static void ChangeDatabaseSetting(string parrentNode, string childNode, string value)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(@"C:\Growthanalyzer\Resources\Settings.xml");

            XmlNode node;

            // It is simple App change if we have null parms
            if (string.IsNullOrEmpty(parrentNode))
            {
                node = doc.SelectSingleNode("Settings/" + childNode);
            }
            else
            {
                node = doc.SelectSingleNode("/Settings/" + parrentNode + "/" + childNode);
            }

            // Setting node value
            node.InnerText = value;

            // Saving the file
            doc.Save(@"C:\Growthanalyzer\Resources\Settings.xml");
        }

        /// <summary>
        /// Mnetod to change alert settings.
        /// </summary>
        /// <param name="headNode">string.</param>
        /// <param name="parrentNode">string.</param>
        /// <param name="childNode">string.</param>
        /// <param name="value">string.</param>
        /// <param name="attribute">string.</param>
        public static void ChangeDatabaseSetting(string headNode, string parrentNode, string childNode, string value, string attribute)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(@"C:\Growthanalyzer\Resources\Settings.xml");

            // Setting node 
            XmlNode node;

            // It is Alart Setting
            if (string.IsNullOrEmpty(attribute))
            {
                node = doc.SelectSingleNode("/Settings/" + headNode + "/" + parrentNode + "/" + childNode);
            }
            else
            {
                // Selects the parent whose Value attribute equals the given text. The literal is
                // quoted so that quote characters in it cannot break the XPath.
                node = doc.SelectSingleNode("/Settings/" + headNode + "/" + parrentNode + "[@Value=" + ToXPathLiteral(attribute) + "]/" + childNode);
            }

            // Setting node value
            node.InnerText = value;

            // Saving the file
            doc.Save(@"C:\Growthanalyzer\Resources\Settings.xml");
        }

        /// <summary>
        /// Changes a nested setting that has no attribute.
        /// </summary>
        public static void ChangeDatabaseSetting(string headNode, string parrentNode, string childNode, string value)
        {
            ChangeDatabaseSetting(headNode, parrentNode, childNode, value, null);
        }

        /// <summary>
        /// Method to get few settings from default settings file. Eg Databases.
        /// </summary>
        /// <param name="readerNode">string.</param>
        /// <param name="headNode">string.</param>
        /// <param name="attribute">string.</param>
        /// <returns>string.</returns>
        public static HashSet<string> ReadFewSameDatabaseSettings(string headNode, string readerNode, string attribute)
        {
            var settings = new HashSet<string>();
            XmlDocument doc = new XmlDocument();
            doc.Load(@"C:\Growthanalyzer\Resources\Settings.xml");

            // The set drops duplicate attribute values, and every matched node must carry the
            // attribute or the lookup throws.
            foreach (XmlNode node in doc.SelectNodes("/Settings/" + headNode + "/" + readerNode))
            {
                if (node.Name == readerNode)
                {
                    settings.Add(node.Attributes[attribute].Value);
                }
            }

            return settings;
        }

        /// <summary>
        /// Default settings file reader. 
        /// </summary>
        /// <param name="headNode">string.</param>
        /// <param name="node">string.</param>
        /// <returns>All default parms except alart ones.</returns>
        public static string ReadDatabaseSetting(string headNode, string node)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(@"C:\Growthanalyzer\Resources\Settings.xml");
            XmlNode xmlNode;

            // It is simple App settings - no parrent node
            if (string.IsNullOrEmpty(headNode))
            {
                // This overload throws when the node is absent. The four-argument overload returns
                // an empty string instead.
                xmlNode = doc.DocumentElement.SelectSingleNode("/Settings/" + node);
            }
            else
            {
                xmlNode = doc.DocumentElement.SelectSingleNode("/Settings/" + headNode + "/" + node);
            }

            return xmlNode.InnerText;
        }

        /// <summary>
        /// more nested default settings file reader. 
        /// </summary>
        /// <param name="headNode">string.</param>
        /// <param name="parrentNode">string.</param>
        /// <param name="childNode">string.</param>
        /// <param name="attributeValue">string.</param>
        /// <returns>Nested settings except colors.</returns>
        public static string ReadDatabaseSetting(string headNode, string parrentNode, string childNode, string attributeValue)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(@"C:\Growthanalyzer\Resources\Settings.xml");
            XmlNode xmlNode;

            // It is Alart Settings
            if (string.IsNullOrEmpty(attributeValue))
            {
                xmlNode = doc.DocumentElement.SelectSingleNode("/Settings/" + headNode + "/" + parrentNode);
            }
            else
            {
                xmlNode = doc.DocumentElement.SelectSingleNode("/Settings/" + headNode + "/" + parrentNode + "[@Value=" + ToXPathLiteral(attributeValue) + "]");
            }

            // A missing parent or a missing child both yield an empty string, so callers cannot
            // tell the two apart.
            if (xmlNode == null)
            {
                return string.Empty;
            }

            foreach (XmlNode childXmlNode in xmlNode.ChildNodes)
            {
                // We have cild nodes in database settings
                if (childXmlNode.Name == childNode)
                {
                    return childXmlNode.InnerText;
                }
            }

            // If we filed return empty failed.
            return string.Empty;
        }

        /// <summary>
        /// Reads a nested setting that has no attribute.
        /// </summary>
        public static string ReadDatabaseSetting(string headNode, string parrentNode, string childNode)
        {
            return ReadDatabaseSetting(headNode, parrentNode, childNode, null);
        }

        /// <summary>
        /// Method to delate a sepcific db setting.
        /// </summary>
        /// <param name="parrentXmlNode">string.</param>
        /// <param name="xmlNode">string.</param>
        /// <param name="attribute">string.</param>
        public static void DeleteSettingRecord(string parrentXmlNode, string xmlNode, string attribute)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(@"C:\Growthanalyzer\Resources\Settings.xml");
            XmlNode parrent = doc.SelectSingleNode("/Settings/" + parrentXmlNode);
            // If no record matches, node is null and RemoveChild throws before the save, leaving
            // the file untouched.
            XmlNode node = doc.SelectSingleNode("/Settings/" + parrentXmlNode + "/" + xmlNode + "[@Value=" + ToXPathLiteral(attribute) + "]");
            parrent.RemoveChild(node);
            doc.Save(@"C:\Growthanalyzer\Resources\Settings.xml");
        }

        /// <summary>
        /// Method to reverse color in the right color.
        /// </summary>
        /// <param name="color">string.</param>
        /// <returns>string.</returns>
        public static string FindColorInSettingsFile(string color)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(@"C:\Growthanalyzer\Resources\Settings.xml");

            // Loop through all color childs
            foreach (XmlNode colorChilds in doc.SelectNodes("/Settings/Colors")[0].ChildNodes)
            {
                // If we have right one return it.
                if (colorChilds.InnerText == color)
                {
                    return colorChilds.Name;
                }
            }

            // If we didn't return any thing return an empty string
            return string.Empty;
        }

        /// <summary>
        /// Method to add Parrent and Childs nodes
        /// </summary>
        /// <param name="xmlParrent">string.</param>
        /// <param name="xmlHead">string.</param>
        /// <param name="childNodes">dictionary.</param>
        public static void AddParrentAndChildsNodes(string xmlParrent, string xmlHead, Dictionary<string, string> childNodes)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(@"C:\Growthanalyzer\Resources\Settings.xml");

            // Loop throug al head nodes
            foreach (XmlNode node in doc.SelectNodes("/Settings/" + xmlHead))
            {
                // If we find the right one
                if (node.Name == xmlHead)
                {
                    // Add a new parrent node
                    XmlNode newNode = doc.CreateNode(XmlNodeType.Element, xmlParrent, string.Empty);
                    node.AppendChild(newNode);

                    // Add an attribute to it
                    XmlAttribute attribute = doc.CreateAttribute("Value");
                    // The first dictionary entry becomes the Value attribute and is not written as
                    // a child element. This relies on the dictionary's enumeration order.
                    attribute.Value = childNodes.FirstOrDefault().Value;
                    newNode.Attributes.Append(attribute);

                    // Go throug all childs
                    byte i = 0;
                    foreach (var child in childNodes)
                    {
                        // That call avoids the first element 
                        i += 1;

                        if (i > 1)
                        {
                            // Adding child value
                            XmlNode valueNode = doc.CreateNode(XmlNodeType.Element, child.Key, string.Empty);
                            valueNode.InnerText = child.Value;
                            newNode.AppendChild(valueNode);
                        }
                    }

                    // Only the first matching head node receives the new parent.
                    break;
                }
            }

            doc.Save(@"C:\Growthanalyzer\Resources\Settings.xml");
        }

        /// <summary>
        /// Method to write a value as an XPath string literal.
        /// </summary>
        /// <param name="value">string.</param>
        /// <returns>string.</returns>
        private static string ToXPathLiteral(string value)
        {
            // Quotes a value for XPath. "a'b" becomes "a'b" in double quotes, and a value with
            // both quote kinds, such as a'b"c, becomes concat('a', "'", 'b"c').
            value = value ?? string.Empty;

            if (!value.Contains("'"))
            {
                return "'" + value + "'";
            }

            if (!value.Contains("\""))
            {
                return "\"" + value + "\"";
            }

            return "concat('" + value.Replace("'", "', \"'\", '") + "')";
        }
    }
}
