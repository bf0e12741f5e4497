using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace GalriVia
{
    // The main window's layout file: the projects open when the program closes and the place of each
    // drawing window (WindowLayoutEntry). The main window writes it on closing (WriteWindowLayout, compressed as its files are)
    // and reads it at start (ReadWindowLayout) to reopen them.
    public partial class XMLInOut
    {
        public bool WriteWindowLayout(string filename, List<string> projects, List<WindowLayoutEntry> windows, bool compress_file)
        {
            StringBuilder text = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(text, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("window-layout");
                if (!string.IsNullOrEmpty(creator_app)) w.WriteAttributeString("creator", creator_app);
                if (!string.IsNullOrEmpty(creator_version)) w.WriteAttributeString("version", creator_version);
                if (projects != null)
                    foreach (string prj in projects)
                    {
                        w.WriteStartElement("project");
                        w.WriteAttributeString("file", prj);
                        w.WriteEndElement();
                    }
                if (windows != null)
                    foreach (WindowLayoutEntry wnd in windows)
                    {
                        w.WriteStartElement("window");
                        if (wnd.file != null) w.WriteAttributeString("file", wnd.file);
                        int[] values = { wnd.line, wnd.position.X, wnd.position.Y, wnd.size.Width, wnd.size.Height, wnd.zoom, wnd.xoffset, wnd.yoffset };
                        for (int i = 0; i < values.Length; i++)
                            w.WriteAttributeString(window_attribs[i], values[i].ToString(CultureInfo.InvariantCulture));
                        w.WriteAttributeString("maximized", wnd.maximized ? "true" : "false");
                        w.WriteAttributeString("minimized", wnd.minimized ? "true" : "false");
                        w.WriteAttributeString("topmost", wnd.topmost ? "true" : "false");
                        w.WriteEndElement();
                    }
                w.WriteEndElement();
            }
            return SaveXmlText(text.ToString(), filename, compress_file);
        }

        /// <summary>Reads what WriteWindowLayout wrote; a missing or unreadable file gives empty lists and false.</summary>
        public bool ReadWindowLayout(string filename, out List<string> projects, out List<WindowLayoutEntry> windows)
        {
            projects = new List<string>();
            windows = new List<WindowLayoutEntry>();
            try
            {
                using (XmlReader r = OpenXmlReader(filename, true))
                {
                    if (r == null) return false;
                    while (r.Read())
                    {
                        if (r.NodeType != XmlNodeType.Element) continue;
                        if (r.Name == "project" && r.GetAttribute("file") != null)
                            projects.Add(r.GetAttribute("file"));
                        else if (r.Name == "window")
                        {
                            int[] v = new int[window_attribs.Length];
                            for (int i = 0; i < v.Length; i++)
                                int.TryParse(r.GetAttribute(window_attribs[i]), NumberStyles.Integer, CultureInfo.InvariantCulture, out v[i]);
                            WindowLayoutEntry wnd = new WindowLayoutEntry();
                            wnd.file = r.GetAttribute("file");
                            wnd.line = v[0];
                            wnd.position = new System.Drawing.Point(v[1], v[2]);
                            wnd.size = new System.Drawing.Size(v[3], v[4]);
                            wnd.zoom = v[5];
                            wnd.xoffset = v[6];
                            wnd.yoffset = v[7];
                            wnd.maximized = r.GetAttribute("maximized") == "true";
                            wnd.minimized = r.GetAttribute("minimized") == "true";
                            wnd.topmost = r.GetAttribute("topmost") == "true";
                            windows.Add(wnd);
                        }
                    }
                }
                return true;
            }
            catch { }
            return false;
        }

        private static readonly string[] window_attribs = { "line", "x", "y", "width", "height", "zoom", "xoffset", "yoffset" };
    }
}
