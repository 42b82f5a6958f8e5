using System.IO;
using System.Reflection;
using System.Windows;

namespace SellaVia.Data.WPF.Restoration
{
    /// <summary>
    /// Offers the data saved after a crash (StructureData.SaveRestoration) at the next start.
    /// </summary>
    public class Restoration
    {
        /// <summary>
        /// Asks whether the newest restoration file should be loaded and returns it; on No, or
        /// when there is none, the files are deleted and null is returned.
        /// </summary>
        /// <param name="restorationFiles">StructureData.RestorationFiles, newest first.</param>
        public FileInfo GetRestorationFileInfo(FileInfo[] restorationFiles)
        {
            if (restorationFiles.Length == 0)
                return null;

            FileInfo newest = restorationFiles[0];
            string caption = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name;
            string message = string.Format("The program was not closed properly.\nShould the data saved on {0} be restored?", newest.LastWriteTime);
            if (MessageBox.Show(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                return newest;

            foreach (FileInfo file in restorationFiles)
                file.Delete();
            return null;
        }
    }
}
