/*
 * Keeps a table of variable names keyed by property, loaded from the database and kept in step
 * with the model's design code. Once all services are loaded, it wires the view controller,
 * database and design-code services, reads the list of variable IDs and loads one entry per ID.
 * Each lookup tries the current design code first and the default design code second. As a view on
 * the controller, it reloads when the model or its design code changes. Listeners registered
 * through attach hear only about entries that are new or whose name or index changed.
 */
using VALDEZO.Contracts;
using VALDEZO.Contracts.Enum;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data;
using System.Diagnostics;
using IService = SellaVia.Common.IService;
using IController = SellaVia.Common.IController;
using IView = SellaVia.Common.IView;
using System.ComponentModel;
using System;

namespace VALDEZO.Data
{
    public class VarNameService
        : IVarNameService, IView
    {
        private IDataBaseService m_dbService = null;
        private IViewController m_viewController = null;
        private IDesignCodeService m_designCodeService = null;
        private IPosition m_position = null;
        /// <summary>
        /// IDs read once by init from QueryVarEnums; every reload walks this list.
        /// </summary>
        private List<string> m_valueList = null;
        /// <summary>
        /// Maps the VarProperty column of a found row to its wrapper. On reload, existing wrappers
        /// are changed in place, so an object a caller already holds shows the new values.
        /// </summary>
        private Dictionary<string, IVarNameWrapper> m_varNameDictionary = null;

        /// <summary>
        /// Listeners receive only the property name; the new values sit on the wrapper in the
        /// dictionary.
        /// </summary>
        private delegate void VarNameChangedEventHandler(object sender, string propertyName);
        private event VarNameChangedEventHandler VarNameChangedEvent;

        public VarNameService() { }

        #region IService Members

        public string Name
        {
            [DebuggerStepThrough]
            get { return this.GetType().FullName; }
        }

        #endregion

        private IViewController ViewController
        {
            [DebuggerStepThrough]
            get
            {
                return m_viewController;
            }
            // Detaches from the old controller before attaching to the new one, so this view is
            // never registered with both. Assigning null only detaches.
            set
            {
                if(ViewController != null) ViewController.Detach(this);
                m_viewController = value;
                if(ViewController != null) ViewController.Attach(this);
            }
        }

        private IDesignCodeService DesignCodeService
        {
            [DebuggerStepThrough]
            get
            {
                return m_designCodeService;
            }
            set
            {
                m_designCodeService = value;
            }
        }

        private IDataBaseService DataBaseService
        {
            [DebuggerStepThrough]
            get { return m_dbService; }
            set { m_dbService = value; }
        }

        #region IVarNameService Members

        public IVarNameWrapper this[string propertyName]
        {
            get
            {
                // A known name returns its stored wrapper, and null or empty returns
                // VarNameWrapper.EMPTY. Any other name gets a fresh placeholder instead of a
                // KeyNotFoundException: this["Foo"] with no Foo entry yields a wrapper built from
                // ("Foo", "Error", "Foo").
                if (propertyName != null && m_varNameDictionary.ContainsKey(propertyName))
                    return m_varNameDictionary[propertyName];
                else
                    if (string.IsNullOrEmpty(propertyName))
                        return VarNameWrapper.EMPTY;
                    else
                        return new VarNameWrapper(propertyName, "Error", propertyName);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // References are released only on the first call; disposedValue makes later calls do
            // nothing.
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Clearing the controller through the property also detaches this view from
                    // it.
                    this.ViewController = null;
                    this.DesignCodeService = null;
                    this.DataBaseService = null;
                }
            }

            disposedValue = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        private bool disposedValue;

        #region IAttachableService Members

        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            // The controller must be set before its Model is read. The database service and both
            // collections must exist before init queries and fills them.
            this.ViewController = sender.GetService<IViewController>();
            this.DataBaseService = sender.GetService<IDataBaseService>();
            this.DesignCodeService = sender.GetService<IDesignCodeService>();
            m_position = ViewController.Model as IPosition;
            
            m_varNameDictionary = new Dictionary<string, IVarNameWrapper>();
            m_valueList = new List<string>();

            init();
        }

        #endregion

        #region IView Members

