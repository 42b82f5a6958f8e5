using VALDEZO.Contracts;
using System;
using System.Linq;

namespace VALDEZO.Data
{
    /// <summary>
    /// Wrapper class aggregating a variable name wrapper which describes a loading case such as normal temperature load etc and the ordinal of then load case in the row vector of the FEA analysis
    /// </summary>
    public class VarNameWrapper : IVarNameWrapper
    {
        /// <summary>
        /// Shared instance with an empty property name; setValues can still change its name and
        /// index, and every holder of it would see the change.
        /// </summary>
        internal static readonly IVarNameWrapper EMPTY = new VarNameWrapper(string.Empty);

        string m_propertyName=string.Empty;
        string m_name = string.Empty;
        string m_index= string.Empty;


        internal VarNameWrapper(string propertyName)
        {
            m_propertyName = propertyName;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">The load case  name aggregated in this wrapper</param>
        /// <param name="index">The ordinal of the load case in the fea analysis</param>
        public VarNameWrapper(string propertyName, string name, string index)
        {
            m_propertyName = propertyName;            
            m_name = name;
            m_index = index;
        }

        /// <summary>
        /// Ordinal of the load case in the fea analysis
        /// </summary>
        public string Index
        {
            get { return m_index; }
        }

        /// <summary>
        /// The name of the loading case described by this instance.
        /// </summary>
        public string Name
        {
            get { return m_name; }
        }

        public string PropertyName
        {
            get { return m_propertyName; }
        }

        /// <summary>
        /// Changes name and index after construction, so Equals results between two instances can
        /// change over the instance's lifetime.
        /// </summary>
        internal void setValues(string name, string index)
        {
            m_name = name;
            m_index = index;            
        }

        public override string ToString()
        {
            // Name and index are joined with no separator, so name "A1" with index "2" and name
            // "A" with index "12" both print "A12".
            return m_name + m_index;
        }

        /// <summary>
        /// Equality compares property name, name and index as ordinal, case-sensitive strings and
        /// accepts any IVarNameWrapper, not only this class.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is IVarNameWrapper other && (string.Equals(m_propertyName, other.PropertyName) && string.Equals(m_name, other.Name) && string.Equals(m_index, other.Index));
        }

        /// <summary>
        /// Hash code is built from property name, name and index, the same values Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(m_propertyName, m_name, m_index);
        }
    }
}
