using SellaVia.SoftReg;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows;
using System.Xml.Serialization;

namespace SellaVia.SoftReg.Auto.Class
{
    using Logging = SellaVia.Logging.Logging;
    public class HandleUserData
    {
        #region privat var's
        static string _FileName_UserRegData;
        static string _FileName_UserRegDataEx;
        static bool _error_DirectoryNotFound;
        static bool _error_UnauthorizedAccessException;
        static bool _error_IOException;
        static bool _SuccessfullyWritten;
        static string _IsInRole;
        #endregion privat var's

        #region Public Methods als Static

        /// <summary>
        /// Is the current user a windows system administrator
        /// </summary>
        /// <returns>true- user is group member local administrator group of windows,
        /// false- user is not a member of the local administrator group in windows</returns>
        public static Boolean IsAdministrator()
        {
            var identity = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);
            return principal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Gets the role of the user
        /// </summary>
        /// <returns>A list with all roles of the user</returns>
        static public List<string> GetUserRole()
        {
            string[] roles = null;
            var list = new List<string>();

            try
            {
                roles = WindowsBuiltInRole();
            }
            catch (Exception ex)
            {
                // An exception text is returned as a list entry, so callers cannot tell a role
                // from an error message.
                list.Add(ex.Message);
            }

            if (roles != null && roles.Any())
            {
                foreach (string s in roles)
                {
                    list.Add(s);
                }
            }

            return list;
        }

        /// <summary>
        /// Enumerates the Windows built-in user roles
        /// and returns the roles the current user belongs to
        /// </summary>
        /// <returns>An array with all user roles</returns>
        static private string[] WindowsBuiltInRole()
        {
            AppDomain domain = Thread.GetDomain();

            var s = new List<string>();
            // SetPrincipalPolicy must come before reading Thread.CurrentPrincipal, so that the
            // cast to WindowsPrincipal receives a Windows principal for this thread.
            domain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);

            WindowsPrincipal principal = (WindowsPrincipal)(Thread.CurrentPrincipal);

            Array roles = Enum.GetValues(typeof(WindowsBuiltInRole));
            String str = String.Empty;

            foreach (Object role in roles)
            {
                try
                {
                    // The formatted text is only added when the role applies, so the result lists
                    // entries like "Administrator - True." and never a "False" entry.
                    str = String.Format("{0} - {1}.", role, principal.IsInRole((WindowsBuiltInRole)role));

                    if (principal.IsInRole((WindowsBuiltInRole)role))
                    {
                        s.Add(str);
                    }
                }
                catch
                {
                    str = String.Format("{0}: Could not obtain role for this RID.", role);
                    s.Add(str);
                    continue;
                }
            }

            return s.ToArray();
        }

        /// <summary>
        /// Set the path and filename for the UserRegData file
        /// </summary>
        /// <returns>A file name containing the path like "C:\ProgramData\Dalnono\UserReg.dat"</returns>
        public static String GetFileName_UserReg_Dat()
        {
            // The static field is rebuilt from the folder path on each call, so repeated calls do
            // not append "UserReg.dat" twice.
            _FileName_UserRegData = GetPathForDirectoryAllUsers(_FileName_UserRegData);
            _FileName_UserRegData += "UserReg.dat";

            return _FileName_UserRegData;
        }

        /// <summary>
        /// Set the path and filename for the FileName_UserRegDataEx file
        /// </summary>
        /// <returns>A file name containing the path like "C:\ProgramData\Dalnono\UserRegEx.dat"</returns>
        public static String GetFileName_UserRegDatEx()
        {
            _FileName_UserRegDataEx = GetPathForDirectoryAllUsers(_FileName_UserRegDataEx);
            _FileName_UserRegDataEx += "UserRegEx.dat";

            return _FileName_UserRegDataEx;
        }

        /// <summary>
        /// Set the path and filename for the FileName_Log file
        /// </summary>
        /// <param name="_logFile">The variable that receives the log file name</param>
        /// <returns>A file name containing the path like "C:\ProgramData\Dalnono\SoftReg.log"</returns>
        public static String GetFileName_LogFile(string _logFile)
        {
            // Because strings are passed by value, the caller's variable is not changed; only the
            // return value carries the path.
            _logFile = GetPathForDirectoryAllUsers(_logFile);
            _logFile += "SoftReg.log";

            return _logFile;
        }

