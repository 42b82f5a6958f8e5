using devDept.Eyeshot.Translators;

namespace SellaVia.Eyeshot
{
    /// <summary>Native WriteAutodeskParams with its format and AutoCAD version.</summary>
    public interface IWriteAutodeskParamsWrapper
    {
        WriteParams NativeInstance { get; }

        AutocadFormatType Format { get; set; }

        AutocadVersionType Version { get; set; }
    }
}
