using devDept.Eyeshot;
using devDept.Eyeshot.Translators;

namespace SellaVia.Eyeshot
{
    /// <summary>Creates the native PDF writer of a model and its parameters.</summary>
    public interface IWritePdfFactory
    {
        IWritePdfParamsWrapper CreateParams(Model model);

        /// <summary>The writer takes the parameters made by CreateParams of the same factory.</summary>
        WriteFileAsync CreateWorkUnit(IWritePdfParamsWrapper writeParams, string fileName);
    }
}
