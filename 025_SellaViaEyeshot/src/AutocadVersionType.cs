namespace SellaVia.Eyeshot
{
    /// <summary>
    /// AutoCAD file version of an export; handed to the native WriteAutodeskParams.Version, so the
    /// value must equal the native one.
    /// </summary>
    public enum AutocadVersionType
    {
        VERSION_2007
    }
}
