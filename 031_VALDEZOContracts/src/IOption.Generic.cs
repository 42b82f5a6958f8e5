/*
 * Declares a typed Value that hides the object-typed IOption.Value on this interface.
 */
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    public interface IOption<T> : IOption, INotifyPropertyChanged
    {
        #region Properties

        T Value { get; }

        #endregion
    }
}
