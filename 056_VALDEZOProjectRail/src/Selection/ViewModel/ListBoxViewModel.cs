/*
 * Concrete rail list view model that uses the base behaviour unchanged. BusinessSelectionProvider
 * creates it.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Project.Rail.Selection.ViewModel
{
  internal class ListBoxViewModel : AbstractRailSelectionViewModel
  {
    public ListBoxViewModel(IApplicationService serviceContainer)
      : base(serviceContainer)
    {
    }
  }
}
