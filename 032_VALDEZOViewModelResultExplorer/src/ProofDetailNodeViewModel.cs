/*
 * Extends a results tree node with a lazily created detail view model that carries a header text
 * and a document for display. Writes to HeaderText or Document create the detail model on first
 * use and forward the value. Replacing the detail model raises a ProofDetails change. The
 * inherited status is also exposed here for internal update.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using FentaVan.Documents.Model;
using VALDEZO.Contracts;
using FentaVan.WPF.Controls;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public class ProofDetailNodeViewModel : NodeViewModel
    {
        /// <summary>
        /// Built once and reused, so each ProofDetails change passes the same cached property name.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_proofDetailsArgs =
            new PropertyChangedEventArgs("ProofDetails");

        private ProofDetailViewModel m_proofDetails;

        public ProofDetailNodeViewModel()
            : base()
        {

        }

        /// <summary>
        /// Marked obsolete so the compiler warns callers; it still chains through the index-taking
        /// base constructor with index -1.
        /// </summary>
        [Obsolete("Durch Default-Konstruktor ersetzen")]
        public ProofDetailNodeViewModel(string name, DetailViewIDType detailViewID, eStatus? status)
            : base(-1, name, detailViewID, status)
        {
        }

        [Obsolete("Durch Default-Konstruktor ersetzen")]
        public ProofDetailNodeViewModel(string name, DetailViewIDType detailViewID, bool? status)
            : base(-1, name, detailViewID, status)
        {
        }

        [Obsolete("Durch Default-Konstruktor ersetzen")]
        public ProofDetailNodeViewModel(string text, DetailViewIDType detailViewID, eStatus? status, object parameter)
            : base(-1, text, detailViewID, status, parameter)
        {
        }

        public ProofDetailNodeViewModel(string text, DetailViewIDType detailViewID, bool? status, object parameter)
            : base(-1, text, detailViewID, status, parameter)
        {
        }

        public eStatus? Status
        {
            get { return status; }
            internal set { status = value; }
        }

        public ProofDetailViewModel ProofDetails
        {
            get { return m_proofDetails; }
            set
            {
                // Reference comparison: assigning the same instance again raises nothing.
                if (m_proofDetails != value)
                {
                    m_proofDetails = value;
                    firePropertyChangedEvent(m_proofDetailsArgs.PropertyName);
                }
            }
        }

        public string HeaderText
        {
            set
            {
                // Creating the detail model goes through the ProofDetails setter, so its change
                // event fires before the header is forwarded.
                if (ProofDetails == null)
                {
                    ProofDetails = new ProofDetailViewModel();
                }

                ProofDetails.HeaderText = value;
            }
        }

        public Document Document
        {
            set
            {
                if (ProofDetails == null)
                {
                    ProofDetails = new ProofDetailViewModel();
                }

                ProofDetails.Document = value;
            }
        }
    }
}
