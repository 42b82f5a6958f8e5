using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace SellaVia.SoftReg
{
    /// <summary>
    /// Registration of one program on this machine. It counts as registered only while its answer
    /// key passes SoftwareRegistration's check for this machine's request key.
    /// </summary>
    internal class HDSoftReg : IHDSoftReg
    {
        /// <summary>Days an expired licence still runs when the caller asks for the default.</summary>
        private const int DefaultGraceDays = 3;

        private const string Alphabet = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";

        private readonly string m_programID;

        private readonly string m_genKey;

        private readonly string m_requestkey;

        private string m_answerkey = string.Empty;

        private bool m_registered;

        private DateTime m_expirationDate = DateTime.Today;

        private int m_remainingTerm;

        public HDSoftReg(string programID, string genKey)
        {
            m_programID = programID;
            m_genKey = genKey;
            m_requestkey = BuildRequestkey(programID);
        }

        internal string GenerationKey => m_genKey;

        public string ProgramID => m_programID;

        public string GeneralKey => string.Empty;

        public string Requestkey => m_requestkey;

        public string Answerkey
        {
            get { return m_answerkey; }
            set { m_answerkey = value ?? string.Empty; }
        }

        public DateTime ExpirationDate => m_expirationDate;

        public int RemainingTerm => m_remainingTerm;

        public bool IsAutomaticActivationAllowed => m_registered;

        public string FileName => Path.Combine(SRFactory.DataDirectory, m_programID + ".dat");

        public bool Check()
        {
            return Check(DefaultGraceDays);
        }

        public bool Check(string answerkey)
        {
            Answerkey = answerkey;
            return Check();
        }

        public bool CheckFromSettings()
        {
            return CheckFromSettings(DefaultGraceDays);
        }

        public bool CheckFromSettings(int graceDays)
        {
            m_answerkey = Read(FileName);
            return Check(graceDays);
        }

        public void Save()
        {
            Save(FileName);
        }

        public void Save(string fileName)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            new XDocument(new XElement("SoftReg",
                new XAttribute("ProgramID", m_programID),
                new XElement("Answerkey", m_answerkey))).Save(fileName);
        }

        /// <summary>
        /// Registered while the answer key belongs to the request key and its last day plus the
        /// grace days has not passed; otherwise unregistered with no term left.
        /// </summary>
        private bool Check(int graceDays)
        {
            var registration = new SoftwareRegistration(m_genKey);
            m_registered = false;
            m_expirationDate = DateTime.Today;
            m_remainingTerm = 0;

            if (registration.VerifyRegKey(m_requestkey, m_answerkey) != SoftwareRegistration.RegKeyVerifikation.CHECKSUM_OK)
            {
                return false;
            }

            var expirationDate = registration.ExpirationDate(m_answerkey);
            int remaining = (expirationDate.AddDays(Math.Max(0, graceDays)) - DateTime.Today).Days;
            if (remaining < 0)
            {
                return false;
            }

            m_registered = true;
            m_expirationDate = expirationDate;
            m_remainingTerm = remaining;
            return true;
        }

        /// <summary>Answer key stored in the file; empty when there is none or it cannot be read.</summary>
        private static string Read(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    return (string)XDocument.Load(fileName).Root.Element("Answerkey") ?? string.Empty;
                }
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Program ID and eight characters from a hash of the program ID and the machine name, e.g.
        /// "EC0-ABCD-EFGH"; the same on every start on this machine.
        /// </summary>
        private static string BuildRequestkey(string programID)
        {
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(programID + "|" + Environment.MachineName.ToUpperInvariant()));
            var key = new StringBuilder(programID);
            for (int i = 0; i < 8; i++)
            {
                if (i % 4 == 0)
                    key.Append('-');
                key.Append(Alphabet[hash[i] % Alphabet.Length]);
            }
            return key.ToString();
        }
    }
}
