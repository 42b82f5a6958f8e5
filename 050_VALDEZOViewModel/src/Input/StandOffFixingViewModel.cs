/*
 * Shows a checkbox for shear load with a lever arm, plus a lever-arm measurement and a
 * degree-of-restraint input, and keeps them in step with the bolt and load data of an IPosition.
 * The checkbox drives the visibility of both inputs and also pushes values into the position's
 * loads. The bolt's flag and degree of restraint are synchronised in both directions. The lever
 * arm flows only from the position to the view model. The constructor first adds the visibility
 * bindings and forces them to apply, then adds the bindings that go through Position.
 */
using FentaVan.Windows.ViewModels;
using FentaVan.Bindings;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.Resources;
using System;
using System.ComponentModel;
using FentaVan.Extensions;
using System.Linq.Expressions;
namespace VALDEZO.ViewModel.Input
{
    /// <summary>
    /// Selecting "Levelarm and Degree of Restraint
    /// </summary>
    public class StandOffFixingViewModel : AbstractBindableViewModel
    {
        private CheckBoxViewModel<string> m_isStandOffFixing = null;
        private InputMeasurementViewModel m_leverArm = null;
        private InputViewModel<HeaderViewModel, DegreeOfRestraintViewModel> m_degreeOfRestraint = null;
        /// <summary>
        /// Stays null until a caller assigns Position; the bindings added in the constructor read
        /// through this property.
        /// </summary>
        private IPosition m_position = null;

        
        /// <summary>
        /// Constructor
        /// </summary>
        public StandOffFixingViewModel()
        {
            IsStandOffFixing = new CheckBoxViewModel<string>
            {
                Content = BoltResource.ShearloadWithLevelArm
            };

            var lever = new InputMeasurementViewModel();
            lever.Header = ViewModelFactory.CreateHeader(BoltResource.LeverArm, string.Empty);
            // The Distance value type makes the measurement control treat the lever arm as a
            // length.
            lever.Content = new MeasurementViewModel { ValueType = SellaVia.WPF.Controlls.ValueTypeOf.Distance };
            LeverArm = lever;


            DegreeOfRestraint = ViewModelFactory.CreateInput(
                () => ViewModelFactory.CreateHeader(BoltResource.DegreeOfRestraint, string.Empty),
                () => new DegreeOfRestraintViewModel());

            // Each of the four visibility bindings copies the checked state to one visibility
            // flag, so the header and content of both inputs show only while the checkbox is
            // checked.
            m_bindings.AddOneWay(
                () => IsStandOffFixing.IsChecked,
                () => LeverArm.Header.IsVisible);

            m_bindings.AddOneWay(
                () => IsStandOffFixing.IsChecked,
                () => LeverArm.Content.IsVisible);

            m_bindings.AddOneWay(
                () => IsStandOffFixing.IsChecked,
                () => DegreeOfRestraint.Header.IsVisible);

            m_bindings.AddOneWay(
                () => IsStandOffFixing.IsChecked,
                () => DegreeOfRestraint.Content.IsVisible);

            // Applies the current checked state to the four visibility targets at once, rather
            // than waiting for the checkbox to change. The loop runs before the Position bindings
            // are added, so those bindings are not forced here while Position is still null.
            foreach (var b in m_bindings)
                b.ForceTargetUpdate();
         

            // Two-way, so the checkbox and the bolt's stand-off flag mirror each other whichever
            // side changes.
            m_bindings.AddTwoWay(
                () => Position.Bolt.IsStandOffFixing,
                () => IsStandOffFixing.IsChecked);

            // The converter only ever pushes true. Checking the box sets IsSmoothRotation to true,
            // while unchecking writes back the value IsSmoothRotation already has. For example, if
            // IsSmoothRotation is false, checking makes it true, and a later uncheck leaves it
            // true.
            m_bindings.AddOneWay(
                 () => IsStandOffFixing.IsChecked, 
                 () => Position.Loads.IsSmoothRotation,
                 (viewModelData) => (viewModelData == true ? viewModelData : Position.Loads.IsSmoothRotation));
                 

            // One-way from the model: the position's lever arm becomes the measurement's model,
            // and nothing here writes changes back to Position.Bolt.LeverArm.
            m_bindings.AddOneWay(
                () => Position.Bolt.LeverArm,
                () => LeverArm.Content.Model);

            // Two-way, so edits in the degree-of-restraint control update the bolt, and bolt
            // changes refresh the control.
            m_bindings.AddTwoWay(
                () => Position.Bolt.DegreeOfRestraint,
                () => DegreeOfRestraint.Content.Value);
        }

        
        /// <summary>
        /// Checkbox of "Shear load with level arm" checkbox
        /// </summary>
        public CheckBoxViewModel<string> IsStandOffFixing
        {
            set
            {
                if (m_isStandOffFixing != value)
                {
                    m_isStandOffFixing = value;
                    firePropertyChangedEvent(m_isStandOffFixingArgs);
                }
            }

            get
            {
                return m_isStandOffFixing;
            }
        }

        /// <summary>
        /// Lever arm after (Not) last impact
        /// </summary>
        public InputMeasurementViewModel LeverArm
        {
            set
            {
                if (m_leverArm != value)
                {
                    m_leverArm = value;
                    firePropertyChangedEvent(m_leverArmArgs);
                }
            }

            get
            {
                return m_leverArm;
            }
        }

        /// <summary>
        /// Degree of restraint after (Not) last impact
        /// </summary>
        public InputViewModel<HeaderViewModel, DegreeOfRestraintViewModel> DegreeOfRestraint
        {
            set
            {
                if(m_degreeOfRestraint != value)
                {
                    m_degreeOfRestraint = value;
                    firePropertyChangedEvent(m_degreeOfRestraintArgs);
                }
            }
            get
            {
                return m_degreeOfRestraint;
            }
        }
        
        /// <summary>
        /// Position of loadcase
        /// </summary>
        public IPosition Position
        {
            set
            {
                // Reference comparison: replacing the position with a different instance raises
                // the notification that the Position-based bindings can react to, while
                // reassigning the same instance does nothing.
                if(m_position != value)
                {
                    m_position = value;
                    firePropertyChangedEvent(m_positionArgs);
                }
            }
            get
            {
                return m_position;
            }
        }
        
        #region PropertyChanged
        /// <summary>
        /// Shared by all instances and built from a lambda that selects the property, so the
        /// reported name matches the property.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_isStandOffFixingArgs = EventExtensions.CreatePropertyChangedArgs<StandOffFixingViewModel>(o => o.IsStandOffFixing);

        private static readonly PropertyChangedEventArgs m_leverArmArgs = EventExtensions.CreatePropertyChangedArgs<StandOffFixingViewModel>(o => o.LeverArm);

        private static readonly PropertyChangedEventArgs m_degreeOfRestraintArgs = EventExtensions.CreatePropertyChangedArgs<StandOffFixingViewModel>(o => o.DegreeOfRestraint);

        private static readonly PropertyChangedEventArgs m_positionArgs = EventExtensions.CreatePropertyChangedArgs<StandOffFixingViewModel>(o => o.Position);
        #endregion
    }
}
