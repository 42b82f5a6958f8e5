using System.ComponentModel;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Unlock state is exposed through IsUnlock; WillUnlock and CheckPasswort test a password.
    /// </summary>
    public interface IPlusService : IService, INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// This is settable, unlike IsUnlock.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Ist diese Version entsperrt?
        /// </summary>
        bool IsUnlock { get; }

        /// <summary>
        /// Wird entsperrt wenn Passwort richtig?
        /// </summary>
        /// <param name="passwort">Versuchspassword</param>
        /// <returns></returns>
        bool WillUnlock(string passwort);

        /// <summary>
        /// Prüft ob das Passwort zur Verfügung steht
        /// </summary>
        /// <param name="passwort"></param>
        /// <returns>true: Passwort verfügbar | false: Passwort nicht verfügbar</returns>
        bool CheckPasswort(string passwort);

        /// <summary>
        /// Hiermit sperren.
        /// </summary>
        void DoLock();

        /// <summary>
        /// Interne Schienen anzeigen
        /// </summary>
        IOption<bool> ShowInternalRailsOption { get; }
        #endregion

        #region Methods

        /// <summary>
        /// Opens the options dialog for this service.
        /// </summary>
        void ShowOptionsDialogWindow();

        #endregion
    }
}
