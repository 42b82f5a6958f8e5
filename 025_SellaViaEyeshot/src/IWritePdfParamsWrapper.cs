/*
 * Hands the native PDF write parameters to the writer of the same factory.
 */
using devDept.Eyeshot.Translators;

namespace SellaVia.Eyeshot
{
    /// <summary>Native WritePdfParams.</summary>
    public interface IWritePdfParamsWrapper
    {
        WriteParams NativeInstance { get; }
    }
}