        void IView.ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A new model object means the position is read again before reloading. A design-code
            // change keeps the model and only reloads. Both pass init false, so existing wrappers
            // are updated instead of added again.
            if (e.PropertyName == "IModel")
            {
                m_position = ViewController.Model as IPosition;
                loadByFallBack(false);
                return;
            }
            if (e.PropertyName == "Common.DesignCode")
            { 
                loadByFallBack(false);
                return;
            }

        }
        #endregion

        #region IAttachable<IVarNameServiceListener> Members

        public bool attach(IVarNameServiceListener client)
        {
            // A null client is refused with false. Attaching the same client twice subscribes it
            // twice, so it is notified twice per change.
            if (client == null) return false;            
            VarNameChangedEvent += client.OnVarNameChanged;
            return true;
        }

        public bool detach(IVarNameServiceListener client)
        {
            if (client == null) return false;
            VarNameChangedEvent -= client.OnVarNameChanged;
            return true;
        }
        #endregion
        
        #region private methods

        private void init()
        {
            DataTable varDt = loadVars();
            // Each ID is taken as text from the ID column; the names for all IDs are then loaded
            // with init true.
            foreach (DataRow row in varDt.Rows)
                m_valueList.Add(row["ID"].ToString());

            loadByFallBack(true);
        }
        
        private void loadByFallBack(bool init)
        {
            foreach (string id in m_valueList)
            {
                // Looks up the name for the current design code; if that returns no rows, falls
                // back to the entry stored under the unset design code (0).
                DataTable qtab = loadBy(id, m_position.Common.DesignCode);
                if (qtab != null && qtab.Rows.Count <= 0)
                    qtab = loadBy(id);

                // setEntry never changes table or init, so the same flag holds for every ID in
                // this loop.
                setEntry(ref qtab, ref init);
            }
        }

        /// <summary>
        /// load all enums from VarNameEnums table
        /// </summary>
        private DataTable loadVars()
        {
            OleDbCommand cmd = new OleDbCommand("QueryVarEnums");
            cmd.CommandType = CommandType.StoredProcedure;
            // Only the ID column of this table is used.
            return m_dbService.readDataTable(cmd, "TAB_VALUEVARENUM");
        }

        /// <summary>
        /// load single value from VarValueEnums table
        /// </summary>
        /// <param name="propertyName">variable name</param>
        /// <param name="designCode">design code</param>
        private DataTable loadBy(string propertyName, EDesignCode designCode)
        {
            OleDbCommand cmd = createVarNameQuery(propertyName, designCode);
            return m_dbService.readDataTable(cmd, "TAB_VARNAMES");
        }
        private DataTable loadBy(string propertyName)
        {
            OleDbCommand cmd = createVarNameQuery(propertyName, default(EDesignCode));
            return m_dbService.readDataTable(cmd, "TAB_VARNAMES");
        }

        /// <summary>
        /// creating var name query
        /// </summary>
        /// <param name="propertyName">search property</param>
        /// <param name="designCode">search design code</param>
        /// <returns>the created oledb command</returns>
        protected OleDbCommand createVarNameQuery(string propertyName, EDesignCode designCode)
        {
            OleDbCommand cmd = new OleDbCommand("QueryVarNameByName");
            cmd.CommandType = CommandType.StoredProcedure;

            // OleDb binds parameters by position, not by name. The order PropertyName then
            // DesignCode must match the parameter order of QueryVarNameByName.
            OleDbParameter param = new OleDbParameter("@PropertyName", OleDbType.VarChar);
            param.Value = propertyName;
            cmd.Parameters.Add(param);

            OleDbParameter param1 = new OleDbParameter("@DesignCode", OleDbType.Integer);
            param1.Value = designCode;
            cmd.Parameters.Add(param1);

            return cmd;
        }

        private void setEntry(ref DataTable table, ref bool init)
        {
            if (table != null && table.Rows.Count > 0)
            {
                // Only the first row is used; a null or empty table changes nothing and raises no
                // event.
                DataRow row = table.Rows[0];
                string property = row["VarProperty"].ToString();
                string varName = row["VarName"].ToString();
                string index = row["VarIndex"].ToString();

                VarNameWrapper container = null;

                // Runs for a property not yet stored or during the first load, creating a wrapper
                // and notifying listeners.
                if (!m_varNameDictionary.ContainsKey(property) || init)
                {
                    container = new VarNameWrapper(property, varName, index);

                    m_varNameDictionary.Add(property, container);
                    firePropertyChangedEvent(property);
                }
                else
                {
                    container = (VarNameWrapper)m_varNameDictionary[property];
                    // An existing wrapper changes only when its name or index differs. If it holds
                    // name A with index 2, a row with A and 3 calls setValues and notifies; a row
                    // with A and 2 does nothing.
                    if (container.Name != varName ||
                        container.Index != index)
                    {
                        container.setValues(varName, index);
                        firePropertyChangedEvent(property);
                    }
                }
            }
        }

        private void firePropertyChangedEvent(string propertyName)
        {
            // Nothing is raised while no listener is attached.
            if(VarNameChangedEvent != null)
                VarNameChangedEvent(this, propertyName);
        }


        #endregion
    }
}
