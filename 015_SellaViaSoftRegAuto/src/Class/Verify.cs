/*
 * Checks an entered answer key against the request key taken from the registration object at
 * construction. ToVerify sends input that passes the pattern test through a check-digit step and
 * then an expiry step, and each step shows its own message box when it fails. Any other input is
 * accepted only if it exactly equals the general key, and IsClassicGeneralKey then reports true.
 */
using SellaVia.SoftReg.Auto.Properties;
using System;
using System.Windows;
using System.Windows.Forms;
using SellaVia.Logging;

namespace SellaVia.SoftReg.Auto.Class
{
    public class Verify
    {
        #region fields
        private readonly string _RequestCode;
        private IHDSoftReg SoftReg;
        private bool _IsClassicGeneralKey;
        #endregion

        #region ctor
        public Verify(IHDSoftReg _softReg)
        {
            // The request key is read once here, so later changes to the registration object's key
            // do not affect this instance.
            _RequestCode = _softReg.Requestkey;

            SoftReg = _softReg;
        }
        #endregion

        #region methods
        /// <summary>
        /// Fails only when TageRestlaufzeit returns a negative value. The message shows the
        /// absolute value, so -5 is displayed as 5. Zero and positive values pass.
        /// </summary>
        private static bool Check_Expired(string _AnswerKey)
        {
            var result = new SoftwareRegistration().TageRestlaufzeit(_AnswerKey);

            if (result < 0)
            {
                var msgtxt = string.Format(Resources.Msg_SoftReg_Check_Expired_0, Math.Abs(result)) +
                                 Environment.NewLine + Environment.NewLine +
                             Resources.Msg_SoftReg_Check_Expired_1 +
                                     Environment.NewLine +
                                     Resources.Msg_SoftReg_Check_Expired_2;

                MessageDisplay.Show(msgtxt, "Dalnono autom. software registration", MessageBoxButton.OK, MessageBoxImage.Hand);

                return false;
            }
            else if (result < 3)
            {
                return true;
            }

            return true;
        }

        public bool ToVerify(string _Answer )
        {
            if (ValidatingRegEx.TestAnswerKey(_Answer))
            {
                // The key is uppercased before both checks so they see one letter case; the
                // general-key path below compares the raw input exactly as typed.
                _Answer = _Answer.ToUpper().ToString();
                // CheckDigit 
                if (!Check_CheckDigit(_RequestCode, _Answer)) 
                {
                    return false;
                }

                // Ablaufdatum prüfen
                if (!Check_Expired(_Answer)) 
                {
                    return false;
                }
                return true;
            }
            // einfach
            if (!_Answer.Equals(CommonData.RegGeneralKey))
            {
               // Input that fails the pattern and is not exactly the general key gets a hint that
               // quotes the entered text.
               var msgtxt = string.Format(Resources.Msg_SoftReg_HintForCorrectKeyPattern,
                                                                 Environment.NewLine,
                                                                 _Answer);

                MessageDisplay.Show(msgtxt, System.Windows.Forms.Application.ProductName, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return false;
            }

            // Set only on this path, so a pattern-valid key leaves the flag false.
            _IsClassicGeneralKey = true;

            return true;
        }
        /// <summary>
        /// The general key passes without any calculation. Otherwise only CHECKSUM_OK succeeds.
        /// ALLES_IN_ORDNUNG gets its own message, every other result gets a generic failure
        /// message, and both of those return false.
        /// </summary>
        private static bool Check_CheckDigit(string _RequestKey, string _AnswerKey)
        {
            if (_AnswerKey.Equals(CommonData.RegGeneralKey)) return true;

            var reg = new SoftwareRegistration();
            var result = reg.VerifyRegKey(_RequestKey, _AnswerKey);

            if (result == SoftwareRegistration.RegKeyVerifikation.CHECKSUM_OK)
            {
                return true;
            }

            if (result == SoftwareRegistration.RegKeyVerifikation.ALLES_IN_ORDNUNG)
            {
                var msgtxt = $"{Resources.Msg_SoftReg_Check_CheckDigit_0}{Environment.NewLine}{Resources.Msg_SoftReg_Check_CheckDigit_1}";

                MessageDisplay.Show(msgtxt, Resources.MsgBox_Caption, MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

            var msgtxt2 = $"{Resources.Msg_SoftReg_Check_Failed}{Environment.NewLine}{Resources.Msg_SoftReg_Check_CheckDigit_1}";

            MessageDisplay.Show(msgtxt2, Resources.MsgBox_Caption, MessageBoxButton.OK, MessageBoxImage.Hand);
            return false;
        }
        #endregion

        #region properties
        public bool IsClassicGeneralKey => _IsClassicGeneralKey;  
        #endregion
    }
}
