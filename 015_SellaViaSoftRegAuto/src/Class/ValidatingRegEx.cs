using System.Text.RegularExpressions;

namespace SellaVia.SoftReg.Auto.Class
{
    /// <summary>
    /// Patterns of the registration's keys and user data.
    /// </summary>
    public static class ValidatingRegEx
    {
        /// <summary>Answer key "XXXX-XXXX" of letters and digits, either case.</summary>
        public static bool TestAnswerKey(string answerKey)
        {
            return answerKey != null && Regex.IsMatch(answerKey, @"^[A-Za-z0-9]{4}-[A-Za-z0-9]{4}$");
        }

        /// <summary>User ID as CommonData.Generate_GUID writes it: 36 characters, upper case.</summary>
        public static bool TestGUID(string guid)
        {
            return guid != null && Regex.IsMatch(guid, @"^[0-9A-F]{8}-[0-9A-F]{4}-[0-9A-F]{4}-[0-9A-F]{4}-[0-9A-F]{12}$");
        }

        public static bool TestEmail(string email)
        {
            return email != null && Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }
}
