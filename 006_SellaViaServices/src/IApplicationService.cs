/*
 * Returns a new runtime as another instance of this interface and exposes the current runtime as
 * an int.
 */
using System;

namespace SellaVia.Services
{
    [Obsolete("Interface hat Designschwächen und sollte vermieden werden.")]
    public interface IApplicationService
    {
        IApplicationService CreateNewRuntime();

        int CurrentRuntime { get; }
    }
}
