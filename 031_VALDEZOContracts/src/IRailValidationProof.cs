/*
 * An IProof whose content is a list of validation messages; the list has no setter but can be
 * filled through IList.
 */
using System.Collections.Generic;

namespace VALDEZO.Contracts
{
    public interface IRailValidationProof : IProof
    {
        IList<IValidationMessage> MessageList { get; }
    }
}
