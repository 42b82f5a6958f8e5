/*
 * Builds a 3D scene of a slab, a rail and either point loads or brackets, and keeps it in step
 * with the current position model. The constructor registers the controller with the measurement,
 * rail selection, bolt selection and focus services, resolves the rail and bolt from the model
 * when none is selected, and then creates the four scene builders. Model property changes, unit
 * changes and new rail or bolt selections all lead to UpdateEntities, which moves to the View3D
 * dispatcher and rebuilds every entity and label in UpdateEntitiesCore. Focus events turn an input
 * field into a key of the form name-index-isRailPair and mark the matching dimension line or label
 * as selected. The fields _rail, _bolt and _isModelRefresh are shared by all of these paths.
 */
using FentaVan.Extensions;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using SellaVia.Common;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Windows.Controls.Graphic3D.New.Controls;
using VALDEZO.Windows.Controls.Graphic3D.New.Graphic;
using VALDEZO.Windows.Controls.Graphic3D.New.Graphic.Brackets;
using VALDEZO.Windows.Controls.Graphic3D.New.Graphic.Loads;
using VALDEZO.Windows.Controls.Graphic3D.New.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Threading;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Controller
{
    public class Graphic3DController : IView, IMeasurementServiceListener, IServiceListener
    {
        /// <summary>
        /// Every service, including the view model and view controller, is fetched from this
        /// provider on demand instead of being cached.
        /// </summary>
        private readonly IServiceProvider m_serviceProvider;
        private VALDEZO.Contracts.IRail _rail;
        private IBolt _bolt;
        /// <summary>
        /// Gold is only the fallback; the constructor replaces it with the layout's selection
        /// color, and each rebuild applies it to the load labels.
        /// </summary>
        private System.Drawing.Color _selectionColor = System.Drawing.Color.Gold;
        /// <summary>
        /// When true, the next rebuild ends with a zoom-to-fit and clears the flag, so only the
        /// first rebuild after a model change refits the camera.
        /// </summary>
        private bool _isModelRefresh = true;
        public Graphic3DController(IServiceProvider serviceProvider)
        {
            m_serviceProvider = serviceProvider.ThrowIfNull(nameof(serviceProvider));

            // Layout supplies the dispatcher that InvokeLoadElements uses, so it must be set
            // before SetRailCallback runs further down.
            Layout = serviceProvider.GetService<ILayoutProvider>().Layout;

            var controller = serviceProvider.GetService<VALDEZO.Contracts.IViewController>();
            var measurementService = serviceProvider.GetService<IMeasurementService>();
            measurementService.attach(this);

            var service = serviceProvider.GetService<IRailSelection>();
            service.RegisterSelectionCallback(SetRailCallback);

            var boltSelection = serviceProvider.GetService<IBoltSelection>();
            boltSelection.RegisterSelectionCallback(SetBolt);

            var focusService = serviceProvider.GetService<IFocusService>();
            focusService.GotFocus += FocusService_GotFocus;
            focusService.LostFocus += FocusService_LostFocus;


            // If the selection service has not supplied a rail, the model's own rail is wrapped in
            // a DummyRail so the builders still get rail data.
            var modelRail = ((IPosition)controller.Model).Rail;
            if (modelRail != null)
            {
                _rail = new DummyRail(modelRail);
            }
            // During construction this runs a full LoadElements, which clears the view's
            // collections; UpdateEntitiesCore then returns early because Slab3D is still null, so
            // only _rail is really set here.
            SetRailCallback(_rail);

            var modelBolt = ((IPosition)controller.Model).Bolt;
            if (modelBolt != null)
            {
                _bolt = new DummyBolt(modelBolt.Diameter);
            }
            // Like the rail call above, this only stores _bolt at this point: Loads3D is still
            // null, so no bolt properties are assigned, and the rebuild stops at the null-builder
            // guard.
            SetBolt(_bolt);

            controller.Attach(this);

            var model = controller.Model as IPosition;
            // The builders are created in this order on purpose: SimpleRail3D must exist before
            // Brackets3D reads its ChannelLipHeight, and Loads3D.BoltElementProperties must be set
            // before it is passed to BracketList3D.
            Slab3D = new Slab3D(model, _rail, m_serviceProvider);
            SimpleRail3D = new SimpleRail3D(model, _rail, m_serviceProvider);
            Loads3D = new LoadList3D(model, _bolt, m_serviceProvider, _rail);
            Loads3D.BoltElementProperties = GetBoltElementProperties();
            Brackets3D = new BracketList3D(model, _bolt, SimpleRail3D.ChannelLipHeight, Loads3D.BoltElementProperties, m_serviceProvider, _rail);

            var layoutProvider = serviceProvider.GetService<ILayoutProvider>();
            _selectionColor = layoutProvider.Layout.SelectionColor;

            // Asks for an initial fit, although the entities are only added by a later rebuild.
            View3DDataContext.RequestZoomFit();
        }

        public Model Layout { get; set; }
        public Slab3D Slab3D { get; protected set; }
        public SimpleRail3D SimpleRail3D { get; protected set; }
        public LoadList3D Loads3D { get; protected set; }
        public BracketList3D Brackets3D { get; protected set; }

        /// <summary>
        /// Resolved from the service provider on every access, so every caller works on the same
        /// registered view model instance.
        /// </summary>
        public Graphic3DViewModel View3DDataContext
        {
            get
            {
                return m_serviceProvider.GetService<Graphic3DViewModel>();
            }
        }

        internal VALDEZO.Contracts.IRail Rail
        {
            get { return _rail; }
        }

        /// <summary>
        /// Property names arrive as dotted paths such as Geometry.c11. The case "IModel" means the
        /// whole position was replaced: the sender is then the view controller, and
        /// DoPositionChange also asks for a zoom-to-fit. Each listed geometry, rail, load,
        /// design-code and bolt path rebuilds the scene with the sender as the position.
        /// </summary>
        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IPosition position = null;
            switch (e.PropertyName)
            {
                case "IModel":
                    var viewController = sender as VALDEZO.Contracts.IViewController;
                    DoPositionChange(viewController.Model as IPosition, true);
                    break;
                case nameof(IPosition.Geometry) + "." + nameof(IGeometry.ComponentThickness):
                case nameof(IPosition.Geometry) + "." + nameof(IGeometry.EdgeC11):
                case nameof(IPosition.Geometry) + "." + nameof(IGeometry.EdgeC12):
                case nameof(IPosition.Geometry) + "." + nameof(IGeometry.EdgeE1):
                case nameof(IPosition.Geometry) + "." + nameof(IGeometry.EdgeE2):
                case nameof(IPosition.Geometry) + "." + nameof(IGeometry.c11):
                case nameof(IPosition.Geometry) + "." + nameof(IGeometry.c12):
                case nameof(IPosition.Geometry) + "." + nameof(IGeometry.e1):
                case nameof(IPosition.Geometry) + "." + nameof(IGeometry.e2):
                case nameof(IPosition.Rail) + "." + nameof(IPositionRail.Length):
                // Loads.Pointloads.Count also matches the Loads.Pointloads prefix check below, so
                // a change to it runs UpdateEntities twice.
                case nameof(IPosition.Loads) + "." + nameof(ILoads.Pointloads) + ".Count":
                case nameof(IPosition.Geometry) + "." + nameof(IGeometry.RailPairUsed):
                case nameof(IPosition.Geometry) + "." + nameof(IGeometry.RailPairMargin):
                case nameof(IPosition.Loads) + "." + nameof(ILoads.LoadInputType):
                case nameof(IPosition.Loads) + "." + nameof(ILoads.LoadType):
                case nameof(IPosition.Common) + "." + nameof(ICommon.DesignCode):
                case nameof(IPosition.Bolt) + "." + nameof(IPositionBolt.Diameter):
                    position = sender as IPosition;
                    UpdateEntities(position);
                    break;
            }
            // Any name that starts with Bracket, and a change of the fixture type in
            // Common.BracketType, needs a rebuild because the fixture type chooses between drawing
            // loads and drawing brackets.
            if (e.PropertyName.StartsWith("Bracket") || e.PropertyName.Equals(nameof(IPosition.Common) + "." + nameof(ICommon.BracketType)))
            {
                position = sender as IPosition;
                UpdateEntities(position);
            }
            // Prefix checks catch changes inside individual point loads and the simple load,
            // whatever the nested property name is.
            if (e.PropertyName.StartsWith($"{nameof(IPosition.Loads)}.{nameof(ILoads.Pointloads)}"))
            {
                position = sender as IPosition;
                UpdateEntities(position);
            }
            if (e.PropertyName.StartsWith($"{nameof(IPosition.Loads)}.{nameof(ILoads.SimpleLoad)}"))
            {
                position = sender as IPosition;
                UpdateEntities(position);
            }


        }

        /// <summary>
        /// Only the main linear and point-load units affect the drawn scene; when either changes,
        /// the scene is rebuilt from the view controller's current model.
        /// </summary>
        public void OnMeasurementUnitChanged(object sender, string propertyName, MeasurementUnit unit)
        {
            if (string.Equals(propertyName, nameof(IMeasurementService.MainLinearUnit)) || string.Equals(propertyName, nameof(IMeasurementService.MainPointloadUnit)))
            {
                var selectedModel = (m_serviceProvider.GetService<VALDEZO.Contracts.IViewController>().Model as IPosition);
                UpdateEntities(selectedModel);
            }
        }

        /// <summary>
        /// Clears the selection on every item that GotFocus can highlight, for both loads and
        /// brackets, then asks for a redraw so the highlight disappears.
        /// </summary>
        private void FocusService_LostFocus(object sender, PropertyChangedEventArgs e)
        {
            Slab3D.DimensionLines.ForEach(n => n.Selected = false);
            Loads3D.LabelList.ForEach(n => n.Selected = false);
            Loads3D.DimensionLines.ForEach(n => n.Selected = false);
            Brackets3D.DimensionLines.ForEach(n => n.Selected = false);
            Brackets3D.BracketLoadList.LabelList.ForEach(n => n.Selected = false);
            View3DDataContext.RequestInvalidate();
        }

        /// <summary>
        /// The sender's type decides which group of drawn items is searched. Geometry and rail
        /// fields map to slab dimension lines tagged with an EDimensionLines value in EntityData.
        /// Load and bracket fields map to string keys. Every branch ends in one redraw request.
        /// </summary>
        private void FocusService_GotFocus(object sender, PropertyChangedEventArgs e)
        {
            if (sender is IGeometry)
            {
                switch (e.PropertyName)
                {
                    case nameof(IGeometry.ComponentThickness):
                        Slab3D.DimensionLines.Where(n => n.EntityData.Equals(VALDEZO.Windows.Controls.Graphic3D.New.Enum.EDimensionLines.ComponentThickness)).FirstOrDefault().Selected = true;
                        break;
                    case nameof(IGeometry.c11):
                        Slab3D.DimensionLines.Where(n => n.EntityData.Equals(VALDEZO.Windows.Controls.Graphic3D.New.Enum.EDimensionLines.c11)).FirstOrDefault().Selected = true;
                        break;
                    case nameof(IGeometry.c12):
                        Slab3D.DimensionLines.Where(n => n.EntityData.Equals(VALDEZO.Windows.Controls.Graphic3D.New.Enum.EDimensionLines.c12)).FirstOrDefault().Selected = true;
                        break;
                    case nameof(IGeometry.e1):
                        Slab3D.DimensionLines.Where(n => n.EntityData.Equals(VALDEZO.Windows.Controls.Graphic3D.New.Enum.EDimensionLines.e1)).FirstOrDefault().Selected = true;
                        break;
                    case nameof(IGeometry.e2):
                        Slab3D.DimensionLines.Where(n => n.EntityData.Equals(VALDEZO.Windows.Controls.Graphic3D.New.Enum.EDimensionLines.e2)).FirstOrDefault().Selected = true;
                        break;
                }
            }
            else if (sender is IPositionRail)
            {
                switch (e.PropertyName)
                {
                    case nameof(IPositionRail.Length):
                        Slab3D.DimensionLines.Where(n => n.EntityData.Equals(VALDEZO.Windows.Controls.Graphic3D.New.Enum.EDimensionLines.RailLength)).FirstOrDefault().Selected = true;
                        break;
                }
            }
            else if (sender is IDesignLoad)
            {
                // A load is looked up first in Pointloads and then in PointloadsRailPair; the
                // second list sets isRailPairLoad, so the same index can lead to two different
                // keys.
                var load = sender as IDesignLoad;
                var position = m_serviceProvider.GetService<VALDEZO.Contracts.IViewController>().Model as IPosition;
                bool isRailPairLoad = false;
                var i = position.Loads.Pointloads.IndexOf(load);
                if (i < 0)
                {
                    i = position.Loads.PointloadsRailPair.IndexOf(load);
                    isRailPairLoad = true;
                }
                // In simple input every load field highlights the items of index 0, because
                // the view keys them all to the first position.
                if (position.Loads.LoadInputType.Equals(ELoadInputType.Simple))
                {
                    i = 0;
                }

                // Keys use the enum name from ToString("f"), the load index and the rail-pair
                // flag. Example: focusing Vd of the second ordinary point load gives
                // "VEd-1-False".
                string nameProp = string.Empty;
                switch (e.PropertyName)
                {
                    case nameof(IDesignLoad.Vd):
                        nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.ELoads.VEd.ToString("f")}-{i}-{isRailPairLoad}";
                        break;
                    case nameof(IDesignLoad.Nd):
                        nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.ELoads.NEd.ToString("f")}-{i}-{isRailPairLoad}";
                        break;
                    case nameof(IDesignLoad.Nxd):
                        nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.ELoads.Nxd.ToString("f")}-{i}-{isRailPairLoad}";
                        break;
                    case nameof(ICharacteristicLoad.Nkg):
                        nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.ELoads.NEkg.ToString("f")}-{i}-{isRailPairLoad}";
                        break;
                    case nameof(ICharacteristicLoad.Nkq):
                        nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.ELoads.NEkq.ToString("f")}-{i}-{isRailPairLoad}";
                        break;
                    case nameof(ICharacteristicLoad.Vkg):
                        nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.ELoads.VEkg.ToString("f")}-{i}-{isRailPairLoad}";
                        break;
                    case nameof(ICharacteristicLoad.Vkq):
                        nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.ELoads.VEkq.ToString("f")}-{i}-{isRailPairLoad}";
                        break;
                    case nameof(ICharacteristicLoad.Nxkg):
                        nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.ELoads.Nxkg.ToString("f")}-{i}-{isRailPairLoad}";
                        break;
                    case nameof(ICharacteristicLoad.Nxkq):
                        nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.ELoads.Nxkq.ToString("f")}-{i}-{isRailPairLoad}";
                        break;
                    // The spacing s is drawn as a dimension line and not a label, so its key uses
                    // the Load element name, for example "Load-0-False".
                    case nameof(IDesignLoad.s):
                        nameProp = $"{nameof(EElements.Load)}-{i}-{isRailPairLoad}";
                        break;
                }
                // An empty key means the focused property has no drawn counterpart, and nothing is
                // selected.
                if (!nameProp.Equals(string.Empty))
                {
                    if (e.PropertyName.Equals(nameof(IDesignLoad.s)))
                    {
                        Loads3D.DimensionLines.Where(n => n.EntityData.Equals(nameProp)).FirstOrDefault().Selected = true;
                    }
                    else
                    {
                        Loads3D.LabelList.Where(n => ((PropLabel)n).NameProp.Equals(nameProp)).FirstOrDefault().Selected = true;
                    }
                }
            }
            else if (sender is IBracket)
            {
                var bracket = sender as IBracket;
                SetBracketDimensionLineFocus(bracket, e.PropertyName);
            }
            else if (sender is IBracketGeometry)
            {
                // The owning bracket is found by reference equality on its Geometry (or, below, on
                // its Load). A null result makes the helper return without selecting anything.
                var bracket = (m_serviceProvider.GetService<VALDEZO.Contracts.IViewController>()?.Model as IPosition).Brackets.Where(n => n.Geometry == sender).FirstOrDefault();
                SetBracketDimensionLineFocus(bracket, e.PropertyName);
            }
            else if (sender is IBracketLoad)
            {
                var bracket = (m_serviceProvider.GetService<VALDEZO.Contracts.IViewController>()?.Model as IPosition).Brackets.Where(n => n.Load == sender).FirstOrDefault();
                SetBracketLabelFocus(bracket, e.PropertyName);
            }

            View3DDataContext.RequestInvalidate();
        }

        /// <summary>
        /// Selects the bracket dimension line whose EntityData equals the key built from the
        /// bracket's index in the model. The rail-pair flag is always false here. Example: Height
        /// on the third bracket gives "Bracket_Height-2-False".
        /// </summary>
        private void SetBracketDimensionLineFocus(IBracket bracket, string propertyName)
        {
            if (bracket == null)
            {
                return;
            }

            // A bracket that is no longer in the model's list gives -1, and the method stops.
            var i = (m_serviceProvider.GetService<VALDEZO.Contracts.IViewController>()?.Model as IPosition).Brackets.IndexOf(bracket);
            if (i < 0)
            {
                return;
            }

            bool isRailPairLoad = false;
            string nameProp = string.Empty;
            switch (propertyName)
            {
                case nameof(IBracket.Distance):
                    nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.EDimensionLines.Bracket_Distance}-{i}-{isRailPairLoad}";
                    break;
                case nameof(IBracketGeometryNeutral.FrontProtrusion):
                    nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.EDimensionLines.Bracket_FrontProtrusion}-{i}-{isRailPairLoad}";
                    break;
                case nameof(IBracketGeometryNeutral.Length):
                    nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.EDimensionLines.Bracket_Length}-{i}-{isRailPairLoad}";
                    break;
                case nameof(IBracketGeometryNeutral.Height):
                    nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.EDimensionLines.Bracket_Height}-{i}-{isRailPairLoad}";
                    break;
                case nameof(IBracketGeometryNeutral.Width):
                    nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.EDimensionLines.Bracket_Width}-{i}-{isRailPairLoad}";
                    break;
                case nameof(IBracketGeometryNeutral.Thickness):
                    nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.EDimensionLines.Bracket_Thickness}-{i}-{isRailPairLoad}";
                    break;
                case nameof(IBracketGeometryNeutral.BoltSpacing):
                    nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.EDimensionLines.Bracket_BoltSpacing}-{i}-{isRailPairLoad}";
                    break;
                case nameof(IBracketGeometryNeutral.DistanceBracketTopChannel):
                    nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.EDimensionLines.Bracket_Distance_Top_Rail}-{i}-{isRailPairLoad}";
                    break;
                case nameof(IBracketGeometryNeutral.WebSpacing):
                    nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.EDimensionLines.Bracket_Web_Spacing}-{i}-{isRailPairLoad}";
                    break;
                case nameof(IBracketGeometryNeutral.DistanceBracketTopLoad):
                    nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.EDimensionLines.Bracket_Distance_Top_Load}-{i}-{isRailPairLoad}";
                    break;
                case nameof(IBracketGeometryNeutral.DistanceConcreteSurfaceLoad):
                    nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.EDimensionLines.Bracket_Distance_Load_Concrete}-{i}-{isRailPairLoad}";
                    break;
                case nameof(IBracketGeometryNeutral.zFx):
                    nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.EDimensionLines.Bracket_zFx}-{i}-{isRailPairLoad}";
                    break;
                case nameof(IBracketGeometryNeutral.zFy):
                    nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.EDimensionLines.Bracket_zFy}-{i}-{isRailPairLoad}";
                    break;
            }
            if (!nameProp.Equals(string.Empty))
            {
                // Any exception raised by the lookup or the assignment is caught and dropped, so
                // the focus request has no effect.
                try
                {
                    Brackets3D.DimensionLines.Where(n => n.EntityData.Equals(nameProp)).FirstOrDefault().Selected = true;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Works like SetBracketDimensionLineFocus, but searches the bracket load labels by
        /// PropLabel.NameProp. Example: Fx on the first bracket gives "Fx-0-False".
        /// </summary>
        private void SetBracketLabelFocus(IBracket bracket, string propertyName)
        {
            if (bracket == null)
            {
                return;
            }

            var i = (m_serviceProvider.GetService<VALDEZO.Contracts.IViewController>()?.Model as IPosition).Brackets.IndexOf(bracket);
            if (i < 0)
            {
                return;
            }

            bool isRailPairLoad = false;
            string nameProp = string.Empty;
            switch (propertyName)
            {
                case nameof(IBracketLoad.Fx):
                    nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.ELoads.Fx.ToString("f")}-{i}-{isRailPairLoad}";
                    break;
                case nameof(IBracketLoad.Fy):
                    nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.ELoads.Fy.ToString("f")}-{i}-{isRailPairLoad}";
                    break;
                case nameof(IBracketLoad.Fz):
                    nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.ELoads.Fz.ToString("f")}-{i}-{isRailPairLoad}";
                    break;
                case nameof(IBracketLoad.Mx):
                    nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.ELoads.Mx.ToString("f")}-{i}-{isRailPairLoad}";
                    break;
                case nameof(IBracketLoad.My):
                    nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.ELoads.My.ToString("f")}-{i}-{isRailPairLoad}";
                    break;
                case nameof(IBracketLoad.Mz):
                    nameProp = $"{VALDEZO.Windows.Controls.Graphic3D.New.Enum.ELoads.Mz.ToString("f")}-{i}-{isRailPairLoad}";
                    break;
            }
            if (!nameProp.Equals(string.Empty))
            {
                try
                {
                    Brackets3D.BracketLoadList.LabelList.Where(n => ((PropLabel)n).NameProp.Equals(nameProp)).FirstOrDefault().Selected = true;
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// Only the measurement listener is detached here.
        /// </summary>
        public void Dispose()
        {
            m_serviceProvider.GetService<IMeasurementService>().detach(this);
        }

        /// <summary>
        /// Full reload used for rail selection and position changes. Entities, blocks, text styles
        /// and layers are all cleared, and the rebuild then creates the layers again. Nothing
        /// happens unless the model is an IPosition.
        /// </summary>
        internal void LoadElements()
        {
            var service = m_serviceProvider.GetService<VALDEZO.Contracts.IViewController>();
            if (service.Model is IPosition)
            {
                var boltProperties = GetBoltElementProperties();

                View3DDataContext.Entities.Clear();
                View3DDataContext.Blocks.Clear();
                View3DDataContext.TextStyles.Clear();
                View3DDataContext.Layers.Clear();

                UpdateEntities(service.Model as IPosition);
            }

        }

        /// <summary>
        /// Runs LoadElements synchronously on the Layout's dispatcher thread, so the caller waits
        /// until the reload is done.
        /// </summary>
        internal void InvokeLoadElements()
        {
            Layout.Dispatcher.Invoke(LoadElements);
        }

        /// <summary>
        /// Setting the flag before the reload makes that rebuild end with a zoom-to-fit.
        /// </summary>
        internal void DoPositionChange(IPosition position, bool useBeginInvoke = false)
        {
            _isModelRefresh = true;
            InvokeLoadElements();
        }

        /// <summary>
        /// The result depends only on _bolt, so it has to be called after _bolt is assigned, as
        /// SetBolt does.
        /// </summary>
        private VALDEZO.Windows.Controls.Graphic3D.New.Factories.BoltElementProperties GetBoltElementProperties()
        {
            var service = m_serviceProvider.GetService<VALDEZO.Contracts.IViewController>();
            var input = service.Model;

            return VALDEZO.Windows.Controls.Graphic3D.New.Factories.BoltFactory.CreateBoltProperties(_bolt);
        }

        /// <summary>
        /// Runs the rebuild inline when called on the View3D thread; otherwise it blocks on a
        /// synchronous dispatcher Invoke, so the scene is always changed on the UI thread.
        /// </summary>
        internal void UpdateEntities(IPosition position)
        {
            var action = new Action<IPosition>(UpdateEntitiesCore);
            var dispatcher = m_serviceProvider.GetService<View3D>().Dispatcher;
            if (dispatcher.CheckAccess()) action(position);
            else dispatcher.Invoke(action, position);
        }
        /// <summary>
        /// Rebuilds the whole scene. The guard returns while the builders are not yet created
        /// (during construction) or when there is no position. Brackets3D is not part of the guard.
        /// </summary>
        private void UpdateEntitiesCore(IPosition position)
        {
            if (position == null || Slab3D == null || SimpleRail3D == null || Loads3D == null)
            {
                return;
            }

            View3DDataContext.Entities.Clear();
            View3DDataContext.Labels.Clear();
            // Automatic redraw is switched off while the collections are filled, and the method
            // redraws once explicitly at the end before switching it back on.
            View3DDataContext.AutoInvalidate = false;
            // The Slab, Rail and Labeltext layers are created once and kept across rebuilds; the
            // bracket layers are rebuilt every time below.
            if (!View3DDataContext.Layers.Where(n => n.Name.Equals(EElements.Slab.ToString("f"))).Any())
            {
                var layerSlab = new Layer($"{EElements.Slab.ToString("f")}", System.Drawing.Color.Black);
                View3DDataContext.Layers.Add(layerSlab);
            }
            if (!View3DDataContext.Layers.Where(n => n.Name.Equals(EElements.Rail.ToString("f"))).Any())
            {
                var layerRail = new Layer($"{EElements.Rail.ToString("f")}", System.Drawing.Color.Black);
                View3DDataContext.Layers.Add(layerRail);
            }
            if (!View3DDataContext.Layers.Where(n => n.Name.Equals(EElements.Labeltext.ToString("f"))).Any())
            {
                var layerLabeltext = new Layer($"{EElements.Labeltext.ToString("f")}", System.Drawing.Color.Black);
                View3DDataContext.Layers.Add(layerLabeltext);
            }

            // Bracket layers are removed and created again to match the current bracket count.
            // Example: three brackets give Bracket_0, Bracket_1 and Bracket_2, and any older
            // Bracket_3 is dropped.
            foreach (var layer in View3DDataContext.Layers.Where(n => n.Name.Contains(EElements.Bracket.ToString("f") + "_")).ToList())
            {
                View3DDataContext.Layers.Remove(layer);
            }
            if (position.Brackets.Count() > 0)
            {
                for (int i = 0; i < position.Brackets.Count(); i++)
                {
                    var layerBracket = new Layer($"{EElements.Bracket.ToString("f")}_{i}", System.Drawing.Color.Black);
                    View3DDataContext.Layers.Add(layerBracket);
                }
            }
            // The slab and the rail are updated first, because the load and bracket updates read
            // SimpleRail3D.ChannelLipHeight, which should reflect the current rail.
            Slab3D.Update(position, _rail);
            SimpleRail3D.Update(position, _rail);

            // Without a bracket, loads are drawn straight on the rail through Loads3D. A bracket
            // fixture draws bracket bodies with their own loads through Brackets3D, and only one
            // of the two sets is updated and added.
            if (position.Common.BracketType.Equals(EFixture.None))
            {
                Loads3D.Update(position, SimpleRail3D.ChannelLipHeight, _bolt, _rail);
            }
            else
            {
                Brackets3D.Update(position, _bolt, SimpleRail3D.ChannelLipHeight, Loads3D.BoltElementProperties, _rail);
            }


            // Entities are added in a fixed order: slab mesh, slab dimensions, edge paths, rail
            // meshes, then the load or bracket set chosen by the same fixture check as above.
            View3DDataContext.Entities.Add(Slab3D.Mesh);
            Slab3D.DimensionLines.ForEach(View3DDataContext.Entities.Add);
            Slab3D.EdgeLinePaths.ForEach(View3DDataContext.Entities.Add);
            SimpleRail3D.RailMesh.ForEach(View3DDataContext.Entities.Add);

            if (position.Common.BracketType.Equals(EFixture.None))
            {
                Loads3D.ArrowMeshList.ForEach(View3DDataContext.Entities.Add);
                Loads3D.DimensionLines.ForEach(View3DDataContext.Entities.Add);
                Loads3D.LabelList.ForEach(View3DDataContext.Labels.Add);
                Loads3D.BoltList.ForEach(View3DDataContext.Entities.Add);
                // The selection fill color is set on each rebuild, because the label lists can
                // hold new label objects after every Update.
                Loads3D.LabelList.ForEach(n => n.FillColorForSelection = _selectionColor);
            }
            else
            {
                Brackets3D.BoltList.ForEach(View3DDataContext.Entities.Add);
                Brackets3D.BracketList.ForEach(View3DDataContext.Entities.Add);
                Brackets3D.FlagList.ForEach(View3DDataContext.Entities.Add);
                Brackets3D.AxesLines.ForEach(View3DDataContext.Entities.Add);
                Brackets3D.BracketLoadList.ArrowMeshList.ForEach(View3DDataContext.Entities.Add);
                Brackets3D.BracketLoadList.LabelList.ForEach(View3DDataContext.Labels.Add);
                Brackets3D.BracketLoadList.LabelList.ForEach(n => n.FillColorForSelection = _selectionColor);
                Brackets3D.DimensionLines.ForEach(View3DDataContext.Entities.Add);
            }
            // Every Text entity added so far is made a billboard, so it keeps facing the viewer as
            // the camera turns.
            foreach (var text in View3DDataContext.Entities.OfType<Text>())
            {
                text.Billboard = true;
            }
            // Must run after the labels are filled, because it copies them into Text entities.
            LabelAsText();
            View3DDataContext.RequestInvalidate();
            // Zoom-to-fit happens only on the first rebuild after a model change, so edits to a
            // value keep the user's current camera.
            if (_isModelRefresh)
            {
                View3DDataContext.RequestZoomFit();
                _isModelRefresh = false;
            }
            View3DDataContext.AutoInvalidate = true;
        }

        /// <summary>
        /// Each label becomes a selectable Text entity at its anchor point, with height 20 and a
        /// semi-transparent white color (alpha 88), on the Labeltext layer, which is then hidden.
        /// The cast assumes every label in the view model is a PropLabel.
        /// </summary>
        private void LabelAsText()
        {
            List<Text> containerForLabelToText = new List<Text>();
            foreach (var label in View3DDataContext.Labels)
            {
                var ap = label.AnchorPoint;
                Text text = new Text(ap.X, ap.Y, ap.Z, (label as VALDEZO.Windows.Controls.Graphic3D.New.Graphic.PropLabel).Text, 20)
                {
                    Color = System.Drawing.Color.FromArgb(88, System.Drawing.Color.White),
                    Selectable = true,
                    LayerName = EElements.Labeltext.ToString("f")
                };
                containerForLabelToText.Add(text);
            }
            containerForLabelToText.ForEach(View3DDataContext.Entities.Add);
            var layerLabelText = View3DDataContext.Layers.Where(n => n.Name == EElements.Labeltext.ToString("f")).FirstOrDefault();
            if (layerLabelText != null)
            {
                layerLabelText.Visible = false;
            }
        }


        /// <summary>
        /// Rail selection callback; a new selection always triggers a full reload.
        /// </summary>
        private void SetRailCallback(IRail rail)
        {
            SetRail(rail, true);
        }

        /// <summary>
        /// A null rail falls back to a DummyRail built from the model's rail. If the model has no
        /// rail either, _rail becomes null. With loadElements set, a full reload follows through
        /// the Layout dispatcher.
        /// </summary>
        internal void SetRail(IRail rail, bool loadElements)
        {
            if (rail == null)
            {
                var controller = m_serviceProvider.GetService<VALDEZO.Contracts.IViewController>();

                if (controller != null)
                {
                    var modelRail = ((IPosition)controller.Model).Rail;
                    if (modelRail != null)
                    {
                        rail = new DummyRail(modelRail);
                    }
                }
            }

            _rail = rail;

            if (loadElements) InvokeLoadElements();
        }

        /// <summary>
        /// Bolt selection callback. A null bolt is replaced by a DummyBolt with the model bolt's
        /// diameter. The bolt properties of Loads3D are then refreshed from the new _bolt before
        /// the rebuild, which passes _bolt on to Loads3D or Brackets3D.
        /// </summary>
        public void SetBolt(IBolt bolt)
        {
            var controller = m_serviceProvider.GetService<VALDEZO.Contracts.IViewController>();

            if (bolt == null && controller != null)
            {
                var modelBolt = ((IPosition)controller.Model).Bolt;
                if (modelBolt != null)
                {
                    bolt = new DummyBolt(modelBolt.Diameter);
                }
            }

            _bolt = bolt;

            if (Loads3D != null) Loads3D.BoltElementProperties = GetBoltElementProperties();
            UpdateEntities((IPosition)controller.Model);
        }
    }

}
