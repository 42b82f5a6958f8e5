/*
 * Callers register an Action<IRail> that receives a selected rail and later unregister it.
 */
using System;

namespace VALDEZO.Contracts
{
    public interface IRailSelection : IService
    {
        void RegisterSelectionCallback(Action<IRail> callback);
        void UnRegisterSelectionCallback(Action<IRail> callback);
    }
}
