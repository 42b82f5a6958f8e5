/*
 * Exposes diagnostic values for a debug tab: the current UI culture name, operating system text,
 * and the stored answer key with its expiry date. Values are computed on each read and no change
 * notification is raised, so SoftReg must be set before binding.
 */
using System.Threading;
using System.Windows.Controls;
using SellaVia.SoftReg.Auto.Class;
using SellaVia.SoftReg.Auto.Properties;

namespace SellaVia.SoftReg.Auto.ViewModels
{
    internal class DebugTabViewModel : BaseViewModel
    {
        public DebugTabViewModel() { }

        #region +++ Data binding properties +++
        public string CurrentUICulture_Description => "CurrentUICulture";
        public string OSVersion_Description => "OS Version";
        public string AnswerCode_Description => "AnswerCode";
        public string Agent_Description => "Agent";
        public string CurrentUICulture => Thread.CurrentThread.CurrentUICulture.DisplayName;
        public string OSVersion => CommonData.OperatingSystem();
        public string AnswerCode => SoftReg.Answerkey + " | Expires Date: " + SoftReg.ExpirationDate.ToShortDateString();
        public string Agent => "Agent";

        /// <summary>
        /// Das Interface der Bibliothek SellaVia.SoftReg
        /// </summary>
        public IHDSoftReg SoftReg { get; set; }
        #endregion
    }
}
