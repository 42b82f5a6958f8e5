namespace FentaVan.WPF.Controls
{
    /// <summary>
    /// Marks a view model; the contracts built on it (IControlViewModel, IContentViewModel,
    /// IMeasurementCollectionViewModel) add the members.
    /// </summary>
    public interface IViewModel
    {
    }
}
