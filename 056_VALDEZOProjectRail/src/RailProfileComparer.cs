/*
 * Sorts rail profiles by where their Name appears in a fixed list. Each comparer instance builds
 * that list once.
 */
using VALDEZO.Contracts;
using System.Collections.Generic;
using System;

namespace VALDEZO.Project.Rail
{
  public sealed class RailProfileComparer : IComparer<IRailProfile>
  {
    public RailProfileComparer()
    {
      ProfilesOrder = new string[] {
          "28/15",
          "38/17",
          "40/25",
          "40/22P",
          "49/30",
          "50/30P",
          "54/33",
          "52/34",
          "55/42",
          "72/48",
          "41/22",
          "29/20",
          "38/23",
          "41/27",
          "53/34",
          "64/44",
          "29/20 PS",
          "38/23 PS",
          "41/27 PS",
          "53/34 PS",
          "64/44 PS",
        };
    }

    string[] ProfilesOrder
    {
      get;
    }

    public int Compare(IRailProfile x, IRailProfile y)
    {
      if (x is null && y is null)
        return 0;
      // Nulls sort after every non-null profile, and two nulls compare as equal.
      if (x is null && !(y is null))
        return 1;
      if (!(x is null) && y is null)
      {
        return -1;
      }
      // Array.IndexOf returns -1 for a name that is not in the list. Unlisted profiles therefore
      // sort ahead of every listed one and tie with each other.
      int xOrder = Array.IndexOf(ProfilesOrder, x.Name);
      int yOrder = Array.IndexOf(ProfilesOrder, y.Name);
      return xOrder.CompareTo(yOrder);
    }
  }
}