        /// <summary>
        /// Get the path to the common application data folder from Windows, the folder is created if missing
        /// </summary>
        /// <param name="_FileName"> The reference to the file like "_FileName_Log" or "_FileName_UserData"</param>
        /// <returns>A path like "C:\ProgramData\Dalnono\"</returns>
        static private string GetPathForDirectoryAllUsers(string _FileName)
        {
            // The incoming value is always overwritten, so the argument has no effect on the
            // result.
            _FileName = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData).Trim();

            // Guards against a folder path without a trailing backslash; an empty folder path
            // would throw an IndexOutOfRangeException here.
            if (_FileName[_FileName.Length - 1] != '\\')
            {
                _FileName += "\\";
            }

            _FileName += "Dalnono\\";

            if (!Directory.Exists(_FileName))
            {
                Directory.CreateDirectory(_FileName);
            }

            return _FileName;
        }

        /// <summary>
        /// Deserialize the userdata.dat file to the UserData object
        /// </summary>
        /// <typeparam name="T">Object type, a class object</typeparam>
        /// <param name="FileName">The file from UserData object</param>
        /// <param name="IsException">true if an exception occurred during deserializing</param>
        /// <returns>The deserialized object or null</returns>
        static public object XMLDeSerialize<T>(string FileName, out bool IsException)
        {
            IsException = false;
            object _Obj = null;
            var log = Logging.GetInstance();

            // A null or empty name returns null with IsException left false; a name that does not
            // exist throws from the FileStream below, outside the try.
            if (string.IsNullOrEmpty(FileName))
            {
                log.WriteLogEntry("XMLDeSerialize " + FileName + " The file does not exist.", Logging.LogEntryType.Error_, "");
                return _Obj;
            }

            var serializer = new XmlSerializer(typeof(T));
            // The stream is opened before the try, so an open failure is not logged here and
            // propagates to the caller.
            var stream = new FileStream(FileName, FileMode.Open, FileAccess.Read);

            try
            {
                _Obj = serializer.Deserialize(stream);
            }
            catch (InvalidOperationException ex)
            {
                IsException = true;
                // The inner exception usually holds the XML position and cause of the failure, so
                // it is logged next to the outer message.
                string cultureAnsi = ex?.InnerException?.ToString();

                if (string.IsNullOrEmpty(cultureAnsi))
                {
                    cultureAnsi = "";
                }

                log.WriteLogEntry("XMLDeSerialize " + FileName + " " + ex.Message + " " + Environment.NewLine + "- " + cultureAnsi, Logging.LogEntryType.Exception_, "");
            }
            catch (Exception ex)
            {
                IsException = true;
                string cultureAnsi = ex?.InnerException?.ToString();

                if (string.IsNullOrEmpty(cultureAnsi))
                {
                    cultureAnsi = "";
                }

                log.WriteLogEntry("XMLDeSerialize " + FileName + " " + ex.Message + " " + Environment.NewLine + "- " + cultureAnsi, Logging.LogEntryType.Exception_, "");
            }
            finally
            {
                stream.Close();
            }

            return _Obj;
        }

        /// <summary>
        /// Gets information about the owner of the specified file
        /// </summary>
        /// <param name="RegFileName">File name with path to the file</param>
        /// <returns>Ownership information as string</returns>
        static public string FileOwner(string RegFileName)
        {
            FileInfo fi = new FileInfo(RegFileName.ToString());

            if (fi.Exists)
            {
                // GetOwner with NTAccount yields the owner as an account name; this can throw
                // IdentityNotMappedException if the SID cannot be translated.
                return fi.GetAccessControl().GetOwner(typeof(System.Security.Principal.NTAccount)).Value.ToString();
            }
            else
            {
                return "File not found";
            }
        }

        /// <summary>
        /// Exception handling - the account with the SID could not be translated.
        /// </summary>
        /// <param name="ex">Exception system</param>
        static void MsgBox_IdentityNotMappedException(Exception ex)
        {
            string MsgBox_Caption = "Meldator - Software Registration";
            MessageDisplay.Show("There is a problem with the access rights to the files of the DALNONO software registration. To solve the problem, please request an \"RegFix\" from our support team." + Environment.NewLine + "E-mail: " + GlobalEnvironment.emailDalnonoSoftwareRegistration + Environment.NewLine + Environment.NewLine + ex.Message,
                    MsgBox_Caption, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None);
        }

        /// <summary>
        /// Serialize the _Obj to the userdata.dat file
        /// </summary>
        /// <param name="_Obj">Class Object UserData</param>
        /// <param name="FileName">Serialized file name: c:\ProgramData\Dalnono\Userdata.dat</param>
        /// <param name="_log">logging object</param>
        static public void XMLSerialize(object _Obj, string FileName, Logging _log = null)
        {
            var serializer = _Obj != null ? new XmlSerializer(_Obj.GetType()) : null;
            var utf8Wr = new UTF8Encoding();
            _SuccessfullyWritten = false;


            if (string.IsNullOrEmpty(FileName))
            {
                if (_log != null)
                    _log.WriteLogEntry("XMLSerialize  - file: " + FileName + " failed with fileNameIsNullOrEmpty", Logging.LogEntryType.Error_, "");

                MessageDisplay.Show("Can not write the required registration file " + FileName + ", caused by requested filename is nothing." + Environment.NewLine, "Meldator - Software Registration", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None);
                return;
            }

            if (_Obj != null)
            {
                try
                {
                    // The old file is deleted before it is recreated; if the delete throws, the
                    // user is shown a message but the write below is still attempted.
                    File.Delete(FileName.ToString());
                }
                catch (Exception ex)
                {
                    if (_log != null)
                        _log.WriteLogEntry("XMLSerialize IsNotAdmin - file: " + FileName + " failed with " + ex.Message, Logging.LogEntryType.Exception_, "");

                    MsgBox_IdentityNotMappedException(ex);
                }

                if (_log != null)
                    _log.WriteLogEntry(string.Format("XMLSerialize FileMode.create IsAdmin {0} - file: {1}", IsAdministrator(), FileName), Logging.LogEntryType.Info_, "");

                // FileMode.Create truncates an existing file; an exception from opening the stream
                // is not caught here and reaches the caller.
                using (var fs = new FileStream(FileName, FileMode.Create))
                {
                    if (serializer != null)
                    {
                        try
                        {
                            serializer.Serialize(fs, _Obj);
                            _SuccessfullyWritten = true;
                            {
                                if (_log != null)
                                    _log.WriteLogEntry("XMLSerialize FileMode.create - file: " + FileName + " successfully writen or created. ", Logging.LogEntryType.Info_, "");
                            }
                        }
                        catch (DirectoryNotFoundException ex)
                        {
                            _error_DirectoryNotFound = true;

                            if (_log != null)
                                _log.WriteLogEntry("XMLSerialize FileMode.create - file: " + FileName + " failed with " + ex.Message + " ", Logging.LogEntryType.Exception_, "");

                            // Only this catch returns early; after an access or IO error the
                            // method falls through to the WroteNewFile fallback.
                            return;
                        }
                        catch (UnauthorizedAccessException ex)
                        {
                            _error_UnauthorizedAccessException = true;

                            if (_log != null)
                                _log.WriteLogEntry("XMLSerialize FileMode.create - file: " + FileName + " failed with " + ex.Message + " ", Logging.LogEntryType.Exception_, "");
                        }
                        catch (IOException ex)
                        {
                            _error_IOException = true;

                            if (_log != null)
                                _log.WriteLogEntry("XMLSerialize FileMode.create - file: " + FileName + " failed with " + ex.Message + " ", Logging.LogEntryType.Exception_, "");
                        }
                        finally
                        {
                            fs.Close();
                        }
                    }
                    else
                        if (_log != null)
                        _log.WriteLogEntry("XMLSerializer is null - file: " + FileName, Logging.LogEntryType.Error_, "");
                }

                // _SuccessfullyWritten is reset at the start of each call, so this fallback runs
                // whenever the write above did not succeed.
                if (_SuccessfullyWritten == false)
                {
                    WroteNewFile(FileName, _log);
                }
            }
            else
            {
                if (_log != null)
                    _log.WriteLogEntry("XMLSerialize  - file: " + FileName + " failed with the object data is null.", Logging.LogEntryType.Error_, "");
            }
        }

        /// <summary>
        /// Try to create new file in Bug - Windows 10 BUG
        /// </summary>
        /// <param name="FileName">Reference to the file to create</param>
        /// <param name="_log">Reference to logging system</param>
        static public bool WroteNewFile(string FileName, Logging _log = null)
        {
            try
            {
                List<string> list = new List<string>();
                string line;

                // The file is read fully into memory before it is deleted, because it is rewritten
                // under the same name.
                using (StreamReader r = new StreamReader(FileName))
                {
                    line = r.ReadLine();

                    while (line != null)
                    {
                        list.Add(line);
                        line = r.ReadLine();
                    }

                    r.Close();
                }

                // Deleting and writing the file again gives a new file created by the current
                // process, with the same lines; a failure between delete and write leaves no file.
                File.Delete(FileName.ToString());

                // Write to new file
                using (StreamWriter sw = new StreamWriter(FileName))
                {
                    foreach (var str in list)
                    {
                        sw.WriteLine(str);
                    }

                    sw.Close();
                }

                // Returns false on success and true when an exception was caught, the reverse of a
                // success flag.
                return false;
            }
            catch (Exception ex)
            {
                if (_log != null)
                    _log.WriteLogEntry("XMLSerialize.WroteNewFile - file: " + FileName + " failed with " + ex.Message + " ", Logging.LogEntryType.Exception_, "");

                return true;
            }
        }

        static public bool Error_DirectoryNotFound
        {
            get { return _error_DirectoryNotFound; }
        }

        static public bool Error_UnauthorizedAccessException
        {
            get { return _error_UnauthorizedAccessException; }
        }

        static public bool SuccessfullyWritten
        {
            get { return _SuccessfullyWritten; }
        }
        #endregion Public Methods als Static
    }

    /// <summary>
    /// This is the HDSoftReg agent for automatic software registration. It is for everyday use and can be adjusted afterwards.
    /// </summary>
    public class InitAutoSoftReg : IDisposable
    {
        #region Privat var's
        bool disposedValue;
        readonly string _FileName_UserRegData;
        Connection _connection;

        readonly System.Globalization.CultureInfo _Culture;

        readonly HandleDSGVO _HandleDSGVO = HandleDSGVO.GetInstance();
        readonly GlobalEnvironment _GlobalEnvironment = GlobalEnvironment.GetInstance();
        readonly Logging _log = Logging.GetInstance();

        readonly List<string> _ListOfSatelliteAssemlies = new List<string>();
        #endregion Privat var's

        #region Public's Properties

        public UserData UserData { get; set; } = new UserData();

        public UserDataEx UserDataEx { get; set; } = new UserDataEx();

        #endregion

        #region Constructors

        public InitAutoSoftReg()
        {
        }

        /// <summary>
        /// Pre-assigned default values for the userdata object
        /// </summary>
        /// <param name="_SoftReg">Instance of  Software registrations</param>
        void AssignDefaultDataToUserData(IHDSoftReg _SoftReg)
        {
            // UserData can be null when deserializing the stored file failed, so it is checked
            // before default values are assigned.
            if (this.UserData != null)
            {
                // Step 3 - generate unique user id GUID as Workaround if no GUID
                try
                {
                    UserData userData = this.UserData;
                    userData.GUID = CommonData.Generate_GUID(_log);
                    userData.Os = CommonData.OperatingSystem();
                    userData.RequestCode = _SoftReg.Requestkey;
                    var dt = DateTime.Now;
                    // DateCreated is stored as UTC, formatted with the current culture;
                    // DateLastModified in the constructor uses local time.
                    dt = dt.ToUniversalTime();
                    userData.DateCreated = $"{dt}";

                    // Get_AgentVersion also writes the file, so defaults reach disk even before
                    // the caller serializes.
                    Get_AgentVersion(this.UserData);
                }
                catch (Exception e)
                {
                    MessageDisplay.Show($"{Environment.NewLine}{e.Message}{Environment.NewLine}", $"{Properties.Resources.MsgBox_Caption} - {e.GetType()}", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None);
                }
            }
            else
            {
                MessageDisplay.Show($"An unexpected error occured.{Environment.NewLine}To solve this problem we pleased you to send us the software registration log file.{Environment.NewLine}It is a simple text file and it is located in 'c:\\ProgramData\\Dalnono\\SoftReg.log'", "Meldator - Software Registration",
                    MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None);
            }
        }

        /// <summary>
        /// Creates a new userdata.dat file
        /// </summary>
        /// <param name="_SoftReg">Reference to the registration object</param>
        void NewUserDataFile(IHDSoftReg _SoftReg)
        {
            _log.WriteLogEntry("The user data file was not found", Logging.LogEntryType.Error_, "");
            // Step 4 - fill data objek with default.
            this.AssignDefaultDataToUserData(_SoftReg);

            // Set after the defaults so that a new record always starts with the web service
            // enabled.
            this.UserData.UseWebservice = true;

            // Workaround
            if (String.IsNullOrEmpty(Thread.CurrentThread.CurrentCulture.Name))
            {
                _log.WriteLogEntry(string.Format("CurrentUICulture name {0}", "Invariant language"), Logging.LogEntryType.Error_, "");
                _log.WriteLogEntry(string.Format("Set CurrentUICulture to {0}", "en-GB"), Logging.LogEntryType.Error_, "");
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-GB");
            }
            else
            {
                CultureInfo CultureInfo = CultureInfo.InstalledUICulture;

                // Both culture values follow the installed UI culture, and are only replaced when
                // the current culture differs by name.
                if (CultureInfo.Name != Thread.CurrentThread.CurrentCulture.Name)
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(CultureInfo.Name);
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(CultureInfo.Name);
                }
            }

            _log.WriteLogEntry(string.Format("CurrentUICulture name {0}", Thread.CurrentThread.CurrentUICulture.Name), Logging.LogEntryType.Info_, "");
            _log.WriteLogEntry(string.Format("CurrentCulture name {0}", Thread.CurrentThread.CurrentCulture.Name), Logging.LogEntryType.Info_, "");

            // Write File UserReg.dat to hdd drive
            HandleUserData.XMLSerialize(this.UserData, _FileName_UserRegData, _log);
            _log.WriteLogEntry("Assign a new user-id " + this.UserData.GUID, Logging.LogEntryType.Info_, "");
            _log.WriteLogEntry("A new UserReg.dat file was created", Logging.LogEntryType.Info_, "");
        }

        /// <summary>
        /// Rewrites the log file and the UserReg.dat file if they are owned by an administrator
        /// </summary>
        void TryToChangeFileOwnerIfAccessIsDenied()
        {
            string _fileName = string.Empty;
            _fileName = HandleUserData.GetFileName_LogFile(_fileName);

            // The rewrite is only attempted when the log file owner name contains "Admin" and the
            // process runs elevated; otherwise the method does nothing.
            if (AccessFileSystem.FileOwner(_fileName, _log).Contains("Admin") && AccessFileSystem.IsAdministrator())
            {
                try
                {
                    HandleUserData.WroteNewFile(_fileName);
                }
                catch (Exception ex)
                {
                    MessageDisplay.Show(string.Format(Properties.Resources.Msg_InsufficientAccessRights, Environment.NewLine, ex.Message), Properties.Resources.MsgBox_Caption, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None);
                    return;
                }

                // Try to overwrite UserReg.dat
                try
                {
                    string _fileName_UserReg_Dat = string.Empty;
                    _fileName_UserReg_Dat = HandleUserData.GetFileName_UserReg_Dat();

                    // UserReg.dat is only rewritten when it is itself owned by an administrator
                    // account; the process must still be elevated from the check above.
                    if (AccessFileSystem.FileOwner(_fileName_UserReg_Dat, _log).Contains("Admin"))
                    {
                        HandleUserData.WroteNewFile(_fileName_UserReg_Dat);
                    }
                }
                catch (Exception ex)
                {
                    MessageDisplay.Show(string.Format(Properties.Resources.Msg_InsufficientAccessRights, Environment.NewLine, ex.Message), Properties.Resources.MsgBox_Caption, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None);
                }
            }

            return;
        }

        /// <summary>
        /// Initialisation of the HandleUserData object, deserializer of userdata.dat to class UserData
        /// </summary>
        /// <param name="_SoftReg">Instance of software registrations</param>
        /// <param name="_ProgramName">Program name to registration</param>
        /// <param name="_Countrylist">list of all satellite assemblies</param>
        /// <param name="_IsTest">Test mode of the registration</param>
        /// <param name="_IsLocal">Local mode of the registration</param>
        public InitAutoSoftReg(IHDSoftReg _SoftReg, string _ProgramName, List<string> _Countrylist, bool _IsTest = false, bool _IsLocal = false)
        {
            // These static values are set first, because later steps such as GUID generation and
            // logging may read them.
            CommonData.RegCode = _SoftReg.ProgramID;
            CommonData.RegGeneralKey = _SoftReg.GeneralKey;

            CommonData.IsLocal = _IsLocal;
            CommonData.IsTest = _IsTest;

            _ListOfSatelliteAssemlies = _Countrylist;
            SoftReg = _SoftReg;

            _FileName_UserRegData = HandleUserData.GetFileName_UserReg_Dat();

            var list = new List<string>();
            string role = string.Empty;

            // GetUserRole does not return null, so the null check below only guards an empty list.
            list = HandleUserData.GetUserRole();

            // Collect all UserRole to a string
            if (list != null && list.Any())
            {
                foreach (var str in list)
                {
                    // Roles are joined with a trailing space, for example "Administrator - True.
                    // User - True. ".
                    role = role + str + " ";
                }
            }

            _log.WriteLogEntry("UserRole is: " + role, Logging.LogEntryType.Info_, "");
            _log.WriteLogEntry("Begin registration procedure for " + _ProgramName + " with the Programm-ID " + CommonData.RegCode, Logging.LogEntryType.Info_, "");
            _log.WriteLogEntry("Process file UserReg.dat", Logging.LogEntryType.Info_, "");

            // Step 1 - Check if file _FileName_UserRegData is exist
            if (File.Exists(_FileName_UserRegData.ToString()))
            {
                try
                {
                    // Step 2 - initialised UserData with the existing userdata.dat
                    this.UserData = (UserData)HandleUserData.XMLDeSerialize<UserData>(_FileName_UserRegData, out bool IsException);
                }
                catch (Exception ex)
                {
                    _log.WriteLogEntry("Try to read UserReg.dat " + ex.Message, Logging.LogEntryType.Exception_, "");
                    return;
                }

                if (this.UserData != null)
                {
                    Get_AgentVersion(this.UserData);
                    UserData userData = this.UserData;
                    userData.Os = CommonData.OperatingSystem();
                    userData.RequestCode = _SoftReg.Requestkey;
                    userData.DateLastModified = $"{DateTime.Now}";
                    userData.Agent = _GlobalEnvironment.Agent;

                    // A null GUID is replaced and written before the format check below, so the
                    // check then sees the fresh value; an existing but malformed GUID is only
                    // caught by that check.
                    if (userData.GUID == null)
                    {
                        // Workaround if GUID is still missing
                        CreateNewUserID(false);
                    }

                    // TestGUID runs after the null case has been handled, so it never receives a
                    // null GUID from this path.
                    if (!ValidatingRegEx.TestGUID(userData.GUID))
                    {
                        CreateNewUserID(true);
                    }

                    _log.WriteLogEntry(CommonData.OperatingSystem(), Logging.LogEntryType.Info_, "");
                    _log.WriteLogEntry("Updating data object", Logging.LogEntryType.Info_, "");
                    _log.WriteLogEntry($"Operating system version {CommonData.OperatingSystem()}", Logging.LogEntryType.Info_, "");

                    // Write userdata.dat
                    HandleUserData.XMLSerialize(this.UserData, _FileName_UserRegData, _log);

                    return;
                }
                else
                {
                    // WorkAround to Upgrade or Downgrade existing UserReg.dat file is corrupt or not exsist
                    _log.WriteLogEntry("An errror occured during xmlDeSerializing. UserData is nothing.", Logging.LogEntryType.Error_, "");
                    // AssignDefaultDataToUserData always generates a new GUID, so a file that
                    // could not be read loses its former user ID here.
                    this.UserData = new UserData();
                    this.AssignDefaultDataToUserData(_SoftReg);
                    HandleUserData.XMLSerialize(this.UserData, _FileName_UserRegData, _log);

                    // Get_AgentVersion serializes UserData again, so the file is written twice in
                    // this branch; the Os value set after it is only kept in memory until a later
                    // write.
                    Get_AgentVersion(this.UserData);

                    _log.WriteLogEntry(CommonData.OperatingSystem(), Logging.LogEntryType.Info_, "");
                    UserData userData = this.UserData;
                    // This Os assignment happens after the last serialize in this branch, so the
                    // file keeps the Os value set by AssignDefaultDataToUserData.
                    userData.Os = CommonData.OperatingSystem();
                    _log.WriteLogEntry("UserDat file was created.", Logging.LogEntryType.Info_, "");
                    return;
                }
            }
            else
            {
                NewUserDataFile(_SoftReg);
                // Logging is stopped only on the new-file path; the two paths that read an
                // existing file return with logging still running, and Dispose stops it there.
                _log.StopLogging();
            }
        }

        /// <summary>
        /// Worksround to create a new user id
        /// </summary>
        void CreateNewUserID(bool reason)
        {
            // A new GUID is written to disk at once, so the new user ID is kept even if a later
            // step fails.
            this.UserData.GUID = CommonData.Generate_GUID(_log);
            HandleUserData.XMLSerialize(this.UserData, _FileName_UserRegData, _log);

            // false means the GUID was missing, true means it failed validation; only the log text
            // differs.
            if (!reason)
            {
                _log.WriteLogEntry("UserData rewrite - user-id not found", Logging.LogEntryType.Error_, "");
            }
            else
            {
                _log.WriteLogEntry("UserData rewrite - user-id invalid", Logging.LogEntryType.Error_, "");
            }
        }

        /// <summary>
        /// Gets the agent version of the org software registration and put it to the Useragent string
        /// </summary>
        /// <param name="_userData">Reference to the clas UserData</param>
        void Get_AgentVersion(UserData _userData)
        {
            string consentR = string.Empty;
            string consentI = string.Empty;
            string consentM = string.Empty;

            try
            {
                _HandleDSGVO.Read_DSGVO_Data();

                // Each flag becomes a short marker, for example "R(x) I(-) M(x)" when registration
                // and marketing consent are given.
                consentR = _HandleDSGVO.DataDSGVO.IsConsentRegistration ? "R(x)" : "R(-)";
                consentI = _HandleDSGVO.DataDSGVO.IsConsentInformation ? "I(x)" : "I(-)";
                consentM = _HandleDSGVO.DataDSGVO.IsConsentMarketing ? "M(x)" : "M(-)";
            }
            catch (Exception)
            {
            }
            finally
            {
                // The finally block always sets the agent string and writes the file, with empty
                // markers when the consent data could not be read.
                _userData.Agent = $"Agent {Assembly.GetExecutingAssembly().GetName().Version} {consentR} {consentI} {consentM}";
                _GlobalEnvironment.Agent = _userData.Agent;
                // This writes this.UserData, not the _userData argument; all callers pass
                // this.UserData, so both refer to the same object.
                HandleUserData.XMLSerialize(this.UserData, _FileName_UserRegData, _log);
            }
        }
        #endregion Constructors

        #region Public get/set - Property's

        public string FileName_UserRegData => _FileName_UserRegData;

        public IHDSoftReg SoftReg { get; set; }

        public Connection Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }
        #endregion Public get/set - Property's

        #region Diverse Methods
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Dispose managed state (managed objects).
                    try
                    {
                        // A failure while stopping the log is ignored, so Dispose itself does not
                        // throw.
                        _log.StopLogging();
                    }
                    catch (Exception)
                    { /* can Ignore */ }
                }
            }
            // Set outside the check so that later calls to Dispose do not stop logging again.
            disposedValue = true;
        }

        public void Dispose()
        {
            // Dieser Code wird hinzugefügt, um das Dispose-Muster richtig zu implementieren.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion Diverse Methods
    }
}
