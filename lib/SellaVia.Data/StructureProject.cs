using System;

namespace SellaVia.Data
{
    /// <summary>
    /// The project header data printed on every page: project number, three building project
    /// lines and two address lines.
    /// </summary>
    [Serializable]
    public class StructureProject : StructureElement, IStructureProject
    {
        private string[] m_bp = new string[] { string.Empty, string.Empty, string.Empty };
        private string[] m_adr = new string[] { string.Empty, string.Empty };

        public string PrNr { get; set; } = string.Empty;

        public string[] BP
        {
            get { return m_bp; }
        }

        public string[] Adr
        {
            get { return m_adr; }
        }

        public string get_BP(int index)
        {
            return m_bp[index];
        }

        public string get_Adr(int index)
        {
            return m_adr[index];
        }
    }
}
