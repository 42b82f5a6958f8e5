using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using SellaVia.Data.Xml.Settings;

namespace SellaVia.Data
{
    /// <summary>
    /// The project root: the project header, the tree of components and positions under
    /// RootComponent, the selected element, and the project file (load, save, restoration).
    /// </summary>
    /// <remarks>
    /// File layout: root element named after DefaultFileExtension, a PROJECT element with the
    /// header and a CALCULATION_LIST with COMPONENT elements and one
    /// "{DefaultFileExtension}_CALCULATION" element per position. A position element carries its
    /// Text and its Type (resolved in the assembly given to the constructor) and holds the
    /// position's GetXMLValues. Numbers are written in the invariant culture.
    /// </remarks>
    public abstract class StructureData : INotifyPropertyChanged
    {
        private const string ProjectNode = ProjectFileNodes.Project;
        private const string ListNode = ProjectFileNodes.CalculationList;
        private const string ComponentNode = ProjectFileNodes.Component;

        private readonly Assembly m_assembly;
        private readonly string m_restorationDirectory;
        private StructureProject m_project = new StructureProject();
        private StructureComponent m_rootComponent = new StructureComponent();
        private StructureElement m_selectedElement;
        private bool m_changed;

        /// <param name="assembly">The assembly of the position types; its name also names the
        /// restoration files.</param>
        /// <param name="restorationDirectory">Folder of the restoration files; empty for the
        /// assembly's folder under the local application data.</param>
        protected StructureData(Assembly assembly, string restorationDirectory)
        {
            m_assembly = assembly;
            m_restorationDirectory = string.IsNullOrEmpty(restorationDirectory)
                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), assembly.GetName().Name, "Restoration")
                : restorationDirectory;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before the selection changes with a HandledEventArgs; Handled = true keeps the old
        /// selection.
        /// </summary>
        public event EventHandler SelectedElementChanging;

        public event EventHandler SelectedElementChanged;

        /// <summary>
        /// Raised after SelectedElementChanged when the selection moved to another kind of element
        /// (project, component, position).
        /// </summary>
        public event EventHandler SelectedElementTypeChanged;

        /// <summary>
        /// The project file extension, without the dot; it also names the XML elements.
        /// </summary>
        public string DefaultFileExtension { get; set; } = "DATA";

        public StructureProject Project
        {
            get { return m_project; }
        }

        public StructureComponent RootComponent
        {
            get { return m_rootComponent; }
        }

        /// <summary>
        /// The selected element. Setting it asks SelectedElementChanging first.
        /// </summary>
        public StructureElement SelectedElement
        {
            get { return m_selectedElement; }
            set
            {
                if (ReferenceEquals(value, m_selectedElement))
                    return;
                HandledEventArgs e = new HandledEventArgs();
                if (SelectedElementChanging != null)
                    SelectedElementChanging(this, e);
                if (!e.Handled)
                    select(value);
            }
        }

        /// <summary>
        /// The selected component, or the component of the selected position; otherwise the root
        /// component.
        /// </summary>
        public StructureComponent CurrentComponent
        {
            get
            {
                if (m_selectedElement is StructureComponent)
                    return (StructureComponent)m_selectedElement;
                if (m_selectedElement is StructurePosition && m_selectedElement.Parent != null)
                    return m_selectedElement.Parent;
                return m_rootComponent;
            }
        }

        /// <summary>
        /// True after the tree was changed through this object, until it is set to false.
        /// </summary>
        public virtual bool Changed
        {
            get { return m_changed; }
            set
            {
                if (m_changed != value)
                {
                    m_changed = value;
                    firePropertyChanged("Changed");
                }
            }
        }

        /// <summary>
        /// The restoration files left by SaveRestoration, newest first.
        /// </summary>
        public FileInfo[] RestorationFiles
        {
            get
            {
                DirectoryInfo directory = new DirectoryInfo(m_restorationDirectory);
                if (!directory.Exists)
                    return new FileInfo[0];
                return directory.GetFiles(restorationFilePrefix + "*." + DefaultFileExtension)
                    .OrderByDescending(f => f.LastWriteTimeUtc).ToArray();
            }
        }

        private string restorationFilePrefix
        {
            get { return m_assembly.GetName().Name + "_Restoration_"; }
        }

        private string positionNode
        {
            get { return DefaultFileExtension.ToUpperInvariant() + "_CALCULATION"; }
        }

        /// <summary>
        /// Empties the project: new header, empty root component, nothing selected.
        /// </summary>
        public void Clear()
        {
            m_project = new StructureProject();
            m_rootComponent = new StructureComponent();
            select(null);
            firePropertyChanged("RootComponent");
        }

        /// <summary>
        /// Adds the element to the current component and selects it.
        /// </summary>
        public StructureElement AddElement(StructureElement element)
        {
            return AddElement(element, true);
        }

