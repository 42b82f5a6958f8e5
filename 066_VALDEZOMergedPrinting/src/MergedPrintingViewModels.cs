/*
 * Builds the view models for a WPF wizard in which the user picks positions for merged printing
 * and then sets print options. A tree of ComponentTreeViewItemViewModel nodes mirrors the
 * structure components, with PositionTreeViewItemViewModel leaves. Checking a node pushes the
 * check down its subtree, and checking a leaf adds or removes its position in the shared
 * MergedPrintingService.Positions collection. When that service raises CollectionChanged, each
 * subscribed component node recomputes its three-state check from the count of checked leaves.
 * TreeViewImageSourceConverter picks icons by node kind and selection, and GenericDependencyObject
 * marshals dependency property reads and writes to the owning dispatcher thread.
 */
#pragma warning disable 1591

namespace VALDEZO.MergedPrinting {
    /// <summary>
    /// TreeViewImageSourceConverter
    /// </summary>
    internal class TreeViewImageSourceConverter : System.Windows.Data.IValueConverter {
        
        //Images
        private static readonly System.Windows.Media.ImageSource POSITION;
        
        private static readonly System.Windows.Media.ImageSource COMPONENT;
        
        private static readonly System.Windows.Media.ImageSource ROOT;
        
        private static readonly System.Windows.Media.ImageSource POSITIONSELECTED;
        
        private static readonly System.Windows.Media.ImageSource COMPONENTSELECTED;
        
        /// <summary>
        /// Loads the five tree icons once per AppDomain from pack URIs. If any load throws, the
        /// exception is swallowed and that field and all later ones stay null, so Convert returns
        /// null for the kinds affected.
        /// </summary>
        static TreeViewImageSourceConverter() {
            if (((((POSITION == null) || (COMPONENT == null)) 
                        || (ROOT == null)))) {
                try {
                    POSITION = ((System.Windows.Media.ImageSource)(new System.Windows.Media.ImageSourceConverter().ConvertFromString("pack://application:,,,/VALDEZO.Windows.Commands;component/Images/ProjectTreeView/Posi" +
                                    "tion.ico")));
                    COMPONENT = ((System.Windows.Media.ImageSource)(new System.Windows.Media.ImageSourceConverter().ConvertFromString("pack://application:,,,/VALDEZO.Windows.Commands;component/Images/ProjectTreeView/Comp" +
                                    "onent.ico")));
                    // The root component uses the plural icon and has no selected variant, so
                    // selecting the root never changes its icon.
                    ROOT = ((System.Windows.Media.ImageSource)(new System.Windows.Media.ImageSourceConverter().ConvertFromString("pack://application:,,,/VALDEZO.Windows.Commands;component/Images/ProjectTreeView/Posi" +
                                    "tions.ico")));
                    POSITIONSELECTED = ((System.Windows.Media.ImageSource)(new System.Windows.Media.ImageSourceConverter().ConvertFromString("pack://application:,,,/VALDEZO.Windows.Commands;component/Images/ProjectTreeView/Posi" +
                                    "tion_Select.ico")));
                    COMPONENTSELECTED = ((System.Windows.Media.ImageSource)(new System.Windows.Media.ImageSourceConverter().ConvertFromString("pack://application:,,,/VALDEZO.Windows.Commands;component/Images/ProjectTreeView/Comp" +
                                    "onent_Select.ico")));
                }
                catch (System.Exception ) {
                }
            }
        }
        
