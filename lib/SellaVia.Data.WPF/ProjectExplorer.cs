/*
 * Builds a WPF tree of a StructureData's project node and its nested components and positions,
 * with a tool bar whose buttons add, delete or import elements through that StructureData.
 * Selection flows both ways: picking a tree item sets m_root.SelectedElement, and a root
 * PropertyChanged for SelectedElement or RootComponent rebuilds the whole tree. During that
 * rebuild m_isRefreshing keeps the tree's own selection events from being written back. Position
 * check boxes record only unchecked positions, which CheckedDataElements subtracts from a
 * recursive walk.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SellaVia.Data.WPF.Controls;
using SellaVia.WPF.Controlls;

namespace SellaVia.Data.WPF
{
    /// <summary>
    /// Tree of the project (header, components, positions) with a tool bar named "TopToolBar".
    /// Selecting a node selects the element in the StructureData; positions carry a check box
    /// for the merged printing and the parts list (CheckedDataElements).
    /// </summary>
    public class ProjectExplorer : UserControl
    {
        private readonly StructureData m_root;
        private readonly TreeView m_tree = new TreeView();
        private readonly ToolBar m_toolBar = new ToolBar();
        /// <summary>
        /// Kept in a field so IsImportAllowed can switch its visibility later.
        /// </summary>
        private readonly Button m_importButton;
        /// <summary>
        /// Positions start checked; only the unchecked ones are kept.
        /// </summary>
        private readonly HashSet<DataElement> m_unchecked = new HashSet<DataElement>();
        /// <summary>
        /// Set each time a position becomes the selected element; SetSelectedNode_Position reuses
        /// it only while its Parent is set.
        /// </summary>
        private StructurePosition m_lastPosition;
        /// <summary>
        /// True while refresh rebuilds the tree, so selection events raised by the newly built
        /// items are ignored and not fed back into m_root.
        /// </summary>
        private bool m_isRefreshing;
        private bool m_isImportAllowed;

        public ProjectExplorer(StructureData root)
        {
            m_root = root;

            // Gives RegisterName a scope on this control, so the tool bar can be found by the name
            // "TopToolBar".
            NameScope.SetNameScope(this, new NameScope());
            RegisterName("TopToolBar", m_toolBar);
            m_toolBar.Items.Add(createButton("+C", "New component", (s, e) => newComponent()));
            // Goes through executeNewPosition and not straight to newPosition, so a command the
            // program put into ToolBarCommands.NewPosition takes effect.
            m_toolBar.Items.Add(createButton("+P", "New position", (s, e) => executeNewPosition()));
            m_toolBar.Items.Add(createButton("X", "Delete", (s, e) => deleteSelected()));
            m_importButton = createButton("I", "Import", (s, e) => import());
            m_importButton.Visibility = Visibility.Collapsed;
            m_toolBar.Items.Add(m_importButton);

            DockPanel panel = new DockPanel();
            DockPanel.SetDock(m_toolBar, Dock.Top);
            panel.Children.Add(m_toolBar);
            panel.Children.Add(m_tree);
            Content = panel;

            CommandBindings.Add(new CommandBinding(ToolBarCommands.NewPosition, (s, e) => newPosition()));
            m_tree.SelectedItemChanged += OnTreeSelectedItemChanged;
            m_root.PropertyChanged += OnRootPropertyChanged;
            refresh();
        }

        /// <summary>
        /// The program's language command; the page that hosts the explorer listens to it.
        /// </summary>
        public ILanguageChangeCommand LanguageChangeCommand { get; set; }

        /// <summary>
        /// Shows the import button, which adds the positions of another project file.
        /// </summary>
        public bool IsImportAllowed
        {
            get { return m_isImportAllowed; }
            set
            {
                m_isImportAllowed = value;
                m_importButton.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Filter of the import file dialog.
        /// </summary>
        public string FilterForFileDialog { get; set; } = string.Empty;

        /// <summary>
        /// The checked positions of the project.
        /// </summary>
        public List<DataElement> CheckedDataElements
        {
            // Walks every position under RootComponent depth-first in list order and drops those
            // in m_unchecked. A position never shown also counts as checked, because only an
            // uncheck adds to the set.
            get { return positions(m_root.RootComponent).Where(p => !m_unchecked.Contains(p)).Cast<DataElement>().ToList(); }
        }

        public void SetSelectedNode_Project()
        {
            m_root.SelectedElement = m_root.Project;
        }

        /// <summary>
        /// Selects the position selected last, or else the first position.
        /// </summary>
        public void SetSelectedNode_Position()
        {
            // Falls back to the first position when none was remembered or the remembered one has
            // no Parent. With no positions at all, the selection stays as it is.
            StructurePosition position = m_lastPosition != null && m_lastPosition.Parent != null
                ? m_lastPosition
                : positions(m_root.RootComponent).FirstOrDefault();
            if (position != null)
                m_root.SelectedElement = position;
        }

        private static Button createButton(string content, string toolTip, RoutedEventHandler click)
        {
            Button button = new Button { Content = content, ToolTip = toolTip };
            button.Click += click;
            return button;
        }

        private static IEnumerable<StructurePosition> positions(StructureComponent component)
        {
            foreach (StructureElement element in component.List)
            {
                // Nested components are walked in place, so the order follows the tree from top to
                // bottom; elements of any other type are skipped.
                if (element is StructurePosition)
                    yield return (StructurePosition)element;
                else if (element is StructureComponent)
                    foreach (StructurePosition position in positions((StructureComponent)element))
                        yield return position;
            }
        }

        private void executeNewPosition()
        {
            // The program may have replaced the command; a routed one is handled here.
            RoutedCommand routed = ToolBarCommands.NewPosition as RoutedCommand;
            // A routed command is raised with this control as its target, so the CommandBinding
            // set up in the constructor handles it; any other ICommand is called directly with a
            // null parameter.
            if (routed != null)
                routed.Execute(null, this);
            else
                ToolBarCommands.NewPosition.Execute(null);
        }

        private void newPosition()
        {
            // Nothing is added while no template position is set; AddElement gets a Clone, so the
            // template itself never enters the tree.
            if (StructureComponent.SpecificationForNewPosition != null)
                m_root.AddElement(StructureComponent.SpecificationForNewPosition.Clone());
        }

        private void newComponent()
        {
            m_root.AddElement(new StructureComponent { Text = "Component" });
        }

        private void deleteSelected()
        {
            StructureElement element = m_root.SelectedElement;
            // An element without a Parent is not removed, and nothing is removed when no element
            // is selected.
            if (element != null && element.Parent != null)
                m_root.RemoveElement(element);
        }

        private void import()
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog { Filter = FilterForFileDialog };
            if (dialog.ShowDialog() == true)
                m_root.Import(dialog.FileName);
        }

        private void OnRootPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only positions are remembered, so selecting the project or a component keeps the
            // previous position.
            if (e.PropertyName == "SelectedElement" && m_root.SelectedElement is StructurePosition)
                m_lastPosition = (StructurePosition)m_root.SelectedElement;
            if (e.PropertyName == "RootComponent" || e.PropertyName == "SelectedElement")
                refresh();
        }

        private void OnTreeSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TreeViewItem item = e.NewValue as TreeViewItem;
            // Items may be reported while the tree is cleared and rebuilt; the flag and the null
            // check stop those from changing the data.
            if (m_isRefreshing || item == null)
                return;
            m_root.SelectedElement = (StructureElement)item.Tag;
            // A refused change keeps the old selection, so the tree shows it again.
            if (!ReferenceEquals(m_root.SelectedElement, item.Tag))
                refresh();
        }

        /// <summary>
        /// Rebuilds the tree from the data and marks the selected element.
        /// </summary>
        private void refresh()
        {
            m_isRefreshing = true;
            m_tree.Items.Clear();
            // The project node shows "Project" when its Text is null or empty, and all components
            // and positions hang under a fixed "Positions" node.
            m_tree.Items.Add(createItem(m_root.Project, string.IsNullOrEmpty(m_root.Project.Text) ? "Project" : m_root.Project.Text));
            m_tree.Items.Add(createItem(m_root.RootComponent, "Positions"));
            m_isRefreshing = false;
        }

        private TreeViewItem createItem(StructureElement element, string text)
        {
            TreeViewItem item = new TreeViewItem { Tag = element, IsExpanded = true };
            if (element is StructurePosition)
            {
                // The initial state is read from m_unchecked, so checks survive the rebuild on
                // each selection change; the handlers capture the element, not the item.
                CheckBox checkBox = new CheckBox { Content = text, IsChecked = !m_unchecked.Contains(element) };
                checkBox.Checked += (s, e) => m_unchecked.Remove(element);
                checkBox.Unchecked += (s, e) => m_unchecked.Add(element);
                item.Header = checkBox;
            }
            else
            {
                item.Header = text;
            }
            StructureComponent component = element as StructureComponent;
            if (component != null)
            {
                foreach (StructureElement child in component.List)
                    item.Items.Add(createItem(child, child.Text));
            }
            // The SelectedItemChanged this raises is ignored, because m_isRefreshing is still
            // true.
            item.IsSelected = ReferenceEquals(element, m_root.SelectedElement);
            return item;
        }
    }
}
