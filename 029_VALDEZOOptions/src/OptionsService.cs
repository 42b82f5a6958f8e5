/*
 * Holds the application's option objects, loads them at start-up, saves them to the per-user
 * Setting store and runs the options dialog. OnApplicationServiceLoadFinished creates every
 * option, so it must run before ShowDialogWindow or saveSettings; values come either through
 * OptionFactory from the dictionary built by the configuration handler or straight from Setting.
 * ShowDialogWindow takes a snapshot of the current values, then on OK writes them to Setting, and
 * on cancel copies the snapshot back into the live option objects. OptionsCalculation keeps the
 * global ProgramProperties.MaxStressUtilization in step with its boolean option.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.ComponentModel;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Linq;
using SellaVia;
using SellaVia.Common;
using VALDEZO.Contracts;
using System.Windows.Controls;

namespace VALDEZO.Options
{
    #region OptionsCalculation
    /// <summary>
    /// Each option setter moves this object's handler from the old option to the new one,
    /// recomputes the global stress limit and raises PropertyChanged with the property name.
    /// Changes inside an option are re-raised as "Property.InnerName", for example
    /// "MaxStressUtilization103Percent.Value".
    /// </summary>
    class OptionsCalculation : IOptionsCalculation
    {
        public OptionsCalculation()
        {
            // This assignment has to come first. The CalculateAutomaticallyAfterPositionChange
            // setter below calls SetMaxStressUtilization, which reads
            // m_MaxStressUtilization103Percent.Value.
            this.MaxStressUtilization103Percent = new Option<bool>();
            this.CalculateAutomaticallyAfterPositionChange = new Option<bool>()
            {
                Value = Setting.GetValue<bool>("Option", "CalculateAutomaticallyAfterPositionChange", true)
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Throws on every read, so reflection code that walks IOption values must not read this
        /// one.
        /// </summary>
        object IOption.Value { get { throw new NotSupportedException(); } }

        private Option<bool> m_MaxStressUtilization103Percent;
        IOption<bool> IOptionsCalculation.MaxStressUtilization103Percent { get => m_MaxStressUtilization103Percent; }
        public Option<bool> MaxStressUtilization103Percent
        {
            get { return m_MaxStressUtilization103Percent; }
            internal set
            {
                if (value != m_MaxStressUtilization103Percent)
                {
                    if (m_MaxStressUtilization103Percent != null)
                    {
                        m_MaxStressUtilization103Percent.PropertyChanged -= OnMaxStressUtilization103Percent_PropertyChanged;
                    }

                    m_MaxStressUtilization103Percent = value;

                    if (m_MaxStressUtilization103Percent != null)
                    {
                        m_MaxStressUtilization103Percent.PropertyChanged += OnMaxStressUtilization103Percent_PropertyChanged;
                    }

                    SetMaxStressUtilization();

                    firePropertyChangedEvent(nameof(MaxStressUtilization103Percent));
                }
            }
        }

        private IOption<bool> m_CalculateAutomaticallyAfterPositionChange;
        public IOption<bool> CalculateAutomaticallyAfterPositionChange
        {
            get { return m_CalculateAutomaticallyAfterPositionChange; }
            internal set
            {
                if (value != m_CalculateAutomaticallyAfterPositionChange)
                {
                    if (m_CalculateAutomaticallyAfterPositionChange != null)
                    {
                        m_CalculateAutomaticallyAfterPositionChange.PropertyChanged -= OnCalculateAutomaticallyAfterPositionChange_PropertyChanged;
                    }

                    m_CalculateAutomaticallyAfterPositionChange = value;

                    if (m_CalculateAutomaticallyAfterPositionChange != null)
                    {
                        m_CalculateAutomaticallyAfterPositionChange.PropertyChanged += OnCalculateAutomaticallyAfterPositionChange_PropertyChanged;
                    }

                    SetMaxStressUtilization();

                    firePropertyChangedEvent(nameof(CalculateAutomaticallyAfterPositionChange));
                }
            }
        }

        /// <summary>
        /// Only the stress option is copied. CalculateAutomaticallyAfterPositionChange in the clone
        /// is read afresh from Setting by the constructor, not taken from this instance. Assigning
        /// through the setter also rewrites the global stress limit from the clone's value.
        /// </summary>
        public OptionsCalculation Clone()
        {
            return new OptionsCalculation()
            {
                MaxStressUtilization103Percent = this.MaxStressUtilization103Percent.Clone()
            };
        }

        /// <summary>
        /// Only the stress option is reset; CalculateAutomaticallyAfterPositionChange keeps its
        /// value.
        /// </summary>
        public void SetDefault()
        {
            this.m_MaxStressUtilization103Percent.SetDefault();
        }

        private void OnMaxStressUtilization103Percent_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetMaxStressUtilization();

            firePropertyChangedEvent(nameof(MaxStressUtilization103Percent) + "." + e.PropertyName);
        }
        private void OnCalculateAutomaticallyAfterPositionChange_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetMaxStressUtilization();

            firePropertyChangedEvent(nameof(CalculateAutomaticallyAfterPositionChange) + "." + e.PropertyName);
        }

        private void firePropertyChangedEvent(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void SetMaxStressUtilization()
        {
            // true gives 1.035 and false gives 1.005.
            if (m_MaxStressUtilization103Percent.Value)
            {
                ProgramProperties.MaxStressUtilization = 103.5e-2;
            }
            else
            {
                ProgramProperties.MaxStressUtilization = 100.5e-2;
            }
        }
    }
    #endregion

    internal class OptionFactory
    {
        public OptionFactory()
        {
        }

        /// <summary>
        /// DefaultValue is assigned before Value.
        /// </summary>
        public Option<T> create<T>(OptionReference<T> reference)
        {
            return new Option<T>()
            {
                DefaultValue = reference.DefaultValue,
                Value = reference.Value
            };
        }

        /// <summary>
        /// Any reference that is not a boxed OptionReference&lt;T&gt; of exactly this T, including
        /// null, yields a new Option&lt;T&gt; with no value taken from configuration.
        /// </summary>
        public Option<T> create<T>(IOptionReference reference)
        {
            if (!(reference is OptionReference<T>))
            {
                return new Option<T>();
            }
            return create<T>((OptionReference<T>)reference);
        }

        /// <summary>
        /// dictionary must not be null. A missing key leaves result null, so the caller gets a
        /// blank option.
        /// </summary>
        public Option<T> create<T>(IDictionary<string, IOptionReference> dictionary, string optionName)
        {
            IOptionReference result = null;
            dictionary.TryGetValue(optionName, out result);
            return create<T>(result);
        }
    }

    public class OptionServiceFactory : IServiceFactory
    {
        public OptionServiceFactory()
        {

        }

        public SellaVia.Common.IService CreateService()
        {
            return new OptionService();
        }
    }

    class OptionService : IOptionService
    {
        #region Essential...
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The service is named by its full type name.
        /// </summary>
        public string Name { get => GetType().FullName; }

        IOption<bool> IOptionService.IsSearchForProgramUpdates => this.IsSearchForProgramUpdates;
        IOption<bool> IOptionService.SetMeasurementsOnDesignCodeChange => this.SetMeasurementsOnDesignCodeChange;
        IOption<ECreatePositionsWith> IOptionService.CreatePositions => this.CreatePositions;
        IOptions3D IOptionService.Options3D => this.Options3D;
        IOptionsCalculation IOptionService.OptionsCalculation => this.m_optionsCalculation;
        /// <summary>
        /// Like AlternativeDefaultPrinter, this comes only from the configuration dictionary.
        /// saveSettings never writes it.
        /// </summary>
        public IOption<bool> PrintexportAllowedWhenHighDPI { get; private set; }

        private Options3D m_options3D;
        public Options3D Options3D
        {
            get { return m_options3D; }
            set
            {
                // Reference comparison: assigning the same instance again neither re-subscribes
                // nor duplicates the handler.
                if (value != m_options3D)
                {
                    if (this.Options3D != null)
                    {
                        this.Options3D.PropertyChanged -= OnOptions3DChanged;
                    }

                    m_options3D = value;

                    if (this.Options3D != null)
                    {
                        this.Options3D.PropertyChanged += OnOptions3DChanged;
                    }
                }
            }
        }

        private OptionsCalculation m_optionsCalculation;
        public OptionsCalculation OptionsCalculation
        {
            get { return m_optionsCalculation; }
            set
            {
                if (value != m_optionsCalculation)
                {
                    if (m_optionsCalculation != null)
                    {
                        // This handler is shared with Options3D and does nothing. It is only
                        // attached through this setter; OnApplicationServiceLoadFinished writes
                        // the field directly.
                        m_optionsCalculation.PropertyChanged -= OnOptions3DChanged;
                    }

                    m_optionsCalculation = value;

                    if (m_optionsCalculation != null)
                    {
                        m_optionsCalculation.PropertyChanged += OnOptions3DChanged;
                    }
                }
            }
        }

        public Option<bool> IsSearchForProgramUpdates { get; private set; }
        public Option<bool> SetMeasurementsOnDesignCodeChange { get; private set; }
        public Option<ECreatePositionsWith> CreatePositions { get; private set; }
        public IOption<string> AlternativeDefaultPrinter { get; private set; }
        #endregion

        #region IDisposable Support　implementation
        public void Dispose()
        {
        }
        #endregion

        #region IApplicationServiceEventHandler implementation.
        /// <summary>
        /// event handler when base services load finished. 
        /// </summary>
        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            OptionFactory factory = new OptionFactory();
            // The cast yields null when the section is missing or of another type.
            Dictionary<string, IOptionReference> dictionary = ConfigurationManager.GetSection("Options") as Dictionary<string, IOptionReference>;

            #region Options3D...
            this.Options3D = new Options3D(factory, dictionary);
            this.Options3D.ServiceContainer = sender;
            #endregion

            #region OptionsCalculation...
            m_optionsCalculation = new OptionsCalculation();
            #endregion

            #region IsSearchForProgramUpdates...
            // Keys and sections here match what saveSettings writes: IsSearchForProgramUpdates
            // uses "Option", while SetMeasurementsOnDesignCodeChange and CreatePositionsWith use
            // "Options".
            IsSearchForProgramUpdates = new Option<bool>();
            IsSearchForProgramUpdates.Value = Setting.GetValue<bool>("Option", "IsSearchForProgramUpdates", true);
            #endregion

            #region SetMeasurementsOnDesignCodeChange...
            SetMeasurementsOnDesignCodeChange = new Option<bool>();
            SetMeasurementsOnDesignCodeChange.Value = Setting.GetValue<bool>("Options", "SetMeasurementsOnDesignCodeChange", true);
            #endregion

            #region AlternativeDefaultPrinter...
            AlternativeDefaultPrinter = factory.create<string>(dictionary, "AlternativeDefaultPrinter");
            #endregion

            #region CreatePositions...
            CreatePositions = new Option<ECreatePositionsWith>();
            CreatePositions.Value = Setting.GetValue<ECreatePositionsWith>("Options", "CreatePositionsWith", ECreatePositionsWith.ApplyButton);
            // Only CreatePositions is wired to OptionsService_PropertyChanged, which raises its
            // changes on this service as "CreatePositions".
            CreatePositions.PropertyChanged += OptionsService_PropertyChanged;
            #endregion

            #region PrintexportAllowedWhenHighDPI...
            PrintexportAllowedWhenHighDPI = factory.create<bool>(dictionary, "PrintexportAllowedWhenHighDPI");
            #endregion
        }
        #endregion

        #region IOptionService implementation.
        public void ShowDialogWindow()
        {
            #region create copy to rollback change if not chosen by OK button to confirm.
            // This is the snapshot for rollback. The option objects themselves stay in place, so
            // handlers attached to them survive a cancel.
            Options3D options = this.Options3D.Clone();
            OptionsCalculation calculation = this.OptionsCalculation.Clone();
            bool isSearchForProgramUpdates = IsSearchForProgramUpdates.Value;
            ECreatePositionsWith createPositions = CreatePositions.Value;
            bool setMeasurementsOnDesignCodeChange = SetMeasurementsOnDesignCodeChange.Value;
            #endregion

            OptionWindow window = new OptionWindow();
            // The view model is disposed when the dialog closes, whichever button closed it.
            using (IViewModel viewModel = new OptionWindowViewModel(this))
            {
                window.DataContext = viewModel;

                bool? dialogResult = window.ShowDialog();
                // ShowDialog returns true only for OK. Cancel, the close button and a false result
                // all take the rollback branch.
                if (dialogResult.HasValue && dialogResult.Value)
                {
                    // OK

                    #region PositionMagament...
                    UserControl positionManagementControl = window.FindName("PositionManagementControl") as UserControl;
                    // When the control is found, its DataContext must be an
                    // OptionPositionManagementViewModel. Its apply-button flag picks ApplyButton,
                    // otherwise SeperateButton.
                    if (positionManagementControl != null)
                    {
                        if ((positionManagementControl.DataContext as OptionPositionManagementViewModel).CreatePositionWithApplyButton_Value)
                        {
                            CreatePositions.Value = ECreatePositionsWith.ApplyButton;
                        }
                        else
                        {
                            CreatePositions.Value = ECreatePositionsWith.SeperateButton;
                        }
                    } 
                    #endregion

                    saveSettings();
                }
                else
                {
                    // Cancel or Closed by clicking X button...

                    #region Rollback change if not chosen by OK button to confirm.
                    Rollback(this.Options3D, options);
                    // IsSearchForProgramUpdates, CreatePositions and
                    // SetMeasurementsOnDesignCodeChange are plain values, so they are restored by
                    // assignment rather than by reflection.
                    Rollback(this.OptionsCalculation, calculation);
                    IsSearchForProgramUpdates.Value = isSearchForProgramUpdates;
                    CreatePositions.Value = createPositions;
                    SetMeasurementsOnDesignCodeChange.Value = setMeasurementsOnDesignCodeChange; 
                    #endregion
                }
            }
        } 
        #endregion

        private void OnOptions3DChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Options3D and OptionsCalculation are each reset only if present. The other options are
        /// left as they are.
        /// </summary>
        internal void SetDefault()
        {
            if (this.Options3D != null)
            {
                this.Options3D.SetDefault();
            }
            if (this.m_optionsCalculation != null)
            {
                this.m_optionsCalculation.SetDefault();
            }
        }
        private void saveSettings()
        {
            // Every write in this method, including the non-3D options and Setting.Save, happens
            // only when Options3D is set.
            if (this.Options3D != null)
            {
                CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
                // Under invariant culture, ToString writes 1.5 as "1.5" instead of "1,5". This
                // matches the comma-to-dot handling when options are read back.
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

                foreach (PropertyInfo info in this.Options3D.GetType().GetProperties())
                {
                    // Only public properties whose type implements IOption are saved.
                    if (info.PropertyType.GetInterface(typeof(IOption).FullName) != null)
                    {
                        IOption option = ((IOption)info.GetValue(this.Options3D, null));

                        if (info.Name.Contains("RendererType") || info.Name.Contains("Use2DInsteadOf3DWhenPrinting"))
                        {
                            // Replace drops every "Option" substring from the name, so a property
                            // named RendererTypeOption would be stored as
                            // "Options3D.RendererType".
                            Setting.SetValue("Option", "Options3D." + info.Name.Replace("Option", string.Empty), option.Value.ToString());
                        }
                        else
                        {
                            Setting.SetValue("Option", "Options3D." + info.Name, option.Value.ToString());

                        }
                    }
                }

                Setting.SetValue("Option", "IsSearchForProgramUpdates", IsSearchForProgramUpdates.Value.ToString());
                Setting.SetValue("Options", "SetMeasurementsOnDesignCodeChange", SetMeasurementsOnDesignCodeChange.Value.ToString());
                // This key is read by the OptionsCalculation constructor, so clones made later
                // start from the saved value.
                Setting.SetValue("Option", "CalculateAutomaticallyAfterPositionChange", m_optionsCalculation.CalculateAutomaticallyAfterPositionChange.Value.ToString());
                Setting.SetValue("Options", "CreatePositionsWith", CreatePositions.Value.ToString());

                Setting.Save();

                // restore the previous culture
                Thread.CurrentThread.CurrentCulture = oldCulture;
            }
        }

        /// <summary>
        /// Properties are listed from the live Options3D's type, and AskForDirect3DLevel9_3 is
        /// always skipped. For each IOption property, the snapshot's Value is copied into the
        /// target's existing option object through reflection. Replacing the object instead would
        /// drop any handlers attached to it.
        /// </summary>
        private void Rollback(Options3D target, Options3D orginal)
        {
            foreach (PropertyInfo info in this.Options3D.GetType().GetProperties().Where(n => !(n.Name.Equals("AskForDirect3DLevel9_3"))))
            {
                if (info.PropertyType.GetInterface(typeof(IOption).FullName) != null)
                {
                    object option = info.GetValue(target, null);
                    PropertyInfo valueInfo = option.GetType().GetProperty("Value");
                    valueInfo.SetValue(option, valueInfo.GetValue(info.GetValue(orginal, null), null), null);
                }
            }
        }

        /// <summary>
        /// Works like the Options3D overload. The snapshot's
        /// CalculateAutomaticallyAfterPositionChange came from Setting, so a rollback restores the
        /// stored value, not the value held before the dialog opened.
        /// </summary>
        private void Rollback(OptionsCalculation target, OptionsCalculation orginal)
        {
            foreach (PropertyInfo info in this.OptionsCalculation.GetType().GetProperties())
            {
                if (info.PropertyType.GetInterface(typeof(IOption).FullName) != null)
                {
                    object option = info.GetValue(target, null);
                    PropertyInfo valueInfo = option.GetType().GetProperty("Value");
                    valueInfo.SetValue(option, valueInfo.GetValue(info.GetValue(orginal, null), null), null);
                }
            }
        }

        protected void firePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// A change from CreatePositions is reported under the service's own property name. Any
        /// other sender's event arguments are passed on unchanged.
        /// </summary>
        private void OptionsService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender == CreatePositions)
            {
                firePropertyChanged(nameof(CreatePositions));
            }
            else if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
    }
}