        /// <summary>
        /// View models are unwrapped into their Element, and their IsSelected is passed as the
        /// parameter in a single recursive call. For example, a selected position view model
        /// recurses with its IPosition and true, which yields POSITIONSELECTED. For a raw
        /// StructureComponent with a parent, or an IPosition, the parameter is unboxed to bool, so
        /// it must be a boxed bool. Any other value type falls through to null.
        /// </summary>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if ((value is ComponentTreeViewItemViewModel)) {
                ComponentTreeViewItemViewModel componentVM = ((ComponentTreeViewItemViewModel)(value));
                // If Element is still null, the recursive call matches no branch and returns null.
                return Convert(componentVM.Element, targetType, componentVM.IsSelected, culture);
            }
            else if ((value is PositionTreeViewItemViewModel)) {
                PositionTreeViewItemViewModel positionVM = ((PositionTreeViewItemViewModel)(value));
                return Convert(positionVM.Element, targetType, positionVM.IsSelected, culture);
            }
            else if ((value is SellaVia.Data.StructureComponent)) {
                // A component without a parent is the tree root. It always gets ROOT, and the
                // parameter is not read in that case.
                if ((((SellaVia.Data.StructureElement)(((SellaVia.Data.StructureComponent)(value)))).Parent != null)) {
                    if ((((bool)(parameter)) == false)) {
                        return COMPONENT;
                    }
                    else {
                        return COMPONENTSELECTED;
                    }
                }
                else {
                    return ROOT;
                }
            }
            else if ((value is VALDEZO.Contracts.IPosition)) {
                if ((((bool)(parameter)) == false)) {
                    return POSITION;
                }
                else {
                    return POSITIONSELECTED;
                }
            }
            else {
                return null;
            }
        }
        
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            return null;
        }
    }
}


namespace VALDEZO.MergedPrinting {
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.ComponentModel;
    using VALDEZO.MergedPrinting.Ressources;
    using System.Windows.Media;
    using System.Windows;
    using System.Collections;
    using VALDEZO.Contracts;
    using System.Collections.Specialized;
    using System.Windows.Data;
    using System.Globalization;
    using System.Threading;
    using SellaVia.Data;
    using VALDEZO.Services;
    using VALDEZO.MergedPrinting.Services;

    /// <summary>
    /// Each call builds a new MergedPrintingService instance.
    /// </summary>
    public class MergedPrintingServiceFactory : SellaVia.Common.IServiceFactory {

        public SellaVia.Common.IService CreateService() {
            return new VALDEZO.MergedPrinting.Services.MergedPrintingService();
        }
    }

    /// <summary>
    /// Tree node for a structure component. Its whole subtree of child view models is built once in
    /// the constructor. A node's IsChecked is pushed down to its children, and it is recomputed
    /// from the leaves whenever the MergedPrintingService raises CollectionChanged.
    /// </summary>
    public class ComponentTreeViewItemViewModel : GenericDependencyObject, INotifyPropertyChanged {
        private MergedPrintingService m_mergedPrintingService;

        #region DependencyProperties

