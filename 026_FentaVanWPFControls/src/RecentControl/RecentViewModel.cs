/*
 * Presents the recent documents and recent places of the load/save service as two lists of item
 * view models. In each list, pinned entries come first, sorted by name, then a separator, then
 * unpinned entries in the service's order. Both lists are rebuilt as whole new collections
 * whenever the recent file list service reports a change. Four commands take an IRecentDocument or
 * IRecentPlace as their parameter and act through the service, whose notifications then trigger
 * the rebuild. In design mode the constructor returns at once, leaving the commands, the services
 * and both lists null.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.ObjectModel;
using FentaVan.IO;

#endregion

namespace FentaVan.WPF.Controls.RecentControl
{
    /// <summary>
    /// PropertyChanged is raised through firePropertyChangedEvent, whose callers pass the property
    /// name as a literal string.
    /// </summary>
    internal class RecentViewModel : INotifyPropertyChanged
    {
        #region Private Variables

        /// <summary>
        /// Actual load save service.
        /// </summary>
        ILoadSaveService loadSaveService;

        /// <summary>
        /// Recent file list.
        /// </summary>
        IRecentFileListService recentFileListService;

        /// <summary>
        /// Recent document icon source.
        /// </summary>
        private Object recentDocumentIconSource = "/FentaVan.WPF.Controls;component/Images/Page.png";

        /// <summary>
        /// Recent documents viem model.
        /// </summary>
        private ObservableCollection<RecentBaseViewModel> documents;

        /// <summary>
        /// Recent places viem model.
        /// </summary>
        private ObservableCollection<RecentBaseViewModel> places;

        /// <summary>
        /// Prevent multy call of command fire.
        /// </summary>
        bool openCommandCanExecute = true;

        #endregion

        #region NotifyPropertyChangedEvents

        /// <summary>
        /// Property chanded event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Open command.
        /// </summary>
        public ICommand OpenCommand { get; private set; }

        /// <summary>
        /// Delete all items from command.
        /// </summary>
        public ICommand DeleteAllNonpinnedCommand { get; private set; }

        /// <summary>
        /// Remove recent item from list command.
        /// </summary>
        public ICommand RemoveItemCommand { get; private set; }

        /// <summary>
        /// Attach (pin on the list) or detach (from the list) item command.
        /// </summary>
        public ICommand PinOnOffCommand { get; private set; }

        #endregion

        /// <summary>
        /// View model constructor.
        /// </summary>
        public RecentViewModel()
        {
            //If designing return.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(new System.Windows.FrameworkElement()))
                return;

            //Create commands.
            OpenCommand = new DelegateCommand((object obj) => OnOpenCommand(obj), (object obj) => OnCanExecute(obj));

            // All four commands share OnCanExecute, so each is enabled only when its parameter is
            // a recent document or a recent place.
            DeleteAllNonpinnedCommand = new DelegateCommand((object obj) => OnDeleteAllNonpinnedCommand(obj), (object obj) => OnCanExecute(obj));
            RemoveItemCommand = new DelegateCommand((object obj) => OnRemoveItemCommand(obj), (object obj) => OnCanExecute(obj));
            PinOnOffCommand = new DelegateCommand((object obj) => OnPinOnOffCommand(obj), (object obj) => OnCanExecute(obj));

            // Both lists and all commands work through this one service and its
            // RecentFileListService.
            loadSaveService = Factory.GetLoadSaveService();

            recentFileListService = loadSaveService.RecentFileListService;

            // The subscription keeps Documents and Places in step with the service after the
            // initial fill below.
            recentFileListService.PropertyChanged += RecentFileListService_PropertyChanged;

            // This first fill runs after the subscription, so both lists exist before the view
            // reads them.
            RefreshDocuments();

            RefreshPlaces();
        }

        /// <summary>
        /// Recent document view model property.
        /// </summary>
        public ObservableCollection<RecentBaseViewModel> Documents
        {
            get
            { return documents; }
            private set
            {
                // Each refresh first assigns null and then a new collection, so the setter raises
                // two notifications. In the first refresh, the null assignment matches the null
                // field and is suppressed.
                if (documents != value) 
                { 
                    documents = value; 
                    firePropertyChangedEvent("Documents");
                }
            }
        }

        /// <summary>
        /// Recent places view model property.
        /// </summary>
        public ObservableCollection<RecentBaseViewModel> Places
        {
            get
            { return places; }
            // Unlike Documents, this setter is public, so outside code can replace the list until
            // the next refresh overwrites it.
            set
            {
                if (places != value)
                { 
                    places = value; 
                    firePropertyChangedEvent("Places");
                }
            }
        }

        /// <summary>
        /// Recent documents icon source property.
        /// </summary>
        public Object RecentDocumentIconSource
        {
            get { return recentDocumentIconSource; }
            set 
            { 
                // Object operands compare by reference here, so assigning an equal but separate
                // string instance still raises a notification.
                if (recentDocumentIconSource != value)
                {
                    recentDocumentIconSource = value;
                    firePropertyChangedEvent("RecentDocumentIconSource"); 
                } 
            }
        }

        #region Localized Strings

        /// <summary>
        /// These properties read the resource class on each access and never raise PropertyChanged.
        /// </summary>
        public string RecentFiles_Description
        { get { return Resources.RecentControlResource.RecentFiles; } }

        public string RecentPlaces_Description
        { get { return Resources.RecentControlResource.RecentPlaces; } }

        public string Open_Description
        { get { return Resources.RecentControlResource.Open; } }

        public string DissolvedDocumentsRemove_Description
        { get { return Resources.RecentControlResource.DissolvedDocumentsRemove; } }

        public string DissolvedPlacesRemove_Description
        { get { return Resources.RecentControlResource.DissolvedPlacesRemove; } }

        public string RemoveFromList_Description
        { get { return Resources.RecentControlResource.RemoveFromList; } }

        #endregion

        #region Private Functions

        /// <summary>
        /// Refreshing recent documents list.
        /// </summary>
        private void RefreshDocuments()
        {
            Documents = null;

            ObservableCollection<RecentBaseViewModel> baseDocumentCollection = new ObservableCollection<RecentBaseViewModel>();
            
            // Pinned documents are ordered by FileInfo.Name, the file name without its folder.
            IList<IRecentDocument> attachedDocumentList = recentFileListService.RecentDocuments.Where(doc => doc.IsAttached).OrderBy(doc => doc.FileInfo.Name).ToList();
            
            if (attachedDocumentList != null && attachedDocumentList.Count > 0)
            {
                for (int i = 0; i < attachedDocumentList.Count; i++)
                    baseDocumentCollection.Add(new RecentDocumentViewModel(attachedDocumentList[i]));

                // The separator is added only when at least one pinned document exists. Example:
                // pinned b.txt and a.txt with unpinned c and d give a.txt, b.txt, separator, c, d.
                baseDocumentCollection.Add(new RecentSeperatorViewModel());
            }
            
            // Unpinned documents keep the order in which the service lists them.
            IList<IRecentDocument> documentList = recentFileListService.RecentDocuments.Where(doc => !doc.IsAttached).ToList();
            
            if (documentList != null && documentList.Count > 0)
                for (int i = 0; i < documentList.Count; i++)
                    baseDocumentCollection.Add(new RecentDocumentViewModel(documentList[i]));

            // The finished collection is published in one assignment, so bindings never see a
            // half-built list.
            Documents = baseDocumentCollection;
        }

        /// <summary>
        /// Refreshing recent places list.
        /// </summary>
        private void RefreshPlaces()
        {
            Places = null;

            ObservableCollection<RecentBaseViewModel> basePlaceCollection = new ObservableCollection<RecentBaseViewModel>();

            // Pinned places are ordered by DirectoryInfo.Name, the folder's own name without its
            // parent path.
            IList<IRecentPlace> attachedPlaceList = recentFileListService.RecentPlaces.Where(doc => doc.IsAttached).OrderBy(doc => doc.DirectoryInfo.Name).ToList();

            if (attachedPlaceList != null && attachedPlaceList.Count > 0)
            {
                for (int i = 0; i < attachedPlaceList.Count; i++)
                    basePlaceCollection.Add(new RecentPlaceViewModel(attachedPlaceList[i]));

                // As with documents, the separator appears only after at least one pinned place.
                basePlaceCollection.Add(new RecentSeperatorViewModel());
            }

            IList<IRecentPlace> placeList = recentFileListService.RecentPlaces.Where(doc => !doc.IsAttached).ToList();
            
            if (placeList != null && placeList.Count > 0)
                for (int i = 0; i < placeList.Count; i++)
                    basePlaceCollection.Add(new RecentPlaceViewModel(placeList[i]));

            // The new collection replaces the old one, so bindings pick up a fresh instance on
            // every refresh.
            Places = basePlaceCollection;
        }
       
        /// <summary>
        /// Recent file changed.
        /// </summary>
        /// <param name="sender">Refreshing type.</param>
        /// <param name="e">EventArgs.</param>
        void RecentFileListService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property name not listed below is ignored.
            switch (e.PropertyName)
            { 
                case "RecentDocuments":
                    RefreshDocuments();
                    break;

                case "RecentPlaces":
                    RefreshPlaces();
                    break;

                // For this case the sender is tested as the changed item itself, so a pin toggle
                // rebuilds only the list of that item's kind.
                case "IsAttached":

                    if (sender is IRecentDocument)
                    {
                        RefreshDocuments();
                    }
                    else if (sender is IRecentPlace)
                    {
                        RefreshPlaces();
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Widh help of function notifies all interested subscribers about changes in the property.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        protected void firePropertyChangedEvent (string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Command Implementations

        /// <summary>
        /// Open item.
        /// </summary>
        /// <param name="obj">Choosed command item.</param>
        private void OnOpenCommand(object obj)
        {
            // The flag is cleared while Load runs, so a nested invocation during that time returns
            // at once.
            if (!openCommandCanExecute)
                return;

            openCommandCanExecute = false;

            IRecentDocument curRecentDocument = obj as IRecentDocument;

            if (curRecentDocument != null)
            {
                // A document is loaded by its full path, and a place is loaded by its
                // DirectoryInfo.
                loadSaveService.Load(curRecentDocument.FileInfo.FullName);
                openCommandCanExecute = true;
                return;
            }
            
            IRecentPlace curRecentPlace = obj as IRecentPlace;
           
            if (curRecentPlace != null)
            {
                loadSaveService.Load(curRecentPlace.DirectoryInfo);
                openCommandCanExecute = true;
                return;
            }

            // For a parameter of any other kind, the flag is restored without loading anything.
            openCommandCanExecute = true;
        }

        /// <summary>
        /// Delete all documents or places (depending on the selected element).
        /// </summary>
        /// <param name="obj">Choosed type (Document - Places?).</param>
        private void OnDeleteAllNonpinnedCommand(object obj)
        {
            // The parameter only tells which list to clear: a document clears unpinned documents,
            // and a place clears unpinned places.
            if (obj is IRecentDocument)
            {
                recentFileListService.DeleteAllNonpinnedDocuments();

                return;
            }
            
            if (obj is IRecentPlace)
            {
                recentFileListService.DeleteAllNonpinnedPlaces();
                
                return;
            }
        }
        
        /// <summary>
        /// Check all commands can execute or not. 
        /// </summary>
        /// <param name="obj">Remove recent item from list.</param>
        /// <returns>Possible to execute command (true or false).</returns>
        private bool OnCanExecute(object obj)
        {
            // This check enables the command only for a recent document or a recent place; any
            // other parameter, null included, disables it.
            return (obj is IRecentDocument) || (obj is IRecentPlace);
        }

        /// <summary>
        /// Remove recent item.
        /// </summary>
        /// <param name="obj">Remove recent object.</param>
        private void OnRemoveItemCommand(object obj)
        {
            // Removal goes through the service, whose change notification is what rebuilds the
            // list.
            IRecentDocument curRecentDocument = obj as IRecentDocument;
            
            if (curRecentDocument != null)
            {
                recentFileListService.RemoveRecentDocument(curRecentDocument);
                return;
            }
            
            IRecentPlace curRecentPlace = obj as IRecentPlace;
            
            if (curRecentPlace != null)
            {
                recentFileListService.RemoveRecentPlace(curRecentPlace);
                return;
            }
        }

        /// <summary>
        /// Changed attach in list flaf.
        /// </summary>
        /// <param name="obj">Object fpr changed.</param>
        private void OnPinOnOffCommand(object obj)
        {
            IRecentDocument curRecentDocument = obj as IRecentDocument;

            if (curRecentDocument != null)
            {
                // Only the flag is flipped here; the list is reordered when an IsAttached
                // notification reaches RecentFileListService_PropertyChanged.
                curRecentDocument.IsAttached = !curRecentDocument.IsAttached;
                return;
            }

            IRecentPlace curRecentPlace = obj as IRecentPlace;

            if (curRecentPlace != null)
            {
                // As with documents, toggling a place's flag leaves the rebuild to the
                // notification handler.
                curRecentPlace.IsAttached = !curRecentPlace.IsAttached;
                return;
            }
        }

        #endregion
    }
}
