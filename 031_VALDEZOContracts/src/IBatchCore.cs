/*
 * Batch runner contract: Start and Cancel, the IsBusy flag and Logs, Completed and ProgressChanged
 * events, and property-change notification.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    public interface IBatchCore : INotifyPropertyChanged
    {
        void Start();
        Boolean IsBusy { get; }
        IList<ILogItem> Logs { get; }
        event EventHandler Completed;
        event ProgressChangedEventHandler ProgressChanged;
        void Cancel();
    }
}
