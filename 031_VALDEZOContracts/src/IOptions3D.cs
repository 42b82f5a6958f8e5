/*
 * 3D display settings, each its own IOption so it can be reset and observed separately. Colors use
 * the WPF Color type and sizes use doubles. It inherits the standard edge settings from
 * IOptionsGraphic.
 */
using System.ComponentModel;
using System.Windows.Media;

namespace VALDEZO.Contracts
{
    public interface IOptions3D : IOptionsGraphic, IOption, INotifyPropertyChanged
    {
        IOption<int> TriangleDegreeOption { get; }
        IOption<Color> BackgroundColorOption { get; }
        IOption<Color> SlabColorOption { get; }
        IOption<Color> RailColorOption { get; }
        IOption<Color> DimensionlineColor1Option { get; }
        IOption<Color> LoadColor1Option { get; }
        IOption<Color> LoadColor2Option { get; }
        IOption<Color> LoadCorridorColorOption { get; }
        IOption<Color> VirtualBoxColorOption { get; }
        IOption<double> DimensionlineThicknessOption { get; }
        IOption<double> DimensionlineSizeScaleOption { get; }
        IOption<double> DistanceBetweenDimensionLinesOption { get; }
        IOption<int> EditFontSizeOption { get; }
        IOption<Color> AnchorColorOption { get; }
        IOption<Color> BoltColorOption { get; }
        IOption<string> DisplayUnitOption { get; }
        /// <summary>
        /// The renderer is chosen by an int rather than an enum. Printing has its own
        /// RendererTypeForPrint and Use2DInsteadOf3DWhenPrinting, so print output can differ from
        /// the screen.
        /// </summary>
        IOption<int> RendererType { get; }
        IOption<bool> AskForDirect3DLevel9_3 { get; }
        IOption<int> RendererTypeForPrint { get; }
        IOption<bool> Use2DInsteadOf3DWhenPrinting { get; }
    }
}
