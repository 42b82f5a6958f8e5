using devDept.Eyeshot;
using devDept.Eyeshot.Translators;

namespace SellaVia.Eyeshot
{
    /// <summary>Creates the native DWG/DXF writer of a model and its parameters.</summary>
    public interface IWriteAutodeskFactory
    {
        IWriteAutodeskParamsWrapper CreateParams(Model model);

        /// <summary>The writer takes the parameters made by CreateParams of the same factory.</summary>
        WriteFileAsyncWithUnits CreateWorkUnit(IWriteAutodeskParamsWrapper writeParams, string fileName);
    }
}
