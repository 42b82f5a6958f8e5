// Stand-in for devDept Eyeshot (commercial CAD engine, not served): the devDept.Eyeshot viewport
// (Model, Environment), its collections (entities, labels, layers, blocks, materials, text styles),
// toolbar, icons, camera and work units, as 013's View3D code calls them. The viewport is a plain
// WPF control that keeps the scene and runs work units, but draws nothing: RenderToBitmap gives a
// blank bitmap of the asked size.
namespace devDept.Eyeshot
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using devDept.Eyeshot.Entities;
    using devDept.Eyeshot.Labels;
    using devDept.Graphics;

    /// <summary>The interactive action the viewport is doing.</summary>
    public enum actionType
    {
        None,
        SelectByPick,
        SelectByBox,
        Zoom,
        Pan,
        Rotate,
        ZoomWindow
    }

    /// <summary>A standard view direction.</summary>
    public enum viewType
    {
        Top,
        Bottom,
        Front,
        Rear,
        Left,
        Right,
        Isometric,
        Dimetric,
        Trimetric,
        Other
    }

    /// <summary>The graphics renderer.</summary>
    public enum rendererType
    {
        Native,
        OpenGL,
        Direct3D
    }

    /// <summary>When silhouettes are drawn.</summary>
    public enum silhouettesDrawingType
    {
        None,
        LastFrame,
        Always,
        Never
    }

    /// <summary>A drawing layer.</summary>
    public class Layer
    {
        /// <summary>Initializes a visible layer.</summary>
        public Layer(string name, System.Drawing.Color color)
        {
            this.Name = name;
            this.Color = color;
            this.Visible = true;
        }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the colour of entities coloured by layer.</summary>
        public System.Drawing.Color Color { get; set; }

        /// <summary>Gets or sets whether the layer's entities are shown.</summary>
        public bool Visible { get; set; }
    }

    /// <summary>A material (colours and an optional texture).</summary>
    public class Material
    {
        /// <summary>Initializes a material of one colour.</summary>
        public Material(string name, System.Drawing.Color color)
        {
            this.Name = name;
            this.Ambient = color;
            this.Diffuse = color;
        }

        /// <summary>Initializes a material with ambient and diffuse colours and a texture.</summary>
        public Material(string name, System.Drawing.Color ambient, System.Drawing.Color diffuse, float reflectivity, float transparency, System.Drawing.Bitmap texture)
        {
            this.Name = name;
            this.Ambient = ambient;
            this.Diffuse = diffuse;
            this.Texture = texture;
        }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the ambient colour.</summary>
        public System.Drawing.Color Ambient { get; set; }

        /// <summary>Gets or sets the diffuse colour.</summary>
        public System.Drawing.Color Diffuse { get; set; }

        /// <summary>Gets or sets the density.</summary>
        public double Density { get; set; }

        /// <summary>Gets the texture.</summary>
        public System.Drawing.Bitmap Texture { get; private set; }
    }

    /// <summary>A named group of entities, placed by block references.</summary>
    public class Block
    {
        /// <summary>Initializes an empty block.</summary>
        public Block(string name)
        {
            this.Name = name;
            this.Entities = new EntityList();
        }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets the entities of the block.</summary>
        public EntityList Entities { get; private set; }
    }

    /// <summary>A text style.</summary>
    public class TextStyle
    {
        /// <summary>Initializes a text style.</summary>
        public TextStyle(string name, string fontFamilyName, System.Drawing.FontStyle fontStyle)
        {
            this.Name = name;
            this.FontFamilyName = fontFamilyName;
        }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the font family.</summary>
        public string FontFamilyName { get; set; }
    }

    /// <summary>A camera position of a viewport.</summary>
    public class Camera
    {
        internal System.Drawing.Size Size { get; set; }
    }

    /// <summary>The entities of a scene.</summary>
    public class EntityList : List<Entity>
    {
        /// <summary>Unselects all entities.</summary>
        public void ClearSelection()
        {
            this.ForEach(e => e.Selected = false);
        }
    }

    /// <summary>The labels of a scene.</summary>
    public class LabelList : List<devDept.Eyeshot.Labels.Label>
    {
        /// <summary>Unselects all labels.</summary>
        public void ClearSelection()
        {
            this.ForEach(l => l.Selected = false);
        }

        /// <summary>Rebuilds the labels' drawing data (nothing to rebuild here).</summary>
        public void Regen()
        {
        }
    }

    /// <summary>A collection whose items are also found by name.</summary>
    public class NamedCollection<T> : Collection<T>
    {
        private readonly Func<T, string> m_name;

        internal NamedCollection(Func<T, string> name)
        {
            this.m_name = name;
        }

        /// <summary>Gets the item named <paramref name="name"/>.</summary>
        public T this[string name]
        {
            get { return this.First(i => string.Equals(this.m_name(i), name, StringComparison.OrdinalIgnoreCase)); }
        }

        /// <summary>Gets whether an item is named <paramref name="name"/>.</summary>
        public bool Contains(string name)
        {
            return this.Any(i => string.Equals(this.m_name(i), name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Removes the item named <paramref name="name"/>; returns whether there was one.</summary>
        public bool Remove(string name)
        {
            var item = this.FirstOrDefault(i => string.Equals(this.m_name(i), name, StringComparison.OrdinalIgnoreCase));
            return item != null && this.Remove(item);
        }
    }

    /// <summary>The layers of a scene.</summary>
    public class LayerKeyedCollection : NamedCollection<Layer>
    {
        internal LayerKeyedCollection()
            : base(l => l.Name)
        {
        }

        /// <summary>Shows the layer named <paramref name="name"/>.</summary>
        public void TurnOn(string name)
        {
            if (this.Contains(name))
            {
                this[name].Visible = true;
            }
        }

        /// <summary>Hides the layer named <paramref name="name"/>.</summary>
        public void TurnOff(string name)
        {
            if (this.Contains(name))
            {
                this[name].Visible = false;
            }
        }

        /// <summary>Shows all layers.</summary>
        public void TurnAllOn()
        {
            foreach (var layer in this)
            {
                layer.Visible = true;
            }
        }

        /// <summary>Hides all layers.</summary>
        public void TurnAllOff()
        {
            foreach (var layer in this)
            {
                layer.Visible = false;
            }
        }
    }

    /// <summary>The blocks of a scene.</summary>
    public class BlockKeyedCollection : NamedCollection<Block>
    {
        internal BlockKeyedCollection()
            : base(b => b.Name)
        {
        }
    }

    /// <summary>The materials of a scene.</summary>
    public class MaterialKeyedCollection : NamedCollection<Material>
    {
        internal MaterialKeyedCollection()
            : base(m => m.Name)
        {
        }
    }

    /// <summary>The text styles of a scene.</summary>
    public class TextStyleKeyedCollection : NamedCollection<TextStyle>
    {
        internal TextStyleKeyedCollection()
            : base(t => t.Name)
        {
        }
    }

    /// <summary>The line types (dash patterns) of a scene.</summary>
    public class LineTypeKeyedCollection : Dictionary<string, float[]>
    {
    }

    /// <summary>
    /// A work unit run by <see cref="Environment.DoWork"/>: DoWork on a background worker, then
    /// WorkCompleted with the environment.
    /// </summary>
    public abstract class WorkUnit
    {
        /// <summary>Runs the work (off the UI thread when started by a viewport).</summary>
        protected abstract void DoWork(BackgroundWorker worker, DoWorkEventArgs doWorkEventArgs);

        /// <summary>Hands the result to <paramref name="environment"/>.</summary>
        protected virtual void WorkCompleted(Environment environment)
        {
        }

        /// <summary>Runs the work on the calling thread.</summary>
        public void DoWork()
        {
            this.DoWork(new BackgroundWorker(), new DoWorkEventArgs(null));
        }

        internal void Run(Environment environment)
        {
            var worker = new BackgroundWorker();
            worker.DoWork += (s, e) => this.DoWork(worker, e);
            worker.RunWorkerCompleted += (s, e) =>
            {
                environment.IsBusy = false;
                if (e.Error == null)
                {
                    this.WorkCompleted(environment);
                }
            };
            environment.IsBusy = true;
            worker.RunWorkerAsync();
        }
    }

    /// <summary>
    /// A scene: entities, labels, layers, blocks, materials and text styles.
    /// </summary>
    public class Environment : Control, IDisposable
    {
        /// <summary>Initializes an empty scene.</summary>
        public Environment()
        {
            this.Entities = new EntityList();
            this.Labels = new LabelList();
            this.Layers = new LayerKeyedCollection();
            this.Blocks = new BlockKeyedCollection();
            this.Materials = new MaterialKeyedCollection();
            this.TextStyles = new TextStyleKeyedCollection();
            this.LineTypes = new LineTypeKeyedCollection();
        }

        /// <summary>Gets the entities.</summary>
        public EntityList Entities { get; private set; }

        /// <summary>Gets the labels.</summary>
        public LabelList Labels { get; private set; }

        /// <summary>Gets the layers.</summary>
        public LayerKeyedCollection Layers { get; private set; }

        /// <summary>Gets the blocks.</summary>
        public BlockKeyedCollection Blocks { get; private set; }

        /// <summary>Gets the materials.</summary>
        public MaterialKeyedCollection Materials { get; private set; }

        /// <summary>Gets the text styles.</summary>
        public TextStyleKeyedCollection TextStyles { get; private set; }

        /// <summary>Gets the line types.</summary>
        public LineTypeKeyedCollection LineTypes { get; private set; }

        /// <summary>Gets whether a work unit is running.</summary>
        public bool IsBusy { get; internal set; }

        /// <summary>Runs <paramref name="workUnit"/> in the background, then hands it this scene.</summary>
        public void DoWork(WorkUnit workUnit)
        {
            workUnit.Run(this);
        }

        /// <summary>Releases the scene.</summary>
        public virtual void Dispose()
        {
            this.Entities.Clear();
            this.Labels.Clear();
        }
    }

    /// <summary>
    /// The 3D viewport control (no drawing in this stand-in).
    /// </summary>
    public class Model : Environment
    {
        private readonly CoordinateSystemIcon m_coordinateSystemIcon = new CoordinateSystemIcon();
        private readonly ViewCubeIcon m_viewCubeIcon = new ViewCubeIcon();
        private readonly ToolBar m_defaultToolBar = new ToolBar();

        /// <summary>Initializes a viewport.</summary>
        public Model()
        {
            this.Viewports = new ViewportList();
            this.Rendered = new DisplayModeSettingsRendered();
            this.ProgressBar = new ProgressBar();
            this.SelectionColor = System.Drawing.Color.Yellow;
            this.Size = new System.Drawing.Size(1, 1);
        }

        /// <summary>Gets the viewports (with their toolbars).</summary>
        public ViewportList Viewports { get; }

        /// <summary>Gets the settings of the rendered display mode.</summary>
        public DisplayModeSettingsRendered Rendered { get; private set; }

        /// <summary>Gets the progress bar shown while work units run.</summary>
        public ProgressBar ProgressBar { get; private set; }

        /// <summary>Gets or sets the view shown first (and by the home button).</summary>
        public viewType InitialView { get; set; } = viewType.Trimetric;

        /// <summary>Turns the camera to the standard view <paramref name="view"/> (no camera here).</summary>
        public void SetView(viewType view)
        {
        }

        /// <summary>Gets or sets the renderer.</summary>
        public rendererType Renderer { get; set; }

        /// <summary>Gets or sets whether to ask before using Direct3D level 9.3.</summary>
        public bool AskForDirect3DLevel9_3 { get; set; }

        /// <summary>Gets or sets the colour of selected items.</summary>
        public System.Drawing.Color SelectionColor { get; set; }

        /// <summary>Gets the interactive action in progress.</summary>
        public actionType ActionMode { get; set; }

        /// <summary>Gets or sets the window the viewport renders into.</summary>
        public IntPtr windowHandle { get; set; }

        /// <summary>Gets the render context (null until <see cref="CreateControl"/>).</summary>
        public object renderContext { get; private set; }

        /// <summary>Gets whether <see cref="CreateControl"/> ran.</summary>
        public bool IsHandleCreated
        {
            get { return this.renderContext != null; }
        }

        /// <summary>Gets or sets the size of the drawing surface in pixels.</summary>
        public System.Drawing.Size Size { get; set; }

        /// <summary>Creates the render context.</summary>
        public void CreateControl()
        {
            this.renderContext = new object();
        }

        /// <summary>Unlocks the engine with a serial number.</summary>
        public void Unlock(string serialNumber)
        {
        }

        /// <summary>Redraws the viewport.</summary>
        public void Invalidate()
        {
            this.InvalidateVisual();
        }

        /// <summary>Fits the scene in the viewport.</summary>
        public void ZoomFit()
        {
        }

        /// <summary>Gets the view cube icon.</summary>
        public ViewCubeIcon GetViewCubeIcon()
        {
            return this.m_viewCubeIcon;
        }

        /// <summary>Gets the coordinate system icon.</summary>
        public CoordinateSystemIcon GetCoordinateSystemIcon()
        {
            return this.m_coordinateSystemIcon;
        }

        /// <summary>Gets the toolbar of the first viewport.</summary>
        public ToolBar GetToolBar()
        {
            var viewport = this.Viewports.FirstOrDefault();
            return viewport != null && viewport.ToolBars.Count > 0 ? viewport.ToolBars[0] : this.m_defaultToolBar;
        }

        /// <summary>Renders the scene into a bitmap of <paramref name="size"/> (blank here).</summary>
        public System.Drawing.Bitmap RenderToBitmap(System.Drawing.Size size)
        {
            return this.RenderToBitmap(size, false, false);
        }

        /// <summary>Renders the scene into a bitmap of <paramref name="size"/> (blank here).</summary>
        public System.Drawing.Bitmap RenderToBitmap(System.Drawing.Size size, bool transparentBackground, bool drawIcons)
        {
            var bitmap = new System.Drawing.Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
            if (!transparentBackground)
            {
                using (var g = System.Drawing.Graphics.FromImage(bitmap))
                {
                    g.Clear(System.Drawing.Color.White);
                }
            }

            return bitmap;
        }

        /// <summary>Saves the camera.</summary>
        public void SaveView(out Camera camera)
        {
            camera = new Camera { Size = this.Size };
        }

        /// <summary>Restores a saved camera.</summary>
        public void RestoreView(Camera camera)
        {
        }

        /// <summary>Copies the scene (entities, labels, layers, blocks, materials, text styles) into <paramref name="other"/>.</summary>
        public void CopyTo(Model other, bool copyViewports)
        {
            other.Entities.AddRange(this.Entities);
            other.Labels.AddRange(this.Labels);
            foreach (var layer in this.Layers.Where(l => !other.Layers.Contains(l.Name)).ToList())
            {
                other.Layers.Add(layer);
            }

            foreach (var block in this.Blocks.Where(b => !other.Blocks.Contains(b.Name)).ToList())
            {
                other.Blocks.Add(block);
            }

            foreach (var material in this.Materials.Where(m => !other.Materials.Contains(m.Name)).ToList())
            {
                other.Materials.Add(material);
            }

            foreach (var style in this.TextStyles.Where(t => !other.TextStyles.Contains(t.Name)).ToList())
            {
                other.TextStyles.Add(style);
            }
        }

        /// <summary>Gets the mouse position in the viewport in device pixels.</summary>
        public System.Windows.Point GetMousePosition(MouseEventArgs e)
        {
            return e.GetPosition(this);
        }

        /// <summary>Gets the click count of a mouse button event (1 otherwise).</summary>
        public int GetMouseClicks(MouseEventArgs e)
        {
            var button = e as MouseButtonEventArgs;
            return button != null ? button.ClickCount : 1;
        }

        /// <summary>Gets the screen point of a viewport point.</summary>
        public System.Drawing.Point PointToScreenControl(System.Drawing.Point point)
        {
            var screen = this.PointToScreen(new System.Windows.Point(point.X, point.Y));
            return new System.Drawing.Point((int)screen.X, (int)screen.Y);
        }

        /// <summary>Gets the index of the entity under the mouse, or -1 (no picking without drawing).</summary>
        public int GetEntityUnderMouseCursor(System.Drawing.Point mousePosition, bool firstOnly)
        {
            return -1;
        }

        /// <summary>Gets the index of the label under the mouse, or -1 (no picking without drawing).</summary>
        public int GetLabelUnderMouseCursor(System.Drawing.Point mousePosition, bool firstOnly)
        {
            return -1;
        }
    }

    /// <summary>The settings of the rendered display mode.</summary>
    public class DisplayModeSettingsRendered
    {
        /// <summary>Gets or sets whether planar reflections are drawn.</summary>
        public bool PlanarReflections { get; set; }

        /// <summary>Gets or sets when silhouettes are drawn.</summary>
        public silhouettesDrawingType SilhouettesDrawingMode { get; set; }

        /// <summary>Gets or sets the shadows.</summary>
        public shadowType ShadowMode { get; set; }
    }

    /// <summary>The progress bar of a viewport.</summary>
    public class ProgressBar
    {
        /// <summary>Initializes a visible progress bar with a cancel button.</summary>
        public ProgressBar()
        {
            this.Visible = true;
            this.CancelButton = new CancelToolBarButton();
        }

        /// <summary>Gets or sets whether the bar is shown.</summary>
        public bool Visible { get; set; }

        /// <summary>Gets the cancel button.</summary>
        public CancelToolBarButton CancelButton { get; private set; }
    }

    /// <summary>The cancel button of the progress bar.</summary>
    public class CancelToolBarButton
    {
        /// <summary>Gets or sets whether the button is shown.</summary>
        public bool Visible { get; set; } = true;
    }

    /// <summary>The view cube icon.</summary>
    public class ViewCubeIcon
    {
        /// <summary>Gets or sets whether the cube is lit.</summary>
        public bool Lighting { get; set; }
    }

    /// <summary>The coordinate system icon.</summary>
    public class CoordinateSystemIcon
    {
        /// <summary>Initializes a visible icon with red X and green Y arrows.</summary>
        public CoordinateSystemIcon()
        {
            this.Visible = true;
            this.ArrowColorX = System.Drawing.Color.Red;
            this.ArrowColorY = System.Drawing.Color.Green;
            this.LabelAxisX = "X";
            this.LabelAxisY = "Y";
            this.Transformation = new devDept.Geometry.Transformation();
        }

        /// <summary>Gets or sets the orientation of the icon.</summary>
        public devDept.Geometry.Transformation Transformation { get; set; }

        /// <summary>Gets or sets the colour of the X arrow.</summary>
        public System.Drawing.Color ArrowColorX { get; set; }

        /// <summary>Gets or sets the colour of the Y arrow.</summary>
        public System.Drawing.Color ArrowColorY { get; set; }

        /// <summary>Gets or sets the label of the X axis.</summary>
        public string LabelAxisX { get; set; }

        /// <summary>Gets or sets the label of the Y axis.</summary>
        public string LabelAxisY { get; set; }

        /// <summary>Gets or sets whether the icon is shown.</summary>
        public bool Visible { get; set; }
    }

    /// <summary>The viewports of a model.</summary>
    public class ViewportList : List<Viewport>
    {
    }

    /// <summary>A viewport of a model, with its toolbars.</summary>
    public class Viewport
    {
        /// <summary>Initializes a viewport without toolbars.</summary>
        public Viewport()
        {
            this.ToolBars = new List<ToolBar>();
        }

        /// <summary>Gets the toolbars.</summary>
        public List<ToolBar> ToolBars { get; }
    }

    /// <summary>A toolbar of a viewport.</summary>
    public class ToolBar
    {
        /// <summary>Initializes an empty toolbar.</summary>
        public ToolBar()
        {
            this.Buttons = new ToolBarButtonList(this, new ToolBarButton[0]);
        }

        /// <summary>Gets or sets the buttons.</summary>
        public ToolBarButtonList Buttons { get; set; }
    }

    /// <summary>The buttons of a toolbar.</summary>
    public class ToolBarButtonList : List<ToolBarButton>
    {
        /// <summary>Initializes the buttons of <paramref name="owner"/>.</summary>
        public ToolBarButtonList(ToolBar owner, IEnumerable<ToolBarButton> buttons)
            : base(buttons)
        {
            this.Owner = owner;
        }

        /// <summary>Gets the toolbar.</summary>
        public ToolBar Owner { get; private set; }
    }

    /// <summary>A toolbar button.</summary>
    public class ToolBarButton
    {
        /// <summary>How the button behaves.</summary>
        public enum styleType
        {
            PushButton,
            ToggleButton,
            Separator
        }

        /// <summary>Initializes a button.</summary>
        public ToolBarButton(BitmapImage image, string name, string toolTipText, styleType style, bool visible)
        {
            this.Image = image;
            this.Name = name;
            this.ToolTipText = toolTipText;
            this.Style = style;
            this.Visible = visible;
        }

        /// <summary>Initializes a button without image.</summary>
        protected ToolBarButton(string name, string toolTipText)
            : this(null, name, toolTipText, styleType.PushButton, true)
        {
        }

        /// <summary>Occurs when the button is clicked.</summary>
        public event EventHandler Click;

        /// <summary>Gets the image.</summary>
        public BitmapImage Image { get; private set; }

        /// <summary>Gets the name.</summary>
        public string Name { get; private set; }

        /// <summary>Gets the tool tip.</summary>
        public string ToolTipText { get; private set; }

        /// <summary>Gets the style.</summary>
        public styleType Style { get; private set; }

        /// <summary>Gets or sets whether the button is shown.</summary>
        public bool Visible { get; set; }

        /// <summary>Raises <see cref="Click"/>.</summary>
        public void PerformClick()
        {
            var handler = this.Click;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>The "home view" button.</summary>
    public class HomeToolBarButton : ToolBarButton
    {
        /// <summary>Initializes the button.</summary>
        public HomeToolBarButton() : base("Home", "Home") { }
    }

    /// <summary>The magnifying glass button.</summary>
    public class MagnifyingGlassToolBarButton : ToolBarButton
    {
        /// <summary>Initializes the button.</summary>
        public MagnifyingGlassToolBarButton() : base("MagnifyingGlass", "Magnifying glass") { }
    }

    /// <summary>The zoom window button.</summary>
    public class ZoomWindowToolBarButton : ToolBarButton
    {
        /// <summary>Initializes the button.</summary>
        public ZoomWindowToolBarButton() : base("ZoomWindow", "Zoom window") { }
    }

    /// <summary>The zoom button.</summary>
    public class ZoomToolBarButton : ToolBarButton
    {
        /// <summary>Initializes the button.</summary>
        public ZoomToolBarButton() : base("Zoom", "Zoom") { }
    }

    /// <summary>The pan button.</summary>
    public class PanToolBarButton : ToolBarButton
    {
        /// <summary>Initializes the button.</summary>
        public PanToolBarButton() : base("Pan", "Pan") { }
    }

    /// <summary>The rotate button.</summary>
    public class RotateToolBarButton : ToolBarButton
    {
        /// <summary>Initializes the button.</summary>
        public RotateToolBarButton() : base("Rotate", "Rotate") { }
    }

    /// <summary>The zoom fit button.</summary>
    public class ZoomFitToolBarButton : ToolBarButton
    {
        /// <summary>Initializes the button.</summary>
        public ZoomFitToolBarButton() : base("ZoomFit", "Zoom fit") { }
    }
}

namespace devDept.Graphics
{
    /// <summary>The shadows.</summary>
    public enum shadowType
    {
        None,
        Playground,
        Realistic
    }
}
