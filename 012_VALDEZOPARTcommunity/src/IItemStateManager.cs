/*
 * Lets a tree node ask its owner to update related nodes' check states.
 */
namespace VALDEZO.PARTcommunity
{
  internal interface IItemStateManager
  {
    void RefreshItemStates(TreeViewItemViewModel item);
  }
}
