/*
 * Wraps a plug-in type with its id, display name and optional icon. The IPlugIn instance is
 * created at construction when autoInstance is set, or otherwise on the first read of PlugIn, and
 * is then kept and reused.
 */
using System;
using System.Drawing;
using SellaVia.Common;
using VALDEZO.Contracts;

namespace VALDEZO.PlugIns
{
    internal class PlugInProxy : IPlugInProxy
    {
        private string _id;
        private string _name;
        private IPlugIn _plugIn;
        private Type _PlugInType;
        private Image _Image;        
        internal PlugInProxy(string id, string name, Type plugInType, bool autoInstance, Image image)
        {
            _id = id;
            _name = name;
            _PlugInType = plugInType;
          
            _Image = image;

            if (autoInstance)
            {
                CreateInstance();
            }
        }

        public IPlugIn PlugIn
        {
            get
            {
                if (_plugIn == null)
                {
                    CreateInstance();
                }

                return _plugIn;
            }
        }

        public string Id
        {
            get
            {
                return _id;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public Image Image { get { return _Image; } }
        private void CreateInstance()
        {
            // Requires a public parameterless constructor on the type; a failure surfaces from the
            // proxy constructor or the PlugIn getter.
            _plugIn = (IPlugIn)Activator.CreateInstance(_PlugInType);            
        }
    }
}
