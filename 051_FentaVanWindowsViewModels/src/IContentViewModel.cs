/*
 * Contracts for view models that expose content, either untyped or as a specific type.
 */
using FentaVan.WPF.Controls;


namespace FentaVan.Windows.ViewModels {
    public interface IContentViewModel : IViewModel {

        object Content { get; }

    }


    public interface IContentViewModel<T> : IContentViewModel {

        new T Content { get; }

    }




}
