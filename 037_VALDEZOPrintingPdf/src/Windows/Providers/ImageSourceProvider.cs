/*
 * Supplies the tree icons for components and positions. The static constructor loads five icons
 * from pack URIs once. The extension methods then choose among them by the node's kind, whether it
 * has a parent and whether it is selected.
 */
using System;
using System.Windows.Media;

using SellaVia.Data;
using VALDEZO.Contracts;
using VALDEZO.Printing.Pdf.Windows.ViewModels;

namespace VALDEZO.Printing.Pdf.Windows.Providers
{
    internal static class ImageSourceProvider
    {
        static ImageSourceProvider()
        {
            if (POSITION == null || COMPONENT == null || ROOT == null)
            {
                // If any conversion throws, the exception is swallowed and every icon not yet
                // assigned stays null, so the matching lookups below return null instead of
                // failing.
                try
                {
                    POSITION = new System.Windows.Media.ImageSourceConverter().ConvertFromString(@"pack://application:,,,/VALDEZO.Windows.Commands;component/Images/ProjectTreeView/Position.ico") as ImageSource;
                    COMPONENT = new System.Windows.Media.ImageSourceConverter().ConvertFromString(@"pack://application:,,,/VALDEZO.Windows.Commands;component/Images/ProjectTreeView/Component.ico") as ImageSource;
                    ROOT = new System.Windows.Media.ImageSourceConverter().ConvertFromString(@"pack://application:,,,/VALDEZO.Windows.Commands;component/Images/ProjectTreeView/Positions.ico") as ImageSource;
                    POSITIONSELECTED = new System.Windows.Media.ImageSourceConverter().ConvertFromString(@"pack://application:,,,/VALDEZO.Windows.Commands;component/Images/ProjectTreeView/Position_Select.ico") as ImageSource;
                    COMPONENTSELECTED = new System.Windows.Media.ImageSourceConverter().ConvertFromString(@"pack://application:,,,/VALDEZO.Windows.Commands;component/Images/ProjectTreeView/Component_Select.ico") as ImageSource;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Reads Component and IsSelected from the view model and defers to the component overload.
        /// </summary>
        public static ImageSource GetImageSource(this ComponentTreeItemViewModel viewModel)
        {
            return viewModel.Component.GetImageSource(viewModel.IsSelected);
        }

        /// <summary>
        /// A component without a parent is the root and gets ROOT whether or not it is selected, so
        /// a selected root still shows ROOT. Any other component gets COMPONENT or
        /// COMPONENTSELECTED.
        /// </summary>
        public static ImageSource GetImageSource(this StructureComponent component, bool isSelected)
        {
            if (component.Parent == null)
                return ROOT;
            else if (!isSelected)
                return COMPONENT;
            else
                return COMPONENTSELECTED;
        }

        public static ImageSource GetImageSource(this PositionTreeItemViewModel viewModel)
        {
            return viewModel.Position.GetImageSource(viewModel.IsSelected);
        }

        /// <summary>
        /// Only isSelected decides the icon; the position itself is not read.
        /// </summary>
        public static ImageSource GetImageSource(this IPosition position, bool isSelected)
        {
            if (!isSelected)
                return POSITION;
            else
                return POSITIONSELECTED;
        }

        private static readonly ImageSource POSITION, COMPONENT, ROOT, POSITIONSELECTED, COMPONENTSELECTED;
    }
}
