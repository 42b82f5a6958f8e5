/*
 * Exposes read-only text for a view model that presents a flow document.
 */
namespace VALDEZO.ViewModel.ResultExplorer
{
  public interface IFlowDocumentTextViewModel
  {
    string Text { get; }
  }
}
