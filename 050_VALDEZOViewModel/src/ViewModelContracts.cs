/*
 * Defines view-model contracts: a generic content item with description, visibility, formula
 * symbol and typed input. It also defines the input screen's disposable view model, which exposes
 * rail, load, custom rail, geometry and reinforcement sub-models.
 */
using FentaVan.Formula;
using FentaVan.WPF.Controls;
using SellaVia;
using VALDEZO.ViewModel.Loads;
using System;
using System.ComponentModel;

namespace VALDEZO.ViewModel
{
    public interface IContentViewModel<T> : IViewModel, INotifyPropertyChanged
    {
        string Description { get; set; }

        bool IsVisible { get; set; }

        IOperand Symbol { get; set; }

        T Input { get; set; }
    }

    public interface IInputViewModel : Contracts.IViewModel, INotifyPropertyChanged, IDisposable
    {
        Contracts.IViewModel RailViewModel { get; }
        LoadInputControlViewModel LoadViewModel { get; }
        Contracts.IViewModel CustomRailInput { get; }
        Contracts.IViewModel GeometryInput { get; }
        Contracts.IViewModel ReinforcementInput { get; }
    }
}
