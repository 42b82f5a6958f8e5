/*
 * Supplies the registration dialog's texts and the registration state of the object returned by
 * SRFactory.SoftReg(), and lets the dialog test an authorisation code or roll back. The
 * constructor remembers the answer key in force when the dialog opened. CheckAnswerKey saves only
 * a key that Check accepts, and Undo restores the remembered key.
 */
using SellaVia.SoftReg;

namespace VALDEZO.ViewModel
{
    public class RegistrationViewModel
    {
        /// <summary>
        /// Answer key as it was when the dialog opened; Undo restores it.
        /// </summary>
        private string answerKeyBuffer = null;

        private IHDSoftReg softReg = SRFactory.SoftReg();

        #region Dialog-Texte
        public string Window_Description
        {
            get { return VALDEZO.ViewModel.Properties.Resources.Registration; }
        }

        public string ExpiryDate_Value
        {
            get { return softReg.ExpirationDate.ToShortDateString(); }
        }

        public string ExpiryDate_Description
        {
            get { return VALDEZO.ViewModel.Properties.Resources.ExpiryDate; }
        }

        public string RemainingPeriod_Description
        {
            get { return VALDEZO.ViewModel.Properties.Resources.RemainingPeriodOfValidityIn; }
        }

        public string RemainingPeriod_Value
        {
            get { return softReg.RemainingTerm.ToString(); }
        }

        public string RequestCode_Description
        {
            get { return VALDEZO.ViewModel.Properties.Resources.RequestCode; }
        }

        public string RequestCode_Value
        {
            get { return softReg.Requestkey; }
        }

        public string AuthorisationCode_Description
        {
            get { return VALDEZO.ViewModel.Properties.Resources.AuthorisationCode; }
        }

        public string OkButton_Description
        {
            get { return "OK"; }
        }

        public string CancelButton_Description
        {
            get { return VALDEZO.ViewModel.Properties.Resources.Cancel; }
        }

        public string ActivateButton_Description
        {
            get { return VALDEZO.ViewModel.Properties.Resources.Activate; }
        }
        #endregion

        #region Common

        public RegistrationViewModel()
        {
            answerKeyBuffer = softReg.Answerkey;
            softReg.Check();
        }

        public bool CheckAnswerKey(string answerKey)
        {
            var result = softReg.Check(answerKey);

            if (result)
            {
                // Persisted only after a successful check; a rejected key returns false without
                // saving.
                softReg.Save();
            }
            return result;
        }

        public void Undo()
        {
            // Restores the opening key only if it changed, then re-runs Check so the registration
            // state matches it again; nothing is saved here.
            if (softReg.Answerkey != answerKeyBuffer)
            {
                softReg.Answerkey = answerKeyBuffer;
                softReg.Check();
            }
        }
        #endregion

    }
}
