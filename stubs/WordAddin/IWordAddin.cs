// Stand-in for the interface of the product's Word add-in. The add-in runs inside Word and is
// reached through COM, which this machine lacks; only its interface is here.
namespace WordAddin
{
    public interface IWordAddin
    {
        /// <summary>Creates the report the XML describes.</summary>
        void CreateReport(string report);

        /// <summary>Writes what the template holds (pages, image slots, comments) to the info file.</summary>
        void AnalyzeTemplate(string templateFile, string infoFile);

        /// <summary>Writes a picture of each page of the template to the preview (TIFF) file.</summary>
        void CreatePreview(string templateFile, string previewFile);
    }
}
