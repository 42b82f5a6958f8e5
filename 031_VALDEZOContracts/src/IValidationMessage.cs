/*
 * Defines a read-only message made of a numeric ID, an EValidationMessageType and its text.
 */
using SellaVia.WPF;

namespace VALDEZO.Contracts
{
    public interface IValidationMessage
    {
        int ID { get; }
        EValidationMessageType Type { get; }   
        string Message { get; }
    }
}
