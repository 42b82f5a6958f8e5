using FentaVan.IO;

namespace FentaVan.WPF.Controls
{
    /// <summary>
    /// One row of the recent documents or places list: an entry or a separator.
    /// </summary>
    public abstract class RecentBaseViewModel : AbstractViewModel
    {
    }

    /// <summary>
    /// Row of a recent file; Document is the command parameter of the row's buttons.
    /// </summary>
    public class RecentDocumentViewModel : RecentBaseViewModel
    {
        public RecentDocumentViewModel(IRecentDocument document)
        {
            Document = document;
        }

        public IRecentDocument Document { get; private set; }

        public string Name
        {
            get { return Document.FileInfo.Name; }
        }

        public string FullName
        {
            get { return Document.FileInfo.FullName; }
        }
    }

    /// <summary>
    /// Row of a recent folder; Place is the command parameter of the row's buttons.
    /// </summary>
    public class RecentPlaceViewModel : RecentBaseViewModel
    {
        public RecentPlaceViewModel(IRecentPlace place)
        {
            Place = place;
        }

        public IRecentPlace Place { get; private set; }

        public string Name
        {
            get { return Place.DirectoryInfo.Name; }
        }

        public string FullName
        {
            get { return Place.DirectoryInfo.FullName; }
        }
    }

    /// <summary>
    /// Separator between the pinned and the other rows.
    /// </summary>
    public class RecentSeperatorViewModel : RecentBaseViewModel
    {
    }
}
