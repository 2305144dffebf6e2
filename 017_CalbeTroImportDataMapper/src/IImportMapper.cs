/*
 * COM-visible contracts for the mapper: loading a template from a file or XML text, reading source
 * columns, and building, loading, saving or clearing a map. The mapper also applies the map from a
 * source file to a destination file and hands out the cursor and Excel file service objects.
 */
using System.Runtime.InteropServices;

namespace CalbeTro.ImportDataMapper
{
    [GuidAttribute("FEC9F608-AE45-43F8-ADE4-8350CB755A18")]
    [ComVisible(true)]
    public interface IImportMapper
    {
        void LoadTemplate(string templatename);

        void LoadTemplateXml(string templateXml);

        void LoadInputColumnList(string sourcefilename, bool sourceWithHeaders);

        void ClearMap();

        bool LoadMap(string filename);

        bool SaveMap(string filename);

        void BuildMap(string sourcefilename, bool sourceWithHeaders);

        void MapSourceToDestination(string sourcefilename, string destinationfilename, bool sourceWithHeaders);

        IImportMappings GetMappings();

        IInputColumns GetInputColumns();

        IExcelFileServices GetExcelFileServices();

        void ReleaseInterfaces();
    }
}

namespace CalbeTro.ImportDataMapper
{
    [GuidAttribute("709ECE69-8BF7-474C-8347-173F2B8C8DF0")]
    [ComVisible(true)]
    public interface IImportMapper2 : IImportMapper
    {
        void LoadTransformation();

        IImportMappings2 GetMappings2();
    }
}
