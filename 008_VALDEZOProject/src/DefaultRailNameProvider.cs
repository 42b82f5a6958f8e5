/*
 * Holds a display name, with change notification, derived from a base name. Setting BaseName calls
 * the virtual setName, which subclasses override to compose a richer name. Name raises a
 * property-changed event only when its value actually changes.
 */
using System;

using FentaVan.Extensions;
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    public class DefaultRailNameProvider : NotifyPropertyChanged
    {
        public DefaultRailNameProvider() { }

        [Obsolete]
        public DefaultRailNameProvider(string baseRailName) { m_name = baseRailName.ThrowIfNull("baseRailName"); }

        #region Properties
        public virtual string Name
        {
            get { return m_name; }
            protected set
            {
                // Assigning an equal value raises no event.
                if (value != m_name)
                {
                    string oldValue = m_name;
                    m_name = value;

                    firePropertyChanged(nameof(Name), oldValue, value);
                }
            }
        }
        public string BaseName
        {
            get { return m_baseName; }
            set
            {
                if (value != m_baseName)
                {
                    // The field is stored before setName runs, so overrides see the new BaseName.
                    m_baseName = value; setName();
                }
            }
        }
        #endregion

        /// <summary>
        /// Hook that every name-affecting setter calls; derived classes override it.
        /// </summary>
        protected virtual void setName() { Name = BaseName; }
        #region fields

        private string m_name;
        private string m_baseName;
        #endregion
    }
}
