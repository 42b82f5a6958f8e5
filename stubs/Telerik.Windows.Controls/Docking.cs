// Stand-in for Telerik UI for WPF (commercial, not served): RadDocking, RadSplitContainer,
// RadPaneGroup and RadPane as 061 (VALDEZO.Windows.Docking) and 001 call them: Panes, the
// SerializationTag attached property, Header/Content/IsHidden, and SaveLayout/LoadLayout, which
// write and read the layout XML for real. No dragging or floating: split containers are docked
// round a document host and show their groups; a group shows its panes as tabs.
//
// Layout XML (as SaveLayout writes and LoadLayout reads it):
// <RadDocking>
//   <DocumentHost>
//     <RadSplitContainer Orientation="Horizontal"> <Items> ...groups or containers... </Items> </RadSplitContainer>
//   </DocumentHost>
//   <SplitContainers>
//     <RadSplitContainer Dock="DockedLeft" Orientation="Vertical" Width="300">
//       <Items>
//         <RadPaneGroup SelectedIndex="0">
//           <Items> <RadPane SerializationTag="INPUT" Header="Input" IsHidden="False" /> </Items>
//         </RadPaneGroup>
//       </Items>
//     </RadSplitContainer>
//   </SplitContainers>
// </RadDocking>
namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Collections.ObjectModel;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Markup;
    using System.Xml.Linq;

    /// <summary>
    /// Where a split container is docked.
    /// </summary>
    public enum DockState
    {
        DockedLeft,
        DockedRight,
        DockedTop,
        DockedBottom
    }

    /// <summary>
    /// The docking area: split containers docked round a document host.
    /// </summary>
    [ContentProperty("Items")]
    public class RadDocking : ContentControl
    {
        /// <summary>Identifies the SerializationTag attached property (the pane's name in the layout).</summary>
        public static readonly DependencyProperty SerializationTagProperty = DependencyProperty.RegisterAttached(
            "SerializationTag", typeof(string), typeof(RadDocking), new PropertyMetadata(string.Empty));

        /// <summary>Identifies the <see cref="DocumentHost"/> property.</summary>
        public static readonly DependencyProperty DocumentHostProperty = DependencyProperty.Register(
            "DocumentHost", typeof(object), typeof(RadDocking), new PropertyMetadata(null, (d, e) => ((RadDocking)d).Arrange()));

        private readonly DockPanel m_panel = new DockPanel { LastChildFill = true };

        /// <summary>Initializes an empty docking area.</summary>
        public RadDocking()
        {
            this.Items = new ObservableCollection<RadSplitContainer>();
            this.Items.CollectionChanged += (s, e) => this.Arrange();
            this.Content = this.m_panel;
        }

        /// <summary>Gets the docked split containers.</summary>
        public ObservableCollection<RadSplitContainer> Items { get; private set; }

        /// <summary>Gets or sets what fills the middle (usually a split container).</summary>
        public object DocumentHost
        {
            get { return this.GetValue(DocumentHostProperty); }
            set { this.SetValue(DocumentHostProperty, value); }
        }

        /// <summary>Gets every pane of the docking, hidden ones included.</summary>
        public IEnumerable<RadPane> Panes
        {
            get
            {
                var containers = this.Items.ToList();
                if (this.DocumentHost is RadSplitContainer)
                {
                    containers.Add((RadSplitContainer)this.DocumentHost);
                }

                return containers.SelectMany(c => c.Panes).ToList();
            }
        }

        /// <summary>Gets the name of <paramref name="element"/> in the layout.</summary>
        public static string GetSerializationTag(DependencyObject element)
        {
            return (string)element.GetValue(SerializationTagProperty);
        }

        /// <summary>Sets the name of <paramref name="element"/> in the layout.</summary>
        public static void SetSerializationTag(DependencyObject element, string value)
        {
            element.SetValue(SerializationTagProperty, value);
        }

        /// <summary>
        /// Writes the layout (containers, groups and the panes' tags, headers and hidden state) as XML.
        /// The stream is left open.
        /// </summary>
        public void SaveLayout(Stream destination)
        {
            var documentHost = new XElement("DocumentHost");
            if (this.DocumentHost is RadSplitContainer)
            {
                documentHost.Add(((RadSplitContainer)this.DocumentHost).ToXml());
            }

            var root = new XElement(
                "RadDocking",
                documentHost,
                new XElement("SplitContainers", this.Items.Select(c => c.ToXml())));

            var settings = new System.Xml.XmlWriterSettings { Indent = true, CloseOutput = false };
            using (var writer = System.Xml.XmlWriter.Create(destination, settings))
            {
                new XDocument(root).Save(writer);
            }
        }

        /// <summary>
        /// Rebuilds the layout from XML written by <see cref="SaveLayout"/>. A pane whose tag is
        /// already in the docking is moved (with its content); other tags get new, empty panes.
        /// Panes not named in the layout leave the docking. The stream is left open.
        /// </summary>
        public void LoadLayout(Stream source)
        {
            var root = XDocument.Load(source).Root;
            var existing = new Dictionary<string, RadPane>();
            foreach (var pane in this.Panes)
            {
                var tag = GetSerializationTag(pane);
                if (!string.IsNullOrEmpty(tag) && !existing.ContainsKey(tag))
                {
                    existing.Add(tag, pane);
                }

                pane.RemoveFromGroup();
            }

            this.Items.Clear();
            this.DocumentHost = null;

            var documentHost = root.Element("DocumentHost");
            var hostContainer = documentHost == null ? null : documentHost.Element("RadSplitContainer");
            if (hostContainer != null)
            {
                this.DocumentHost = RadSplitContainer.FromXml(hostContainer, existing);
            }

            var containers = root.Element("SplitContainers");
            if (containers != null)
            {
                foreach (var element in containers.Elements("RadSplitContainer"))
                {
                    this.Items.Add(RadSplitContainer.FromXml(element, existing));
                }
            }
        }

        /// <summary>
        /// Lays the containers out round the document host.
        /// </summary>
        private void Arrange()
        {
            this.m_panel.Children.Clear();
            foreach (var container in this.Items)
            {
                DockPanel.SetDock(container, ToDock(container.InitialPosition));
                this.m_panel.Children.Add(container);
            }

            var host = this.DocumentHost as UIElement;
            if (host != null)
            {
                this.m_panel.Children.Add(host);
            }
        }

        private static Dock ToDock(DockState state)
        {
            switch (state)
            {
                case DockState.DockedRight:
                    return Dock.Right;
                case DockState.DockedTop:
                    return Dock.Top;
                case DockState.DockedBottom:
                    return Dock.Bottom;
                default:
                    return Dock.Left;
            }
        }
    }

    /// <summary>
    /// A row or column of pane groups (or of nested split containers).
    /// </summary>
    public class RadSplitContainer : ItemsControl
    {
        /// <summary>Identifies the <see cref="Orientation"/> property.</summary>
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
            "Orientation", typeof(Orientation), typeof(RadSplitContainer), new PropertyMetadata(Orientation.Horizontal));

        /// <summary>Identifies the <see cref="InitialPosition"/> property.</summary>
        public static readonly DependencyProperty InitialPositionProperty = DependencyProperty.Register(
            "InitialPosition", typeof(DockState), typeof(RadSplitContainer), new PropertyMetadata(DockState.DockedLeft));

        /// <summary>Initializes an empty container.</summary>
        public RadSplitContainer()
        {
            var panel = new FrameworkElementFactory(typeof(UniformGrid));
            panel.SetBinding(UniformGrid.RowsProperty, new Binding("Orientation")
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(RadSplitContainer), 1),
                Converter = new OrientationToCountConverter(Orientation.Vertical)
            });
            panel.SetBinding(UniformGrid.ColumnsProperty, new Binding("Orientation")
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(RadSplitContainer), 1),
                Converter = new OrientationToCountConverter(Orientation.Horizontal)
            });
            this.ItemsPanel = new ItemsPanelTemplate(panel);
        }

        /// <summary>Gets or sets the direction the items are laid out in.</summary>
        public Orientation Orientation
        {
            get { return (Orientation)this.GetValue(OrientationProperty); }
            set { this.SetValue(OrientationProperty, value); }
        }

        /// <summary>Gets or sets where the container is docked.</summary>
        public DockState InitialPosition
        {
            get { return (DockState)this.GetValue(InitialPositionProperty); }
            set { this.SetValue(InitialPositionProperty, value); }
        }

        internal IEnumerable<RadPane> Panes
        {
            get
            {
                foreach (var item in this.Items)
                {
                    var group = item as RadPaneGroup;
                    var container = item as RadSplitContainer;
                    var panes = group != null ? group.Items.OfType<RadPane>() : container != null ? container.Panes : Enumerable.Empty<RadPane>();
                    foreach (var pane in panes)
                    {
                        yield return pane;
                    }
                }
            }
        }

        internal XElement ToXml()
        {
            var element = new XElement(
                "RadSplitContainer",
                new XAttribute("Dock", this.InitialPosition),
                new XAttribute("Orientation", this.Orientation));
            if (!double.IsNaN(this.Width))
            {
                element.Add(new XAttribute("Width", this.Width.ToString(CultureInfo.InvariantCulture)));
            }

            if (!double.IsNaN(this.Height))
            {
                element.Add(new XAttribute("Height", this.Height.ToString(CultureInfo.InvariantCulture)));
            }

            element.Add(new XElement("Items", this.Items.OfType<FrameworkElement>().Select(i =>
                i is RadPaneGroup ? ((RadPaneGroup)i).ToXml() : ((RadSplitContainer)i).ToXml())));
            return element;
        }

        internal static RadSplitContainer FromXml(XElement element, IDictionary<string, RadPane> existing)
        {
            var container = new RadSplitContainer();
            var dock = (string)element.Attribute("Dock");
            if (dock != null)
            {
                container.InitialPosition = (DockState)Enum.Parse(typeof(DockState), dock);
            }

            var orientation = (string)element.Attribute("Orientation");
            if (orientation != null)
            {
                container.Orientation = (Orientation)Enum.Parse(typeof(Orientation), orientation);
            }

            var width = (string)element.Attribute("Width");
            if (width != null)
            {
                container.Width = double.Parse(width, CultureInfo.InvariantCulture);
            }

            var height = (string)element.Attribute("Height");
            if (height != null)
            {
                container.Height = double.Parse(height, CultureInfo.InvariantCulture);
            }

            var items = element.Element("Items");
            if (items != null)
            {
                foreach (var item in items.Elements())
                {
                    if (item.Name == "RadPaneGroup")
                    {
                        container.Items.Add(RadPaneGroup.FromXml(item, existing));
                    }
                    else if (item.Name == "RadSplitContainer")
                    {
                        container.Items.Add(FromXml(item, existing));
                    }
                }
            }

            return container;
        }

        /// <summary>1 when the orientation is the given one, else 0 (automatic).</summary>
        private sealed class OrientationToCountConverter : IValueConverter
        {
            private readonly Orientation m_orientation;

            public OrientationToCountConverter(Orientation orientation)
            {
                this.m_orientation = orientation;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return Equals(value, this.m_orientation) ? 0 : 1;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }
    }

    /// <summary>
    /// Panes shown as tabs in one place.
    /// </summary>
    public class RadPaneGroup : TabControl
    {
        internal XElement ToXml()
        {
            return new XElement(
                "RadPaneGroup",
                new XAttribute("SelectedIndex", this.SelectedIndex),
                new XElement("Items", this.Items.OfType<RadPane>().Select(p => p.ToXml())));
        }

        internal static RadPaneGroup FromXml(XElement element, IDictionary<string, RadPane> existing)
        {
            var group = new RadPaneGroup();
            var items = element.Element("Items");
            if (items != null)
            {
                foreach (var item in items.Elements("RadPane"))
                {
                    group.Items.Add(RadPane.FromXml(item, existing));
                }
            }

            var selectedIndex = (string)element.Attribute("SelectedIndex");
            if (selectedIndex != null)
            {
                group.SelectedIndex = int.Parse(selectedIndex, CultureInfo.InvariantCulture);
            }

            group.UpdateVisibility();
            return group;
        }

        /// <summary>
        /// Hides the group when all its panes are hidden, and keeps a shown pane selected.
        /// </summary>
        internal void UpdateVisibility()
        {
            var shown = this.Items.OfType<RadPane>().Where(p => !p.IsHidden).ToList();
            this.Visibility = shown.Count == 0 ? Visibility.Collapsed : Visibility.Visible;
            if (shown.Count > 0 && (this.SelectedItem == null || ((RadPane)this.SelectedItem).IsHidden))
            {
                this.SelectedItem = shown[0];
            }
        }
    }

    /// <summary>
    /// A dockable pane: a header and content, shown as a tab of its group.
    /// </summary>
    public class RadPane : TabItem
    {
        /// <summary>Identifies the <see cref="IsHidden"/> property.</summary>
        public static readonly DependencyProperty IsHiddenProperty = DependencyProperty.Register(
            "IsHidden", typeof(bool), typeof(RadPane), new PropertyMetadata(false, OnIsHiddenChanged));

        /// <summary>Gets or sets whether the pane is closed (it stays in the docking and can be shown again).</summary>
        public bool IsHidden
        {
            get { return (bool)this.GetValue(IsHiddenProperty); }
            set { this.SetValue(IsHiddenProperty, value); }
        }

        internal void RemoveFromGroup()
        {
            var group = ItemsControl.ItemsControlFromItemContainer(this) as RadPaneGroup ?? this.Parent as RadPaneGroup;
            if (group != null)
            {
                group.Items.Remove(this);
            }
        }

        internal XElement ToXml()
        {
            var element = new XElement(
                "RadPane",
                new XAttribute("SerializationTag", RadDocking.GetSerializationTag(this) ?? string.Empty),
                new XAttribute("IsHidden", this.IsHidden));
            if (this.Header is string)
            {
                element.Add(new XAttribute("Header", this.Header));
            }

            return element;
        }

        internal static RadPane FromXml(XElement element, IDictionary<string, RadPane> existing)
        {
            var tag = (string)element.Attribute("SerializationTag") ?? string.Empty;
            RadPane pane;
            if (!existing.TryGetValue(tag, out pane))
            {
                pane = new RadPane();
                RadDocking.SetSerializationTag(pane, tag);
            }
            else
            {
                existing.Remove(tag);
            }

            var header = (string)element.Attribute("Header");
            if (header != null)
            {
                pane.Header = header;
            }

            var hidden = (string)element.Attribute("IsHidden");
            pane.IsHidden = hidden != null && bool.Parse(hidden);
            return pane;
        }

        private static void OnIsHiddenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var pane = (RadPane)d;
            pane.Visibility = (bool)e.NewValue ? Visibility.Collapsed : Visibility.Visible;
            var group = ItemsControl.ItemsControlFromItemContainer(pane) as RadPaneGroup ?? pane.Parent as RadPaneGroup;
            if (group != null)
            {
                group.UpdateVisibility();
            }
        }
    }
}

namespace Telerik.Windows.Controls.Docking
{
    using System.Windows;

    /// <summary>
    /// A floating window that holds panes torn off the docking.
    /// </summary>
    public class ToolWindow : Window
    {
        /// <summary>Initializes a tool window.</summary>
        public ToolWindow()
        {
            this.WindowStyle = WindowStyle.ToolWindow;
            this.ShowInTaskbar = false;
        }
    }

    /// <summary>
    /// Creates the items the docking makes itself (its tool windows); subclass to change them.
    /// </summary>
    public class DefaultGeneratedItemsFactory
    {
        /// <summary>Creates a tool window for floating panes.</summary>
        public virtual ToolWindow CreateToolWindow()
        {
            return new ToolWindow();
        }
    }
}
