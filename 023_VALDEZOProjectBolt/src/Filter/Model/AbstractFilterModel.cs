/*
 * Holds five bolt values as bindable properties: design code, material, strength class, diameter
 * and length. Each setter stores a new value only when it differs from the current one. It then
 * raises a change notification through the base view model, reusing one cached event argument per
 * property.
 */
using System.ComponentModel;

using SellaVia.Measurement;

using VALDEZO.Contracts;

namespace VALDEZO.Project.Bolt.Filter.Model
{
    /// <summary>
    /// Represents the <see cref="AbstractFilterModel"/>
    /// </summary>
    /// <seealso cref="FentaVan.WPF.Controls.AbstractViewModel" />
    internal class AbstractFilterModel : FentaVan.WPF.Controls.AbstractViewModel
    {
        #region Field

        /// <summary>
        /// Diameter and Length start as NaN instead of zero, so an unfilled model is not mistaken
        /// for a zero-sized bolt; the enum fields start at their default values.
        /// </summary>
        public AbstractFilterModel()
        {
            m_diamater = Linear.Create(double.NaN);
            m_length = Linear.Create(double.NaN);
        }

        private EDesignCode m_designCode = default;
        private EBoltMaterial m_material = default;
        private EBoltStrengthClass m_strengthClass = default;
        private Linear m_diamater = default;
        private Linear m_length = default;

        /// <summary>
        /// These argument objects are static and shared by every instance, so raising a change
        /// allocates nothing; each one carries the name of its own property.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_designCodeArgs = new PropertyChangedEventArgs(nameof(DesignCode));
        private static readonly PropertyChangedEventArgs m_materialArgs = new PropertyChangedEventArgs(nameof(Material));
        private static readonly PropertyChangedEventArgs m_strengthClassArgs = new PropertyChangedEventArgs(nameof(StrengthClass));
        private static readonly PropertyChangedEventArgs m_diameterArgs = new PropertyChangedEventArgs(nameof(Diameter));
        private static readonly PropertyChangedEventArgs m_lengthArgs = new PropertyChangedEventArgs(nameof(Length));

        #endregion

        #region Properties

        /// <summary>
        /// 設計規格。
        /// </summary>
        /// <value>
        /// 設計規格。
        /// </value>
        public EDesignCode DesignCode
        {
            get => m_designCode;
            set
            {
                // Comparing before assigning means that assigning the same value again, as a
                // controller's full refresh does, raises no event.
                if (!m_designCode.Equals(value))
                {
                    m_designCode = value;
                    firePropertyChangedEvent(m_designCodeArgs);
                }
            }
        }

        /// <summary>
        /// 螺栓材料。
        /// </summary>
        /// <value>
        /// 螺栓材料。
        /// </value>
        public EBoltMaterial Material
        {
            get => m_material;
            set
            {
                if (!m_material.Equals(value))
                {
                    m_material = value;
                    firePropertyChangedEvent(m_materialArgs);
                }
            }
        }

        /// <summary>
        /// 螺栓強度設計值。
        /// </summary>
        /// <value>
        /// 螺栓強度設計值。
        /// </value>
        public EBoltStrengthClass StrengthClass
        {
            get => m_strengthClass;
            set
            {
                if (!m_strengthClass.Equals(value))
                {
                    m_strengthClass = value;
                    firePropertyChangedEvent(m_strengthClassArgs);
                }
            }
        }

        /// <summary>
        /// 螺栓直徑。
        /// </summary>
        /// <value>
        /// 螺栓直徑。
        /// </value>
        public Linear Diameter
        {
            get => m_diamater;
            set
            {
                // object.Equals defers to Linear's own Equals, so whether a new NaN counts as
                // unchanged depends on that type.
                if (!object.Equals(m_diamater, value))
                {
                    m_diamater = value;
                    firePropertyChangedEvent(m_diameterArgs);
                }
            }
        }

        /// <summary>
        /// 螺栓長度。
        /// </summary>
        /// <value>
        /// 螺栓長度。
        /// </value>
        public Linear Length
        {
            get => m_length;
            set
            {
                // Same rule as Diameter: an equal length raises no event.
                if (!object.Equals(m_length, value))
                {
                    m_length = value;
                    firePropertyChangedEvent(m_lengthArgs);
                }
            }
        }

        #endregion
    }
}
