/*
 * Extension methods that show modal WPF windows for UserData, UserDataEx and the data-protection
 * consent, each with a fresh view model wrapping the object to edit. Data is saved only when the
 * dialog returns true. Cancelling or closing yields false, a null result also maps to false, and
 * in those cases nothing is saved.
 */
using SellaVia.SoftReg.Auto.ViewModels;
using SellaVia.SoftReg.Auto.Windows;
using System;
using System.Diagnostics;

namespace SellaVia.SoftReg.Auto.Class
{
    public static class DialogHelper
    {
        public static bool ShowDialog(this UserData userData)
        {
            UserDataWindow userDataWindow = new UserDataWindow();
            userDataWindow.DataContext = new UserDataWindowViewModel() { UserData = userData };
            var result = userDataWindow.ShowDialog();

            // A serialization failure is swallowed, with a break into an attached debugger, and
            // the method still returns true.
            if (result == true)
            {
                try
                {
                    // XML-Serialization
                    HandleUserData.XMLSerialize(userData, HandleUserData.GetFileName_UserReg_Dat());
                }
                catch (Exception)
                {
                    if (Debugger.IsAttached)
                    {
                        Debugger.Break();
                    }
                }
            }

            return result.GetValueOrDefault();
        }

        /// <summary>
        /// Same flow as the UserData overload, but with the settings window and the extended data
        /// file.
        /// </summary>
        public static bool ShowDialog(this UserDataEx userData)
        {
            CommonSettingsWindow myWindow = new CommonSettingsWindow();
            myWindow.DataContext = new CommonSettingsViewModel() { UserData = userData };
            var result = myWindow.ShowDialog();

            if (result == true)
            {
                try
                {
                    // XML-Serialization
                    HandleUserData.XMLSerialize(userData, HandleUserData.GetFileName_UserRegDatEx());
                }
                catch (Exception)
                {
                    if (Debugger.IsAttached)
                    {
                        Debugger.Break();
                    }
                }
            }

            return result.GetValueOrDefault();
        }

        public static bool ShowDsgvoWindow()
        {
            HandleDSGVO _DSGVO = HandleDSGVO.GetInstance();
            // Loads first so that the window shows the stored consent data; the data is written
            // back only on a true result.
            _DSGVO.Read_DSGVO_Data();

            DsgvoWindow _dsgvoWindow = new DsgvoWindow();
            _dsgvoWindow.DataContext = new DsgvoViewModel() { DsgvoData = _DSGVO.DataDSGVO };

            var result = _dsgvoWindow.ShowDialog();

            if (result == true)
            {
                _DSGVO.Write_DSGVO_Data();
            }

            return result.GetValueOrDefault();
        }
    }
}
