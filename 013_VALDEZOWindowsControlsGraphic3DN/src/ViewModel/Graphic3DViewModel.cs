// Graphic3D.ViewModel.Graphic3DViewModel
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using System.Text.RegularExpressions;
using FentaVan.Extensions;
using FentaVan.WPF.Controls;
using FentaVan.Windows.ViewModels;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Graphics;
using SellaVia.Common;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Windows.Controls.Graphic3D.New;
using VALDEZO.Windows.Controls.Graphic3D.New.Controls;
using VALDEZO.Windows.Controls.Graphic3D.New.Graphic;
using VALDEZO.Windows.Controls.Graphic3D.New.Enum;
using VALDEZO.Windows.Controls.Graphic3D.New.Options;
using VALDEZO.Windows.Controls.Graphic3D.New.Options.Handlers;
using Application = System.Windows.Application;
using Color = System.Drawing.Color;
using Cursors = System.Windows.Input.Cursors;
using Grid = System.Windows.Controls.Grid;
using Label = devDept.Eyeshot.Labels.Label;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using Point = System.Windows.Point;

namespace VALDEZO.Windows.Controls.Graphic3D.New.ViewModel
{
    /// <summary>
    /// View model behind an Eyeshot 3D viewport that shows a position model and lets the user edit
    /// it directly in the scene. It holds the collections the view binds to (entities, materials,
    /// labels, blocks, layers, text styles). It builds four named materials whose colours follow
    /// option settings, and raises Invalidate and ZoomFit events for the view to act on. Mouse
    /// commands drive a hover, click and edit cycle: OnMouseMove marks the label, dimension or
    /// linear path under the cursor, a single click opens a DimEditor for a marked label or
    /// dimension, and a double click toggles an edge flag. Edited numbers are routed by the tag on
    /// the picked object into the IPosition fetched from the view controller, in display units kept
    /// in sync with the measurement service.
    /// </summary>
    public class Graphic3DViewModel : FentaVan.Windows.ViewModels.AbstractControlViewModel, IRequestSource, IMeasurementServiceListener, IServiceListener
    {
        #region Properties and Fields

        private ObservableCollection<Entity> m_entities;
        /// <summary>
        /// Replacing the collection raises PropertyChanged only when a different instance is
        /// assigned, by reference comparison. Adding or removing items is reported by the
        /// collection itself, not by this property.
        /// </summary>
        public ObservableCollection<Entity> Entities
        {
            get { return m_entities; }
            set
            {
                if (m_entities != value)
                {
                    m_entities = value;
                    firePropertyChangedEvent(m_entitiesArgs);
                }
            }
        }

        /// <summary>
        /// Built once per type and reused for every notification, so a change allocates no new
        /// event arguments.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_entitiesArgs = EventExtensions.CreatePropertyChangedArgs<Graphic3DViewModel>(o => o.Entities);

