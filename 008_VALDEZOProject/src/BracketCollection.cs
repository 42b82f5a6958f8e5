/*
 * Keeps the list of brackets, built on ElementCollection with a generator that makes Bracket
 * instances. Before every add, insert, remove or clear it raises PropertyChanging for Count and
 * for the indexer. The collection writes all brackets to one XML string and appends new brackets
 * read from an XML node. The typed AddNew overloads choose height and offset defaults by fixture
 * type and can round all lengths to half inches.
 */
using FentaVan.DataModel;
using SellaVia.Data;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using FentaVan.Extensions;
using System.ComponentModel;
using System.Xml;

namespace VALDEZO.Project
{
    /// <summary>
    /// Implements PropertyChanging itself, so Changing notifications come from this class.
    /// </summary>
    [Serializable, System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class BracketCollection : ElementCollection<IBracket>, IDataXMLValues, INotifyPropertyChanging, IBracketCollection
    {
        /// <summary>
        /// Default constructor, nothing more to that...
        /// </summary>
        public BracketCollection() : base(() => new Bracket()) { }

        /// <summary>
        /// A copy gets the item generator back, which is not serialized.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            m_itemGenerator = () => new Bracket();
        }

        #region Logic

        /// <summary>
        /// Each item is cast to IDataXMLValues, which works for the Bracket instances the generator
        /// creates; any other IBracket type throws InvalidCastException.
        /// </summary>
        public string GetXMLValues()
        {
            StringBuilder retVal = new StringBuilder();
            retVal.Append("<Brackets>");
            {
                foreach (var item in this)
                    retVal.Append(((IDataXMLValues)item).GetXMLValues());
            }
            retVal.Append("</Brackets>");
            return retVal.ToString();
        }

        /// <summary>
        /// Expects the parent node and looks for its Brackets child; a missing node on either level
        /// returns without change.
        /// </summary>
        public void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null)
                return;
            xmlNode = xmlNode.SelectSingleNode("Brackets");
            if (xmlNode == null)
                return;
            // Existing items are kept, so loading appends one new bracket per child node, each
            // read into the item that AddNew just created.
            foreach (XmlNode item in xmlNode.ChildNodes)
                ((IDataXMLValues)AddNew()).SetXMLValues(item);
        }

        /// <summary>
        /// Changing events fire before the base call creates and stores the item, so listeners see
        /// the old Count.
        /// </summary>
        public override IBracket AddNew()
        {
            firePropertyChanging(m_countArgs);
            firePropertyChanging(m_itemsArgs);
            return base.AddNew();
        }

        /// <summary>
        /// Builds the bracket with fixture-specific defaults instead of plain generator defaults.
        /// </summary>
        public IBracket AddNew(EFixture bracketType)
        {
            firePropertyChanging(m_countArgs);
            firePropertyChanging(m_itemsArgs);
            var retVal = createNew(bracketType);
            Add(retVal);
            return retVal;
        }

        public IBracket AddNew(EFixture bracketType, MeasurementUnit<Linear> unit)
        {
            firePropertyChanging(m_countArgs);
            firePropertyChanging(m_itemsArgs);
            var retVal = createNew(bracketType);
            // A null unit is rejected; only Inch triggers rounding, and any other unit stores the
            // millimetre defaults unchanged.
            if (unit.ThrowIfNull(nameof(unit)) == Linear.Inch)
                // Round all Linear (Length) properties to half inch values
            {
                // Both the bracket (for example Distance) and its geometry are rounded, after
                // createNew has set its defaults.
                roundAllLinears(retVal, unit);
                roundAllLinears(retVal.Geometry, unit);
            }
            Add(retVal);
            return retVal;
        }

        #region Overrides

        /// <summary>
        /// Clear, insert and remove all announce Count and indexer before the base mutates, so
        /// listeners still see the old state.
        /// </summary>
        protected override void ClearItems()
        {
            firePropertyChanging(m_countArgs);
            firePropertyChanging(m_itemsArgs);
            base.ClearItems();
        }

        protected override void InsertItem(int index, IBracket item)
        {
            firePropertyChanging(m_countArgs);
            firePropertyChanging(m_itemsArgs);
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            firePropertyChanging(m_countArgs);
            firePropertyChanging(m_itemsArgs);
            base.RemoveItem(index);
        }

        #endregion

        #region Events fire methods

        protected virtual void firePropertyChanging(PropertyChangingEventArgs args)
        {
            // Copies the handler to a local first, so an unsubscribe between the null check and
            // the call cannot make it null.
            PropertyChangingEventHandler eh = PropertyChanging;
            if (eh != null)
                eh(this, args);
        }

        #endregion

        #region Event definitions

        /// <summary>
        /// The event's backing delegate is excluded from serialization, so a deserialized
        /// collection starts with no subscribers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        #endregion

        #region Helpers

        /// <summary>
        /// Heights per fixture type: TOS 150 mm, all others 35 mm. TOS_Bottom and TOS_Top also set zFx and
        /// zFy to the height, negative for TOS_Bottom and positive for TOS_Top, so the offset tracks the
        /// height chosen just above.
        /// </summary>
        private IBracket createNew(EFixture bracketType)
        {
            // The generator yields a Bracket with constructor defaults; Type is set before the
            // switch, which then reads it back.
            var retVal = m_itemGenerator();
            retVal.Type = bracketType;
            switch (retVal.Type)
            {
                case EFixture.TOS:
                    retVal.Geometry.Height[Linear.mm] = 150;
                    break;
                case EFixture.FOS:
                    retVal.Geometry.Height[Linear.mm] = 35;
                    break;
                case EFixture.TOS_Bottom:
                    retVal.Geometry.Height[Linear.mm] = 35;
                    // Offsets are copied after the height is written, so they follow it:
                    // TOS_Bottom gives Height 35 mm and zFx = zFy = -35 mm.
                    retVal.Geometry.zFx[Linear.mm] = -retVal.Geometry.Height[Linear.mm];
                    retVal.Geometry.zFy[Linear.mm] = -retVal.Geometry.Height[Linear.mm];
                    break;
                case EFixture.TOS_Top:
                    retVal.Geometry.Height[Linear.mm] = 35;
                    retVal.Geometry.zFx[Linear.mm] = retVal.Geometry.Height[Linear.mm];
                    retVal.Geometry.zFy[Linear.mm] = retVal.Geometry.Height[Linear.mm];
                    break;
                default:
                    retVal.Geometry.Height[Linear.mm] = 35;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Reflects on the runtime type, so an IBracket or geometry interface still shows the
        /// public properties of the concrete class.
        /// </summary>
        private void roundAllLinears(object obj, MeasurementUnit<Linear> unit)
        {
            // GetProperties() returns public properties only, so explicit interface members are
            // skipped; the filter keeps properties whose declared type can hold a
            // MeasurementProperty<Linear>.
            var properties = obj.ThrowIfNull(nameof(obj)).GetType().GetProperties().Where(pi => pi.PropertyType.IsAssignableFrom(typeof(MeasurementProperty<Linear>)));
            foreach (PropertyInfo item in properties)
            {
                var prop = (IMeasurementProperty<Linear>)item.GetValue(obj);
                // Doubles, rounds, halves: 175 mm = 6.89 in becomes 13.78, rounds to 14, gives 7
                // in; 35 mm = 1.378 in gives 1.5 in; -35 mm gives -1.5 in, since AwayFromZero
                // rounds -2.756 to -3.
                prop[unit] = Math.Round(prop[unit] * 2, MidpointRounding.AwayFromZero) / 2;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// "Item[]" is the indexer name that data binding uses for changes to a collection's items.
        /// </summary>
        private static readonly PropertyChangingEventArgs m_itemsArgs = new PropertyChangingEventArgs("Item[]");
        private static readonly PropertyChangingEventArgs m_countArgs = EventExtensions.CreatePropertyChangingArgs<BracketCollection>(o => o.Count);
    }
}
