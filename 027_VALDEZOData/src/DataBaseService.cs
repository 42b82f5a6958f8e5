using SellaVia.DataBase;
using VALDEZO.Contracts;
using VALDEZO.Contracts.Enum;
using VALDEZO.Data.Repositories.Anchors;
using VALDEZO.Data.Repositories.Bolts;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using IService = SellaVia.Common.IService;

/// <summary>
/// The namespace includes all classes to query the database VALDEZO.DB.mdb.
/// The database service can be used to get a connection to the database.
/// The Property "ShowInternalRails" has to be set to TRUE in order to include 
/// all internal (non-published) rails within the query.
/// </summary>
namespace VALDEZO.Data
{
    /// <summary>
    /// The DataBaseService class provides the functionality to query data from the database.
    /// It also has a property, which controlls if the internal rails should be 
    /// included within the query.
    /// </summary>
    internal class DataBaseService
        : 
        IDataBaseService
    {
        /// <summary>
        /// Credentials shared by every instance and passed to each database connection this service
        /// creates.
        /// </summary>
        private static UserInfo m_sUserinfo = new UserInfo("Admin", "<db-password>");

        /// <summary>
        /// This is the name of the database
        /// </summary>
        private const string FILENAME = "VALDEZO.DB.mdb";
        /// <summary>
        /// The single connection every query and repository of this service goes through.
        /// </summary>
        private DataBaseConnection m_dbConnection = null;
        /// <summary>
        /// Read by the connection through the delegate given in the constructor, so a change takes
        /// effect on the next query without rebuilding the connection.
        /// </summary>
        private bool m_showInternalRails = false;
        private IPlusService m_plusService = null;
        private readonly IEnumerable<IAnchorGeometry> m_anchorGeometries;
        private readonly IEnumerable<IAnchorProfile> m_anchorProfiles;
        private readonly IEnumerable<IAnchorProperties> m_anchorProperties;
        private readonly IEnumerable<IBolt> m_bolts;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Default constructor, which instanciate the DataBaseService.
        /// The default values of the database connection can be defined here.
        /// </summary>
        public DataBaseService()
        {
            // The database file is expected under this directory; the connection is built from it
            // at construction time.
            string dbDirectory = ProgramProperties.DatabaseDirectory;

            // Instanciate database connection using the MS Access database
            m_dbConnection = new DataBaseConnection(
                Path.Combine(dbDirectory, FILENAME),
                DataBaseTypes.ACCESS,
                DataBaseSecurityLevel.TRUST,
                m_sUserinfo,
                () => m_showInternalRails);

            // keep database connection open
            m_dbConnection.KeepOpen = true;
            // throw exception if an error occurs
            m_dbConnection.ThrowException = true;

            // The repositories share the service's connection, so they see the same
            // ShowInternalRails state as direct queries.
            m_anchorGeometries = new Data.Repositories.Anchors.Geometry(m_dbConnection);
            m_anchorProfiles = new Data.Repositories.Anchors.Profile(m_dbConnection);
            // The properties and bolts repositories are built eagerly here; their type names
            // suggest deferred loading, which is not shown in this file.
            m_anchorProperties = new LazyProperties(m_dbConnection);
            m_bolts = new LazyBolts(m_dbConnection);
        }

        #region IService Members

        /// <summary>
        /// The name of this service. The name is used to identify and find the service.
        /// </summary>
        public string Name
        {
            get { return this.GetType().FullName; }
        }

        #endregion

        /// <summary>
        /// This property controlls if the internal rails should be 
        /// included in the queried data.
        /// </summary>
        public bool ShowInternalRails
        {
            [DebuggerStepThrough]
            get { return m_showInternalRails; }
             set
            {
                // The event is raised only on an actual change, so setting the same value
                // repeatedly stays silent.
                if (value != this.ShowInternalRails)
                {
                    m_showInternalRails = value;
                    firePropertyChangedEvent("ShowInternalRails");
                }
            }
        }

        public IEnumerable<IAnchorGeometry> AnchorGeometries
        {
            get { return m_anchorGeometries; }
        }

        public IEnumerable<IAnchorProfile> AnchorProfiles
        {
            get
            {
                return m_anchorProfiles;
            }
        }

        public IEnumerable<IAnchorProperties> AnchorProperties
        {
            get { return m_anchorProperties; }
        }

        public IEnumerable<IBolt> Bolts => m_bolts;

        /// <summary>
        /// Setter moves the PropertyChanged subscription from the old service to the new one, so at
        /// most one plus service drives ShowInternalRails at a time.
        /// </summary>
        protected IPlusService PlusService
        {
            get { return m_plusService; }
            set
            {
                if (PlusService != value)
                {
                    // Unsubscribe before replacing, otherwise the old service keeps this instance
                    // alive and keeps changing ShowInternalRails.
                    if (PlusService != null)
                        PlusService.PropertyChanged -= this.OnPlusServiceChanged;

                    m_plusService = value;

                    if (PlusService != null)
                        m_plusService.PropertyChanged += this.OnPlusServiceChanged;
                }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Clearing the plus service removes the event subscription; the database connection
            // itself is not closed here.
            this.PlusService = null;
        }

        #endregion

        #region IAttachableService Members

        /// <summary>
        /// This method will be called as soon as all services were registered 
        /// in the system and are fully initialized.
        /// </summary>
        /// <param name="sender">The application service itself.</param>
        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            // Resolved only after every service is registered, because the plus service may not
            // exist while this constructor runs.
            this.PlusService = sender.GetService<IPlusService>();
            OnPlusServiceChanged(this, new PropertyChangedEventArgs("IsActive"));
        }

        #endregion

        #region IDataBaseConnection Members

        /// <summary>
        /// Reads the given command and returns the data within a data table.
        /// </summary>
        /// <param name="command">The command, which defines the input data for the
        /// query.</param>
        /// <param name="tableName">The name of the table to be added to the 
        /// returned data.</param>
        /// <returns>The queried data within a data table.</returns>
        public DataTable readDataTable(OleDbCommand command, string tableName)
        {
            return m_dbConnection.readDataTable(command, tableName);
        }

        public DataTable readDataTable(string sql, string tableName)
        {
            return m_dbConnection.readDataTable(sql, tableName);
        }

        #endregion

        #region IDataBaseCommandProvider Members

        /// <summary>
        /// This command will return a query for the concrete values from the given design codes.
        /// </summary>
        /// <param name="designCode">The design code to which the concrete values will be returned.</param>
        /// <returns>The concrete values dependand on the design code.</returns>
        [DebuggerStepThrough]
        public OleDbCommand getConcreteQuery(EDesignCode designCode)
        {
            return m_dbConnection.getConcreteQuery(designCode);
        }

        /// <summary>
        /// This command is a query for a list of available design codes.
        /// </summary>
        /// <returns>The possible and available design codes.</returns>
        [DebuggerStepThrough]
        public OleDbCommand getDesignCodeQuery()
        {
            return m_dbConnection.getDesignCodeQuery();
        }

        /// <summary>
        /// This command is a query for a list of available rail profiles without constraints.
        /// </summary>
        /// <returns>The available rail profiles of all design codes.</returns>
        [DebuggerStepThrough]
        public OleDbCommand getRailProfileQuery()
        {
            return m_dbConnection.getRailProfileQuery();
        }

        /// <summary>
        /// This command is a query for a list of available rail profiles with the specified design code
        /// and name.
        /// </summary>
        /// <param name="designCode">The specified design code.</param>
        /// <param name="name">The specified name of the rail profile.</param>
        /// <returns>The available rail profiles of the specified design code.</returns>
        [DebuggerStepThrough]
        public OleDbCommand getRailProfileQuery(EDesignCode designCode, string name)
        {
            return m_dbConnection.getRailProfileQuery(designCode, name);
        }

        /// <summary>
        /// This command is a query for a list of available rail profiles with the specified
        /// design code and profile type.
        /// </summary>
        /// <param name="designCode">The specified design code.</param>
        /// <param name="profileType">The specified profile type, for example Rib</param>
        [DebuggerStepThrough]
        public OleDbCommand getRailProfileQuery(EDesignCode designCode, ERailProfileType profileType)
        {
            return m_dbConnection.getRailProfileQuery(designCode, profileType);
        }

        /// <summary>
        /// This command is a query for a list of available rail profiles with the specified
        /// design code, profile type and rolle type.
        /// </summary>
        /// <param name="designCode">The specified design code.</param>
        /// <param name="profileType">The specified profile type, for example Rib</param>
        /// <param name="rolled">The specified rolled type, for example cold rolled (K)</param>
        [DebuggerStepThrough]
        public OleDbCommand getRailProfileQuery(EDesignCode designCode, ERailProfileType profileType, ERolledType rolled)
        {
            return m_dbConnection.getRailProfileQuery(designCode, profileType, rolled);
        }

        [DebuggerStepThrough]
        public OleDbCommand getRailProfileQuery(EDesignCode designCode, ERailProfileType profileType, ERolledType rolled, ERailMaterial material)
        {
            return m_dbConnection.getRailProfileQuery(designCode, profileType, rolled, material);
        }

        /// <summary>
        /// This command is a query for a list of available rails defined by the given parameter.
        /// </summary>
        /// <param name="designCode">The specified design code.</param>
        /// <param name="railProfile">The specified rail profile name.</param>
        /// <returns>The available rails.</returns>
        [DebuggerStepThrough]
        public OleDbCommand getRailQuery(EDesignCode designCode, string railProfile)
        {
            return m_dbConnection.getRailQuery(designCode, railProfile);
        }

        [DebuggerStepThrough]
        public OleDbCommand getFullRailQuery(EDesignCode designCode, string profileName, ERolledType rolledType, ERailProfileType railProfileType, double length, bool isStainlessSteel)
        {
            return m_dbConnection.getFullRailQuery(designCode,profileName, rolledType, railProfileType, length, isStainlessSteel);
        }

        [DebuggerStepThrough]
        public OleDbCommand getFullRailQuery(EDesignCode designCode, string profileName, ERolledType rolledType, ERailProfileType railProfileType, double length, bool isStainlessSteel, ERailMaterial material)
        {
            return m_dbConnection.getFullRailQuery(designCode, profileName, rolledType, railProfileType, length, isStainlessSteel, material);
        }

        [DebuggerStepThrough]
        public OleDbCommand getNonStandardRailQuery(EDesignCode designCode, string profileName, ERolledType rolledType, ERailProfileType railProfileType, double length, bool isStainlessSteel, ERailMaterial material)
        {
            return m_dbConnection.getNonStandardRailQuery(designCode, profileName, rolledType, railProfileType, length, isStainlessSteel, material);
        }

        [DebuggerStepThrough]
        public OleDbCommand getFullRailQuery(EDesignCode designCode, string profileName, double length, bool isStainlessSteel)
        {
            return m_dbConnection.getFullRailQuery(designCode, profileName, length, isStainlessSteel);
        }

        [DebuggerStepThrough]
        public OleDbCommand getFullRailQuery(EDesignCode designCode, string profileName, double length, ERailMaterial material)
        {
            return m_dbConnection.getFullRailQuery(designCode, profileName, length, material);
        }

        [DebuggerStepThrough]
        public OleDbCommand getRailLengthQuery(
            EDesignCode designCode,
            string profileName,
            ERolledType rolledType,
            ERailProfileType profileType,
            bool isStainlessSteel)
        {
            return m_dbConnection.getRailLengthQuery(designCode, profileName, rolledType, profileType, isStainlessSteel);
        }

        [DebuggerStepThrough]
        public OleDbCommand getRailPropertyQuery(EDesignCode designCode, string railProfile, bool isStainlessSteel)
        {
            return m_dbConnection.getRailPropertyQuery(designCode, railProfile, isStainlessSteel);
        }

        [DebuggerStepThrough]
        public OleDbCommand getBoltQuery(EDesignCode designCode, string railProfile)
        {
            return m_dbConnection.getBoltQuery(designCode, railProfile);
        }

        /// <summary>
        /// Kept for callers that still filter bolts by strength class; the overload taking
        /// EBoltMaterial is the newer form.
        /// </summary>
        [Obsolete]
        [DebuggerStepThrough]
        public OleDbCommand getBoltQuery(EDesignCode designCode, string railProfile, EBoltStrengthClass bsc)
        {
            return m_dbConnection.getBoltQuery(designCode, railProfile, bsc);
        }

        [DebuggerStepThrough]
        public OleDbCommand getBoltQuery(EDesignCode designCode, string railProfile, EBoltMaterial material)
        {
            return m_dbConnection.getBoltQuery(designCode, railProfile, material);
        }

        [DebuggerStepThrough]
        public OleDbCommand getBoltQuery(
            EDesignCode designCode,
            EBoltStrengthClass bsc,
            string railProfile,
            double diameter,
            double length)
        {
            return m_dbConnection.getBoltQuery(designCode, bsc, railProfile, diameter, length);
        }

        [DebuggerStepThrough]
        public OleDbCommand getBoltValuesQuery(
            EDesignCode designCode,
            EBoltStrengthClass strengthClass,
            double diameter)
        {
            return m_dbConnection.getBoltValuesQuery(designCode, strengthClass, diameter);
        }

        [DebuggerStepThrough]
        public OleDbCommand getBoltValuesICCQuery(
            string profile,
            EBoltStrengthClass strengthClass,
            double diameter)
        {
            return m_dbConnection.getBoltValuesICCQuery(profile, strengthClass, diameter);
        }

        #region fire records
        [DebuggerStepThrough]
        public OleDbCommand getFireExposureQuery(
            EDesignCode designCode,
            string railProfile,
            double diameter,
            string fireResistance)
        {
            return m_dbConnection.getFireExposureQuery(designCode, railProfile, diameter, fireResistance);
        }
        #endregion
        #region fatigue records
        [DebuggerStepThrough]
        public OleDbCommand getFatigueLoadingQuery(
            EDesignCode designCode,
            string railProfile,
            double diameter,
            bool isStainlessSteel)
        {
            return m_dbConnection.getFatigueLoadingQuery(designCode, railProfile, diameter, isStainlessSteel);
        }
        #endregion

        [DebuggerStepThrough]
        public OleDbCommand getRailDWGBlocksQuery(string fileName)
        {
            return m_dbConnection.getRailDWGBlocksQuery(fileName);
        }

        #endregion
        [DebuggerStepThrough]
        public OleDbCommand getSeismicEotaQuery(ESeismicOptionEota option)
        {
            return m_dbConnection.getSeismicEotaQuery(option);
        }

        #region private methods

        /// <summary>
        /// Internal rails are shown only while a plus service is attached, enabled and its option
        /// is set; any of the three being false hides them.
        /// </summary>
        private void OnPlusServiceChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Both property names fall through to the same recalculation, so toggling
                // activation or the option gives the same result.
                case "IsActive":
                case "ShowInternalRailsOption.Value":
                    ShowInternalRails = PlusService != null && PlusService.Enabled && PlusService.ShowInternalRailsOption.Value;
                    break;
            }
        }

        protected void firePropertyChangedEvent(string propertyName)
        {
            if(PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

    }
}
