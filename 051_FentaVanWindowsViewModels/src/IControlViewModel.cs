/*
 * Contract for view models whose enabled and visible state can be both read and written.
 */
using FentaVan.WPF.Controls;


namespace FentaVan.Windows.ViewModels {
    public interface IControlViewModel : IViewModel {

        bool IsEnabled { get; set; }

        bool IsVisible { get; set; }

    }
}
