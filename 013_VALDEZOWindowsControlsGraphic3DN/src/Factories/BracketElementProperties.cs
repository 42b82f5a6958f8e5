/*
 * Wraps one IBracket for the 3D bracket element list.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Factories
{
  public class BracketElementProperties
  {
    public IBracket Bracket { get; set; }

  }
}
