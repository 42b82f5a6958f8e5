/*
 * Runs the open and save workflow for one document. The host implements ILoadSaveDocument to do
 * the actual reading, writing and unsaved-changes check, and LoadSaveService handles the dialogs,
 * the current file name and the bookkeeping. Each Load overload first runs SecurityQuestion, which
 * may ask to save pending changes. FileName is assigned before LoadFile or SaveFile is called, so
 * the new path is already in place when the document's method runs. After a successful load or
 * save, the path goes into the shared recent-file list and PropertyChanged is raised with
 * "IsFileLoad", "FileWasSaved" or "FileWasSavedAs", names that are not properties of this class.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using FentaVan.IO.Properties;

namespace FentaVan.IO
{
    #region Interfaces (2) 

    /// <summary>
    /// Host-side contract. When LoadFile or SaveFile returns false, the service stops without
    /// updating the recent list or raising its notification. DataChanged decides whether
    /// SecurityQuestion shows the save prompt.
    /// </summary>
    public interface ILoadSaveDocument
    {
        #region Methods (3) 

        // Public Methods (3) 

        bool LoadFile();

        bool SaveFile();

        bool DataChanged();

        #endregion Methods 
    }

    public interface ILoadSaveService : INotifyPropertyChanged
    {
        #region Properties (6) 

        // Public Properties (6) 

        string FileName { get; set; }

        string Filter { get; set; }

        /// <summary>
        /// An optional veto that runs before the unsaved-changes prompt. Returning false makes
        /// SecurityQuestion return false, which cancels every Load overload.
        /// </summary>
        System.Func<bool> SecurityQuestionPreCheckDelegate { get; set; }

        string OpenFileDialogFilter { get; set; }

        IRecentFileListService RecentFileListService { get;}

        string SaveFileDialogFilter { get; set; }  
        #endregion Properties 

        #region Methods (7) 

        // Public Methods (7) 

        void Init(ILoadSaveDocument loadSaveDocument);

        bool SecurityQuestion();

        bool Load();

        bool Load(string fileName);

        bool Load(DirectoryInfo directoryInfo);

        bool Save();

        bool SaveAs(); 
        #endregion Methods 
    }
    #endregion Interfaces 

    /// <summary>
    /// Internal class; callers obtain it through Factory.GetLoadSaveService.
    /// </summary>
    class LoadSaveService : ILoadSaveService
    {
        #region Constructors (2) 

        public LoadSaveService()
        {
        }

        public LoadSaveService(ILoadSaveDocument loadSaveDocument): this()
        {
            Init(loadSaveDocument);
        }

        #endregion Constructors 

        #region Delegates and Events (1) 

        // Events (1) 

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Delegates and Events 

        #region Fields (6) 

        /// <summary>
        /// Set only by Init. It is dereferenced without a null check in SecurityQuestion, Save and
        /// SaveAs, so Init must have run before any of them.
        /// </summary>
        private ILoadSaveDocument loadSaveDocument;

        /// <summary>
        /// Takes the process-wide list from Factory; the first creation of that list runs its
        /// Restore from the settings file.
        /// </summary>
        private IRecentFileListService recentFileListService = Factory.GetRecentFileListService();
        private string fileName = string.Empty;
        /// <summary>
        /// Gives "All Files (*.*)|*.*". The initializer writes the field directly, so
        /// OpenFileDialogFilter and SaveFileDialogFilter stay null until the Filter setter runs.
        /// </summary>
        private string filter = string.Format("{0} (*.*)|*.*", "All Files");
        /// <summary>
        /// Empty means "use the resource default"; see MessageText and CaptionText.
        /// </summary>
        private string messageText = string.Empty;
        private string captionText = string.Empty;

        #endregion Fields 

        #region Properties (10) 

        // Public Properties (10) 

        public IRecentFileListService RecentFileListService
        {
            get { return recentFileListService; }
        }

        public string FileName
        {
            get { return fileName; }
            set
            {
                // Assigning the same name again raises no FileName notification.
                if (fileName != value)
                {
                    fileName = value;
                    firePropertyChangedEvent("FileName");
                }
            }
        }

        /// <summary>
        /// Setting Filter overwrites both dialog filters. To give open and save different filters,
        /// set them individually after Filter.
        /// </summary>
        public string Filter
        {
            get { return filter; }
            set
            {
                filter = value;
                OpenFileDialogFilter = value;
                SaveFileDialogFilter = value;
            }
        }

        public string MessageText
        {
            get 
            {
                // An empty value falls back to the resource text. Because Length is read here,
                // setting MessageText to null makes this getter throw.
                if (messageText.Length == 0)
                {
                    return Resources.SaveChanges;   
                }
                else
                {
                    return messageText;
                }

            }
            set { messageText = value; }
        }

        public string CaptionText
        {
            get 
            {
                if (captionText.Length == 0)
                {
                    return Resources.Save;
                }
                else
                {
                    return captionText;
                }
            }
            set { captionText = value;}
        }

        public string OpenFileDialogFilter { get; set; }

        public string SaveFileDialogFilter { get; set; }

        public Func<bool> SecurityQuestionPreCheckDelegate { get; set; }

        #endregion Properties 

        #region Methods (14) 

        // Public Methods (9) 

        public void Init(ILoadSaveDocument loadSaveDocument)
        {
            this.loadSaveDocument = loadSaveDocument;
        }

        /// <summary>
        /// Returns true when the current document may be replaced. Case by case: the pre-check
        /// returns false → false; no unsaved data → true; Yes → whatever Save returns, which may
        /// open SaveAs if no file name is set and is false if that dialog is cancelled; No → true;
        /// Cancel → false.
        /// </summary>
        public bool SecurityQuestion()
        {
            if (SecurityQuestionPreCheckDelegate != null && !SecurityQuestionPreCheckDelegate()) return false;

            if (loadSaveDocument.DataChanged())
            {
                // Closing a Yes/No/Cancel message box from its title bar returns Cancel, so that
                // aborts as well. Button1, Yes, is the default.
                switch (MessageBox.Show(MessageText, CaptionText, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                {
                    case DialogResult.Yes:
                        return Save();
                    case DialogResult.No:
                        return true;
                    case DialogResult.Cancel:
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Loads a known path without any dialog, for example when reopening an entry from the
        /// recent list.
        /// </summary>
        public bool Load(string fileName)
        {
            if (SecurityQuestion())
            {
                try
                {
                    FileName = fileName;
                    bool retVal = loadSaveDocument.LoadFile();
                    // On failure, FileName keeps the new path even though nothing was loaded.
                    if (!retVal) return false;

                    // Add recentfilelist
                    if (recentFileListService != null)
                    {
                        recentFileListService.Add(fileName);
                    }

                    firePropertyChangedEvent("IsFileLoad");
                    return retVal;
                }
                catch (FileNotFoundException ex)
                {
                    // Only FileNotFoundException is handled; any other exception from LoadFile
                    // propagates to the caller.
                    MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Same flow as Load(), but the open dialog starts in the given folder. directoryInfo must
        /// not be null because FullName is read.
        /// </summary>
        public bool Load(DirectoryInfo directoryInfo)
        {
            if (SecurityQuestion())
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();

                openFileDialog.Filter = OpenFileDialogFilter;
                openFileDialog.InitialDirectory = directoryInfo.FullName;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        FileName = openFileDialog.FileName;

                        if (!loadSaveDocument.LoadFile()) return false;

                        // Add recentfilelist
                        if (recentFileListService != null)
                        {
                            // Reads the field fileName, which the FileName setter has just
                            // updated.
                            recentFileListService.Add(fileName);
                        }

                        firePropertyChangedEvent("IsFileLoad");
                        return true;
                    }
                    catch (FileNotFoundException ex)
                    {
                        MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return false;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// If the user chose Yes in SecurityQuestion and then cancels the open dialog, the changes
        /// have already been saved and this still returns false.
        /// </summary>
        public bool Load()
        {
            if (SecurityQuestion())
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();

                openFileDialog.Filter = OpenFileDialogFilter;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        FileName = openFileDialog.FileName;

                        if (!loadSaveDocument.LoadFile()) return false;

                        // Add recentfilelist
                        if (recentFileListService != null)
                        {
                            recentFileListService.Add(fileName);
                        }

                        firePropertyChangedEvent("IsFileLoad");
                        return true;
                    }
                    catch (FileNotFoundException ex)
                    {
                        MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return false;
                    }
                }    
            }

            return false;
        }

        /// <summary>
        /// With no current file name, this defers entirely to SaveAs, including its event name
        /// "FileWasSavedAs".
        /// </summary>
        public bool Save()
        {
            // No Filename -> SaveAs;
            if (String.IsNullOrEmpty(fileName)) return SaveAs();

            if (!loadSaveDocument.SaveFile()) return false;

            // Add recentfilelist
            if (recentFileListService != null)
            {
                recentFileListService.Add(fileName);
            }

            firePropertyChangedEvent("FileWasSaved"); 
            return true;
        }

        /// <summary>
        /// Skips SecurityQuestion. A cancelled dialog returns false and leaves FileName unchanged.
        /// </summary>
        public bool SaveAs()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            saveFileDialog.Filter = SaveFileDialogFilter;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Set before SaveFile so the document writes to the chosen path. If SaveFile
                // fails, FileName still holds that path.
                FileName = saveFileDialog.FileName;

                if (!loadSaveDocument.SaveFile()) return false;

                // Add recentfilelist
                if (recentFileListService != null)
                {
                    recentFileListService.Add(fileName);
                }

                firePropertyChangedEvent("FileWasSavedAs"); 
                return true;    
            }

            return false;
        }

        // Protected Methods (1) 

        protected void firePropertyChangedEvent(string propertyName)
        {
            // Raises the event with this service as sender; callers pass both real property names
            // and status names such as "IsFileLoad".
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion Methods 
    }
}