        /// <summary>
        /// Adds the element to the current component; doSelect makes it the selected element.
        /// Returns the added element.
        /// </summary>
        public StructureElement AddElement(StructureElement element, bool doSelect)
        {
            StructureComponent component = CurrentComponent;
            element.Parent = component;
            component.List.Add(element);
            Changed = true;
            firePropertyChanged("RootComponent");
            if (doSelect)
                select(element);
            return element;
        }

        /// <summary>
        /// Puts newElement in the place of oldElement; select makes it the selected element.
        /// Returns newElement.
        /// </summary>
        public StructureElement ReplaceElement(StructureElement oldElement, StructureElement newElement, bool select)
        {
            StructureComponent component = oldElement.Parent ?? m_rootComponent;
            int index = component.List.FindIndex(e => ReferenceEquals(e, oldElement));
            component.List[index] = newElement;
            newElement.Parent = component;
            oldElement.Parent = null;
            Changed = true;
            firePropertyChanged("RootComponent");
            if (select || ReferenceEquals(m_selectedElement, oldElement))
                this.select(newElement);
            return newElement;
        }

        /// <summary>
        /// Removes the element from its component; a removed selection selects that component.
        /// </summary>
        public void RemoveElement(StructureElement element)
        {
            StructureComponent component = element.Parent ?? m_rootComponent;
            component.List.Remove(element);
            element.Parent = null;
            Changed = true;
            firePropertyChanged("RootComponent");
            if (ReferenceEquals(m_selectedElement, element))
                select(component);
        }

        /// <summary>
        /// The position of the current component with the given text, or null.
        /// </summary>
        public StructureElement CurrentComponentContains(string text)
        {
            return CurrentComponent.List.OfType<StructurePosition>().FirstOrDefault(p => p.Text == text);
        }

