/*
 * Presents an anchor list that is built only when first used. Every IList member goes through
 * m_anchors.Value, which runs createAnchors once and then reuses the same list. createAnchors
 * resolves the anchor properties from the parameter struct, creates the anchors and passes them to
 * AnchorAdjuster together with the length. Add, Insert and the indexer change that cached list,
 * and later reads do not rebuild it.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Collections;
using System.Collections.Generic;

namespace VALDEZO.Project
{
    public class LazyAnchorCollection : IList<IAnchor>
    {
        public readonly Lazy<IList<IAnchor>> m_anchors;
        public readonly AnchorCollectionParameter m_parameter;

        protected LazyAnchorCollection()
        {
            // The factory is bound here but runs only on the first access to Value, by which time
            // the public constructor has already assigned m_parameter.
            m_anchors = new Lazy<IList<IAnchor>>(createAnchors);
        }

        public LazyAnchorCollection(AnchorCollectionParameter parameter)
            : this()
        {
            m_parameter = parameter;
        }

        public int Count
        {
            get
            {
                return m_anchors.Value.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return m_anchors.Value.IsReadOnly;
            }
        }

        public IAnchor this[int index] { get => m_anchors.Value[index]; set => m_anchors.Value[index] = value; }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_anchors.Value.GetEnumerator();
        }

        public IEnumerator<IAnchor> GetEnumerator()
        {
            return m_anchors.Value.GetEnumerator();
        }
        public void Add(IAnchor item)
        {
            m_anchors.Value.Add(item);
        }

        public void Clear()
        {
            m_anchors.Value.Clear();
        }

        public bool Contains(IAnchor item)
        {
            return m_anchors.Value.Contains(item);
        }

        public void CopyTo(IAnchor[] array, int arrayIndex)
        {
            m_anchors.Value.CopyTo(array, arrayIndex);
        }

        public bool Remove(IAnchor item)
        {
            return m_anchors.Value.Remove(item);
        }

        public int IndexOf(IAnchor item)
        {
            return m_anchors.Value.IndexOf(item);
        }

        public void Insert(int index, IAnchor item)
        {
            m_anchors.Value.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            m_anchors.Value.RemoveAt(index);
        }

        /// <summary>
        /// All anchors share the one properties object found by propertyId, so setting its x to
        /// startDistance in mm applies to each of them.
        /// </summary>
        protected IList<IAnchor> createAnchors()
        {
            AnchorCollection anchors = new AnchorCollection();
            IAnchorProperties properties= m_parameter.propertyResolver.FindById(m_parameter.propertyId);

            properties.x.set_Value(Linear.mm, m_parameter.startDistance);
            double distance = 0;
            // count is a double compared with an int index, so a fractional count rounds up: a
            // count of 3.5 yields anchors 0 to 3. A count of 0 or less yields an empty list, which
            // is still passed to the adjuster. Each anchor starts at distance 0 with its loop
            // index, and any other positions come from the Adjust call below.
            for (int idx = 0; idx < m_parameter.count; idx++)
            {
                Anchor newAnchor = new Anchor(distance, idx, properties.Profile.DesignCode) { Properties = properties };
                anchors.Add(newAnchor);
            }
            new AnchorAdjuster().Adjust(MeasurementBase<Linear, MeasurementUnit<Linear>>.Create(m_parameter.length, Linear.mm), anchors);
            return anchors;
        }

        public struct AnchorCollectionParameter
        {
            public double count;
            public double length;
            public double startDistance;

            public long propertyId;
            public IDataElementFilter<IAnchorProperties> propertyResolver;

            public double smin;
            public double smax;
        }
    }
}
