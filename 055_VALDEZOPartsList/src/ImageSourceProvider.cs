/*
 * Builds two fixed, ordered lists of icon paths: one for tree-view nodes and one for position
 * status. Each new instance builds fresh lists, so replacing a list through a setter affects only
 * that instance.
 */
using System.Collections.Generic;

namespace VALDEZO.PartsList
{
    /// <summary>
    /// Holds pack URIs of icons inside the VALDEZO.Windows.Commands assembly, and hands them out as
    /// plain strings that WPF turns into image sources.
    /// </summary>
    class ImageSourceProvider
    {
        private IList<string> treeViewImageSources;
        private IList<string> statusImageSources;

        public ImageSourceProvider()
        {
            treeViewImageSources = new List<string>();
            // The list keeps this order: index 0 open folder, 1 component, 2 selected component, 3
            // position, 4 selected position.
            treeViewImageSources.Add("/VALDEZO.Windows.Commands;component/Images/PartsList/Folder_open.ico");
            treeViewImageSources.Add("/VALDEZO.Windows.Commands;component/Images/PartsList/Component.ico");
            treeViewImageSources.Add("/VALDEZO.Windows.Commands;component/Images/PartsList/Component_Select.ico");
            treeViewImageSources.Add("/VALDEZO.Windows.Commands;component/Images/PartsList/Position.ico");
            treeViewImageSources.Add("/VALDEZO.Windows.Commands;component/Images/PartsList/Position_Select.ico");

            statusImageSources = new List<string>();
            // StatusToIconConverter indexes this list with an EPositionStatus cast to int, so
            // entries 0 (Warning), 1 (OK) and 2 (Error) must stay in step with that enum's values.
            statusImageSources.Add("/VALDEZO.Windows.Commands;component/Images/PartsList/Warning.ico");
            statusImageSources.Add("/VALDEZO.Windows.Commands;component/Images/PartsList/OK.ico");
            statusImageSources.Add("/VALDEZO.Windows.Commands;component/Images/PartsList/Error.ico");
        }

        public IList<string> TreeViewImageSources
        {
            get
            {
                return treeViewImageSources;
            }
            set
            {
                treeViewImageSources = value;
            }
        }

        public IList<string> StatusImageSources
        {
            get
            {
                return statusImageSources;
            }
            set
            {
                statusImageSources = value;
            }
        }
    }
}
