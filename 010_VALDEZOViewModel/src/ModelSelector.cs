/*
 * Wraps a list of choices and the current choice as bindable properties that raise PropertyChanged
 * on change. The generic subclass exposes the same two values typed as ModelType by casting the
 * untyped storage of the base class, so the typed and untyped views always share one state.
 */
using FentaVan.Windows.ViewModels;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using FentaVan.Extensions;

namespace VALDEZO.ViewModel
{
    public interface IModelSelector
    {
        IEnumerable Items { get; set; }
        object SelectedItem { get; set; }
    }

    public interface IModelSelector<T> : IModelSelector
    {
        new IEnumerable<T> Items { get; set; }
        new T SelectedItem { get; set; }
    }

    public class ModelSelector : AbstractControlViewModel, IModelSelector
    {
        private readonly static PropertyChangedEventArgs m_itemsArgs = EventExtensions.CreatePropertyChangedArgs<ModelSelector>(o => o.Items);
        private readonly static PropertyChangedEventArgs m_selectedItemArgs = EventExtensions.CreatePropertyChangedArgs<ModelSelector>(o => o.SelectedItem);

        private IEnumerable m_items = null;
        private object m_selectedItem = null;

        public ModelSelector()
        {

        }

        public IEnumerable Items
        {
            get => m_items;
            set
            {
                if (m_items != value)
                {
                    m_items = value;
                    firePropertyChangedEvent(m_itemsArgs);
                }
            }
        }


        public object SelectedItem
        {
            get => m_selectedItem;
            set
            {
                // The test compares references, so reassigning an equal boxed value type, such as
                // the same int twice, still counts as a change and raises the event.
                if (m_selectedItem != value)
                {
                    m_selectedItem = value;
                    firePropertyChangedEvent(m_selectedItemArgs);
                }
            }
        }
    }

    public class ModelSelector<ModelType> : ModelSelector, IModelSelector<ModelType>, IModelSelector
    {
        public ModelSelector() : base()
        {
            // For a value-type ModelType this stores a boxed default, so the typed getter's cast
            // does not fail on null; for reference types it stays null and raises nothing.
            SelectedItem = default;
        }

        public new IEnumerable<ModelType> Items
        {
            // Throws InvalidCastException if the untyped setter was given a sequence that is not
            // an IEnumerable<ModelType>.
            get => (IEnumerable<ModelType>)base.Items;
            set => base.Items = value;
        }

        public new ModelType SelectedItem
        {
            get => (ModelType)base.SelectedItem;
            set => base.SelectedItem = value;
        }
    }
}
