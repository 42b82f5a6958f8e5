using System;
using System.Security.Cryptography;
using System.Text;

namespace SellaVia.SoftReg
{
    /// <summary>
    /// Reads answer keys: "XXXX-XXXX" in the alphabet below carries the licence's last day and a
    /// check sum over that day and the request key, made with the program's generation key.
    /// </summary>
    public class SoftwareRegistration
    {
        /// <summary>Result of comparing an answer key with a request key.</summary>
        public enum RegKeyVerifikation
        {
            /// <summary>Nothing found wrong yet; the state before a comparison.</summary>
            ALLES_IN_ORDNUNG,
            /// <summary>The check sum belongs to the request key.</summary>
            CHECKSUM_OK,
            /// <summary>The check sum does not belong to the request key.</summary>
            CHECKSUM_FALSCH,
            /// <summary>The answer key or request key is not in the key format.</summary>
            FORMAT_FALSCH,
        }

        private const string Alphabet = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";

        private static readonly DateTime FirstDay = new DateTime(2000, 1, 1);

        /// <summary>
        /// What the program's source holds in place of the generation key, which its build gets
        /// from the maker; it counts as no generation key.
        /// </summary>
        private const string GenKeyPlaceholder = "GEN_KEY_PLACEHOLDER";

        private readonly string m_genKey;

        /// <summary>Uses the generation key of the registration started by SRFactory.</summary>
        public SoftwareRegistration()
            : this(SRFactory.GenerationKey)
        {
        }

        internal SoftwareRegistration(string genKey)
        {
            m_genKey = genKey;
        }

        /// <summary>
        /// CHECKSUM_OK only when the answer key's check sum is the one of the request key and its
        /// day under the generation key; without a generation key (or with its placeholder) no answer
        /// key passes.
        /// </summary>
        public RegKeyVerifikation VerifyRegKey(string requestKey, string answerKey)
        {
            int days;
            int checkSum;
            if (string.IsNullOrEmpty(requestKey) || !TryRead(answerKey, out days, out checkSum))
            {
                return RegKeyVerifikation.FORMAT_FALSCH;
            }
            if (string.IsNullOrEmpty(m_genKey) || m_genKey == GenKeyPlaceholder || checkSum != CheckSum(requestKey, days))
            {
                return RegKeyVerifikation.CHECKSUM_FALSCH;
            }
            return RegKeyVerifikation.CHECKSUM_OK;
        }

        /// <summary>
        /// Days from today to the answer key's last day (negative once it has passed); a text that
        /// is no answer key counts as expired yesterday.
        /// </summary>
        public int TageRestlaufzeit(string answerKey)
        {
            return (ExpirationDate(answerKey) - DateTime.Today).Days;
        }

        /// <summary>Last day the answer key carries; yesterday for a text that is no answer key.</summary>
        public DateTime ExpirationDate(string answerKey)
        {
            int days;
            int checkSum;
            if (!TryRead(answerKey, out days, out checkSum))
            {
                return DateTime.Today.AddDays(-1);
            }
            return FirstDay.AddDays(days);
        }

        /// <summary>Splits the 40 bits of the eight key characters into 16 bits day and 24 bits check sum.</summary>
        private static bool TryRead(string answerKey, out int days, out int checkSum)
        {
            days = 0;
            checkSum = 0;
            if (answerKey == null || answerKey.Length != 9 || answerKey[4] != '-')
            {
                return false;
            }
            long bits = 0;
            foreach (char c in answerKey.ToUpperInvariant().Remove(4, 1))
            {
                int value = Alphabet.IndexOf(c);
                if (value < 0)
                {
                    return false;
                }
                bits = (bits << 5) | (uint)value;
            }
            days = (int)(bits >> 24);
            checkSum = (int)(bits & 0xFFFFFF);
            return true;
        }

        private int CheckSum(string requestKey, int days)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(m_genKey)))
            {
                byte[] hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(requestKey.Trim().ToUpperInvariant() + "|" + days));
                return (hash[0] << 16) | (hash[1] << 8) | hash[2];
            }
        }
    }
}
