namespace SellaVia.SoftReg.Auto.Class
{
    /// <summary>
    /// Notes in the user data which request key was activated with a classic general key, and
    /// writes the user data file at once.
    /// </summary>
    public class HandlePlusKey : IHandlePlusKey
    {
        private readonly UserData m_userData;
        private readonly string m_requestKey;
        private readonly string m_fileName;

        public HandlePlusKey(UserData userData, string requestKey, string fileName)
        {
            m_userData = userData;
            m_requestKey = requestKey;
            m_fileName = fileName;
        }

        /// <summary>User data, request key and file are all given.</summary>
        public bool DataOk => m_userData != null && !string.IsNullOrEmpty(m_requestKey) && !string.IsNullOrEmpty(m_fileName);

        public bool HasKey()
        {
            return DataOk && m_requestKey == m_userData.PlusKey;
        }

        public void AddKey()
        {
            m_userData.PlusKey = m_requestKey;
            HandleUserData.XMLSerialize(m_userData, m_fileName);
        }

        public void RemoveKey()
        {
            m_userData.PlusKey = null;
            HandleUserData.XMLSerialize(m_userData, m_fileName);
        }
    }
}