        //IsChecked
        private static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool?), typeof(ComponentTreeViewItemViewModel), new PropertyMetadata(false, OnPropertyChanged));

        //IsSelected
        private static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(ComponentTreeViewItemViewModel), new PropertyMetadata(false, OnPropertyChanged));
        
        //IsExpanded
        private static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register("IsExpanded", typeof(bool), typeof(ComponentTreeViewItemViewModel), new PropertyMetadata(true, OnPropertyChanged));

        //ImageSource
        private static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(ComponentTreeViewItemViewModel), new PropertyMetadata(null, OnPropertyChanged));
        #endregion

        #region DataElementProperties

        /// <summary>
        /// The wrapped component. TreeViewImageSourceConverter reads it to choose the icon.
        /// </summary>
        private StructureComponent m_element;

        /// <summary>
        /// An ArrayList that mixes component and position view models, in the order of the
        /// component's List.
        /// </summary>
        private IEnumerable m_children;

        /// <summary>
        /// Total number of position leaves in the whole subtree, summed recursively by getList.
        /// </summary>
        private int m_maxCount;
        #endregion


        #region Properties

        //Children
        public IEnumerable Children {
            get { return m_children; }
            set { 
                // Compares by reference, so assigning the same collection instance raises no
                // event.
                if (Children != value) {
                    m_children = value;
                    firePropertyChangedEvent("Children");
                }
            }
        }

        //IsChecked
        public bool? IsChecked {
            // Three states: true if all leaves are checked, false if none, null if only some. A
            // null is never pushed down to the children.
            get { return GetValue<bool?>(this, IsCheckedProperty); }
            set {
                SetValue<bool?>(this, IsCheckedProperty, value);
            }
        }

        //IsSelected
        public bool IsSelected {
            get { return GetValue<bool>(this, IsSelectedProperty); }
            set { SetValue<bool>(this, IsSelectedProperty, value); }
        }

        //IsExpanded
        public bool IsExpanded {
            get { return GetValue<bool>(this, IsExpandedProperty); }
            set { SetValue<bool>(this, IsExpandedProperty, value); }
        }

        //ImageSource
        public System.Windows.Media.ImageSource ImageSource {
            get { return GetValue<ImageSource>(this, ImageSourceProperty); }
            set { SetValue<ImageSource>(this, ImageSourceProperty, value); }
        }


        /// <summary>
        /// Parent nodes add this into their own count. It is also the target that the checked-leaf
        /// count is compared with.
        /// </summary>
        protected internal int MaxCount {
            get { return m_maxCount; }
        }

        /// <summary>
        /// True only while OnMergedPrintingServicePositionsChanged writes IsChecked. While set, the
        /// recomputed value is not pushed back down and so does not overwrite the individual states
        /// of the children.
        /// </summary>
        protected internal bool IsLocked { 
            get; 
            private set; 
        }

        //Text(=Component.Text)
        private string m_text = string.Empty;
        /// <summary>
        /// Display text. For the root it is a resource string, otherwise it is the component's own
        /// Text.
        /// </summary>
        public string Text {
            get { return m_text; }
            set {
                if (!string.Equals(Text, value)) {
                    m_text = value;
                    firePropertyChangedEvent("Text");
                }
            }
        }

        /// <summary>
        /// StructureComponent als BaseElement)
        /// </summary>
        internal StructureComponent Element {
            get { return m_element; }
            set {
                if (Element != value) {
                    m_element = value;
                    firePropertyChangedEvent("Element");
                }
            }
        }

        /// <summary>
        /// Moves the CollectionChanged subscription from the old service to the new one, so a node
        /// never listens to two services. Assigning the current instance again is skipped, which
        /// avoids a double subscription.
        /// </summary>
        private MergedPrintingService MergedPrintingService {
            get { return m_mergedPrintingService; }
            set { 
                if (MergedPrintingService != value) {
                    if (MergedPrintingService != null) {
                        MergedPrintingService.CollectionChanged -= OnMergedPrintingServicePositionsChanged;
                    }
                    m_mergedPrintingService = value;
                    if (MergedPrintingService != null) {
                        MergedPrintingService.CollectionChanged += OnMergedPrintingServicePositionsChanged;
                    }
                }
            }
        }
        #endregion

        #region Construction
        /// <summary>
        /// Order matters here. The service is resolved and subscribed first, then Element is set,
        /// because the icon converter reads Element. Construction recurses through getList, so
        /// creating the root builds the entire tree depth-first. If no MergedPrintingService is
        /// registered, the node does not subscribe and never recomputes its check state.
        /// </summary>
        public ComponentTreeViewItemViewModel(StructureComponent component) {
            MergedPrintingService = VALDEZO.Services.ApplicationServices.getService<MergedPrintingService>();
            Element = component;

            // IsSelected still has its default of false here, so this gives COMPONENT, or ROOT for
            // the top node.
            ImageSource = (System.Windows.Media.ImageSource)new TreeViewImageSourceConverter().Convert(this, typeof(ImageSource), IsSelected, Thread.CurrentThread.CurrentUICulture); ;
			if (component.Parent == null) {
                Text = TreeViewRessource.Positions;
            } else {
                Text = component.Text;
            }
            // The field is written directly, so no Children notification is raised during
            // construction. getList also sets m_maxCount as a side effect.
            m_children = getList(component.List);
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Static callback registered in the metadata of all four properties. It forwards to the
        /// instance override.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
            if (obj is ComponentTreeViewItemViewModel) {
                ((ComponentTreeViewItemViewModel)(obj)).OnPropertyChanged(args);
            }
        }

        /// <summary>
        /// Handles dependency property changes on this node. A check cascades down to the children,
        /// a selection change refreshes the icon, and every change is re-raised through
        /// INotifyPropertyChanged.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs args) {
            #region IsCheckedProperty
            // Only true or false cascade, and only when the change did not come from the recompute
            // handler. Child components repeat this step, so one assignment at the root reaches
            // every leaf in the subtree.
            if (args.Property == IsCheckedProperty) {
                //IsCheckedProperty ist ungleich NULL
                if (!IsLocked && IsChecked.HasValue) {
                    //Alle Kind-Ebenen (rekursiv) auf IsChecked setzen
                    foreach (object child in Children) {
                        // Position leaves take a plain bool. The cast cannot fail because HasValue
                        // was checked above.
                        if (child is ComponentTreeViewItemViewModel) {
                            ((ComponentTreeViewItemViewModel)child).IsChecked = (bool?)args.NewValue;
                        } else if (child is PositionTreeViewItemViewModel) {
                            ((PositionTreeViewItemViewModel)child).IsChecked = (bool)args.NewValue;
                        }
                    }
                }
            }
            #endregion
            #region IsSelectedProperty
            else if (args.Property == IsSelectedProperty) {
                // Recomputes the icon with the new selection state. For example, a non-root
                // component switching to selected gets COMPONENTSELECTED.
                ImageSource = (System.Windows.Media.ImageSource)new TreeViewImageSourceConverter().Convert(this, typeof(ImageSource), IsSelected, Thread.CurrentThread.CurrentUICulture);
            }
            #endregion
            // Raises PropertyChanged with the dependency property's name for every change,
            // including IsExpanded and ImageSource.
            firePropertyChangedEvent(args.Property.Name);
        }

        #region Events
        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        private void firePropertyChangedEvent(string propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        
        /// <summary>
        /// Maps the checked-leaf count of the subtree to a tri-state value. With MaxCount 3: a
        /// count of 3 gives true, 1 or 2 gives null, and 0 gives false. A component with no leaves
        /// has MaxCount 0 and a count of 0, so it resolves to true.
        /// </summary>
        private void OnMergedPrintingServicePositionsChanged(object sender, NotifyCollectionChangedEventArgs e) {
            int checkedCount = countCheckedChild(this);
            // Locking first stops the assignment below from cascading into the children and
            // overwriting their individual states.
            IsLocked = true;

            if (checkedCount == MaxCount) {
                IsChecked = true;
            } else if (checkedCount > 0) {
                IsChecked = null;
            } else {
                IsChecked = false;
            }

            IsLocked = false;
        }
        #endregion

        /// <summary>
        /// Counts checked position leaves recursively. Component nodes add up their children, a
        /// checked leaf counts 1, and anything else counts 0. A leaf's Children, which is null, is
        /// never enumerated.
        /// </summary>
        private int countCheckedChild(object obj) {
            int count = 0;
            if (obj is ComponentTreeViewItemViewModel) {
                foreach (object child in ((ComponentTreeViewItemViewModel)(obj)).Children) {
                    count += countCheckedChild(child);
                }
            } else if (obj is PositionTreeViewItemViewModel && ((PositionTreeViewItemViewModel)(obj)).IsChecked) {
                count += 1;
            }
            return count;
        }

        /// <summary>
        /// Provide the list for the View; either IPosition or StructureComponent
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        protected IEnumerable getList(IEnumerable list) {
            // Wraps each item as a leaf or as a child component. Items of any other type are
            // skipped and do not count. An item that is an IPosition is always treated as a leaf,
            // because that test comes first.
            ArrayList tmp = new ArrayList();
            m_maxCount = 0;

			foreach (object item in list) {
				if (item is IPosition) {
					tmp.Add(new PositionTreeViewItemViewModel((IPosition)item));
					m_maxCount++;
				} else if (item is StructureComponent) {
					ComponentTreeViewItemViewModel child = new ComponentTreeViewItemViewModel((StructureComponent)item);
					tmp.Add(child);
					// The child's MaxCount is already final because its constructor ran getList.
					// For example, two positions plus a sub-component holding three positions give
					// 5.
					m_maxCount += child.MaxCount;
				}
			}
			return tmp;
        }

        #endregion
    }

    /// <summary>
    /// Immutable holder for a display text, an image and an optional culture.
    /// </summary>
    public class Country {
        private ImageSource imageSource;

        private string text;

        private string culture = string.Empty;

        private System.Globalization.CultureInfo cultureInfo;

        /// <summary>
        /// Construction
        /// </summary>
        /// <param name="cultureInfo"></param>
        /// <param name="text"></param>
        /// <param name="imageSource"></param>
        public Country(System.Globalization.CultureInfo cultureInfo, string text, ImageSource imageSource) {
            this.cultureInfo = cultureInfo;
            // The culture key falls back to the text when no CultureInfo is given. For example,
            // (null, "Default", img) stores "Default".
            this.culture = cultureInfo != null ? cultureInfo.Name : text;
            this.text = text;
            this.imageSource = imageSource;
        }

        /// <summary>
        /// Obsolete with error set to true, so any code that references this property fails to
        /// compile. The value is still stored by the constructor.
        /// </summary>
        [Obsolete("Wir aktuell nicht mehr benötigt!", true)]
        public string Culture {
            get { return culture; }
        }

        [Obsolete("Wir aktuell nicht mehr benötigt!", true)]
        public System.Globalization.CultureInfo CultureInfo {
            get { return cultureInfo; }
        }

        public ImageSource ImageSource {
            get { return imageSource; }
        }

        public string Text {
            get { return text; }
        }
    }

    /// <summary>
    /// Base class for the tree view models. It lets typed reads and writes of dependency properties
    /// be called from any thread.
    /// </summary>
    public abstract class GenericDependencyObject : DependencyObject {
        #region SetValue & GetValue
        private delegate T GetValueDelegate<T>(System.Windows.DependencyObject obj, System.Windows.DependencyProperty dp);
        /// <summary>
        /// Off the owning thread, the helper synchronously re-invokes itself on the object's
        /// dispatcher and blocks until that call returns. There CheckAccess is true, which ends the
        /// recursion.
        /// </summary>
        protected static T GetValue<T>(System.Windows.DependencyObject obj, System.Windows.DependencyProperty dp) {
            if (obj.CheckAccess() == true) {
                return (T)(obj.GetValue(dp));
            } else {
                return (T)(obj.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (GetValueDelegate<T>)GetValue<T>, obj, dp));
            }
        }

        private delegate void SetValueDelegate<T>(System.Windows.DependencyObject obj, System.Windows.DependencyProperty dp, T value, bool changeOnly);
        protected static void SetValue<T>(System.Windows.DependencyObject obj, System.Windows.DependencyProperty dp, T value) {
            SetValue<T>(obj, dp, value, false);
        }
        /// <summary>
        /// Same marshalling as GetValue. On the owning thread, the write goes through
        /// DependencyObject.SetValue, which runs the property-changed handling for a changed value.
        /// </summary>
        protected static void SetValue<T>(System.Windows.DependencyObject obj, System.Windows.DependencyProperty dp, T value, bool changeOnly) {
            if (obj.CheckAccess() == true) {
                if ((changeOnly == true) && !object.Equals(obj.GetValue(dp), value)) {
                    obj.SetValue(dp, value);
                } else {
                    obj.SetValue(dp, value);
                }
            } else {
                obj.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (SetValueDelegate<T>)SetValue<T>, obj, dp, value, changeOnly);
            }
        }

        #endregion
        #region DoEvents
        /// <summary>
        /// Synchronously invokes an empty delegate at Background priority. The call returns only
        /// after the dispatcher has processed queued work of higher priority. It does nothing when
        /// there is no current Application.
        /// </summary>
        protected void DoEvents() {
            if (System.Windows.Application.Current != null) {
                System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new System.Threading.ThreadStart(delegate { }));
            }
        }
        #endregion
    }
}

