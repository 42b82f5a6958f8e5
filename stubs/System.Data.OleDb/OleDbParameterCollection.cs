// Stands in for the OleDb/Jet engine (System.Data.OleDb): the parameters of a command, in binding order.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace System.Data.OleDb
{
    /// <summary>
    /// Parameters of an OleDbCommand; their order is the order they are bound in.
    /// </summary>
    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<OleDbParameter> m_items = new List<OleDbParameter>();

        internal OleDbParameterCollection()
        {
        }

        public new OleDbParameter this[int index]
        {
            get => m_items[index];
            set => m_items[index] = value;
        }

        public OleDbParameter Add(OleDbParameter value)
        {
            m_items.Add(value);
            return value;
        }

        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            return Add(new OleDbParameter(parameterName, value));
        }

        /// <summary>
        /// A null value is added to the list here, where the OleDb collection throws
        /// ArgumentNullException.
        /// </summary>
        public override int Add(object value)
        {
            m_items.Add((OleDbParameter)value);
            return m_items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
            {
                Add(value);
            }
        }

        public override int Count => m_items.Count;

        public override object SyncRoot => ((ICollection)m_items).SyncRoot;

        public override void Clear() => m_items.Clear();

        public override bool Contains(object value) => m_items.Contains(value as OleDbParameter);

        public override bool Contains(string value) => IndexOf(value) >= 0;

        public override void CopyTo(Array array, int index) => ((ICollection)m_items).CopyTo(array, index);

        public override IEnumerator GetEnumerator() => m_items.GetEnumerator();

        public override int IndexOf(object value) => m_items.IndexOf(value as OleDbParameter);

        public override int IndexOf(string parameterName) => m_items.FindIndex(p => p.ParameterName == parameterName);

        public override void Insert(int index, object value) => m_items.Insert(index, (OleDbParameter)value);

        public override void Remove(object value) => m_items.Remove(value as OleDbParameter);

        public override void RemoveAt(int index) => m_items.RemoveAt(index);

        /// <summary>
        /// An unknown name becomes index -1, so the list throws ArgumentOutOfRangeException here,
        /// where the OleDb collection throws IndexOutOfRangeException.
        /// </summary>
        public override void RemoveAt(string parameterName) => m_items.RemoveAt(IndexOf(parameterName));

        protected override DbParameter GetParameter(int index) => m_items[index];

        protected override DbParameter GetParameter(string parameterName) => m_items[IndexOf(parameterName)];

        protected override void SetParameter(int index, DbParameter value) => m_items[index] = (OleDbParameter)value;

        protected override void SetParameter(string parameterName, DbParameter value) => m_items[IndexOf(parameterName)] = (OleDbParameter)value;

        internal IEnumerable<OleDbParameter> Items => m_items.AsEnumerable();
    }
}
