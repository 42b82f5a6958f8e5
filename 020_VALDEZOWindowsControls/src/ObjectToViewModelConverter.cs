/*
 * Wraps values for selection lists in ObjectTextViewModel objects that pair the original object
 * with display text. An enumerable is turned into a List with one wrapper per element by calling
 * Convert on each item; any other value is wrapped alone. getText decides the text by type: null
 * and NaN read as the Auto text, known enums map to localized BELMENOResource strings, rails and
 * rail profiles show their Name, measurement units show their symbol in brackets, and everything
 * else uses ToString. ConvertBack unwraps the object again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

using SellaVia.Measurement;

using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.ViewModel;
using VALDEZO.Windows.Controls.Resources;

namespace VALDEZO.Windows.Controls
{
    internal class ObjectToViewModelConverter : IValueConverter
    {
        public ObjectToViewModelConverter() : base()
        {
        }

        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            // A string is itself IEnumerable, so it becomes a list of one wrapper per character;
            // elements must not themselves be enumerable, because the nested List returned for
            // them cannot be cast to ObjectTextViewModel.
            if ( value is IEnumerable && value != null )
            {
                var lst = new List<ObjectTextViewModel>();

                foreach ( var item in ( value as IEnumerable ) )
                {
                    // Each element goes through the same rules, so a list of enum values yields a
                    // list of localized labels.
                    lst.Add( (ObjectTextViewModel)Convert( item, targetType, parameter, culture ) );
                }

                return lst;
            }

            return new ObjectTextViewModel( getText( value, parameter ), value );
        }

        /// <summary>
        /// Hands the selected wrapper's object back to the source; values that are not wrappers,
        /// such as a list, pass through unchanged.
        /// </summary>
        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            if ( value is ObjectTextViewModel )
            {
                return ( (ObjectTextViewModel)value ).Object;
            }

            return value;
        }

        private string getText( object value, object parameter )
        {
            // Double.Equals, unlike ==, reports NaN as equal to NaN, so this test does catch NaN;
            // NaN shows as Auto just like null.
            if ( value is double && value.Equals( double.NaN ) )
            {
                return BELMENOResource.Auto;
            }

            // The null check must stay above the final ToString fallback, which would throw on
            // null.
            if ( value == null )
            {
                return BELMENOResource.Auto;
            }

            if ( value is ERailProfileType )
            {
                return getRailProfileText( (ERailProfileType)value );
            }

            if ( value is ERailMaterial )
            {
                return getRailMaterialText( (ERailMaterial)value );
            }

            if ( value is EAdditionalLoadProof )
            {
                return getAdditionalLoadProofText( (EAdditionalLoadProof)value );
            }

            if ( value is EBoltStrengthClass )
            {
                return getBoltStrengthClass( (EBoltStrengthClass)value );
            }

            // An object implementing both IRail and IRailProfile is named through IRail, since
            // that test comes first.
            if ( value is IRail && value != null )
            {
                return ( (IRail)value ).Name;
            }

            if ( value is IRailProfile && value != null )
            {
                return ( (IRailProfile)value ).Name;
            }

            if ( value is MeasurementUnit && value != null )
            {
                // For a unit whose Symbol is "mm" this yields "[mm]".
                return string.Format( "[{0}]", ( (MeasurementUnit)value ).Symbol );
            }

            if ( value is ELoadCorridorType )
            {
                return getLoadCorridorTypeText( (ELoadCorridorType)value );
            }

            if ( value is EConcreteEdgeFailureType )
            {
                return getConcreteEdgeFailureTypeText( (EConcreteEdgeFailureType)value );
            }

            if ( value is EFireResistance )
            {
                return getFireResistanceText( (EFireResistance)value );
            }

            if ( value is EFireExposure )
            {
                return getFireExposureText( (EFireExposure)value );
            }

            // Values of any other type, including enums without a mapper here, fall back to their
            // own ToString.
            return value.ToString();
        }

        #region BELMENOResource

        /// <summary>
        /// Each enum mapper below returns a BELMENOResource text for the listed members and the
        /// member name for any other value.
        /// </summary>
        private string getRailProfileText( ERailProfileType value )
        {
            switch ( value )
            {
            case ERailProfileType.Smooth:
                return BELMENOResource.Smooth;

            case ERailProfileType.Toothed:
                return BELMENOResource.Serrated;

            default:
                return value.ToString();
            }
        }

        private string getRailMaterialText( ERailMaterial value )
        {
            switch ( value )
            {
            case ERailMaterial.A4:
                return BELMENOResource.StainlessSteelA4;

            case ERailMaterial.fv:
                return BELMENOResource.SteelHdg;

            case ERailMaterial.HCR:
                return BELMENOResource.StainlessSteelHCR;

            default:
                return value.ToString();
            }
        }

        private string getBoltStrengthClass( EBoltStrengthClass value )
        {
            switch ( value )
            {
            case EBoltStrengthClass.BSC4_6:
                return BELMENOResource.Steel46;

            case EBoltStrengthClass.BSC8_8:
                return BELMENOResource.Steel88;

            case EBoltStrengthClass.BSCA4_50:
                return BELMENOResource.StainlessSteel50;

            case EBoltStrengthClass.BSCA4_70:
                return BELMENOResource.StainlessSteel70;

            case EBoltStrengthClass.BSCHCR_50:
                return BELMENOResource.StainlessSteelHCR50;

            default:
                return value.ToString();
            }
        }

        private string getLoadCorridorTypeText( ELoadCorridorType value )
        {
            switch ( value )
            {
            case ELoadCorridorType.DefinedAdjustment:
                return BELMENOResource.DefinedAdjustment;

            case ELoadCorridorType.FullVariability:
                return BELMENOResource.FullVariability;

            case ELoadCorridorType.PrecisePositioning:
                return BELMENOResource.PrecisePositioning;

            default:
                return value.ToString();
            }
        }

        private string getConcreteEdgeFailureTypeText( EConcreteEdgeFailureType value )
        {
            switch ( value )
            {
            // The edge-failure labels do not follow the member names:
            // CrackedConcreteAndReinforcement, for example, shows the StraightEdge text.
            case EConcreteEdgeFailureType.CalculatedReinforcement:
                return BELMENOResource.CalculationReinforcement;

            case EConcreteEdgeFailureType.CrackedConcreteAndReinforcement:
                return BELMENOResource.StraightEdge;

            case EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement:
                return BELMENOResource.WithoutReinforcement;

            case EConcreteEdgeFailureType.NonCrackedConcreteOrReinforcementWithLittleDistance:
                return BELMENOResource.Stirrups;

            default:
                return value.ToString();
            }
        }

        private string getAdditionalLoadProofText( EAdditionalLoadProof value )
        {
            // The fire-rating texts depend on the design code of the current position, read
            // through the IViewController application service; without that service every value,
            // even None, yields an empty string.
            var viewController = ApplicationServices.getService<IViewController>();

            if ( viewController == null )
            {
                return string.Empty;
            }

            // Model may not be an IPosition, leaving position null; only the two fire cases read
            // it, so None and FatigueLoading still resolve then.
            var position = viewController.Model as IPosition;

            switch ( value )
            {
            case EAdditionalLoadProof.None:
                return BELMENOResource.None;

            case EAdditionalLoadProof.FatigueLoading:
                return BELMENOResource.FatigueLoading;

            case EAdditionalLoadProof.FireExposureR60:
                // Under DIBt fire ratings get the F texts, under other design codes the R texts.
                return position.Common.DesignCode.Equals( EDesignCode.DiBt ) ? BELMENOResource.FireExposureF60 : BELMENOResource.FireExposureR60;

            case EAdditionalLoadProof.FireExposureR90:
                return position.Common.DesignCode.Equals( EDesignCode.DiBt ) ? BELMENOResource.FireExposureF90 : BELMENOResource.FireExposureR90;


            default:
                return value.ToString();
            }
        }

        private string getFireResistanceText( EFireResistance value )
        {
            switch ( value )
            {
            // The F60 and F90 labels are fixed strings, not localized resources; only None comes
            // from BELMENOResource.
            case EFireResistance.F60:
                return "F60";

            case EFireResistance.F90:
                return "F90";

            case EFireResistance.None:
                return BELMENOResource.NoneFem;

            default:
                return value.ToString();
            }
        }

        private string getFireExposureText( EFireExposure value )
        {
            switch ( value )
            {
            case EFireExposure.FourSidedFireExposure:
                return BELMENOResource.FireExposureFourSided;

            case EFireExposure.OneSidedFireExposure:
                return BELMENOResource.FireExposureOneSided;

            case EFireExposure.ThreeSidedFireExposure:
                return BELMENOResource.FireExposureThreeSided;

            default:
                return value.ToString();
            }
        }

        #endregion BELMENOResource
    }
}
