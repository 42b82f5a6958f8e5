/*
 * Holds plain data classes filled from parsed rail and bolt descriptions, and a provider of
 * pack-URI image paths for tree view and status icons.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using SellaVia.Common;

namespace VALDEZO.PARTcommunity
{
  #region CADENAS Hackery

  internal class BoltValues
  {
    public string BoltType { get; set; }
    public string MainType { get; set; }
    /// <summary>
    /// The number after the M, e.g. 10 for "M10".
    /// </summary>
    public int Diameter { get; set; }
    public string Material { get; set; }
    /// <summary>
    /// Stored with any dash removed, so "-70" becomes "70".
    /// </summary>
    public string Strengthclass { get; set; }
  }

  internal class ImageSourceProvider
  {
    /// <summary>
    /// In order: folder, component, selected component, position, selected position.
    /// </summary>
    private IList<string> treeViewImageSources;
    private IList<string> statusImageSources;

    public ImageSourceProvider()
    {
      treeViewImageSources = new List<string>();
      treeViewImageSources.Add("/VALDEZO.Windows.Commands;component/Images/PartsList/Folder_open.ico");
      treeViewImageSources.Add("/VALDEZO.Windows.Commands;component/Images/PartsList/Component.ico");
      treeViewImageSources.Add("/VALDEZO.Windows.Commands;component/Images/PartsList/Component_Select.ico");
      treeViewImageSources.Add("/VALDEZO.Windows.Commands;component/Images/PartsList/Position.ico");
      treeViewImageSources.Add("/VALDEZO.Windows.Commands;component/Images/PartsList/Position_Select.ico");

      // StatusToIconConverter indexes this list by the integer value of the position status, so
      // the order Warning, OK, Error must follow the enum's values.
      statusImageSources = new List<string>();
      statusImageSources.Add("/VALDEZO.Windows.Commands;component/Images/PartsList/Warning.ico");
      statusImageSources.Add("/VALDEZO.Windows.Commands;component/Images/PartsList/OK.ico");
      statusImageSources.Add("/VALDEZO.Windows.Commands;component/Images/PartsList/Error.ico");
    }

    public IList<string> TreeViewImageSources
    {
      get { return treeViewImageSources; }
      set { treeViewImageSources = value; }
    }

    public IList<string> StatusImageSources
    {
      get { return statusImageSources; }
      set { statusImageSources = value; }
    }

  }

  internal class RailValues
  {
    public string ProfileType { get; set; }
    public string MainType { get; set; }
    /// <summary>
    /// Sent as the L variable when a rail page is opened.
    /// </summary>
    public int Length { get; set; }
    /// <summary>
    /// 0 when the description has no anchor digits.
    /// </summary>
    public int AnchorCount { get; set; }
  }

  #endregion CADENAS Hackery

}
