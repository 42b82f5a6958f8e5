/*
 * Wraps each bracket of a list in its own BracketElementProperties, keeping the input order and
 * count. A null list throws in the foreach.
 */
using FentaVan.Extensions;
using VALDEZO.Contracts;

using System.Collections.Generic;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Factories
{
  internal static class BracketFactory
  {
    #region construction
    static BracketFactory()
    {

    }
    #endregion

    #region public
    public static List<BracketElementProperties> CreateBracketProperties(List<IBracket> brackets)
    {
      var items = new List<BracketElementProperties>();
      foreach (var bracket in brackets)
      {
        var item = new BracketElementProperties();
        item.Bracket = bracket;
        items.Add(item);
      }

      return items;
    }
    #endregion
  }
}