namespace VALDEZO.MergedPrinting {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.ComponentModel;
    using VALDEZO.MergedPrinting.Ressources;

    /// <summary>
    /// Two-page wizard. The tree page comes first and the print options second. Moving between
    /// pages updates Content and the visibility and enabled state of the buttons.
    /// </summary>
    internal class MergedPrintingWizardViewModel : INotifyPropertyChanged {

        #region Properties

        public string Title {
            get { return WizardRessource.WizardTitel; }
        }
        public string Cancel_Description {
            get { return WizardRessource.Cancel; }
        }

        /// <summary>
        /// Whether Back is enabled. The ContentIndex setter keeps it false only on the first page.
        /// </summary>
        private bool m_backIsEnabled;

        public string Back_Description {
            get { return WizardRessource.Back; }
        }
        public bool Back_IsEnabled {
            get { return m_backIsEnabled; }
            set {
                if (value != Back_IsEnabled) {
                    m_backIsEnabled = value;
                    firePropertyChangedEvent("Back_IsEnabled");
                }
            }
        }

        public string Next_Description {
            get { return WizardRessource.Next; }
        }

        /// <summary>
        /// Both button visibilities start collapsed until the constructor sets ContentIndex to 0.
        /// </summary>
        private Visibility m_nextVisibility = Visibility.Collapsed;

