namespace SellaVia.WPF
{
    /// <summary>
    /// The window whose data LoadSave opens and saves: it reports changes and does the file work.
    /// </summary>
    public interface ILoadSave
    {
        /// <summary>
        /// True while the data has unsaved changes.
        /// </summary>
        bool DataChanged();

        /// <summary>
        /// Loads the file LoadSave chose; false when it could not.
        /// </summary>
        bool LoadFile();

        /// <summary>
        /// Saves to the file LoadSave chose; false when it could not.
        /// </summary>
        bool SaveFile();
    }
}
