using SellaVia.SoftReg;

namespace SellaVia.SoftReg.Auto.Class
{
    /// <summary>
    /// A time key "XXXX+XXXX" as the vendor hands it out on a portable medium: the answer key
    /// "XXXX-XXXX" of the same characters, checked like any answer key.
    /// </summary>
    public class PlusKey : IPlusKeyPortable
    {
        private readonly string m_requestKey;
        private readonly string m_plusKey;

        public PlusKey(string requestKey, string plusKey)
        {
            m_requestKey = requestKey;
            m_plusKey = plusKey ?? string.Empty;
        }

        public bool ProgramIdCheckOk => VerifyCorrektProgramID();

        /// <summary>The answer key of the time key belongs to the request key.</summary>
        public bool CheckDigitOk => new SoftwareRegistration().VerifyRegKey(m_requestKey, Get_AuthorisationKeyFromPlusKey) == SoftwareRegistration.RegKeyVerifikation.CHECKSUM_OK;

        public string Get_AuthorisationKeyFromPlusKey => m_plusKey.Replace('+', '-');

        public string GetPlusKey => m_plusKey;

        /// <summary>The request key is one of the registered program.</summary>
        public bool VerifyCorrektProgramID()
        {
            var softReg = SRFactory.SoftReg();
            return softReg != null && m_requestKey != null && m_requestKey.StartsWith(softReg.ProgramID + "-");
        }
    }
}
