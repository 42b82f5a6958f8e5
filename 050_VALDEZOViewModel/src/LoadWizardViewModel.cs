/*
 * Drives a wizard that adds a group of identical point loads to a position. The constructor
 * creates a template load that matches the position's load type, design or characteristic. The
 * text properties read and write the template's components in the main units. Visibility flags
 * combine the load type, whether a rail pair is used, and whether X values apply. The perform
 * command adds m_amount deep copies of the template to LoadList, giving the first copy the group
 * distance as its s value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using FentaVan.Extensions;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.Resources;
using VALDEZO.Windows.Commands;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace VALDEZO.ViewModel
{
    public class LoadWizardViewModel : ViewModelBase
    {
        #region [---Statics---]
        /// <summary>
        /// Design codes for which X load components are shown even when the rail profile is not
        /// toothed.
        /// </summary>
        private static readonly EDesignCode[] XValueDesignCodes =
            new[] {EDesignCode.ETAD, EDesignCode.DiBt};
        #endregion
        #region [---Private Memebers---]
        /// <summary>
        /// Number of loads per group; the wizard starts with two.
        /// </summary>
        private int m_amount = 2;
        private Linear m_distance;
        private ILoads m_loads;
        private IDesignLoad m_loadTemplate;
        #endregion
        #region [---Constructor---]
        /// <summary>
        /// The order matters: createLoad reads m_loads, and init writes into the template that
        /// createLoad produced.
        /// </summary>
        public LoadWizardViewModel()
        {
            // m_loads must be assigned before createLoad, which reads its LoadType to pick the
            // template kind.
            if (Position != null)
            {
                m_loads = Position.Loads;
                LoadList = m_loads.Pointloads;
            }

            Load = createLoad();
            Perform_Command = new ActionCommand(perform);
            // The group distance defaults to 40 mm, whatever the main linear unit is.
            m_distance = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create(40.0, Linear.mm);

            // Runs after Load is assigned, because init writes the template's spacing.
            init();
        }

        public LoadWizardViewModel(INotifyPropertyChangedList<IDesignLoad> loadList)
            : this()
        {
            // The parameterless constructor has already run, so the LoadList taken from the
            // position is replaced by the given list; a null list throws.
            if (loadList == null)
            {
                throw new ArgumentNullException("loadList");
            }

            LoadList = loadList;
        }
        #endregion
        #region [---View---]
        public string Title_Description
        {
            get { return LoadWizardResource.LoadWizard; }
        }

        public string Ok_Description
        {
            get { return LoadWizardResource.Ok; }
        }

        public string Cancel_Description
        {
            get { return LoadWizardResource.Cancel; }
        }

        /// <summary>
        /// Unit symbols for captions beside the inputs, taken from the current main units.
        /// </summary>
        public string MainLinearUnit_Value
        {
            get { return MainLinearUnit.Symbol; }
        }

        public string MainPointloadUnit_Value
        {
            get { return MainPointloadUnit.Symbol; }
        }

        public string Amount_Description
        {
            get { return LoadWizardResource.Amount; }
        }

        public string Amount_Value
        {
            get { return m_amount.ToString(); }
            set
            {
                int parsed = 0;

                // Text that is not a whole number is ignored and the previous amount kept; zero or
                // negative values are accepted and make perform add nothing.
                if (Int32.TryParse(value, out parsed))
                {
                    m_amount = parsed;
                    firePropertyChangedEvent("Amount_Value");
                }
            }
        }

        public string Distance_Description
        {
            get { return LoadWizardResource.DistanceOfLoadGroup; }
        }

        public string Distance_Value
        {
            get { return m_distance.ToString(MainLinearUnit); }
            set
            {
                double parsed = 0;

                // Parsed with the current culture and stored in the main linear unit; with a main
                // unit of cm, "4" sets 40 mm.
                if (Double.TryParse(value, out parsed))
                {
                    m_distance.set_Value(MainLinearUnit, parsed);
                    firePropertyChangedEvent("Distance_Value");
                }
            }
        }

        public string Space_Description
        {
            get { return LoadWizardResource.SpaceBetweenLoads; }
        }

        public string Space_Value
        {
            // Edits the template's s directly, so copies made by perform inherit it, except the
            // first, whose s is replaced by the group distance.
            get { return m_loadTemplate.s.ToString(MainLinearUnit); }
            set
            {
                double parsed = 0;

                if (Double.TryParse(value, out parsed))
                {
                    m_loadTemplate.s[MainLinearUnit] = parsed;
                    firePropertyChangedEvent("Space_Value");
                }
            }
        }

        public ICommand Perform_Command { get; set; }

        /// <summary>
        /// Design loads show only the Nd, Nxd and Vd fields, and characteristic loads only the Gk
        /// and Qk fields; X and shear fields are narrowed further below.
        /// </summary>
        public bool IsNd_Visible
        {
            get { return Position.Loads.LoadType.Equals(ELoadType.design); }
        }

        public bool IsNxd_Visible
        {
            get
            {
                // Nxd needs a design load, X values enabled and no rail pair.
                return Position.Loads.LoadType.Equals(ELoadType.design) && XValuesVisible &&
                       (!Position.Geometry.RailPairUsed);
            }
        }

        public bool IsNGk_Visible
        {
            get { return Position.Loads.LoadType.Equals(ELoadType.characteristic); }
        }

        public bool IsNQk_Visible
        {
            get { return Position.Loads.LoadType.Equals(ELoadType.characteristic); }
        }

        public bool IsNxGk_Visible
        {
            get
            {
                // Each characteristic X component needs a characteristic load, X values enabled
                // and no rail pair.
                return Position.Loads.LoadType.Equals(ELoadType.characteristic) && XValuesVisible &&
                       (!Position.Geometry.RailPairUsed);
            }
        }

        public bool IsNxQk_Visible
        {
            get
            {
                return Position.Loads.LoadType.Equals(ELoadType.characteristic) && XValuesVisible &&
                       (!Position.Geometry.RailPairUsed);
            }
        }

        public bool IsVd_Visible
        {
            get
            {
                // Shear inputs are hidden whenever a rail pair is used, for either load type.
                return Position.Loads.LoadType.Equals(ELoadType.design) &&
                       (!Position.Geometry.RailPairUsed);
            }
        }

        public bool IsVGk_Visible
        {
            get
            {
                return Position.Loads.LoadType.Equals(ELoadType.characteristic) &&
                       (!Position.Geometry.RailPairUsed);
            }
        }

        public bool IsVQk_Visible
        {
            get
            {
                return Position.Loads.LoadType.Equals(ELoadType.characteristic) &&
                       (!Position.Geometry.RailPairUsed);
            }
        }

        /// <summary>
        /// Set by the Load setter from the template's runtime type; the value properties use it to
        /// choose between design and characteristic components.
        /// </summary>
        public bool IsCharacteristicLoad { get; set; }

        /// <summary>
        /// True for toothed rail profiles or for the design codes in XValueDesignCodes; false while
        /// no position is available.
        /// </summary>
        public bool XValuesVisible
        {
            get
            {
                return Position != null &&
                       (Position.Rail.RailProfileType == ERailProfileType.Toothed || XValueDesignCodes.Contains(Position.Common.DesignCode));
            }
        }

        public bool DeltaNVisible
        {
            // True only for fatigue-loading proof, and false when no loads object was taken from
            // the position.
            get { return m_loads != null && m_loads.AdditionalLoadProof == EAdditionalLoadProof.FatigueLoading; }
        }

        /// <summary>
        /// Symbol wrappers are looked up by key on every read.
        /// </summary>
        public IVarNameWrapper Nd
        {
            get { return VarNameService["Loads.Nd"]; }
        }

        public IVarNameWrapper Nxd
        {
            get { return VarNameService["Loads.Nxd"]; }
        }

        public IVarNameWrapper Vd
        {
            get { return VarNameService["Loads.Vd"]; }
        }

        public IVarNameWrapper Nkg
        {
            get { return VarNameService["Loads.Nkg"]; }
        }

        public IVarNameWrapper Nkq
        {
            get { return VarNameService["Loads.Nkq"]; }
        }

        public IVarNameWrapper Nxkg
        {
            get { return VarNameService["Loads.Nxkg"]; }
        }

        public IVarNameWrapper Nxkq
        {
            get { return VarNameService["Loads.Nxkq"]; }
        }

        public IVarNameWrapper Vkg
        {
            get { return VarNameService["Loads.Vkg"]; }
        }

        public IVarNameWrapper Vkq
        {
            get { return VarNameService["Loads.Vkq"]; }
        }

        public string Nd_Value
        {
            get
            {
                // Design components read as empty text for a characteristic template.
                return !IsCharacteristicLoad ? Load.Nd[MeasurementService.MainPointloadUnit].ToString(getFormat(Load.Nd)) : string.Empty;
            }
            set
            {
                double parsed = 0;

                // Parsed in the current culture and written in the main point load unit;
                // unparsable text leaves the load unchanged.
                if (Double.TryParse(value, out parsed))
                {
                    Load.Nd[MeasurementService.MainPointloadUnit] = parsed;
                    firePropertyChangedEvent("Nd");
                }
            }
        }

        public string Nxd_Value
        {
            get
            {
                return !IsCharacteristicLoad ? Load.Nxd[MeasurementService.MainPointloadUnit].ToString(getFormat(Load.Nxd)) : string.Empty;
            }
            set
            {
                double parsed = 0;

                if (Double.TryParse(value, out parsed))
                {
                    Load.Nxd[MeasurementService.MainPointloadUnit] = parsed;
                    firePropertyChangedEvent("Nxd");
                }
            }
        }

        public string Vd_Value
        {
            get
            {
                return !IsCharacteristicLoad ? Load.Vd[MeasurementService.MainPointloadUnit].ToString(getFormat(Load.Vd)) : string.Empty;
            }
            set
            {
                double parsed = 0;

                if (Double.TryParse(value, out parsed))
                {
                    Load.Vd[MeasurementService.MainPointloadUnit] = parsed;
                    firePropertyChangedEvent("Vd");
                }
            }
        }

        public string Nkg_Value
        {
            get
            {
                // The cast runs only for a characteristic template, so a design template yields
                // null and the field reads as empty.
                var property = IsCharacteristicLoad ? ((ICharacteristicLoad) Load).Nkg : null;
                
                return property != null ? property[MeasurementService.MainPointloadUnit].ToString(getFormat(property)) : string.Empty;
            }
            set
            {
                double parsed = 0;

                // Both conditions must hold, so input is ignored for a design template or for
                // unparsable text.
                if (Double.TryParse(value, out parsed) && IsCharacteristicLoad)
                {
                    ((ICharacteristicLoad) Load).Nkg[MeasurementService.MainPointloadUnit] = parsed;
                    firePropertyChangedEvent("Nkg");
                }
            }
        }

        public string Nkq_Value
        {
            get
            {
                var property = IsCharacteristicLoad ? ((ICharacteristicLoad) Load).Nkq : null;

                return property != null ? property[MeasurementService.MainPointloadUnit].ToString(getFormat(property)) : string.Empty;
            }
            set
            {
                double parsed = 0;

                if (Double.TryParse(value, out parsed) && IsCharacteristicLoad)
                {
                    ((ICharacteristicLoad) Load).Nkq[MeasurementService.MainPointloadUnit] = parsed;
                    firePropertyChangedEvent("Nkq");
                }
            }
        }

        public string Nxkg_Value
        {
            get
            {
                var property = IsCharacteristicLoad ? ((ICharacteristicLoad) Load).Nxkg : null;

                return property != null ? property[MeasurementService.MainPointloadUnit].ToString(getFormat(property)) : string.Empty;
            }
            set
            {
                double parsed = 0;

                if (Double.TryParse(value, out parsed) && IsCharacteristicLoad)
                {
                    ((ICharacteristicLoad) Load).Nxkg[MeasurementService.MainPointloadUnit] = parsed;
                    firePropertyChangedEvent("Nkg");
                }
            }
        }

        public string Nxkq_Value
        {
            get
            {
                var property = IsCharacteristicLoad ? ((ICharacteristicLoad) Load).Nxkq : null;

                return property != null ? property[MeasurementService.MainPointloadUnit].ToString(getFormat(property)) : string.Empty;
            }
            set
            {
                double parsed = 0;

                if (Double.TryParse(value, out parsed) && IsCharacteristicLoad)
                {
                    ((ICharacteristicLoad) Load).Nxkq[MeasurementService.MainPointloadUnit] = parsed;
                    firePropertyChangedEvent("Nkq");
                }
            }
        }

        public string Vkg_Value
        {
            get
            {
                var property = IsCharacteristicLoad ? ((ICharacteristicLoad) Load).Vkg : null;

                return property != null ? property[MeasurementService.MainPointloadUnit].ToString(getFormat(property)) : string.Empty;
            }
            set
            {
                double parsed = 0;

                if (Double.TryParse(value, out parsed) && IsCharacteristicLoad)
                {
                    ((ICharacteristicLoad) Load).Vkg[MeasurementService.MainPointloadUnit] = parsed;
                    firePropertyChangedEvent("Vkg");
                }
            }
        }

        public string Vkq_Value
        {
            get
            {
                var property = IsCharacteristicLoad ? ((ICharacteristicLoad) Load).Vkq : null;

                return property != null ? property[MeasurementService.MainPointloadUnit].ToString(getFormat(property)) : string.Empty;
            }
            set
            {
                double parsed = 0;

                if (Double.TryParse(value, out parsed) && IsCharacteristicLoad)
                {
                    ((ICharacteristicLoad) Load).Vkq[MeasurementService.MainPointloadUnit] = parsed;
                    firePropertyChangedEvent("Vkq");
                }
            }
        }

        public string DeltaN_Value
        {
            get
            {
                // Delta_N follows the same pattern; DeltaNVisible decides whether the field
                // applies.
                var property = IsCharacteristicLoad ? ((ICharacteristicLoad) Load).Delta_N : null;

                return property != null ? property[MeasurementService.MainPointloadUnit].ToString(getFormat(property)) : string.Empty;
            }
            set
            {
                double parsed = 0;

                if (Double.TryParse(value, out parsed) && IsCharacteristicLoad)
                {
                    ((ICharacteristicLoad) Load).Delta_N[MeasurementService.MainPointloadUnit] = parsed;
                    firePropertyChangedEvent("DeltaN");
                }
            }
        }

        /// <summary>
        /// Both main units come from MeasurementService, so displayed and parsed values follow its
        /// current setting.
        /// </summary>
        protected MeasurementUnit<Linear> MainLinearUnit
        {
            get { return MeasurementService.MainLinearUnit; }
        }

        protected MeasurementUnit<Pointload> MainPointloadUnit
        {
            get { return MeasurementService.MainPointloadUnit; }
        }

        /// <summary>
        /// Destination of perform; set from the position's point loads or by the list constructor.
        /// </summary>
        protected INotifyPropertyChangedList<IDesignLoad> LoadList { get; private set; }
        #endregion
        #region [---Model---]
        public IDesignLoad Load
        {
            get { return m_loadTemplate; }
            set
            {
                // Reference check; assigning a new template also re-derives IsCharacteristicLoad
                // from its type.
                if (!ReferenceEquals(Load, value))
                {
                    m_loadTemplate = value;
                    IsCharacteristicLoad = Load is ICharacteristicLoad;
                }
            }
        }
        #endregion
        #region [---Methods---]
        private void init()
        {
            if (m_loadTemplate != null)
            {
                // Initial spacing of 200 mm, written in mm regardless of the main unit.
                m_loadTemplate.s[Linear.mm] = 200.0;
            }
        }

        /// <summary>
        /// Deep copy through a binary serialize and deserialize round trip, so a copy shares no
        /// objects with the template; the type must be serializable, or Serialize throws.
        /// </summary>
        private T clone<T>(T source)
        {
            MemoryStream mem = new MemoryStream();
            BinaryFormatter bf = new BinaryFormatter();

            bf.Serialize(mem, source);

            // Rewind so deserialization reads from the start of what was written.
            mem.Seek(0, System.IO.SeekOrigin.Begin);

            T target = (T) bf.Deserialize(mem);

            mem.Close();

            return target;
        }
        #endregion
        #region [---Commands---]
        /// <summary>
        /// Example: an amount of 3 and a distance of 40 mm give three copies. The first has s = 40
        /// mm, and the other two keep the template's s, which is 200 mm unless edited.
        /// </summary>
        private void perform(object parameter)
        {
            var loads = new List<IDesignLoad>();
            var unit = MainLinearUnit;

            if (m_amount > 0)
            {
                // Each load is a fresh clone, so later edits to the template do not touch loads
                // already added.
                var load = clone(m_loadTemplate);

                // Only the first load of the group carries the group distance as its s.
                load.s[unit] = m_distance.get_Value(unit);
                loads.Add(load);

                for (var i = 1; i < m_amount; i++)
                {
                    load = clone(m_loadTemplate);
                    loads.Add(load);
                }
            }

            // All copies are added in one AddRange call; with a non-positive amount the added list
            // is empty.
            LoadList.AddRange(loads);
        }
        #endregion
        #region [---Factory---]
        private IDesignLoad createLoad()
        {
            // Any load type other than design yields a characteristic template.
            return m_loads.LoadType != ELoadType.design
                ? FactoryService.createCharacteristicLoad()
                : FactoryService.createDesignLoad();
        }
        #endregion
    }
}