        private ObservableCollection<Material> m_materials;
        /// <summary>
        /// TransparencyValueChanged looks up the "beton" material here by name each time it runs,
        /// so a replacement collection must still contain it.
        /// </summary>
        public ObservableCollection<Material> Materials
        {
            get { return m_materials; }
            set
            {
                if (m_materials != value)
                {
                    m_materials = value;
                    firePropertyChangedEvent(m_materialsArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs m_materialsArgs = EventExtensions.CreatePropertyChangedArgs<Graphic3DViewModel>(o => o.Materials);

        private ObservableCollection<Label> m_labels;
        public ObservableCollection<Label> Labels
        {
            get { return m_labels; }
            set
            {
                if (m_labels != value)
                {
                    m_labels = value;
                    firePropertyChangedEvent(m_labelsArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs m_labelsArgs = EventExtensions.CreatePropertyChangedArgs<Graphic3DViewModel>(o => o.Labels);

        private ObservableCollection<Block> m_blocks;
        public ObservableCollection<Block> Blocks
        {
            get { return m_blocks; }
            set
            {
                if (m_blocks != value)
                {
                    m_blocks = value;
                    firePropertyChangedEvent(m_blocksArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs m_blocksArgs = EventExtensions.CreatePropertyChangedArgs<Graphic3DViewModel>(o => o.Blocks);

        private ObservableCollection<Layer> m_layers;
        public ObservableCollection<Layer> Layers
        {
            get { return m_layers; }
            set
            {
                if (m_layers != value)
                {
                    m_layers = value;
                    firePropertyChangedEvent(m_layersArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs m_layersArgs = EventExtensions.CreatePropertyChangedArgs<Graphic3DViewModel>(o => o.Layers);

        private ObservableCollection<TextStyle> m_textStyles;
        public ObservableCollection<TextStyle> TextStyles
        {
            get { return m_textStyles; }
            set
            {
                if (m_textStyles != value)
                {
                    m_textStyles = value;
                    firePropertyChangedEvent(m_textStylesArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs m_textStylesArgs = EventExtensions.CreatePropertyChangedArgs<Graphic3DViewModel>(o => o.TextStyles);

        /// <summary>
        /// Constant caption; nothing in this class changes it.
        /// </summary>
        public String Transparency_Text
        {
            get { return "Transparency"; }
        }

        private double m_transparency;
        /// <summary>
        /// Percentage used as the alpha of the "beton" material's diffuse colour. The setter
        /// truncates the value to int before use: 37.9 becomes 37, giving alpha 255 * 37 / 100 =
        /// 94. Assigning the current value again does nothing.
        /// </summary>
        public double Transparency
        {
            get { return m_transparency; }
            set
            {
                if (!Equals(m_transparency, value))
                {
                    m_transparency = value;

                    // Runs before the notification, so bound listeners already see the updated
                    // material; it also raises Invalidate.
                    TransparencyValueChanged((int) value);

                    firePropertyChangedEvent(m_transparencyArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs m_transparencyArgs = 
            EventExtensions.CreatePropertyChangedArgs<Graphic3DViewModel>(o => o.Transparency);

        private bool m_autoInvalidate;
        /// <summary>
        /// Stored and announced through PropertyChanged; assigning an equal value raises nothing.
        /// </summary>
        public bool AutoInvalidate
        {
            get { return m_autoInvalidate; }
            set
            {
                if (!Equals(m_autoInvalidate, value))
                {
                    m_autoInvalidate = value;

                    firePropertyChangedEvent(m_autoInvalidateArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs m_autoInvalidateArgs =
            EventExtensions.CreatePropertyChangedArgs<Graphic3DViewModel>(o => o.AutoInvalidate);

        #endregion

        #region Ctor

        /// <summary>
        /// Shared setup for the public constructor: creates the empty bound collections, the mouse
        /// and camera commands, and the four materials. The material names added here are the keys
        /// for later Single and FirstOrDefault lookups, so they must stay unique.
        /// </summary>
        private Graphic3DViewModel()
        {
            Materials = new ObservableCollection<Material>();
            Entities = new ObservableCollection<Entity>();
            Labels = new ObservableCollection<Label>();
            Blocks = new ObservableCollection<Block>();
            Layers = new ObservableCollection<Layer>();
            TextStyles = new ObservableCollection<TextStyle>();

            // The mouse commands forward typed event args to the handlers below. The camera
            // begin/end pair brackets camera moves, so that OnMouseMove skips hit testing while
            // the camera moves.
            Commands = new CommandProvider
            {
                MouseMoveCommand = new DelegateCommand(CommandProvider.ExecutionProxy<MouseEventArgs>(OnMouseMove)),
                MouseLeaveCommand = new DelegateCommand(CommandProvider.ExecutionProxy<MouseEventArgs>(OnMouseLeave)),

                MouseDownCommand = new DelegateCommand(CommandProvider.ExecutionProxy<MouseButtonEventArgs>(OnMouseDown)),

                CameraMoveBeginCommand = new DelegateCommand(p => { _cameraIsMoving = true; }),
                CameraMoveEndCommand = new DelegateCommand(p => { _cameraIsMoving = false; })
            };

            // Texture read from a pack resource in this control's assembly and handed to the
            // "beton" material as its bitmap.
            var betonBitmap =
                new Bitmap(
                    Application.GetResourceStream(
                        new Uri("pack://application:,,,/VALDEZO.Windows.Controls.Graphic3D.New;component/Resources/beton.jpg"))
                        .Stream);

            // Grey ambient 100,100,100 with a white diffuse. The diffuse alpha is overwritten
            // through Transparency, so this opaque white lasts only until the public constructor
            // sets Transparency to 50. Density 2.5 / 1000 gives 0.0025.
            var betonMaterial =
                new Material("beton",
                    Color.FromArgb(100, 100, 100), Color.White, 1.0f, 0.0f,
                    betonBitmap)
                {
                    Density = 2.5 / 1000
                };

            // The other three materials are plain opaque colours; MaterialColorChangers later
            // replaces their diffuse colour with the matching option colour.
            var aquaMaterial =
                new Material("aqua", Color.FromArgb(255, Color.Aqua));

            var steelblueMaterial =
                new Material("steelBlue",
                    Color.FromArgb(255, Color.SteelBlue));

            var greenMaterial =
                new Material("green",
                    Color.FromArgb(255, Color.GreenYellow));

            // Insertion order fixes each material's index in the collection: beton 0, steelBlue 1,
            // aqua 2, green 3.
            Materials.Add(betonMaterial);
            Materials.Add(steelblueMaterial);
            Materials.Add(aquaMaterial);
            Materials.Add(greenMaterial);
        }

        /// <summary>
        /// Expects the provider to resolve IMeasurementService, IOptionService and IViewController;
        /// the first two are used right away during construction.
        /// </summary>
        public Graphic3DViewModel(IServiceProvider serviceProvider)
            : this()
        {
            m_serviceProvider = serviceProvider.ThrowIfNull("serviceProvider");

            // Loads _position early so the model is available at once, although every edit path
            // fetches it again.
            getCurrentPosition();
            // Goes through the property setter, so the "beton" diffuse alpha becomes 255 * 50 /
            // 100 = 127 and Invalidate is raised before anyone outside can have subscribed.
            Transparency = 50;

            _measurementService = serviceProvider.GetService<IMeasurementService>();
            // Registers this instance so OnMeasurementUnitChanged receives later unit changes; the
            // current units are copied just below as starting values.
            _measurementService.attach(this);

            _linearDisplayUnit = _measurementService.MainLinearUnit;
            _pointloadDisplayUnit = _measurementService.MainPointloadUnit;
            _pointmomentDisplayUnit = _measurementService.MainPointMomentUnit;

            // The parameter must be a Grid whose first child is the Eyeshot Model. That model is
            // shown in a WinForms PropertyGrid inside a new non-modal form, and every edited
            // property redraws the model. Each execution opens another form.
            ShowViewportPropertiesCommand = new DelegateCommand(p =>
            {
                var propGrid = new PropertyGrid();

                var vpl = ((Grid) p)?.Children[0] as Model;

                propGrid.SelectedObject = vpl;

                var form = new Form();

                form.Controls.Add(propGrid);

                propGrid.Dock = DockStyle.Fill;
                propGrid.PropertyValueChanged += (s, e) => { vpl.Invalidate(); };

                form.Show();
            });
            var optionService = serviceProvider.GetService<IOptionService>();
            var options = optionService.Options3D;

            // Each handler ties one option colour to one named material. Single throws if a name
            // is missing or duplicated, which is why the names in the private constructor must
            // stay unique. Every callback ends with RequestInvalidate so the view redraws in the
            // new colour.
            MaterialColorChangers = new[]
            {
                 Materials.Single(m => m.Name == "beton").CreateColorChangeHandler(options.SlabColorOption,(m, c) =>
                 {
                    // The slab colour goes to ambient while diffuse stays white with the current
                    // transparency as alpha, so a colour change keeps the transparency: at
                    // Transparency 50 the alpha is 127.
                    int transparency = 255 * (int)Transparency / 100;

                    m.Ambient = c.ToDrawingColor();
                    m.Diffuse = Color.FromArgb(transparency, Color.White);

                    RequestInvalidate();
                }),
                Materials.Single(m => m.Name == "steelBlue").CreateColorChangeHandler(options.RailColorOption,(m, c) =>
                {
                    // Rail and load materials take the option colour directly as their diffuse
                    // colour.
                    m.Diffuse = c.ToDrawingColor();

                    RequestInvalidate();
                }),
                Materials.Single(m => m.Name == "aqua").CreateColorChangeHandler(options.LoadColor1Option,(m, c) =>
                {
                    m.Diffuse = c.ToDrawingColor();

                    RequestInvalidate();
                }),
                Materials.Single(m => m.Name == "green").CreateColorChangeHandler(options.LoadColor2Option,(m, c) =>
                {
                    m.Diffuse = c.ToDrawingColor();

                    RequestInvalidate();
                }),
            };
        }

        #endregion

        #region Commands

        /// <summary>
        /// Opens a property editor for the viewport; the constructor shows which parameter it
        /// expects.
        /// </summary>
        public DelegateCommand ShowViewportPropertiesCommand { get; private set; }

        #endregion // Commands

        #region UI - Commands

        private CommandProvider m_commands;
        public CommandProvider Commands
        {
            get { return m_commands; }
            set
            {
                if (m_commands != value)
                {
                    m_commands = value;
                    firePropertyChangedEvent(m_commandsArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs m_commandsArgs = 
            EventExtensions.CreatePropertyChangedArgs<Graphic3DViewModel>(o => o.Commands);
        #endregion // UI - Commands

        #region UI - Visibility

        /// <summary>
        /// Always Collapsed, so any element bound to it stays hidden.
        /// </summary>
        public Visibility Viewport3DPropertiesVisibility
        {
            get { return Visibility.Collapsed; }
        }

        #endregion // UI - Visibility

        #region Invalidate And ZoomFit

        /// <summary>
        /// Raises Invalidate so the view redraws; with no subscriber the call does nothing.
        /// Material changes and selection changes all end here.
        /// </summary>
        public void RequestInvalidate()
        {
            if (Invalidate != null)
            {
                Invalidate(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Same pattern for ZoomFit: the event fires only when a caller asks for it.
        /// </summary>
        public void RequestZoomFit()
        {
            if (ZoomFit != null)
            {
                ZoomFit(this, EventArgs.Empty);
            }
        }

        public event EventHandler Invalidate;
        public event EventHandler ZoomFit;

        #endregion // Invalidate and ZoomFit

        #region Commands

        #region OnMouseMove

        /// <summary>
        /// Hover handler that maintains the selected element. While the camera moves or the
        /// viewport is in an action mode, any selection is dropped. Otherwise the Eyeshot selection
        /// is cleared and rebuilt from a hit test. A label wins over entities, and among entities
        /// only a Dimension or a LinearPath becomes selected. The chosen element is recorded in its
        /// own field and in _selectedElement, and the cursor becomes a hand. Anything else clears
        /// the selection.
        /// </summary>
        protected void OnMouseMove(MouseEventArgs e)
        {
            var viewPortLayout = GetLayout(e);

            if (_cameraIsMoving
                || viewPortLayout.ActionMode != actionType.None)
            {
                DeSelectAll();
                return;
            }

            var mousePosition = viewPortLayout.GetMousePosition(e).ConvertPoint();
            // Exceptions from hit testing, or from the PropLabel cast below, are swallowed, so a
            // failing hover leaves the state as it stood at the point of failure.
            try
            {
                // Eyeshot selection is wiped on every move, so only the element chosen below ends
                // up highlighted.
                viewPortLayout.Entities.ClearSelection();
                viewPortLayout.Labels.ClearSelection();

                // Labels are tested before entities, so a label drawn over a dimension line is the
                // one picked. A negative index means nothing was hit.
                int labelIndex = viewPortLayout.GetLabelUnderMouseCursor(mousePosition, true);

                if (labelIndex >= 0)
                {
                    Label label = viewPortLayout.Labels[labelIndex];

                    // Fx labels can be edited only for ETA-D, EOTA and ICC. For any other
                    // code the label is made unselectable before the check below.
                    if (((PropLabel)label).NameProp.StartsWith("Fx") && _position.Common.DesignCode != EDesignCode.ETAD && _position.Common.DesignCode != EDesignCode.EOTA && _position.Common.DesignCode != EDesignCode.ICC )
                    {
                        label.Selectable = false;
                    }

                    // Only selectable labels become editable. The cast to LeaderAndText yields
                    // null for other label types, and OnViewportLayoutClicked then ignores the
                    // label.
                    if (label.Selectable == true)
                    {
                        _labelToEdit = label as LeaderAndText;

                        label.Selected = true;

                        _selectedElement = label;

                        // The hand cursor overrides the cursor application-wide until DeSelectAll
                        // resets it to null.
                        Mouse.OverrideCursor = Cursors.Hand;

                        viewPortLayout.Invalidate();
                    }
                }
                else
                {
                    int entityIndex = viewPortLayout.GetEntityUnderMouseCursor(mousePosition, true);

                    if (entityIndex < 0)
                    {
                        DeSelectAll();
                        return;
                    }

                    var entity = viewPortLayout.Entities[entityIndex];

                    // Dimension hit: recorded for OnViewportLayoutClicked, which reads its
                    // EntityData tag to decide which model value to write.
                    var dimensionLine = entity as Dimension;

                    if (dimensionLine != null)
                    {
                        _dimensionLineToEdit = dimensionLine;

                        _dimensionLineToEdit.Selected = true;
                        _selectedElement = _dimensionLineToEdit;
                        Mouse.OverrideCursor = Cursors.Hand;
                        viewPortLayout.Invalidate();
                        return;
                    }

                    // LinearPath hit: used by a double click to toggle an edge when its EntityData
                    // is an EEdgeLines value. While it is selected, a single click opens no
                    // editor.
                    var linearPath = entity as LinearPath;

                    if (linearPath != null)
                    {
                        _linearPathToEdit = linearPath;

                        _linearPathToEdit.Selected = true;
                        _selectedElement = _linearPathToEdit;
                        Mouse.OverrideCursor = Cursors.Hand;
                        viewPortLayout.Invalidate();
                        return;
                    }

                    // Any other entity under the cursor counts as nothing hovered.
                    DeSelectAll();
                }
            }
            catch (Exception)
            {
                //no unterm?gliche action 
            }
        }

        #endregion

        #region OnMouseLeave

        /// <summary>
        /// Leaving the viewport drops the hover selection, so no stale element stays highlighted or
        /// editable.
        /// </summary>
        protected void OnMouseLeave(MouseEventArgs e)
        {
            DeSelectAll();
        }
        #endregion

        #region OnMouseDown

        /// <summary>
        /// Only left clicks act. GetMouseClicks gives the click count: 1 opens an editor for a
        /// hovered dimension or label, and 2 toggles the edge of a hovered linear path.
        /// </summary>
        protected void OnMouseDown(MouseButtonEventArgs e)
        {
            var viewPortLayout = GetLayout(e);

            if (viewPortLayout.GetMouseClicks(e) == 1
                && e.ChangedButton == MouseButton.Left)
            {
                // "einfache" aktionen
                if (_linearPathToEdit == null
                    || !_linearPathToEdit.Selected) // erst, wenn keine Linie ausgewählt wird.
                {
                    // With a linear path selected, the first click of a double click does not open
                    // an editor.
                    OnViewportLayoutClicked(e);
                }
            }

            if (viewPortLayout.GetMouseClicks(e) == 2
                && e.ChangedButton == MouseButton.Left)
            {
                // doppelklick aktionen
                OnViewportLayoutDoubleClicked(e);
            }
        }

        /// <summary>
        /// Opens the DimEditor beside the cursor for the element OnMouseMove selected, and a
        /// dimension takes precedence over a label. The OK handler parses the text as a double and
        /// writes it into the model. Text that does not parse leaves the editor open and changes
        /// nothing. Setting e.Handled keeps the click from reaching later handlers.
        /// </summary>
        private void OnViewportLayoutClicked(MouseButtonEventArgs e)
        {
            var viewPortLayout = GetLayout(e);
            //DimerLineÄnderung:
            if (_dimensionLineToEdit != null && _dimensionLineToEdit.Selected)
            {
                // Kept in a local because DeSelectAll clears the field once the mouse moves off
                // the line, which can happen before OK is pressed.
                var currentDimensionLineToEdit = _dimensionLineToEdit;

                // Any earlier editor is closed first, unless this click lies inside it.
                TryCloseEditorWindow(e);

                m_editorWindow = CreateEditorWindow(e);

                // Without an override the measured distance is shown with at most two decimals:
                // 125.456 shows as "125.46".
                if (currentDimensionLineToEdit.TextOverride == null)
                {
                    // Set Dimensionline Text
                    m_editorWindow.DimensionLineText.Text = currentDimensionLineToEdit.Distance.ToString("0.##");
                }
                else
                {
                    // Set Dimensionline Text
                    m_editorWindow.DimensionLineText.Text = currentDimensionLineToEdit.TextOverride;
                }

                // The handler reads m_editorWindow when clicked, not when created. Text holding
                // "∞" counts as a display-only override and is refused, leaving the editor open.
                m_editorWindow.OkButton.Click += (s, e1) =>
                {
                    //There are dimensionlines with text override e.g Bracket height
                    if (m_editorWindow.DimensionLineText.Text.Contains("∞") == true)
                        return;


                    double val;
                    // Parsing follows the current culture; on failure the editor stays open with
                    // the typed text.
                    if (!double.TryParse(m_editorWindow.DimensionLineText.Text, out val))
                        return;

                    if (currentDimensionLineToEdit != null)
                        setDimLineValue(val, currentDimensionLineToEdit.EntityData);

                    m_editorWindow.Close();

                    viewPortLayout.Invalidate();
                };

                e.Handled = true;
                m_editorWindow.Show();
                return;
            }

            //labelÄnderung:
            if (_labelToEdit != null && _labelToEdit.Selected)
            {
                // Units are re-read before editing, so the value typed is stored in the units the
                // label showed at click time.
                var service = m_serviceProvider.GetService<IMeasurementService>();

                _pointloadDisplayUnit = service.MainPointloadUnit;
                _pointmomentDisplayUnit = _measurementService.MainPointMomentUnit;

                var loadLab = _labelToEdit as PropLabel;
                // Only a PropLabel carries the NameProp tag that the setters parse; other labels
                // open no editor.
                if (loadLab == null)
                    return;
                TryCloseEditorWindow(e);

                m_editorWindow = CreateEditorWindow(e);

                // The editor starts with just the number from the label: "12.5 kN" gives "12.5".
                m_editorWindow.DimensionLineText.Text = GetNumberTextOnly(loadLab.Text);


                m_editorWindow.OkButton.Click += (s, e1) =>
                {
                    double val;
                    if (!double.TryParse(m_editorWindow.DimensionLineText.Text, out val))
                        return;

                    if (loadLab != null)
                        setLoadLabelValue(val, loadLab.NameProp);

                    m_editorWindow.Close();

                    // Labels are regenerated before the redraw so their text follows the new model
                    // value.
                    viewPortLayout.Labels.Regen();
                    viewPortLayout.Invalidate();
                };

                e.Handled = true;
                m_editorWindow.Show();
                return;
            }
        }

        /// <summary>
        /// Remove unit symbols and text from the label to recieve only the numbers.
        /// </summary>
        private string GetNumberTextOnly(string textWithNumber)
        {
            // Returns the first number-like match: an optional sign, digits with optional comma
            // groups, and an optional dot part. For example, "-1,250.5 kNm" gives "-1,250.5". Text
            // without any digit is returned unchanged.
            Match match = Regex.Match(textWithNumber, _numberPattern);
            if (match.Success)
                return match.Value;

            return textWithNumber;
        }

        /// <summary>
        /// Commas may follow the first digit with any digits after them, so "1,5" matches as one
        /// piece.
        /// </summary>
        private const string _numberPattern = @"([+-]?[0-9](?:,?[0-9]*)*(?:\.[0-9]*)?)";

        /// <summary>
        /// Toggles the edge flag named by the selected linear path's EEdgeLines tag on the current
        /// position. The path is deselected and the cursor reset first, so the next hover starts
        /// fresh. Flags e1 and e2 always toggle; c11 and c12 toggle only when no bracket type is
        /// set.
        /// </summary>
        private void OnViewportLayoutDoubleClicked(MouseButtonEventArgs e)
        {
            getCurrentPosition();
            if (_linearPathToEdit != null && _linearPathToEdit.Selected && _linearPathToEdit.EntityData is EEdgeLines)
            {
                EEdgeLines edgeToEdit = (EEdgeLines)_linearPathToEdit.EntityData;

                _linearPathToEdit.Selected = false;
                _linearPathToEdit = null;
                Mouse.OverrideCursor = null;

                if (edgeToEdit.Equals(EEdgeLines.e1))
                {
                    _position.Geometry.EdgeE1 = !_position.Geometry.EdgeE1;
                }

                if (edgeToEdit.Equals(EEdgeLines.e2))
                {
                    _position.Geometry.EdgeE2 = !_position.Geometry.EdgeE2;
                }

                if (edgeToEdit.Equals(EEdgeLines.c11))
                {
                    if (_position.Common.BracketType == EFixture.None)
                        _position.Geometry.EdgeC11 = !_position.Geometry.EdgeC11;
                }

                if (edgeToEdit.Equals(EEdgeLines.c12))
                {
                    if (_position.Common.BracketType == EFixture.None)
                        _position.Geometry.EdgeC12 = !_position.Geometry.EdgeC12;
                }
            }
        }

        /// <summary>
        /// Routes a dimension value by its EntityData tag. String tags starting with "Load" go to
        /// point-load distances, and tags whose text starts with "Bracket" go to bracket geometry.
        /// Everything else is parsed as an EDimensionLines name for slab geometry. The position is
        /// fetched first so the write reaches the model open right now.
        /// </summary>
        private void setDimLineValue(double val, object entityData)
        {
            getCurrentPosition();

            //Load Distance:
            if (entityData is EDimensionLines == false && ((string)entityData).StartsWith("Load") == true)
            {
                setDimLineValue_Loads(val, entityData);
                return;
            }
            //Bracket Distance:
            if (entityData.ToString().StartsWith("Bracket"))
            {
                setDimLineValue_Bracket(val, entityData);
                return;
            }

            //normal Slab:
            setDimLineValue_Slab(val, entityData);
            return;
        }

        /// <summary>
        /// Tag format is "Load-&lt;index&gt;-&lt;bool&gt;": "Load-2-true" writes the distance s of
        /// PointloadsRailPair[2], and "false" selects Pointloads instead, in the linear display
        /// unit.
        /// </summary>
        private void setDimLineValue_Loads(double val, object entityData)
        {
            int number = Int32.Parse(entityData.ToString().Split('-')[1]);
            bool isRailLoad = bool.Parse(entityData.ToString().Split('-')[2]);

            if (isRailLoad == true)
            {
                _position.Loads.PointloadsRailPair[number].s[_linearDisplayUnit] = val;
            }
            else
            {
                _position.Loads.Pointloads[number].s[_linearDisplayUnit] = val;
            }
        }

        /// <summary>
        /// The tag text must equal an EDimensionLines member name, or Enum.Parse throws. Values are
        /// written in the current linear display unit.
        /// </summary>
        private void setDimLineValue_Slab(double val, object entityData)
        {
            //EdgeDimensions:
            EDimensionLines dimension = (EDimensionLines)System.Enum.Parse(typeof(EDimensionLines), entityData.ToString());
            switch (dimension)
                {
                    // Editing the rail length marks it as non-standard before storing the new
                    // length.
                    case EDimensionLines.RailLength:
                        {
                        _position.Rail.IsStandardLength = false;
                        _position.Rail.Length[_linearDisplayUnit] = val;
                        break;
                    }

                    // A non-negative value switches the e1 edge on and stores the distance. A
                    // negative value such as -1 switches the edge off and keeps the stored
                    // distance.
                    case EDimensionLines.e1:
                        if (val >= 0)
                        {
                            _position.Geometry.EdgeE1 = true;
                            _position.Geometry.e1[_linearDisplayUnit] = val;
                        }
                        else
                        {
                            _position.Geometry.EdgeE1 = false;
                        }
                        break;

                    case EDimensionLines.e2:
                        if (val >= 0)
                        {
                            _position.Geometry.EdgeE2 = true;
                            _position.Geometry.e2[_linearDisplayUnit] = val;
                        }
                        else
                        {
                            _position.Geometry.EdgeE2 = false;
                        }
                        break;

                    // For c11 a negative value turns the edge off only when there is no bracket;
                    // with a bracket the edge stays on.
                    case EDimensionLines.c11:
                        if (val >= 0)
                        {
                            _position.Geometry.EdgeC11 = true;
                            _position.Geometry.c11[_linearDisplayUnit] = val;
                        }
                        else
                        {
                            //if Bracket is picked, the bracket width is the minimum!
                            if (_position.Common.BracketType == EFixture.None) 
                                _position.Geometry.EdgeC11 = false;
                        }

                        break;

                    // With bracket type FOS a non-negative c12 value is ignored.
                    case EDimensionLines.c12:
                        {
                            if (val >= 0)
                            {
                                if (_position.Common.BracketType != EFixture.FOS)
                                {
                                    _position.Geometry.EdgeC12 = true;
                                    _position.Geometry.c12[_linearDisplayUnit] = val;
                                }
                            }
                            else
                            {
                            //if Bracket is picked, the bracket width is the minimum!
                            if (_position.Common.BracketType == EFixture.None)
                                _position.Geometry.EdgeC12 = false;
                        }
                        }
                        break;

                    case EDimensionLines.ComponentThickness:
                        {
                            _position.Geometry.ComponentThickness[_linearDisplayUnit] = val;
                            break;
                        }
                }

        }

        /// <summary>
        /// Tag format is "&lt;EDimensionLines name&gt;-&lt;bracket index&gt;-&lt;bool&gt;":
        /// "Bracket_Width-1-true" sets the width of the second bracket. Indices outside the list
        /// are ignored. Several cases cast Geometry to IBracketGeometryUpstand or
        /// IBracketGeometryFrontEnd, so the tag must suit the bracket's geometry kind or the cast
        /// throws.
        /// </summary>
        private void setDimLineValue_Bracket(double val, object entityData)
        {
            EDimensionLines dimension = (EDimensionLines)System.Enum.Parse(typeof(EDimensionLines), entityData.ToString().Split('-')[0]);
            int number = Int32.Parse(entityData.ToString().Split('-')[1]);
            bool top = bool.Parse(entityData.ToString().Split('-')[2]);

            var bracketList = _position.Brackets.ToList(); //WPF-EyeShotBinding has limitations for direct edit on _position.Brackets collection
            if (number < bracketList.Count() && number >= 0)
            {
                switch (dimension)
                {
                    case EDimensionLines.Bracket_Distance:
                        {
                            bracketList[number].Distance[_linearDisplayUnit] = val;
                            break;
                        }

                    case EDimensionLines.Bracket_Width:
                        {
                            bracketList[number].Geometry.Width[_linearDisplayUnit] = val;
                            break;
                        }

                    case EDimensionLines.Bracket_Length:
                        {
                            ((IBracketGeometryUpstand)bracketList[number].Geometry).Length[_linearDisplayUnit] = val;
                            break;
                        }

                    case EDimensionLines.Bracket_BoltSpacing:
                        {
                            bracketList[number].Geometry.BoltSpacing[_linearDisplayUnit] = val;
                            break;
                        }

                    case EDimensionLines.Bracket_FrontProtrusion:
                        {
                            ((IBracketGeometryUpstand)bracketList[number].Geometry).FrontProtrusion[_linearDisplayUnit] = val;
                            break;
                        }

                    case EDimensionLines.Bracket_Height:
                        {
                            bracketList[number].Geometry.Height[_linearDisplayUnit] = val;
                            break;
                        }

                    case EDimensionLines.Bracket_Thickness:
                        {
                            bracketList[number].Geometry.Thickness[_linearDisplayUnit] = val;
                            break;
                        }

                    case EDimensionLines.Bracket_Distance_Top_Load:
                        {
                            ((IBracketGeometryFrontEnd)bracketList[number].Geometry).DistanceBracketTopLoad[_linearDisplayUnit] = val;
                            break;
                        }

                    case EDimensionLines.Bracket_Distance_Top_Rail:
                        {
                            ((IBracketGeometryFrontEnd)bracketList[number].Geometry).DistanceBracketTopChannel[_linearDisplayUnit] = val;
                            break;
                        }

                    case EDimensionLines.Bracket_Distance_Load_Concrete:
                        {
                            ((IBracketGeometryFrontEnd)bracketList[number].Geometry).DistanceConcreteSurfaceLoad[_linearDisplayUnit] = val;
                            break;
                        }

                    case EDimensionLines.Bracket_Web_Spacing:
                        {
                            ((IBracketGeometryFrontEnd)bracketList[number].Geometry).WebSpacing[_linearDisplayUnit] = val;
                            break;
                        }

                    case EDimensionLines.Bracket_zFx:
                        {
                            ((IBracketGeometryUpstand)bracketList[number].Geometry).zFx[_linearDisplayUnit] = val;
                            break;
                        }

                    case EDimensionLines.Bracket_zFy:
                        {
                            ((IBracketGeometryUpstand)bracketList[number].Geometry).zFy[_linearDisplayUnit] = val;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Picks where the load goes from the position. Without brackets, the load input type
        /// chooses complex or simple point loads. With any bracket type, the tag addresses a
        /// bracket's load. An input type other than Complex or Simple writes nothing.
        /// </summary>
        private void setLoadLabelValue(double val, string nameProp)
        {
            getCurrentPosition();
            if (_position.Common.BracketType.Equals(EFixture.None))
            {
                if (_position.Loads.LoadInputType.Equals(ELoadInputType.Complex))
                {
                    setLoadLabelValue_ComplexLoads(val, nameProp);
                }
                else if (_position.Loads.LoadInputType.Equals(ELoadInputType.Simple))
                {
                    setLoadLabelValue_SimpleLoads(val, nameProp);
                }
            }
            else
            {
                setLoadLabelValue_BracketLoads(val, nameProp);
            }



        }

        /// <summary>
        /// Tag format is "&lt;ELoads name&gt;-&lt;index&gt;-&lt;bool&gt;": "VEd-0-false" sets Vd of
        /// Pointloads[0], and "NEd-1-true" sets Nd of PointloadsRailPair[1], in the point-load
        /// unit. Characteristic values need the load to implement ICharacteristicLoad, otherwise
        /// the cast throws.
        /// </summary>
        private void setLoadLabelValue_ComplexLoads(double val, string nameProp)
        {
            string type = nameProp.Split('-')[0];
            int number = Int32.Parse(nameProp.Split('-')[1]);
            bool isRailLoad = bool.Parse(nameProp.Split('-')[2]);

            ELoads load = (ELoads)System.Enum.Parse(typeof(ELoads), type);
            switch (load)
            {
                case ELoads.NEd:
                    if (isRailLoad)
                    {
                        _position.Loads.PointloadsRailPair[number].Nd[_pointloadDisplayUnit] = val;
                    }
                    else
                    {
                        _position.Loads.Pointloads[number].Nd[_pointloadDisplayUnit] = val;
                    }
                    break;

                case ELoads.VEd:
                    if (isRailLoad)
                    {
                        _position.Loads.PointloadsRailPair[number].Vd[_pointloadDisplayUnit] = val;
                    }
                    else
                    {
                        _position.Loads.Pointloads[number].Vd[_pointloadDisplayUnit] = val;
                    }
                    break;

                case ELoads.Nxd:
                    if (isRailLoad)
                    {
                        _position.Loads.PointloadsRailPair[number].Nxd[_pointloadDisplayUnit] = val;

                    }
                    else
                    {
                        _position.Loads.Pointloads[number].Nxd[_pointloadDisplayUnit] = val;
                    }
                    break;

                case ELoads.NEkg:
                    if (isRailLoad)
                    {
                        (((ICharacteristicLoad)_position.Loads.PointloadsRailPair[number]).Nkg[_pointloadDisplayUnit]) = val;
                    }
                    else
                    {
                        (((ICharacteristicLoad)_position.Loads.Pointloads[number]).Nkg[_pointloadDisplayUnit]) = val;
                    }
                    break;

                case ELoads.NEkq:
                    if (isRailLoad)
                    {
                        (((ICharacteristicLoad)_position.Loads.PointloadsRailPair[number]).Nkq[_pointloadDisplayUnit]) = val;
                    }
                    else
                    {
                        (((ICharacteristicLoad)_position.Loads.Pointloads[number]).Nkq[_pointloadDisplayUnit]) = val;
                    }
                    break;

                case ELoads.Nxkg:
                    if (isRailLoad)
                    {
                        (((ICharacteristicLoad)_position.Loads.PointloadsRailPair[number]).Nxkg[_pointloadDisplayUnit]) = val;

                    }
                    else
                    {
                        (((ICharacteristicLoad)_position.Loads.Pointloads[number]).Nxkg[_pointloadDisplayUnit]) = val;
                    }
                    break;

                case ELoads.Nxkq:
                    if (isRailLoad)
                    {
                        (((ICharacteristicLoad)_position.Loads.PointloadsRailPair[number]).Nxkq[_pointloadDisplayUnit]) = val;
                    }
                    else
                    {
                        (((ICharacteristicLoad)_position.Loads.Pointloads[number]).Nxkq[_pointloadDisplayUnit]) = val;
                    }
                    break;

                case ELoads.VEkg:
                    if (isRailLoad)
                    {
                        (((ICharacteristicLoad)_position.Loads.PointloadsRailPair[number]).Vkg[_pointloadDisplayUnit]) = val;
                    }
                    else
                    {
                        (((ICharacteristicLoad)_position.Loads.Pointloads[number]).Vkg[_pointloadDisplayUnit]) = val;
                    }
                    break;

                case ELoads.VEkq:
                    if (isRailLoad)
                    {
                        (((ICharacteristicLoad)_position.Loads.PointloadsRailPair[number]).Vkq[_pointloadDisplayUnit]) = val;
                    }
                    else
                    {
                        (((ICharacteristicLoad)_position.Loads.Pointloads[number]).Vkq[_pointloadDisplayUnit]) = val;
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// The simple input has a single SimpleLoad, so every label of one load kind writes the
        /// same value whatever index its tag holds.
        /// </summary>
        private void setLoadLabelValue_SimpleLoads(double val, string nameProp)
        {
            string type = nameProp.Split('-')[0];
            int number = Int32.Parse(nameProp.Split('-')[1]);
            bool isRailLoad = bool.Parse(nameProp.Split('-')[2]);

            ELoads load = (ELoads)System.Enum.Parse(typeof(ELoads), type);
            switch (load)
            {
                case ELoads.NEd:
                    (_position.Loads.SimpleLoad.Nd[_pointloadDisplayUnit]) = val;
                    break;

                case ELoads.VEd:
                    (_position.Loads.SimpleLoad.Vd[_pointloadDisplayUnit]) = val;
                    break;

                case ELoads.Nxd:
                    (_position.Loads.SimpleLoad.Nxd[_pointloadDisplayUnit]) = val;
                    break;

                case ELoads.NEkg:
                    (((ICharacteristicLoad)_position.Loads.SimpleLoad).Nkg[_pointloadDisplayUnit]) = val;
                    break;

                case ELoads.NEkq:
                    (((ICharacteristicLoad)_position.Loads.SimpleLoad).Nkq[_pointloadDisplayUnit]) = val;
                    break;

                case ELoads.Nxkg:
                    (((ICharacteristicLoad)_position.Loads.SimpleLoad).Nxkg[_pointloadDisplayUnit]) = val;
                    break;

                case ELoads.Nxkq:
                    (((ICharacteristicLoad)_position.Loads.SimpleLoad).Nxkq[_pointloadDisplayUnit]) = val;
                    break;

                case ELoads.VEkg:
                    (((ICharacteristicLoad)_position.Loads.SimpleLoad).Vkg[_pointloadDisplayUnit]) = val;
                    break;

                case ELoads.VEkq:
                    (((ICharacteristicLoad)_position.Loads.SimpleLoad).Vkq[_pointloadDisplayUnit]) = val;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Forces Fx, Fy and Fz use the point-load unit, while moments Mx, My and Mz use the
        /// point-moment unit. An index outside the bracket list writes nothing.
        /// </summary>
        private void setLoadLabelValue_BracketLoads(double val, string nameProp)
        {
            string type = nameProp.Split('-')[0];
            int number = Int32.Parse(nameProp.Split('-')[1]);
            bool isRailLoad = bool.Parse(nameProp.Split('-')[2]);

            ELoads load = (ELoads)System.Enum.Parse(typeof(ELoads), type);

            var bracketList = _position.Brackets.ToList(); //WPF-EyeShotBinding has limitations for direct edit on _position.Brackets collection
            if (number < bracketList.Count() && number >= 0)
            {
                switch (load)
                {
                    case ELoads.Fx:
                        bracketList[number].Load.Fx[_pointloadDisplayUnit] = val;
                        break;

                    case ELoads.Fy:
                        bracketList[number].Load.Fy[_pointloadDisplayUnit] = val;
                        break;

                    case ELoads.Fz:
                        bracketList[number].Load.Fz[_pointloadDisplayUnit] = val;
                        break;

                    case ELoads.Mx:
                        bracketList[number].Load.Mx[_pointmomentDisplayUnit] = val;
                        break;

                    case ELoads.My:
                        bracketList[number].Load.My[_pointmomentDisplayUnit] = val;
                        break;

                    case ELoads.Mz:
                        bracketList[number].Load.Mz[_pointmomentDisplayUnit] = val;
                        break;

                    default:
                        break;
                }

            }
        }

        /// <summary>
        /// Attached to the owner window by CreateEditorWindow; a mouse press there closes the
        /// editor unless it lands inside it.
        /// </summary>
        private void OnLostFocus(object sender, MouseButtonEventArgs e)
        {
            TryCloseEditorWindow(e);
        }

        /// <summary>
        /// Returns true when an open editor was closed because the press lay outside its bounds,
        /// and false otherwise, including when no editor exists.
        /// </summary>
        private bool TryCloseEditorWindow(MouseButtonEventArgs e)
        {
            if (m_editorWindow != null)
            {
                var mousePoint = e.GetPosition(m_editorWindow);
                if (isValidMousePoint(mousePoint, m_editorWindow.ActualWidth, m_editorWindow.ActualHeight) == false)
                {
                    m_editorWindow.Close();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Bounds are inclusive: for a 200 x 80 editor, (200, 80) counts as inside and (-1, 10) as
        /// outside.
        /// </summary>
        private bool isValidMousePoint(Point point, double expectedWidth, double expectedHeight)
        {
            return (point.X >= 0
                    && point.Y >= 0
                    && point.X <= expectedWidth
                    && point.Y <= expectedHeight);
        }

        #endregion

        /// <summary>
        /// Sets the "beton" diffuse alpha from a percentage, multiplying before dividing: 100 gives
        /// 255, 50 gives 127, and 1 gives 2 rather than 0. If no "beton" material exists,
        /// FirstOrDefault returns null and the assignment throws.
        /// </summary>
        public void TransparencyValueChanged(int transparency)
        {
            var beton =
                    (from n in Materials
                     where n.Name == "beton"
                     select n
                    ).FirstOrDefault();

            int opacity = 255 * transparency / 100;
            beton.Diffuse = Color.FromArgb(opacity, Color.White);

            RequestInvalidate();
        }

        /// <summary>
        /// Holds the four handlers built in the constructor, in the order beton, steelBlue, aqua,
        /// green.
        /// </summary>
        public MaterialColorOptionChangedHandler[] MaterialColorChangers { get; }
        #endregion // Commands

        #region Common

        /// <summary>
        /// Clears every edit field, the shared _selectedElement and the cursor override, then asks
        /// for a redraw. It returns at once when _selectedElement is null, so it costs little on
        /// mouse moves over empty space.
        /// </summary>
        private void DeSelectAll()
        {
            if (_selectedElement == null)
                return;

            if (_dimensionLineToEdit != null)
            {
                _dimensionLineToEdit.Selected = false;
                _dimensionLineToEdit = null;
            }

            if (_labelToEdit != null)
            {
                _labelToEdit.Selected = false;
                _labelToEdit = null;
            }

            if (_linearPathToEdit != null)
            {
                _linearPathToEdit.Selected = false;
                _linearPathToEdit = null;
            }

            _selectedElement = null;
            Mouse.OverrideCursor = null;
          
            RequestInvalidate();
        }

        /// <summary>
        /// The editor is owned by the main window and placed near the cursor. Preview and bubbling
        /// mouse-down handlers on the owner let a click elsewhere close it. They are removed on
        /// Closed, so closed editors stop reacting.
        /// </summary>
        private DimEditor CreateEditorWindow(MouseEventArgs e)
        {
            var editor = new DimEditor { Owner = Application.Current.MainWindow, Location = GetWindowLocation(e) };
                                  
            Mouse.AddPreviewMouseDownHandler(editor.Owner, OnLostFocus);
            Mouse.AddMouseDownHandler(editor.Owner, OnLostFocus);

            editor.Closed += (s, e1) =>
            {
                Mouse.RemovePreviewMouseDownHandler(editor.Owner, OnLostFocus);
                Mouse.RemoveMouseDownHandler(editor.Owner, OnLostFocus);
            };

            return editor;
        }

        /// <summary>
        /// Converts the cursor position into the editor location, offset right of and above the
        /// cursor. At 150% scaling TransformToDevice.M11 is 1.5, so dpiX is 144 and coordinates are
        /// multiplied by 96 / 144 ≈ 0.667 before and after the screen conversion.
        /// </summary>
        private Point GetWindowLocation(MouseEventArgs e)
        {
            // It shows the dimLine editor MessageBox at the Dimension line
            var vpl = GetLayout(e);

            // WorkArround:
            var point2D = vpl.GetMousePosition(e);

            PresentationSource source = PresentationSource.FromVisual((Visual)e.Source);
            double dpiX = source.CompositionTarget.TransformToDevice.M11 * 96;
            double dpiY = source.CompositionTarget.TransformToDevice.M22 * 96;

            point2D.X *= 96 / dpiX;
            point2D.Y *= 96 / dpiY;

            var val = vpl.PointToScreenControl(point2D.ConvertPoint());

            // The 20 offset is applied in screen pixels before scaling back, so at 150% it lands
            // about 13 units from the cursor.
            point2D.X = (val.X + 20) * 96 / dpiX;
            point2D.Y = (val.Y - 20) * 96 / dpiY;
            return point2D;
        }

        /// <summary>
        /// Re-reads the model from IViewController so edits go to the document open at that moment;
        /// _position becomes null if the model is not an IPosition.
        /// </summary>
        private void getCurrentPosition()
        {
            var viewController = m_serviceProvider.GetService<VALDEZO.Contracts.IViewController>();

            _position = viewController.Model as IPosition;
        }

        #endregion

        private IMeasurementService _measurementService;


        /// <summary>
        /// Defaults that stand until the public constructor copies the measurement service's main
        /// units.
        /// </summary>
        MeasurementUnit<Linear> _linearDisplayUnit = Linear.mm;
        MeasurementUnit<Pointload> _pointloadDisplayUnit = Pointload.kN;
        MeasurementUnit<PointMoment> _pointmomentDisplayUnit = PointMoment.Nm;

        /// <summary>
        /// Only linear and point-load unit changes are taken over here; the point-moment unit is
        /// refreshed when a label editor opens.
        /// </summary>
        public void OnMeasurementUnitChanged(object sender, string propertyName, MeasurementUnit unit)
        {
            switch (propertyName)
            {
                case nameof(IMeasurementService.MainLinearUnit):
                    _linearDisplayUnit = (MeasurementUnit<Linear>)unit;
                    break;
                case nameof(IMeasurementService.MainPointloadUnit):
                    _pointloadDisplayUnit = (MeasurementUnit<Pointload>)unit;
                    break;
            }
        }

        #region Fields

        /// <summary>
        /// Set by OnMouseMove for the hovered element and cleared by DeSelectAll; the click
        /// handlers check both the field and its Selected flag.
        /// </summary>
        private LeaderAndText _labelToEdit;
        private Dimension _dimensionLineToEdit;
        private LinearPath _linearPathToEdit;
        private object _selectedElement;
        private readonly IServiceProvider m_serviceProvider;
        private IPosition _position;

        /// <summary>
        /// The editor opened last; opening a new one replaces this reference.
        /// </summary>
        private DimEditor m_editorWindow;

        /// <summary>
        /// Finds the Eyeshot Model from the event source, which is either the source itself or its
        /// direct parent. Returns null for any other source and for null args.
        /// </summary>
        private Model GetLayout(MouseEventArgs args)
        {
            if (args == null || args.Source == null)
                return null;

            if (typeof(Model).IsAssignableFrom(args.Source.GetType()))
                return (Model)args.Source;

            if (typeof(FrameworkElement).IsAssignableFrom(args.Source.GetType()))
            {
                var element = (FrameworkElement)args.Source;
                if (element.Parent != null && typeof(Model).IsAssignableFrom(element.Parent.GetType()))
                    return (Model)element.Parent;
            }

            return null;
        }

        /// <summary>
        /// Set by the camera begin and end commands; while true, OnMouseMove only deselects.
        /// </summary>
        private bool _cameraIsMoving = false;
        #endregion
    }
}