        public Visibility Next_Visibility {
            get { return m_nextVisibility; }
            set {
                if (value != Next_Visibility) {
                    m_nextVisibility = value;
                    firePropertyChangedEvent("Next_Visibility");
                }
            }
        }
        public string Ok_Description {
            get { return WizardRessource.Finished; }
        }

        private Visibility m_okVisibility = Visibility.Collapsed;

        public Visibility Ok_Visibility {
            get { return m_okVisibility; }
            set {
                if (value != Ok_Visibility) {
                    m_okVisibility = value;
                    firePropertyChangedEvent("Ok_Visibility");
                }
            }
        }

        private UIElement m_currentContent;

        public UIElement Content {
            get { return m_currentContent; }
            private set {
                if (Content != value) {
                    m_currentContent = value;
                    firePropertyChangedEvent("Content");
                }
            }
        }

        /// <summary>
        /// The getter derives the index from Content's position in Contents, so it is -1 if Content
        /// is not in the list. In the setter, an index at or past Count only updates
        /// Back_IsEnabled. A negative value throws ArgumentOutOfRangeException from
        /// Contents[value], so callers must keep it at 0 or above.
        /// </summary>
        protected int ContentIndex {
            get { return Contents.IndexOf(Content); }
            set {
                Back_IsEnabled = value != 0;
                if (value < Contents.Count()) {
                    // Only the last page shows Ok instead of Next. With two pages, index 1 gives
                    // Next collapsed and Ok visible.
                    bool finishedVisible = (value == (Contents.Count()) - 1);
                    Content = Contents[value];
                    Next_Visibility = finishedVisible ? Visibility.Collapsed : Visibility.Visible;
                    Ok_Visibility = finishedVisible ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }


        /// <summary>
        /// Page list in navigation order, filled once by the constructor.
        /// </summary>
        protected List<UIElement> Contents { get; set; }

        #endregion

        #region Construcion
        /// <summary>
        /// The parameter goes only to the tree page, which uses it as the initial selection.
        /// Setting ContentIndex to 0 shows the tree page with Back disabled and Next visible.
        /// </summary>
        public MergedPrintingWizardViewModel(object parameter) {
            #region Initialisation Content
            Contents = new List<UIElement>();
            Contents.Add(new PositionTreeViewControl(parameter));
            Contents.Add(new PrintOptionControl());
            #endregion

            //Erstehn Sichtbarer Inhalt = erster Eintrag
            ContentIndex = 0;
        }
        #endregion
        #region Events
        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        private void firePropertyChangedEvent(string propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #endregion

        #region Methoden
        /// <summary>
        /// On the last page this passes Count, so only the Back state is rewritten and the page
        /// stays the same.
        /// </summary>
        public void navigateNext() {
            ContentIndex = ContentIndex + 1;
        }

        /// <summary>
        /// Steps one page back. On the first page this passes -1, which the ContentIndex setter
        /// does not accept.
        /// </summary>
        public void navigateBack() {
            ContentIndex = ContentIndex - 1;
        }

        #endregion
    }
}

namespace VALDEZO.MergedPrinting {
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.ComponentModel;
    using System.Threading;
    using System.Windows;
    using System.Windows.Media;
    using SellaVia.Data;
    using VALDEZO.Services;
    using VALDEZO.Contracts;
	using System.Linq;

	/// <summary>
	/// Top-level view model of the tree page. It owns a single root node for the data root
	/// component and sets the initial check state.
	/// </summary>
	public class PositionTreeViewControlViewModel : INotifyPropertyChanged {
        private List<ComponentTreeViewItemViewModel> m_root;

        #region Properties
        public IEnumerable<ComponentTreeViewItemViewModel> Root {
            get { return m_root; }

        }

        public string SelectAll_Description {
            get { return VALDEZO.MergedPrinting.Ressources.TreeViewRessource.SelectAll; }
        }

        public string SelectNone_Description {
            get { return VALDEZO.MergedPrinting.Ressources.TreeViewRessource.SelectNone; }
        }


        #endregion

        #region Construction
        /// <summary>
        /// Building the root node builds the whole tree and subscribes each node to the service.
        /// The parameter counts as a preselection only when it is a non-empty List of DataElement.
        /// Any other value, null, or an empty list checks everything instead.
        /// </summary>
        public PositionTreeViewControlViewModel(object parameter) {
            m_root = new List<ComponentTreeViewItemViewModel>();
            m_root.Add(new ComponentTreeViewItemViewModel(VALDEZO.Services.ApplicationServices.getService<IDataElementService>().Root.RootComponent));
			List<DataElement> checkedElements = parameter as List<DataElement>;

			if ((checkedElements == null) || (checkedElements.Count == 0)) {
			    selectAll();
			} else {
			    selectCheckedElements(checkedElements, m_root[0]);
			}
		}

        /// <summary>
        /// Depth-first pass over the tree. Each leaf is checked only if its position is in the
        /// list, judged by List.Contains and therefore by Equals. A position that is not a
        /// DataElement becomes null and is checked only if the list holds a null. Each change is
        /// synced into the service through the leaf's property handler.
        /// </summary>
        private void selectCheckedElements(List<SellaVia.Data.DataElement> checkedElements, ComponentTreeViewItemViewModel component) {
            foreach (object child in component.Children) {
                if (child is ComponentTreeViewItemViewModel) {
                    selectCheckedElements(checkedElements, child as ComponentTreeViewItemViewModel);
                }

                PositionTreeViewItemViewModel position = child as PositionTreeViewItemViewModel;
                if (position != null) {
                    position.IsChecked = checkedElements.Contains(position.Element as SellaVia.Data.DataElement);
                }
            }
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Setting the root to true cascades to every leaf through OnPropertyChanged. If the root
        /// already reads true, the assignment is not a change and nothing cascades.
        /// </summary>
        internal void selectAll() {
            foreach (ComponentTreeViewItemViewModel component in Root) {
                component.IsChecked = true;
            }
        }

        /// <summary>
        /// Mirrors selectAll. Setting false cascades down and removes every leaf's position from
        /// the service.
        /// </summary>
        internal void deselektAll() {
            foreach (ComponentTreeViewItemViewModel component in Root) {
                component.IsChecked = false;
            }
        }
        #endregion

        #region Events
        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        private void firePropertyChangedEvent(string propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Leaf node for one position. Its IsChecked is a plain bool, and each change is mirrored into
    /// MergedPrintingService.Positions.
    /// </summary>
    public class PositionTreeViewItemViewModel : GenericDependencyObject, INotifyPropertyChanged {

        #region DependencyProperties

        //IsChecked
        private static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(PositionTreeViewItemViewModel), new PropertyMetadata(false, OnPropertyChanged));

        //IsSelected
        private static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(PositionTreeViewItemViewModel), new PropertyMetadata(false, OnPropertyChanged));

        //IsExpanded
        private static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register("IsExpanded", typeof(bool), typeof(PositionTreeViewItemViewModel), new PropertyMetadata(true, OnPropertyChanged));

        //ImageSource
        private static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(PositionTreeViewItemViewModel), new PropertyMetadata(null, OnPropertyChanged));
        #endregion

        private IPosition m_position;

        #region Properties
        //Children
        public System.Collections.IEnumerable Children {
            // Always null, because a position has no children. The tree's recursive walks stop at
            // leaves and never read this property.
            get { return null; }
        }
        //IsChecked
        public bool IsChecked {
            get { return GetValue<bool>(this, IsCheckedProperty); }
            set {
                // Writes only on a real change, which also avoids a dispatcher round-trip when the
                // value already matches.
                if (IsChecked != value) {
                    SetValue<bool>(this, IsCheckedProperty, value);
                }
            }
        }

        //IsSelected
        public bool IsSelected {
            get { return GetValue<bool>(this, IsSelectedProperty); }
            set { SetValue<bool>(this, IsSelectedProperty, value); }
        }

        //IsExpanded
        public bool IsExpanded {
            get { return GetValue<bool>(this, IsExpandedProperty); }
            set { SetValue<bool>(this, IsExpandedProperty, value); }
        }

        //ImageSource
        public System.Windows.Media.ImageSource ImageSource {
            get { return GetValue<ImageSource>(this, ImageSourceProperty); }
            set { SetValue<ImageSource>(this, ImageSourceProperty, value); }
        }

        //Text(=Component.Text)
        private string m_text = string.Empty;
        public string Text {
            get { return m_text; }
            set {
                if (!string.Equals(Text, value)) {
                    m_text = value;
                    firePropertyChangedEvent("Text");
                }
            }
        }

        /// <summary>
        /// Resolved once in the constructor. OnPropertyChanged uses it for every check change, so a
        /// service must be registered before any leaf is checked.
        /// </summary>
        private MergedPrinting.Services.MergedPrintingService MergedPrintingService {
            get; set; 
        }

        //Position
        internal IPosition Element {
            get { return m_position; }
            set {
                if (Element != value) {
                    m_position = value;

                    if (Element != null) {
                        Text = Element.Name;
                    }

                    firePropertyChangedEvent("Position");
                }
            }
        }
        #endregion

        #region Events
        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        private void firePropertyChangedEvent(string propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        #endregion

        #region Construction
        /// <summary>
        /// Element is set first so that Text and the icon use the position. IsSelected is still
        /// false here, so the icon starts as POSITION.
        /// </summary>
        public PositionTreeViewItemViewModel(IPosition position) {
            Element = position;
            MergedPrintingService = VALDEZO.Services.ApplicationServices.getService<VALDEZO.MergedPrinting.Services.MergedPrintingService>();
            ImageSource = (System.Windows.Media.ImageSource)new TreeViewImageSourceConverter().Convert(this, typeof(ImageSource), IsSelected, Thread.CurrentThread.CurrentUICulture);
  
        }
        #endregion

        #region Methoden
        private static void OnPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
            if (obj is PositionTreeViewItemViewModel) {
                ((PositionTreeViewItemViewModel)(obj)).OnPropertyChanged(args);
            }
        }

        /// <summary>
        /// Keeps the service's Positions in step with IsChecked. A checked leaf is added only if
        /// absent and an unchecked leaf is removed only if present, so repeated toggles never add a
        /// duplicate through this path.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs args) {
            #region IsCheckedProperty
            if (args.Property == IsCheckedProperty) {
                if (IsChecked && !MergedPrintingService.Positions.Contains(Element)) {
                    MergedPrintingService.Positions.Add(Element);
                } else if (!IsChecked && MergedPrintingService.Positions.Contains(Element)) {
                    MergedPrintingService.Positions.Remove(Element);
                }
            }
            #endregion
            #region IsSelectedProperty
            else if (args.Property == IsSelectedProperty) {
                // Switches between POSITION and POSITIONSELECTED as the selection changes.
                ImageSource = (System.Windows.Media.ImageSource)new TreeViewImageSourceConverter().Convert(this, typeof(ImageSource), IsSelected, Thread.CurrentThread.CurrentUICulture);
            }
            #endregion
            firePropertyChangedEvent(args.Property.Name);
        }
        #endregion
    }
}
