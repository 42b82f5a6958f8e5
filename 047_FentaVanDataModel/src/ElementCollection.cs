using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using FentaVan.Extensions;

namespace FentaVan.DataModel
{
    /// <summary>
    /// Defines the <see cref="ElementCollection{T}" />
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ElementCollection<T> : AbstractElementCollection<T>
    {
        private static readonly bool m_allowActivator;

        /// <summary>
        /// Defines the m_itemGenerator. A delegate is not serialized; a copy gets its generator
        /// back in OnDeserialized (a derived collection sets its own there).
        /// </summary>
        [NonSerialized]
        protected Func<T> m_itemGenerator;

        /// <summary>
        /// Initializes static members of the <see cref="ElementCollection{T}"/> class.
        /// </summary>
        static ElementCollection()
        {
            // Evaluated once per closed type T. True only when T is neither abstract nor an
            // interface and has a public parameterless constructor, which is the case where
            // Activator.CreateInstance<T> can build items.
            m_allowActivator = typeof(T).GetConstructors()
                                      .Any(constructorInfo => constructorInfo.GetParameters().Length == 0)
                             && !typeof(T).IsAbstract && !typeof(T).IsInterface;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ElementCollection{T}"/> class.
        /// </summary>
        public ElementCollection()
        {
            // Without such a constructor this overload cannot create items, so callers must supply
            // a generator through the other constructor.
            if (!m_allowActivator)
                throw new NotSupportedException();

            m_itemGenerator = Activator.CreateInstance<T>;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ElementCollection{T}"/> class.
        /// </summary>
        /// <param name="itemGenerator">The itemGenerator<see cref="Func{T}"/></param>
        public ElementCollection(Func<T> itemGenerator)
        {
            m_itemGenerator = itemGenerator.ThrowIfNull(nameof(itemGenerator));
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (m_allowActivator)
                m_itemGenerator = Activator.CreateInstance<T>;
        }

        /// <summary>
        /// The AddNew
        /// </summary>
        /// <returns>The <see cref="T"/></returns>
        public override T AddNew()
        {
            var item = m_itemGenerator();
            Add(item);
            return item;
        }

        /// <summary>
        /// The InsertNew
        /// </summary>
        /// <param name="index">The index<see cref="int"/></param>
        /// <returns>The <see cref="T"/></returns>
        public override T InsertNew(int index)
        {
            var item = m_itemGenerator();
            // The generator runs before the index is checked. An index outside 0..Count throws
            // ArgumentOutOfRangeException after an item has already been created, and that item is
            // then dropped.
            InsertItem(index, item);
            return item;
        }
    }
}
