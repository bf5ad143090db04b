using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ValvobexThemes
{
    /// <summary>
    /// Reads colours and fonts from Stylesheet.xml, which ships beside this assembly. An entry is
    /// found by section, panel and element (the path in the file) and its name attribute. Callers
    /// run from field initializers, so nothing here throws: a missing file or entry gives black and
    /// the default font.
    /// </summary>
    public static class ParseStylesheet
    {
        private static XDocument _stylesheet;

        private static XElement Find(string name, string section, string panel, string element)
        {
            try
            {
                if (_stylesheet == null)
                    _stylesheet = XDocument.Load(Path.Combine(Path.GetDirectoryName(typeof(ParseStylesheet).Assembly.Location), "Stylesheet.xml"));
                return _stylesheet.Root.Element(section)?.Element(panel)?.Elements(element)
                    .FirstOrDefault(e => (string)e.Attribute("name") == name);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static Color ReadColor(XElement entry)
        {
            try
            {
                return ColorTranslator.FromHtml((string)entry?.Attribute("color") ?? "Black");
            }
            catch (Exception)
            {
                return Color.Black;
            }
        }

        public static Color GetColor(string name, string section, string panel, string element)
        {
            return ReadColor(Find(name, section, panel, element));
        }

        public static Font GetFontStyle(string name, string section, string panel, string element)
        {
            XElement entry = Find(name, section, panel, element);
            try
            {
                FontStyle style = (FontStyle)Enum.Parse(typeof(FontStyle), (string)entry?.Attribute("style") ?? "Regular");
                return new Font((string)entry?.Attribute("font") ?? SystemFonts.DefaultFont.FontFamily.Name,
                    (float?)entry?.Attribute("size") ?? SystemFonts.DefaultFont.Size, style);
            }
            catch (Exception)
            {
                return SystemFonts.DefaultFont;
            }
        }

        /// <summary>The font of the entry; color gets the entry's colour.</summary>
        public static Font GetFontStyle(string name, string section, string panel, string element, ref Color color)
        {
            color = GetColor(name, section, panel, element);
            return GetFontStyle(name, section, panel, element);
        }
    }
}
