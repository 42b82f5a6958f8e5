/*
 * Layout stream provider backed by an embedded resource name. Each LayoutStream read opens a new
 * stream from the manifest resources of the concrete subclass's assembly. It returns null when no
 * resource has that name, and the caller disposes the stream.
 */
using System.IO;

namespace VALDEZO.Windows.Docking.Config
{
    internal abstract class AbstractResourceStreamProvider : ILayoutStreamProvider
    {
        #region fields

        private readonly string m_manifestResourceStreamName;

        #endregion

        #region constructors

        protected AbstractResourceStreamProvider(string manifestResourceStreamName)
        {
            m_manifestResourceStreamName = manifestResourceStreamName;
        }

        #endregion

        #region ILayoutStreamProvider implementation

        public Stream LayoutStream
        {
            get
            {
                return GetType().Assembly.GetManifestResourceStream(m_manifestResourceStreamName);
            }
        }

        #endregion
    }
}
