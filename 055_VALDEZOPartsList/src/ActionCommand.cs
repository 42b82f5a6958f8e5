/*
 * Wraps delegates as a WPF ICommand: an optional predicate decides whether the command is enabled,
 * and an action runs on execution.
 */
using System;
using System.Windows.Input;

namespace VALDEZO.PartsList
{
	class ActionCommand : ICommand
	{
		#region fields
		protected Predicate<object> m_canExecuteCallback;
		protected Action<object> m_executeCallback;
		#endregion


		#region events
		/// <summary>
		/// Forwards subscriptions to CommandManager.RequerySuggested, so WPF re-queries CanExecute
		/// by itself and nothing here has to raise the event.
		/// </summary>
		event EventHandler ICommand.CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		} 
		#endregion

		#region constructors
		public ActionCommand(Predicate<object> canExecuteCallback, Action<object> executeCallback) : this(executeCallback)
		{
			m_canExecuteCallback = canExecuteCallback;
		}

		public ActionCommand(Action<object> executeCallback)
		{
			m_executeCallback = executeCallback;
		}
		#endregion
		
		#region methods
		public bool CanExecute(object parameter)
		{
			// With no predicate, the command is enabled exactly when an action was supplied.
			if(m_canExecuteCallback == null)
			{
				return m_executeCallback != null;
			}

			return m_canExecuteCallback(parameter);
		}

		public void Execute(object parameter)
		{
			if(m_executeCallback != null)
			{
				m_executeCallback(parameter);
			}
		}
		#endregion
	}
}
