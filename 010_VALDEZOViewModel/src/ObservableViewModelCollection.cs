/*
 * Mirrors a model collection as an observable collection of view models. The constructor creates
 * one view model per source item through the factory. When the source raises collection-change
 * events, the constructor also subscribes OnSourceChanged to replay adds, removals and resets, and
 * DetachSource removes that subscription. The factory both builds view models and decides, through
 * its comparer, which view model belongs to which model; removals and the Contains queries find
 * their matches this way.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using FentaVan.Extensions;

namespace VALDEZO.ViewModel
{
    public class ObservableViewModelCollection<ViewModelType, ModelType> : ObservableCollection<ViewModelType>
    {
        private readonly ICollection<ModelType> m_source;
        private readonly ObservableViewModelCollectionFactory<ViewModelType, ModelType> m_factory;
        private bool m_collectionChangedLock;

        public ObservableViewModelCollection(
            ICollection<ModelType> source,
            ObservableViewModelCollectionFactory<ViewModelType, ModelType> factory
            )
        {
            m_source = source
                .ThrowIfNull(nameof(source));
            m_factory = factory
                .ThrowIfNull(nameof(factory));

            foreach (var value in source)
            {
                this.Add(factory.Create(value));
            }
            if (typeof(INotifyCollectionChanged).IsAssignableFrom(source.GetType()))
            {
                ((INotifyCollectionChanged)source).CollectionChanged += OnSourceChanged;
            }
        }

        /// <summary>
        /// While the lock flag is set, collection change notifications are swallowed, though the
        /// items themselves still change.
        /// </summary>
        protected override void  OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!m_collectionChangedLock)
            {
                base.OnCollectionChanged(e);
            }
        }

        public bool ContainsModel(ModelType model)
        {
            // Uses the source collection's own Contains, so the match is by the models' equality,
            // not by the factory comparer.
            return m_source.Contains(model);
        }

        public bool ContainsModel(ViewModelType viewModel)
        {
            return m_source.Any(m => m_factory.IsAssoziatedViewModel(viewModel, m));
        }


        public bool ContainsViewModel(ModelType model)
        {
            return this.Any(vm => m_factory.IsAssoziatedViewModel(vm, model));
        }

        public bool ContainsViewModel(ViewModelType viewModel)
        {
            return Contains(viewModel);
        }

        [Obsolete("Schönere Möglichkeit schaffen")]
        public void DetachSource()
        {
            if(typeof(INotifyCollectionChanged).IsAssignableFrom(m_source.GetType()))
            {
                ((INotifyCollectionChanged)m_source).CollectionChanged -= OnSourceChanged;
            }
        }

        private void OnSourceChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            if (args.Action == NotifyCollectionChangedAction.Reset)
            {
                // Items is the inner list, so clearing and refilling it raises no per-item events;
                // the single Reset raised below tells listeners to reread everything.
                Items.Clear();
                foreach (var el in m_source)
                {
                    Items.Add(m_factory.Create(el));
                }
                // Collection vm-IChange
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
            else
            {
                if (args.OldItems != null)
                {
                    // Every view model the comparer ties to a removed model is dropped, not just
                    // the first; i-- re-checks the index that RemoveAt just filled. Null models
                    // are skipped.
                    foreach (ModelType item in args.OldItems)
                    {
                        if (item != null)
                        {
                            for (int i = 0; i < Count; i++)
                            {
                                var viewModel = this[i];
                                if (m_factory.IsAssoziatedViewModel(viewModel, item))
                                {
                                    RemoveAt(i--);
                                }
                            }
                        }
                    }
                }
                if (args.NewItems != null)
                {
                    foreach (ModelType item in args.NewItems)
                    {
                        if (item != null)
                        {
                            // New view models are appended at the end whatever the source index
                            // was, so a Replace or Move ends with fresh view models at the tail.
                            Add(m_factory.Create(item));
                        }
                    }
                }
            }
        }
    }

    public class ObservableViewModelCollectionFactory<ViewModelType, ModelType>
    {
        private readonly Func<ModelType, ViewModelType> m_creator;
        private readonly Func<ModelType, ViewModelType, bool> m_equalityComparer;

        public ObservableViewModelCollectionFactory(Func<ModelType, ViewModelType> creator, Func<ModelType, ViewModelType, bool> equalityComparer)
        {
            m_creator = creator
                .ThrowIfNull(nameof(creator));
            m_equalityComparer = equalityComparer
                .ThrowIfNull(nameof(equalityComparer));
        }

        public ViewModelType Create(ModelType model)
        {
            return m_creator(model);
        }

        public bool IsAssoziatedViewModel(ViewModelType viewModel, ModelType model)
        {
            // Swaps the argument order to fit the comparer's (model, viewModel) signature.
            return m_equalityComparer(model, viewModel);
        }

    }


}
