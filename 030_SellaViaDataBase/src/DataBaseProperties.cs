/*
 * Builds an OLE DB connection string from a data source path, a DataBaseTypes value, a security
 * level and optional user credentials. getConnectionString joins four fragments in a fixed order:
 * provider, data source, security info and extended properties. Each fragment either ends in a
 * semicolon or is empty, so they concatenate without extra separators. All three constructors
 * reject a null, empty or whitespace data source, but the property setters do not repeat that
 * check. For example, ACCESS with STANDARD in a 32-bit process and source db.mdb yields
 * Provider=Microsoft.Jet.OLEDB.4.0;Data Source=db.mdb;User Id=admin;Password=;
 */
using System;

namespace SellaVia.DataBase
{
    /// <summary>
    /// Properties class for a database
    /// </summary>
    public class DataBaseProperties
    {
        private DataBaseTypes type;
        /// <summary>
        /// Get or set the database type
        /// </summary>
        public DataBaseTypes Type { set => type = value; get => type; }

        private DataBaseSecurityLevel securityInfo;

        /// <summary>
        /// Only the four-argument constructor sets this. Otherwise it stays null, and password
        /// fragments are built with an empty password.
        /// </summary>
        private UserInfo userinfo;

        private string dataSource;
        /// <summary>
        /// Get or set the data source of the database
        /// </summary>
        public string DataSource { set => dataSource = value; get => dataSource; }
        /// <summary>
        /// Get or set the security level of the database
        /// </summary>
        public DataBaseSecurityLevel SecurityInfo { set => securityInfo = value; get => securityInfo; }

        /// <summary>
        /// Without a level argument, the security level defaults to STANDARD and no user info is
        /// kept.
        /// </summary>
        internal DataBaseProperties(string dataSource, DataBaseTypes type)
        {
            if (string.IsNullOrWhiteSpace(dataSource))
            {
                throw new ArgumentNullException(nameof(dataSource));
            }
            this.dataSource = dataSource;
            this.type = type;
            securityInfo = DataBaseSecurityLevel.STANDARD;            
        }
        internal DataBaseProperties(string dataSource, DataBaseTypes type, DataBaseSecurityLevel securityInfo)
        {
            if(string.IsNullOrWhiteSpace(dataSource))
            {
                throw new ArgumentNullException(nameof(dataSource));
            }
            this.dataSource = dataSource;
            this.type = type;
            this.securityInfo = securityInfo;
        }
        internal DataBaseProperties(string dataSource, DataBaseTypes type, DataBaseSecurityLevel securityInfo, UserInfo userinfo)
        {
            if (string.IsNullOrWhiteSpace(dataSource))
            {
                throw new ArgumentNullException(nameof(dataSource));
            }
            this.dataSource = dataSource;
            this.type = type;
            this.securityInfo = securityInfo;
            this.userinfo = userinfo;
        }
        /// <summary>
        /// Method returns the connection provider
        /// </summary>
        /// <returns>String-Konstante</returns>
        private string getProvider()
        {
            string ret = "Provider=";

            switch(type)
            {
                case DataBaseTypes.ACCESS:
                case DataBaseTypes.EXCEL:
                    // ACCESS and EXCEL choose the provider by process bitness: ACE 16.0 in a
                    // 64-bit process and Jet 4.0 otherwise. ACCESS2007 uses ACE 16.0 regardless.
                    if (Environment.Is64BitProcess)
                    {
                        ret += "Microsoft.ACE.OLEDB.16.0;";
                    }
                    else
                    {
                        ret += "Microsoft.Jet.OLEDB.4.0;";
                    }
                    break;
                case DataBaseTypes.ACCESS2007:
                    ret += "Microsoft.ACE.OLEDB.16.0;";
                    break;
                default:
                    // Reached only for a value outside the three listed types, in which case the
                    // whole provider fragment, including Provider=, is empty.
                    return "";
            }
            
            return ret;
        }
        /// <summary>
        /// Method returns the data source
        /// </summary>
        /// <returns>String-Konstante</returns>
        private string getDataSource()
        {
            return "Data Source=" + dataSource + ";";
        }
        /// <summary>
        /// Method returns the Extended properties...
        /// </summary>
        private string getExtendedProperties()
        {
            if(type == DataBaseTypes.EXCEL)
            {
                // Only EXCEL gets this fragment. Its value is wrapped in double quotes because it
                // contains semicolons of its own, which would otherwise split the connection
                // string.
                return "Extended Properties=\"Excel 8.0;HDR=Yes;IMEX=1\";";
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Method returns the security info
        /// </summary>
        /// <returns>String-Konstante</returns>
        private string getSecurityInfo()
        {
            switch (type)
            {
                case DataBaseTypes.ACCESS2007:
                    // For ACCESS2007, any level other than STANDARD, TRUST included, produces a
                    // database-password fragment.
                    switch (securityInfo)
                    {
                        case DataBaseSecurityLevel.STANDARD:
                            return "Persist Security Info=False;";

                        default:
                            // A missing UserInfo gives an empty password rather than an exception.
                            var pw = (userinfo == null) ? "" : userinfo.Password;
                            return "Jet OLEDB:Database Password=" + pw + ";";

                    }
                case DataBaseTypes.ACCESS:
                    // For ACCESS, STANDARD logs in as admin with an empty password, TRUST supplies
                    // the database password, and any other level adds no security fragment. EXCEL
                    // never gets one.
                    switch (securityInfo)
                    {
                        case DataBaseSecurityLevel.STANDARD:
                            return "User Id=admin;Password=;";
                        case DataBaseSecurityLevel.TRUST:
                            var pw = (userinfo == null) ? "" : userinfo.Password;
                            return "Jet OLEDB:Database Password=" + pw + ";";
                        default:
                            return "";
                    }
                default:
                    return "";
            }

        }
        /// <summary>
        /// Creates a connection string based on the available data.
        /// </summary>
        /// <returns>A valid connection string</returns>
        internal string getConnectionString()
        {
            // The fragments are rebuilt on every call, so changes made through Type, DataSource or
            // SecurityInfo after construction take effect.
            return getProvider() + getDataSource() + getSecurityInfo() + getExtendedProperties();
        }
    }
}
