/*
 * Defines a disposable, enumerable group of IValidation items with one Validate call.
 */
using System;
using System.Collections.Generic;

namespace VALDEZO.Contracts
{
    public interface IValidationContext : IEnumerable<IValidation>, IDisposable
    {
        void Validate();
    }   
}
