/*
 * Layout stream provider backed by a file path fixed at construction. Each LayoutStream read opens
 * a new read-only FileStream that the caller must dispose; File.OpenRead throws if the file is
 * missing.
 */
using System.IO;

namespace VALDEZO.Windows.Docking.Config
{
    internal abstract class AbstractFileStreamProvider : ILayoutStreamProvider
    {
        #region fields

        private readonly string m_fileName;

        #endregion

        #region constructors

        protected AbstractFileStreamProvider(string fileName)
        {
            m_fileName = fileName;
        }

        #endregion

        #region ILayoutStreamProvider implementation

        public Stream LayoutStream
        {
            get
            {
                return File.OpenRead(m_fileName);
            }
        }

        #endregion
    }
}
