/*
 * Starts PDF output through Show and exposes an IsWorking flag whose changes can be observed.
 */
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    public interface IPdfPrintingService : IService, INotifyPropertyChanged
    {
        bool IsWorking { get; }

        void Show();
    }
}
