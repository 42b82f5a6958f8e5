/*
 * Exposes one bolt's proof as a header and a text for a flow-document view. Setting AnchorIndex
 * picks the load entry, and Text builds the markup only once an index has been set.
 */
using VALDEZO.Contracts;
using VALDEZO.Services;
using System;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public partial class BoltProofsICCWithIndexViewModel : ResultViewModelBase, IFlowDocumentTextViewModel
    {

        public BoltProofsICCWithIndexViewModel() { }

        /// <summary>
        /// -1 means no entry is chosen: Text stays empty and HeaderText reads "0. …".
        /// </summary>
        private int boltIndex = -1;

        #region Properties
        public override string HeaderText
        {
            get { return string.Format("{0}. {1}", boltIndex + 1, VALDEZO.ViewModel.ResultExplorer.Resources.GeneralResource.ScrewProof); }
        }

        public int AnchorIndex
        {
            get { return boltIndex; }            
            set 
            { 
                boltIndex = value;
                firePropertyChangedEvent("AnchorIndex");
                // HeaderText is derived from the index, so bindings are told to refresh it too.
                firePropertyChangedEvent("HeaderText");
            }
        }


        public String Text
        {
            get
            {
                if (boltIndex < 0)
                    return String.Empty;
            
                return getText();
            }
        }
        #endregion
    }
}
