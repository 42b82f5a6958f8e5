using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using VALDEZO.Contracts;

namespace VALDEZO.Options
{
	// Option<T>.
	//  Contains the current state of one option.
	[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
	internal class Option<T> : IOption<T>
	{
		// Infrastructure for data binding.
		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region IOption Members

		/// <summary>
		/// The untyped view returns the same Value, boxed when T is a value type.
		/// </summary>
		object IOption.Value
		{
			[DebuggerStepThrough]
			get { return Value; }
		}

		#endregion

		#region IOption<T> Members

		T IOption<T>.Value
		{
			[DebuggerStepThrough]
			get { return Value; }
		}

		#endregion

		private T m_value;

		// Current value of the option. Use this property to get/set the value of this option.
		public T Value
		{
			[DebuggerStepThrough]
			get { return m_value; }
			set
			{
				// object.Equals treats two nulls as equal and compares values, so setting the same
				// value again raises no PropertyChanged and bound controls are not refreshed
				// needlessly.
				if (!Equals(value, Value))
				{
					m_value = value;
					firePropertyChangedEvent("Value");
				}
			}
		}


		// Default value of the option.
		internal T DefaultValue { get; set; }


		// Restore the value of the option to the default value.
		public void SetDefault() { Value = DefaultValue; }


		// Kopie.
		public Option<T> Clone()
		{
			// The copy starts with no PropertyChanged subscribers; handlers on this option do not
			// follow it.
			return (new Option<T>
			{
				Value = Value,
				DefaultValue = DefaultValue
			});
		}


		// Sends the PropertyChangedEvent event.
		private void firePropertyChangedEvent(string propertyName)
		{
			// With no subscribers the event field is null, so it is checked before raising.
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
