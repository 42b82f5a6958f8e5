/*
 * Holds one lazily created 2D picture on a viewport set up in the constructor, and rebuilds it
 * from calculation events. Once application loading finishes, the service stores the application
 * service and, unless the program is in one excluded mode, attaches itself to the calculation
 * service and watches its property changes. A clear event empties the picture. A calculation event
 * adds a combined plan-and-section part picture and zooms to fit. A manual rail selection change
 * clears the picture and then rebuilds it. These events only change a picture that the Picture
 * getter has already created.
 */
using SellaVia.ViewGraphic;
using VALDEZO.Contracts;
using System;
using System.ComponentModel;

namespace VALDEZO.Graphic2D
{
    internal class Graphic2DService : IGraphic2DService, ICalculationClearedListener, ICalculationServiceListener, ICalculationCalculatedListener
    {
        /// <summary>
        /// The same viewport backs the Picture and every part picture built in OnCalculated.
        /// </summary>
        private vp_Viewport _Vp2D;
        private vp_Picture _Picture;

        /// <summary>
        /// Set only when loading finishes; any earlier GetPartPicture call passes null to the
        /// factory.
        /// </summary>
        private IApplicationService applicationService;

        #region Constructor

        public Graphic2DService()
        {
            ///2D Viewgraphic Viewport Properties
            _Vp2D = new vp_Viewport();
            _Vp2D.PrinterMeasure = vp_Viewport.eLongMeasure.ePoint;
            _Vp2D.SecondaryLMeasure = vp_Viewport.eLongMeasure.ePoint;
            _Vp2D.TextPortrayal = vp_Viewport.eTextPortrayal.eCross;
        }

        #endregion

        #region Properties

        public vp_Picture Picture
        {
            get
            {
                if (_Picture == null)
                {
                    _Picture = new vp_Picture(_Vp2D);
                }
                return _Picture;
            }
        }

        #endregion

        #region Methods

        #region IService

        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            applicationService = sender;
            // In this mode nothing is attached, so clear, calculate and rail changes never reach
            // the picture.
            if (ProgramProperties.ProgramMode != EProgramMode.eGermanischerLloyd)
            {
                var calculationService = applicationService.GetService<ICalculationService>();
                if (calculationService != null)
                {
                    calculationService.attach(this);
                    calculationService.PropertyChanged += CalculationService_PropertyChanged;
                }
            }
        }

        public string Name
        {
            get
            {
                return GetType().Name;
            }
        }

        public void Dispose()
        {
        }

        #endregion

        #region IGraphic2DService -> Contracts

        /// <summary>
        /// The result is returned to the caller and not added to this service's own Picture.
        /// </summary>
        public vp_PartPicture GetPartPicture(vp_Viewport viewPort, EGraphic2DPartPicture parts)
        {
            return Graphic2DFactory.GetPartPicture(applicationService, viewPort, parts);
        }

        #endregion

        #endregion

        #region EventHandler

        public void OnCleared(object sender, EventArgs e)
        {
            if (_Picture != null)
            {
                _Picture.Clear();
            }
        }

        /// <summary>
        /// The result argument is not used. Each call adds another part picture without clearing,
        /// so earlier parts stay unless a clear came first.
        /// </summary>
        public void OnCalculated(object sender, IResults result)
        {
            if (_Picture != null)
            {
                var partPicture = Graphic2DFactory.GetPartPicture(applicationService, _Vp2D, EGraphic2DPartPicture.Plan | EGraphic2DPartPicture.Section);
                if (partPicture != null)
                {
                    _Picture.Add(partPicture);
                }
                // Zooms even when the factory returned null and nothing was added.
                this._Picture.Viewport.ZoomAll();
            }            
        }
        private void CalculationService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Clearing first keeps the rebuild in OnCalculated from stacking a new part picture on
            // the old one.
            if (e.PropertyName == nameof(ICalculationService.SetSelectedRailManual))
            {
                if (_Picture != null)
                {
                    _Picture.Clear();
                }
                OnCalculated(sender, null);
            }
        }

        #endregion
    }
}
