/*
 * Describes a composite tree node with display text, a detail-view id, a parameter, selection
 * state and a rail location index.
 */
using System;
using VALDEZO.Contracts;

namespace VALDEZO.ViewModel.ResultExplorer
{
  public interface INode : IComposite
  {
    String Text { get; }
    DetailViewIDType DetailViewID { get; }
    Object Parameter { get; }
    Boolean IsSelected { get; set; }
    int RailLocationIndex { get; }
  }
}
