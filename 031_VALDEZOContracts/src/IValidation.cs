/*
 * Defines a validation item that has an IsActive flag and a message, and raises PropertyChanged.
 */
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    public interface IValidation : INotifyPropertyChanged
    {
        bool IsActive { get; }
        IValidationMessage Message { get; }
    }
}
