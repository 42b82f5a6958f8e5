/*
 * Three result states with fixed numeric values, where Error is zero and therefore the default.
 */
namespace VALDEZO.ViewModel.ResultExplorer
{
  public enum eStatus
  {
    Error = 0,
    OK = 1,
    Warning = 2
  }
}