        /// <summary>
        /// The whole project as XML text.
        /// </summary>
        public virtual string GetXML()
        {
            return invariant(() =>
            {
                MemoryStream stream = new MemoryStream();
                using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) }))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement(DefaultFileExtension.ToUpperInvariant());
                    writer.WriteAttributeString("Program", m_assembly.GetName().Name);
                    writer.WriteAttributeString("Version", m_assembly.GetName().Version.ToString());
                    writeProject(writer);
                    writer.WriteStartElement(ListNode);
                    foreach (StructureElement element in m_rootComponent.List)
                        writeElement(writer, element);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            });
        }

        /// <summary>
        /// The XML of one position (or other values) as it stands in the project file; empty for
        /// null.
        /// </summary>
        public string GetDataXML(IDataXMLValues values)
        {
            if (values == null)
                return string.Empty;
            return invariant(() =>
            {
                StringBuilder builder = new StringBuilder();
                using (XmlWriter writer = XmlWriter.Create(builder, new XmlWriterSettings { OmitXmlDeclaration = true, ConformanceLevel = ConformanceLevel.Fragment }))
                {
                    writeValues(writer, values);
                }
                return builder.ToString();
            });
        }

        /// <summary>
        /// Writes the project to the file.
        /// </summary>
        public void Save(string fileName)
        {
            File.WriteAllText(fileName, GetXML(), Encoding.UTF8);
        }

        /// <summary>
        /// Reads the project from the file and selects its first position. A file that cannot be
        /// read throws and leaves the current project as it was.
        /// </summary>
        public void Load(string fileName)
        {
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            XmlElement root = document.DocumentElement;
            XmlNode list = root.SelectSingleNode(ListNode);
            if (list == null)
                throw new InvalidDataException(string.Format("{0}: {1} is missing.", fileName, ListNode));

            StructureProject project = new StructureProject();
            StructureComponent rootComponent = new StructureComponent();
            invariant(() =>
            {
                readProject(root.SelectSingleNode(ProjectNode), project);
                readList(list, rootComponent);
                return 0;
            });

            m_project = project;
            m_rootComponent = rootComponent;
            firePropertyChanged("RootComponent");
            select(firstPosition(rootComponent));
        }

        /// <summary>
        /// Saves the project to a new restoration file (after a crash), found at the next start
        /// through RestorationFiles.
        /// </summary>
        public void SaveRestoration()
        {
            Directory.CreateDirectory(m_restorationDirectory);
            string fileName = string.Format("{0}{1:yyyyMMddHHmmssfff}.{2}", restorationFilePrefix, DateTime.Now, DefaultFileExtension);
            Save(Path.Combine(m_restorationDirectory, fileName));
        }

        /// <summary>
        /// Loads a restoration file; the restoration files are deleted afterwards, so they are
        /// offered only once.
        /// </summary>
        public void LoadRestoration(string fileName)
        {
            Load(fileName);
            foreach (FileInfo file in RestorationFiles)
                file.Delete();
        }

        /// <summary>
        /// Adds the components and positions of a project file to the current component.
        /// </summary>
        public void Import(string fileName)
        {
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            StructureComponent imported = new StructureComponent();
            invariant(() =>
            {
                readList(document.DocumentElement.SelectSingleNode(ListNode), imported);
                return 0;
            });
            StructureComponent component = CurrentComponent;
            foreach (StructureElement element in imported.List)
            {
                element.Parent = component;
                component.List.Add(element);
            }
            Changed = true;
            firePropertyChanged("RootComponent");
        }

        protected void firePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Sets the selection without asking SelectedElementChanging.
        /// </summary>
        private void select(StructureElement element)
        {
            Type oldKind = kindOf(m_selectedElement);
            m_selectedElement = element;
            if (SelectedElementChanged != null)
                SelectedElementChanged(this, EventArgs.Empty);
            if (kindOf(element) != oldKind && SelectedElementTypeChanged != null)
                SelectedElementTypeChanged(this, EventArgs.Empty);
            firePropertyChanged("SelectedElement");
        }

        private static Type kindOf(StructureElement element)
        {
            if (element is StructureProject)
                return typeof(StructureProject);
            if (element is StructureComponent)
                return typeof(StructureComponent);
            return typeof(StructurePosition);
        }

        private static StructurePosition firstPosition(StructureComponent component)
        {
            foreach (StructureElement element in component.List)
            {
                StructurePosition position = element as StructurePosition ?? (element is StructureComponent ? firstPosition((StructureComponent)element) : null);
                if (position != null)
                    return position;
            }
            return null;
        }

        private void writeProject(XmlWriter writer)
        {
            writer.WriteStartElement(ProjectNode);
            writer.WriteAttributeString("Text", m_project.Text);
            writer.WriteAttributeString("PrNr", m_project.PrNr);
            for (int i = 0; i < m_project.BP.Length; i++)
                writer.WriteAttributeString("BP" + i, m_project.BP[i]);
            for (int i = 0; i < m_project.Adr.Length; i++)
                writer.WriteAttributeString("Adr" + i, m_project.Adr[i]);
            writer.WriteEndElement();
        }

        private void writeElement(XmlWriter writer, StructureElement element)
        {
            StructureComponent component = element as StructureComponent;
            if (component != null)
            {
                writer.WriteStartElement(ComponentNode);
                writer.WriteAttributeString("Text", component.Text);
                writer.WriteAttributeString("Comment", component.Comment);
                foreach (StructureElement child in component.List)
                    writeElement(writer, child);
                writer.WriteEndElement();
            }
            else if (element is IDataXMLValues)
            {
                writeValues(writer, (IDataXMLValues)element);
            }
        }

        private void writeValues(XmlWriter writer, IDataXMLValues values)
        {
            writer.WriteStartElement(positionNode);
            if (values is DataElement)
                writer.WriteAttributeString("Text", ((DataElement)values).Text);
            writer.WriteAttributeString("Type", values.GetType().FullName);
            writer.WriteRaw(values.GetXMLValues());
            writer.WriteEndElement();
        }

        private static void readProject(XmlNode node, StructureProject project)
        {
            if (node == null)
                return;
            project.Text = attribute(node, "Text");
            project.PrNr = attribute(node, "PrNr");
            for (int i = 0; i < project.BP.Length; i++)
                project.BP[i] = attribute(node, "BP" + i);
            for (int i = 0; i < project.Adr.Length; i++)
                project.Adr[i] = attribute(node, "Adr" + i);
        }

        private void readList(XmlNode list, StructureComponent component)
        {
            foreach (XmlNode node in list.ChildNodes)
            {
                StructureElement element = null;
                if (node.Name == ComponentNode)
                {
                    StructureComponent child = new StructureComponent { Text = attribute(node, "Text"), Comment = attribute(node, "Comment") };
                    readList(node, child);
                    element = child;
                }
                else if (node.Name == positionNode)
                {
                    Type type = m_assembly.GetType(attribute(node, "Type"), true);
                    StructurePosition position = (StructurePosition)Activator.CreateInstance(type, true);
                    position.SetXMLValues(node);
                    position.Text = attribute(node, "Text");
                    element = position;
                }
                if (element != null)
                {
                    element.Parent = component;
                    component.List.Add(element);
                }
            }
        }

        private static string attribute(XmlNode node, string name)
        {
            XmlAttribute attribute = node.Attributes[name];
            return attribute == null ? string.Empty : attribute.Value;
        }

        /// <summary>
        /// Runs the function with the invariant culture, as the XML holds culture-invariant numbers.
        /// </summary>
        private static T invariant<T>(Func<T> function)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                return function();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
