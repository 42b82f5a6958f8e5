/*
 * Seismic variant of the EOTA node factory: it declares no members of its own and only hands the
 * base constructor a new SeismicDocumentFactory.
 */
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Eota;

namespace VALDEZO.ViewModel.ResultExplorer.Factories
{
    #region using

    using Eota = Documents.Eota;

    #endregion

    internal class NodeFactoryEotaSeismic : NodeFactoryEota
    {
        #region Members

        #endregion

        #region Constructor and Destructor

        public NodeFactoryEotaSeismic() : base(new SeismicDocumentFactory()) { }

        #endregion
    }
}
