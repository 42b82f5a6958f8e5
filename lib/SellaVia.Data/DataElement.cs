using System;

namespace SellaVia.Data
{
    /// <summary>
    /// An element of the project data; elements are matched by their Text.
    /// </summary>
    [Serializable]
    public abstract class DataElement
    {
        private string m_text = string.Empty;

        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }
    }
}
