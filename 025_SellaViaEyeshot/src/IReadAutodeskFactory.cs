using devDept.Eyeshot.Translators;

namespace SellaVia.Eyeshot
{
    /// <summary>Creates the native reader of a DWG/DXF file.</summary>
    public interface IReadAutodeskFactory
    {
        /// <summary>Null when the native reader has no matching constructor.</summary>
        ReadFileAsync CreateWorkUnit(string fileName, string password = null, bool fixErrors = false, bool skipHatches = false, bool skipProxies = true);
    }
}
