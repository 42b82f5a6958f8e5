/*
 * Edits the partial safety factors stored on Position.Loads through string properties, and shows
 * the fatigue and fire factors only when the matching additional proof is selected. Each setter
 * parses the text and writes it to the model. ModelPropertyChanged turns model property paths into
 * notifications for the matching view properties. Outside design mode the constructor applies the
 * dead and live load defaults of the current design code, and a later design-code change applies
 * them again.
 */
using FentaVan.DataModel;
using FentaVan.Extensions;
using SellaVia.Common;
using SellaVia.Data;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.Resources;
using System.ComponentModel;

namespace VALDEZO.ViewModel.Loads
{
    public class PartialSafetyFactorControlViewModel : ViewModelBase, IView
    {
        /// <summary>
        /// The defaults are written before the ViewController attachment, through the same string
        /// setters the user edits.
        /// </summary>
        public PartialSafetyFactorControlViewModel()
        {
            if (!IsDesignMode)
                SetDeadAndLiveLoadFactor();

            if (ViewController != null)
                ViewController.Attach(this);
        }

        public string Header => LoadResource.PartialSafetyFactorsHeader;

        public string DeadLoad_Description => LoadResource.DeadLoad;

        /// <summary>
        /// Text that does not parse is ignored: the model keeps its old value and no notification
        /// is raised. Both TryParse and ToString use the current culture, so what is displayed can
        /// be parsed back.
        /// </summary>
        public string DeadLoad_Value
        {
            get
            {
                return Position.Loads.DeadLoadFactor.ToString();
            }
            set
            {
                double val = 0;
                if (double.TryParse(value, out val))
                {
                    Position.Loads.DeadLoadFactor = val;
                    firePropertyChangedEvent("DeadLoad_Value");
                }
            }
        }

        public string LiveLoad_Description => LoadResource.LiveLoad;

        public string LiveLoad_Value
        {
            get
            {
                return Position.Loads.LiveLoadFactor.ToString();
            }
            set
            {
                double val = 0;
                if (double.TryParse(value, out val))
                {
                    Position.Loads.LiveLoadFactor = val;
                    firePropertyChangedEvent("LiveLoad_Value");
                }
            }
        }

        public string GammaFat_Description => LoadResource.FatigueLoading;

        /// <summary>
        /// Same parse-and-write pattern for the fatigue factor. It is shown only when
        /// GammaFat_Visibility is true.
        /// </summary>
        public string GammaFat_Value
        {
            get
            {
                return Position.Loads.Gamma_fat.ToString();
            }
            set
            {
                double val = 0;
                if (double.TryParse(value, out val))
                {
                    Position.Loads.Gamma_fat = val;
                    firePropertyChangedEvent("GammaFat_Value");
                }
            }
        }

        /// <summary>
        /// True only for the fatigue proof. GammaFire_Visibility covers both fire exposure classes,
        /// R60 and R90.
        /// </summary>
        public bool GammaFat_Visibility => Position.Loads.AdditionalLoadProof == EAdditionalLoadProof.FatigueLoading;

        public string GammaFire_Description => LoadResource.FireExposure;

        public string GammaFire_Value
        {
            get
            {
                return Position.Loads.Gamma_fire.ToString();
            }
            set
            {
                double val = 0;
                if (double.TryParse(value, out val))
                {
                    Position.Loads.Gamma_fire = val;
                    firePropertyChangedEvent("GammaFire_Value");
                }
            }
        }

        public bool GammaFire_Visibility => Position.Loads.AdditionalLoadProof == EAdditionalLoadProof.FireExposureR60 || Position.Loads.AdditionalLoadProof == EAdditionalLoadProof.FireExposureR90;

        /// <summary>
        /// "IModel" refreshes every value and visibility property. Each Loads path refreshes only
        /// its own property, and an AdditionalLoadProof change refreshes both visibilities.
        /// "Common.DesignCode" resets the dead and live load factors, which overwrites any values
        /// the user entered.
        /// </summary>
        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IModel":
                    firePropertyChangedEvent("DeadLoad_Value");
                    firePropertyChangedEvent("LiveLoad_Value");
                    firePropertyChangedEvent("GammaFat_Value");
                    firePropertyChangedEvent("GammaFire_Value");
                    firePropertyChangedEvent("GammaFat_Visibility");
                    firePropertyChangedEvent("GammaFire_Visibility");
                    break;
                case "Loads.DeadLoadFactor":
                    firePropertyChangedEvent("DeadLoad_Value");
                    break;
                case "Loads.LiveLoadFactor":
                    firePropertyChangedEvent("LiveLoad_Value");
                    break;
                case "Loads.Gamma_fat":
                    firePropertyChangedEvent("GammaFat_Value");
                    break;
                case "Loads.Gamma_fire":
                    firePropertyChangedEvent("GammaFire_Value");
                    break;
                case "Loads.AdditionalLoadProof":
                    firePropertyChangedEvent("GammaFat_Visibility");
                    firePropertyChangedEvent("GammaFire_Visibility");
                    break;
                case "Common.DesignCode":
                    SetDeadAndLiveLoadFactor();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Writes through the string setters, so each value goes through ToString and TryParse: ICC
        /// gives "1.2" and "1.4", and every other code, including those not listed, gives "1.35"
        /// and "1.5". The dead load uses "0.00" so that its second decimal is kept.
        /// </summary>
        private void SetDeadAndLiveLoadFactor()
        {
            switch (Position.Common.DesignCode)
            {
                case EDesignCode.ICC:
                    DeadLoad_Value = (1.2).ToString("0.0");
                    LiveLoad_Value = (1.4).ToString("0.0");
                    break;

                case EDesignCode.ETAD:
                case EDesignCode.EOTA:
                case EDesignCode.DiBt:
                case EDesignCode.ETACN:
                default:
                    DeadLoad_Value = (1.35).ToString("0.00");
                    LiveLoad_Value = (1.5).ToString("0.0");
                    break;
            }
        }

        /// <summary>
        /// Only undoes the ViewController attachment made in the constructor.
        /// </summary>
        public override void Dispose()
        {
            if(ViewController != null)
                ViewController.Detach(this);
        }

        /// <summary>
        /// An empty property name tells WPF bindings that every property changed, so all bound
        /// values are read again.
        /// </summary>
        protected override void fireUpdateEvent()
        {
            firePropertyChangedEvent(string.Empty);
        }
    }
}
