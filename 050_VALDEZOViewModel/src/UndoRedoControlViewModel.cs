/*
 * Exposes undo and redo commands and the view controller's undo and redo memory lists to the
 * undo/redo control. Both commands forward to the view controller and are enabled only while it
 * exists and reports that undo or redo is possible. OnLoaded subscribes to the controller's
 * can-undo and can-redo events and takes its memory collections, and OnUnLoaded removes the
 * subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Input;
using SellaVia.Common;
using VALDEZO.Windows.Commands;

namespace VALDEZO.ViewModel
{
    /// <summary>
    /// Provides data and functionality of <see cref="VALDEZO.View.UndoRedoControl"/>.
    /// </summary>
    public class UndoRedoControlViewModel : ViewModelBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UndoRedoControlViewModel"/> class.
        /// </summary>
        public UndoRedoControlViewModel()
        {
            // Each command pairs an action with a predicate; CanUndo and CanRedo return false
            // while there is no view controller.
            UndoCommand = new ActionCommand(Undo, CanUndo);
            RedoCommand = new ActionCommand(Redo, CanRedo);
        }
        #endregion

        #region public properties


        public System.Windows.Input.ICommand UndoCommand { get; private set; }

        public System.Windows.Input.ICommand RedoCommand { get; private set; }

        /// <summary>
        /// Gets one of <see cref="IReadOnlyMemory"/> object to be used for undo operations.
        /// </summary>
        public System.Collections.IEnumerable UndoCollection
        {
            [DebuggerStepThrough]
            get => m_undoCollection;
            private set
            {
                // Reference comparison, so PropertyChanged is raised only when a different
                // collection object is assigned.
                if (value != UndoCollection)
                {
                    m_undoCollection = value;
                    firePropertyChangedEvent(nameof(UndoCollection));
                }
            }
        }

        private System.Collections.IEnumerable m_undoCollection;

        /// <summary>
        /// Gets one of <see cref="IReadOnlyMemory"/> object to be used for redo operations.
        /// </summary>
        public System.Collections.IEnumerable RedoCollection
        {
            [DebuggerStepThrough]
            get => m_redoCollection;
            private set
            {
                if (value != RedoCollection)
                {
                    m_redoCollection = value;
                    firePropertyChangedEvent(nameof(RedoCollection));
                }
            }
        }

        private System.Collections.IEnumerable m_redoCollection;
        #endregion

        #region IListener

        protected internal override void OnLoaded()
        {
            if (ViewController != null)
            {
                ViewController.CanUndoChanged += OnCanUndoChanged;
                ViewController.CanRedoChanged += OnCanRedoChanged;

                // The collections are read once here, during loading.
                UndoCollection = ViewController.MemoryUndo;
                RedoCollection = ViewController.MemoryRedo;
            }
        }

        protected internal override void OnUnLoaded()
        {
            // Only the event subscriptions are removed; UndoCollection and RedoCollection stay
            // assigned.
            if (ViewController != null)
            {
                ViewController.CanUndoChanged -= OnCanUndoChanged;
                ViewController.CanRedoChanged -= OnCanRedoChanged;
            }
        }

        #endregion

        #region protected methods

        protected bool CanUndo(object parameter)
        {
            return ViewController != null && ViewController.CanUndo();
        }

        protected bool CanRedo(object parameter)
        {
            return ViewController != null && ViewController.CanRedo();
        }

        /// <summary>
        /// A null parameter undoes through the parameterless overload, and any other command
        /// parameter goes to the overload that takes it; Redo below follows the same rule.
        /// </summary>
        protected void Undo(object parameter)
        {
            if (parameter == null)
            {
                ViewController.Undo();
            }
            else
            {
                ViewController.Undo(parameter);
            }
        }

        protected void Redo(object parameter)
        {
            if (parameter == null)
            {
                ViewController.Redo();
            }
            else
            {
                ViewController.Redo(parameter);
            }
        }

        #endregion
        #region private methods

        /// <summary>
        /// Evaluates the undo predicate against the controller again when the controller reports a
        /// change in its undo state.
        /// </summary>
        private void OnCanUndoChanged(object sender, EventArgs e)
        {
            UndoCommand.CanExecute(null);
        }

        private void OnCanRedoChanged(object sender, EventArgs e)
        {
            RedoCommand.CanExecute(null);
        }

        #endregion
    }
}
