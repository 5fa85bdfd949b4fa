/*
 * Replaces a plugin's panel layers in a screen-size .cpr file with the matching layout from an
 * orientation-specific skin XML. Inject picks and loads the skin file, then AddLayoutToCpr strips
 * the plugin's old layers and marker comments from the Form root, appends the new layout and saves
 * the file in place.
 */
using System;
using System.Linq;
using System.Xml;

namespace xml
{
    public class InjectXML
    {

        public static void Inject(string xmlFolder, int width, int height)
        {
            string landscapeOrPortrait = "";
            // Only strictly wider sizes count as landscape, so a square 800x800 screen loads
            // skinPortrait.xml.
            if (width > height)
            {
                landscapeOrPortrait = "Landscape";
            }
            else 
            {
                landscapeOrPortrait = "Portrait";
            }
            XmlDocument plgFileXml = new XmlDocument();
            plgFileXml.XmlResolver = null;
            // The folder is joined by plain concatenation, so xmlFolder must already end with a
            // directory separator.
            plgFileXml.Load(xmlFolder + "skin" + landscapeOrPortrait +".xml");
            AddLayoutToCpr("SlidingAlbums", width, height, plgFileXml);
        }

        private static void AddLayoutToCpr(string pluginName, int screenWidth, int screenHeight,
            XmlDocument plgFileXml) {
            // Add the desired panel layout to a cpr file.

            String cprFile = String.Format("Windows{2}Titanium_{0}x{1}.cpr", screenWidth, screenHeight, System.IO.Path.DirectorySeparatorChar);
            // The path is relative to the working directory, e.g. 800x480 gives
            // Windows/Titanium_800x480.cpr; a missing file leaves everything unchanged.
            if (!System.IO.File.Exists(cprFile))
                return;

            XmlDocument cprXml = new XmlDocument();
            cprXml.XmlResolver = null;
            cprXml.Load(cprFile);
            XmlNode cprRootNode = cprXml.SelectSingleNode("/Form");
            if (cprRootNode == null)
                return;

            // Remove the plugin's existing layers and marker comments
            foreach (XmlNode node in cprRootNode.SelectNodes(
                 string.Format("Layer[@ID='{0}Expanded']", pluginName)).Cast<XmlNode>().ToArray()) {
                cprRootNode.RemoveChild(node);
            }

            // Each removal runs on a list collected before its loop starts, so removing children
            // does not skip matches.
            foreach (XmlNode node in cprRootNode.SelectNodes(
                string.Format("Layer[@ID='{0}Condensed']", pluginName)).Cast<XmlNode>().ToArray()) {
                cprRootNode.RemoveChild(node);
            }

            foreach (XmlNode node in cprRootNode.SelectNodes("comment()").Cast<XmlNode>().ToArray()) {
                // Marker comments match the plugin name after trimming, ignoring case.
                if (node.InnerText.Trim().ToLower() == pluginName.ToLower())
                    cprRootNode.RemoveChild(node);
            }

            XmlNode plgLayoutNode = plgFileXml.SelectSingleNode(
                String.Format("/plugin/layout[@screenWidth='{0}' and @screenHeight='{1}']", screenWidth,
                screenHeight));
            // Without a layout for this exact size, the old layers are still removed and the file
            // is saved.
            if (plgLayoutNode != null) {
                cprRootNode.InnerXml += plgLayoutNode.InnerXml;
            }

            cprXml.Save(cprFile);


        }
    }
}
