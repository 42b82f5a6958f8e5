/*
 * Backs a window that shows an offline registration request text and lets the user save it. The
 * save command opens a save dialog, writes EmailText to the chosen file and records the path in
 * FileName. If a Window was attached, it then sets that window's DialogResult to true.
 */
using SellaVia.WPF.Controlls;
using Microsoft.Win32;
using System;
using System.IO;

namespace SellaVia.SoftReg.Auto.ViewModels
{
    internal class DataTextRequestViewModel : BaseViewModel
    {
        private string emailText;
        /// <summary>
        /// Stays empty until a save succeeds, so callers can tell a cancelled dialog from a saved
        /// file.
        /// </summary>
        public String FileName { get; private set; } = String.Empty;

        public DataTextRequestViewModel()
        {
            SaveButtonCommand = new DelegateCommand((p) =>
            {
                // Configure save file dialog box
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
                sfd.Filter = "Text file (*.txt)|*.txt"; // Filter files by extension
                sfd.FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Dalnono Offline Registration Request.txt");

                // Show save file dialog box
                Nullable<bool> result = sfd.ShowDialog();

                // ShowDialog returns a nullable bool; only an explicit true proceeds, while false
                // or null leave FileName and the disk untouched.
                if (result == true)
                {
                    FileName = sfd.FileName;
                    File.WriteAllText(sfd.FileName, EmailText);

                    if (Window != null)
                    {
                        // WPF accepts DialogResult only on a window opened with ShowDialog, so the
                        // attached window must have been shown modally.
                        Window.DialogResult = true;
                    }
                }
            });
        }

        public string Title => SellaVia.SoftReg.Auto.Properties.DataTextRequestResource.Msg_OfflineRegistrationRequestTitle;

        public string SendtheRequestTo_Description => SellaVia.SoftReg.Auto.Properties.DataTextRequestResource.SendtheRequestTo;

        public string Email => SellaVia.SoftReg.Auto.Properties.Resources.Email_SoftwareRegistration_DE;

        public string EmailText { 
            get { return emailText; } 
            set { 
                 emailText = value;
                // Raises a change event on every assignment, even when the text is unchanged.
                firePropertyChanged("EmailText");
            } 
        }

        public string SaveButton_Description => SellaVia.SoftReg.Auto.Properties.Resources.SaveToFile;

        public DelegateCommand SaveButtonCommand { get; }

        public System.Windows.Window Window { get; set; }
    }
}
