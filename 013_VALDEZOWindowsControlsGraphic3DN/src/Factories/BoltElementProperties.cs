/*
 * Carries a bolt's block name, its diameter and length in millimetres, its head values and a
 * template length that defaults to 150.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Factories
{
  public class BoltElementProperties
  {
    public string FileName { get; set; }
    public string BoltBlock { get; set; }

    public double Diameter { get; set; }
    public double Length { get; set; }
    public double TemplateLength { get; set; } = 150;

    public BoltHeadProperties BoltHeadProperties { get; set; }
  }
}
