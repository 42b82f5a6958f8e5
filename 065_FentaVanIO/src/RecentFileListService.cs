/*
 * Keeps the recently used files and their folders as two lists, newest first, and mirrors them
 * into SellaVia.Setting. The constructor calls Restore, which reads the settings XML file directly
 * and rebuilds both lists. After that, each change (Add, a single removal, deleting the non-pinned
 * entries, or an entry's IsAttached changing) rewrites every entry through Persist. Each entry is
 * subscribed when created and unsubscribed when removed, so a pin toggle is forwarded through
 * PropertyChanged, with the entry itself as sender, and then saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using SellaVia;
using System.Reflection;
using System.IO;
using System.Xml.Linq;

namespace FentaVan.IO
{
    public interface IRecentFileListService : INotifyPropertyChanged
    {
        #region Properties (2) 

        // Public Properties (2) 

        IEnumerable<IRecentDocument> RecentDocuments { get; }

        IEnumerable<IRecentPlace> RecentPlaces { get; }

        #endregion Properties 

        #region Methods (5) 

        // Public Methods (5) 

        void Add(string fileName);

        void RemoveRecentDocument(IRecentDocument document);

        void RemoveRecentPlace(IRecentPlace place);

        void DeleteAllNonpinnedDocuments();

        void DeleteAllNonpinnedPlaces();

        #endregion Methods 
    }

    class RecentFileListService : IRecentFileListService
    {
        #region Constructors (1) 

        public RecentFileListService()
        {
            Restore();
        }

        #endregion Constructors 

        #region Delegates and Events (1) 

        // Events (1) 

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Delegates and Events 

        #region Fields (2) 

        /// <summary>
        /// Index 0 is the most recent entry. Persist writes entries as File1, File2, … in this
        /// order, and Restore appends them back in the same order.
        /// </summary>
        private IList<IRecentDocument> recentDocuments = new List<IRecentDocument>();
        private IList<IRecentPlace> recentPlaces = new List<IRecentPlace>();

        #endregion Fields 

        #region Properties (2) 

        // Public Properties (2) 

        public IEnumerable<IRecentDocument> RecentDocuments
        {
            get 
            {
                // Returns the backing list itself, not a copy.
                return recentDocuments;
            }
        }

        public IEnumerable<IRecentPlace> RecentPlaces
        {
            get
            {
                return recentPlaces;
            }
        }

        #endregion Properties 

        #region Methods (14) 

        // Public Methods (6) 

        public void Add(string fileName)
        {
            // Entries are matched by FullName with ordinal, case-sensitive string equality. For
            // example, "C:\a\x.txt" and "c:\a\x.txt" become two separate entries.
            FileInfo fileInfo = new FileInfo(fileName);

            IRecentDocument newRecentDocument = recentDocuments.Where(n => n.FileInfo.FullName.Equals(fileInfo.FullName)).FirstOrDefault();
            if (newRecentDocument == null)
            {
                // New entries are subscribed first so that later pin changes reach
                // recentDocument_PropertyChanged, then inserted at the front.
                newRecentDocument = new RecentDocument(fileInfo);
                newRecentDocument.PropertyChanged += new PropertyChangedEventHandler(recentDocument_PropertyChanged);
                recentDocuments.Insert(0, newRecentDocument);
                firePropertyChangedEvent("RecentDocuments");
            }
            else if (recentDocuments.IndexOf(newRecentDocument) > 0)
            {
                // An existing entry below the top is moved to index 0. If it is already first,
                // nothing changes and no event is raised.
                recentDocuments.Remove(newRecentDocument);
                recentDocuments.Insert(0, newRecentDocument);
                firePropertyChangedEvent("RecentDocuments");
            }

            // The file's folder goes through the same find, insert or move-to-front logic in the
            // places list.
            DirectoryInfo directoryInfo = fileInfo.Directory;
            IRecentPlace newRecentPlace = recentPlaces.Where(n => n.DirectoryInfo.FullName.Equals(directoryInfo.FullName)).FirstOrDefault();
            if (newRecentPlace == null)
            {
                newRecentPlace = new RecentPlace(directoryInfo);
                newRecentPlace.PropertyChanged += new PropertyChangedEventHandler(recentPlace_PropertyChanged);
                recentPlaces.Insert(0, newRecentPlace);
                firePropertyChangedEvent("RecentPlaces");
            }
            else if (recentPlaces.IndexOf(newRecentPlace) > 0)
            {
                recentPlaces.Remove(newRecentPlace);
                recentPlaces.Insert(0, newRecentPlace);
                firePropertyChangedEvent("RecentPlaces");
            }
            // Runs on every Add, even when neither list changed.
            Persist();
        }

        private void recentPlace_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwards the entry's own event unchanged, so listeners see sender = the place and
            // name "IsAttached".
            firePropertyChangedEvent(sender, e);
            Persist();
        }

        private void recentDocument_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChangedEvent(sender, e);
            Persist();
        }


        public void RemoveRecentDocument(IRecentDocument document)
        {
            // A null entry or one not in the list is a no-op, with no event and no Persist.
            if (document != null && recentDocuments.Contains(document))
            {
                // A fresh delegate can still unsubscribe, because delegate equality compares
                // target and method.
                document.PropertyChanged -= new PropertyChangedEventHandler(recentDocument_PropertyChanged);
                recentDocuments.Remove(document);
                firePropertyChangedEvent("RecentDocuments");
                Persist();
            }
        }

        public void RemoveRecentPlace(IRecentPlace place)
        {
            if (place != null && recentPlaces.Contains(place))
            {
                place.PropertyChanged -= new PropertyChangedEventHandler(recentPlace_PropertyChanged);
                recentPlaces.Remove(place);
                firePropertyChangedEvent("RecentPlaces");
                Persist();
            }
        }

        public void DeleteAllNonpinnedDocuments()
        {
            // ToList snapshots the matches so that removing from recentDocuments inside the loop
            // does not modify the sequence being enumerated. An empty snapshot returns early
            // without an event or a Persist.
            IEnumerable<IRecentDocument> recentDocumentsToDelete = recentDocuments.Where(n => !n.IsAttached).ToList();
            if (recentDocumentsToDelete.Count() == 0) return;
            
            foreach (IRecentDocument doc in recentDocumentsToDelete)
            {
                doc.PropertyChanged -= new PropertyChangedEventHandler(recentDocument_PropertyChanged);
                recentDocuments.Remove(doc);
            }

            firePropertyChangedEvent("RecentDocuments");
            Persist();
        }

        public void DeleteAllNonpinnedPlaces()
        {
            // Same snapshot-then-remove pattern as DeleteAllNonpinnedDocuments; pinned places
            // stay.
            IEnumerable<IRecentPlace> recentPlacesToDelete = recentPlaces.Where(n => !n.IsAttached).ToList();
            if (recentPlacesToDelete.Count() == 0) return;

            foreach (IRecentPlace place in recentPlacesToDelete)
            {
                place.PropertyChanged -= new PropertyChangedEventHandler(recentPlace_PropertyChanged);
                recentPlaces.Remove(place);
            }

            firePropertyChangedEvent("RecentPlaces");
            Persist();
        }

        // Protected Methods (2) 

        protected void firePropertyChangedEvent(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Re-raises an entry's event with the entry as sender rather than this service.
        /// </summary>
        protected void firePropertyChangedEvent(object sender, PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(sender, e);
            }
        }

        // Private Methods (2) 

        private void Persist()
        {
            // Deletes both whole sections before rewriting, so entries removed from the lists do
            // not linger under old numbers. For example, the second document is written to section
            // "RecentDocuments\File2" with keys FileName and IsAttached.
            SellaVia.Setting.Delete("RecentDocuments", "");
            SellaVia.Setting.Delete("RecentPlaces", "");
            for (int i = 0; i < recentDocuments.Count; i++)
            {
                SellaVia.Setting.SetValue(String.Format("RecentDocuments\\File{0}", i+1), "FileName", recentDocuments[i].FileInfo.FullName);
                // bool.ToString writes "True" or "False", which Convert.ToBoolean in Restore
                // parses back.
                SellaVia.Setting.SetValue(String.Format("RecentDocuments\\File{0}", i+1), "IsAttached", recentDocuments[i].IsAttached.ToString());
            }

            for (int i = 0; i < recentPlaces.Count; i++)
            {
                SellaVia.Setting.SetValue(String.Format("RecentPlaces\\Place{0}", i+1), "PlaceName", recentPlaces[i].DirectoryInfo.FullName);
                SellaVia.Setting.SetValue(String.Format("RecentPlaces\\Place{0}", i+1), "IsAttached", recentPlaces[i].IsAttached.ToString());
            }
        }

        /// <summary>
        /// Use Reflection to get the configfile path from SellaVia.dll and read the XML for restoring
        /// </summary>
        private void Restore()
        {
            // Reads the non-public static field m_FileName of Setting. If its value is null, the
            // path is empty, File.Exists returns false, and both lists start empty.
            Type type = typeof(Setting);
            FieldInfo fieldInfo = type.GetField("m_FileName", BindingFlags.NonPublic | BindingFlags.Static);
            string fileName = fieldInfo.GetValue(null) != null ? fieldInfo.GetValue(null).ToString(): String.Empty;
            
            if (!File.Exists(fileName)) return;

            XDocument document = XDocument.Load(fileName);
            // Descendants matches a RecentDocuments element at any depth. Each child is read as
            // one entry, and each grandchild as a value whose Value attribute holds the text.
            IEnumerable<XElement> elements =
                from simpleItem in document.Descendants("RecentDocuments")
                select simpleItem;
            foreach (XElement sectionElement in elements)
            {
                foreach (XElement entryElement in sectionElement.Elements())
                {
                    string fileNameString = String.Empty;
                    bool isAttached = false;
                    foreach (XElement valueElement in entryElement.Elements())
                    {
                        switch (valueElement.Name.LocalName)
                        {
                            case "FileName":
                                fileNameString = valueElement.Attribute("Value").Value;
                                break;
                            case "IsAttached":
                                // Only the ArgumentException below is caught, so text that
                                // Convert.ToBoolean cannot parse throws out of Restore and
                                // therefore out of the constructor.
                                isAttached = Convert.ToBoolean(valueElement.Attribute("Value").Value);
                                break;
                        }
                    }
                    // An entry with no FileName element keeps the empty string. new FileInfo("")
                    // then throws ArgumentException, which is swallowed, so the entry is skipped.
                    try
                    {
                        // The pin is set before subscribing, so restoring does not call Persist
                        // for each entry.
                        RecentDocument doc = new RecentDocument(new FileInfo(fileNameString), isAttached);
                        doc.PropertyChanged += new PropertyChangedEventHandler(recentDocument_PropertyChanged);
                        // Appends without a duplicate check, preserving the saved order.
                        recentDocuments.Add(doc);
                    }
                    catch (ArgumentException)
                    { 
                        // Just ignore wrong filenames
                    }
                }
            }

            elements =
                from simpleItem in document.Descendants("RecentPlaces")
                select simpleItem;
            // Places are read like documents, but the path key is PlaceName and a DirectoryInfo is
            // built from it.
            foreach (XElement sectionElement in elements)
            {
                foreach (XElement entryElement in sectionElement.Elements())
                {
                    string placeNameString = String.Empty;
                    bool isAttached = false;
                    foreach (XElement valueElement in entryElement.Elements())
                    {
                        switch (valueElement.Name.LocalName)
                        {
                            case "PlaceName":
                                placeNameString = valueElement.Attribute("Value").Value;
                                break;
                            case "IsAttached":
                                isAttached = Convert.ToBoolean(valueElement.Attribute("Value").Value);
                                break;
                        }
                    }
                    try
                    {
                        // An empty PlaceName makes the DirectoryInfo constructor throw
                        // ArgumentException, which is caught below, so the entry is skipped.
                        RecentPlace place = new RecentPlace(new DirectoryInfo(placeNameString), isAttached);
                        place.PropertyChanged += new PropertyChangedEventHandler(recentPlace_PropertyChanged);
                        recentPlaces.Add(place);
                    }
                    catch (ArgumentException)
                    {
                        // Just ignore wrong filenames
                    }
                }
            }
        }

        #endregion Methods 
    }
}
