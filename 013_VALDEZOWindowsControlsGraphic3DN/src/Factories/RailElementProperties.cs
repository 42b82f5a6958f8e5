/*
 * Holds the rail DWG block data read from one database row; TemplateLength starts at 150 until a
 * row sets it.
 */
namespace VALDEZO.Windows.Controls.Graphic3D.New.Factories
{
  public class RailElementProperties
  {
    public string FileName { get; set; }
    public string RailBlock { get; set; }
    public string AnchorConnectionBlock { get; set; }
    public string AnchorBlock { get; set; }
    public int DeltaAnchor { get; set; }

    public double ChannelLipHeight { get; set; }

    public double TemplateLength { get; set; } = 150;
  }
}
