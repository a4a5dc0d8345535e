/*
 * Decides whether one file may depend on another, using rules from AllowedDependencies.xml that
 * are loaded again from the current directory on every call. A file element applies when its name
 * attribute is a case-insensitive suffix of the depending file's path. The pair is allowed if any
 * element nested under such a file element has text that is a suffix of the dependency path.
 */
using JSAnalyse.Core.Interfaces;
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace JSAnalyse.Core.Approver
{
    internal class AllowedDependenciesXmlReader : IAllowedDependencies
    {
        public bool IsAllowed(string file, string dependencyFile)
        {
            XDocument xDoc;
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            using (XmlReader reader = XmlReader.Create("AllowedDependencies.xml", settings))
            {
                xDoc = XDocument.Load(reader);
            }

            return xDoc.Descendants("file").Where(
                item =>
                {
                    XAttribute attribute = item.Attribute("name");
                    // For example, name "app.js" applies to "scripts/app.js"; a file element with
                    // no name attribute or an empty one never applies.
                    return attribute != null && !string.IsNullOrEmpty(attribute.Value) && file.EndsWith(attribute.Value, StringComparison.InvariantCultureIgnoreCase);
                })
                .Descendants()
                .Any(item => !string.IsNullOrEmpty(item.Value) && dependencyFile.EndsWith(item.Value, StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
