/*
 * Removes the loads currently selected in a view from a load list. The view hands the command a
 * Selection collection, and the command listens to it, re-raising CanExecuteChanged on every
 * change. It does the same when the selection itself or IsMbControled is replaced. Execute unwraps
 * LoadViewModel items to their loads and passes them to the list's RemoveRange.
 */
using VALDEZO.Contracts;
using VALDEZO.Windows.Commands;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;

namespace VALDEZO.ViewModel.Loads
{
    public class LoadRemoveCommand : CommandBase
    {
        private readonly INotifyPropertyChangedList<IDesignLoad> m_loadSource;

        /// <summary>
        /// While true, CanExecute reports false whatever the selection holds.
        /// </summary>
        private bool m_isMbControled = false;

        private ObservableCollection<object> m_selectedLoads;

        public LoadRemoveCommand(INotifyPropertyChangedList<IDesignLoad> loadSource)
        {
            m_loadSource = loadSource;
        }

        public bool IsMbControled
        {
            get { return m_isMbControled; }
            set
            {
                if (!Object.Equals(m_isMbControled, value))
                {
                    m_isMbControled = value;

                    fireCanExecuteChanged();
                }
            }
        }

        public ObservableCollection<object> Selection
        {
            get { return m_selectedLoads; }
            set
            { 
                // Moves the CollectionChanged handler from the old collection to the new one, so a
                // discarded selection no longer triggers re-evaluation.
                if (!Object.ReferenceEquals(m_selectedLoads, value))
                {
                    if (m_selectedLoads != null)
                    {
                        m_selectedLoads.CollectionChanged -= this.OnSelectionChanged;
                    }

                    m_selectedLoads = value;

                    if (m_selectedLoads != null)
                    {
                        m_selectedLoads.CollectionChanged += this.OnSelectionChanged;
                    }

                    fireCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Needs at least one LoadViewModel in the selection, IsMbControled false and a load
        /// source.
        /// </summary>
        public override Boolean CanExecute(Object parameter)
        {
            var loads = this.GetSelectedLoads();

            if ((loads == null) || (loads.Count() == 0))
                return false;

            if (IsMbControled)
                return false;

            if (m_loadSource == null)
                return false;

            return true;
        }

        public override void Execute(Object parameter)
        {
            var loads = this.GetSelectedLoads();

            // Repeats the checks as exceptions instead of returning quietly; IsMbControled is not
            // rechecked here.
            if ((loads == null) || (loads.Count() == 0))
                throw new ArgumentException();

            if (m_loadSource == null)
                throw new InvalidOperationException();

            m_loadSource.RemoveRange(loads);
        }

        private void OnSelectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            fireCanExecuteChanged();
        }

        /// <summary>
        /// Returns a lazy query, so Count() and RemoveRange each re-read the selection. Items that
        /// are not LoadViewModel are skipped.
        /// </summary>
        private IEnumerable<IDesignLoad> GetSelectedLoads()
        {
            var selectedLoads = this.Selection;

            if (selectedLoads == null)
                return null;

            return (from vm in selectedLoads.OfType<LoadViewModel>() where vm != null 
                    select vm.Load);
        }
    }
}
