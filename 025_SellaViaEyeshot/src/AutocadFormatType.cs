namespace SellaVia.Eyeshot
{
    /// <summary>
    /// File format of an AutoCAD export; handed to the native WriteAutodeskParams.Format, so the
    /// value must equal the native one.
    /// </summary>
    public enum AutocadFormatType
    {
        DWG
    }
}
