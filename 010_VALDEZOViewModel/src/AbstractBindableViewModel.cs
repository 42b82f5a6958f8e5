/*
 * Gives each derived view model its own BindingCollection, created at construction, for
 * registering property bindings in their constructors.
 */
using FentaVan.Bindings.Storage;
using FentaVan.Windows.ViewModels;

namespace VALDEZO.ViewModel
{
    public abstract class AbstractBindableViewModel : AbstractControlViewModel
    {
        protected readonly BindingCollection m_bindings;

        public AbstractBindableViewModel()
        {
            m_bindings = new BindingCollection();
        }
    }
}
