/*
 * Exposes a read-only document model for a view model that presents one.
 */
using FentaVan.Documents.Model;

namespace VALDEZO.ViewModel.ResultExplorer
{
  public interface IDocumentViewModel
  {
    Document Document { get; }
  }
}
