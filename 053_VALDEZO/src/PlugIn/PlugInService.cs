/*
 * Exposes the plug-in proxies built from the "PlugIns" configuration section, read once when the
 * service is constructed, and reports its full type name as its name; Dispose and the
 * load-finished callback do nothing.
 */
using System.Collections.Generic;
using System.Configuration;
using SellaVia.Common;
using VALDEZO.Contracts;

namespace VALDEZO.PlugIn
{

    internal class PlugInService : IPlugInService
    {

        private List<IPlugInProxy> _plugInList = new List<IPlugInProxy>();
        public PlugInService()
        {
            // Replaces the empty initial list with the section handler's result; the cast throws
            // if the handler returns another type.
            _plugInList = (List<IPlugInProxy>)ConfigurationManager.GetSection("PlugIns");
        }

        public List<IPlugInProxy> List
        {
            get { return _plugInList; }
        }

        public string Name
        {
            get
            {
                return GetType().FullName;
            }
        }


        public void Dispose()
        {
        }

        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
        }
    }
}
