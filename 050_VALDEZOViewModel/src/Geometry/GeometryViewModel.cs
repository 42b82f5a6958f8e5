/*
 * Root view model of the geometry input; it holds the concrete section in a described wrapper and
 * relabels both the wrapper and its contents when RefreshLanguage runs.
 */
using FentaVan.Windows.ViewModels;
using FentaVan.WPF.Controls;
using VALDEZO.Contracts;
using System.ComponentModel;
using System.Linq.Expressions;

namespace VALDEZO.ViewModel.Geometry
{
    public class GeometryViewModel : FentaVan.Windows.ViewModels.AbstractControlViewModel, VALDEZO.Contracts.IViewModel
    {
        private readonly DescribableContentViewModel<ConcreteViewModel> m_concrete;

        public GeometryViewModel()
        {
            m_concrete = new DescribableContentViewModel<ConcreteViewModel>();
            RefreshLanguage();
        }

        public DescribableContentViewModel<ConcreteViewModel> Concrete => m_concrete;

        public void RefreshLanguage()
        {
            m_concrete.Description = Resources.GeometryResource.Geometry;
            // The check is needed because the constructor runs this before GeometryFactory assigns
            // Input.
            if(m_concrete.Input!= null)
            m_concrete.Input.RefreshLanguage();
        }

        public void Dispose()
        {
        }
    }
}
