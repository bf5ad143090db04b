/*
 * Turns a ProReport into XML text through one XmlSerializer built once for the type.
 */
using System.IO;
using System.Xml.Serialization;

namespace WizardClassLibrary
{
    /// <summary>Writes reports as the XML the Word add-in reads.</summary>
    public static class Serializer
    {
        private static readonly XmlSerializer ProSerializer = new XmlSerializer(typeof(ProReport));

        public static string WritePro(ProReport report)
        {
            using (var writer = new StringWriter())
            {
                // A StringWriter makes the XML declaration name utf-16 as its encoding.
                ProSerializer.Serialize(writer, report);
                return writer.ToString();
            }
        }
    }
}
