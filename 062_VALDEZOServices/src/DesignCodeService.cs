/*
 * Holds the design codes available to the application, keyed by their ID, and exposes them through
 * an indexer and enumeration. The dictionary starts empty and is filled in the load-finished
 * callback from the factory service's design-code factory, which is given the database service.
 * After that, if a view controller service exists and the current position's design code is not
 * among the loaded codes, that code is replaced by the first loaded one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Design = VALDEZO.Contracts;
using MB= SellaVia.Common;

namespace VALDEZO.Services
{
    internal class DesignCodeService : Design.IDesignCodeService
    {
        #region Constructor
        public DesignCodeService()
        {
            this.Values = new Dictionary<Design.EDesignCode, Design.IDesignCode>();
        }
        #endregion


        #region Public Interface
        #region IService Members

        public string Name { get { return this.GetType().FullName; } }

        #endregion


        #region IDesignCodeService Members

        /// <summary>
        /// Returns null for a design code that was not loaded.
        /// </summary>
        public Design.IDesignCode this[Design.EDesignCode designCode]
        {
            get
            {
                Design.IDesignCode retVal = null;
                this.Values.TryGetValue(designCode, out retVal);
                return retVal;
            }
        }

        #endregion


        #region object helper Members

        /// <summary>
        /// Two services are equal when their full type names match. ApplicationServices relies on
        /// this in Contains to avoid adding the same service type twice.
        /// </summary>
        public override bool Equals(object obj)
        {
            Design.IService d = obj as Design.IService;
            return (d != null) && String.Equals(this.Name, d.Name);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

        #endregion


        #region interne Funktionen

        private Dictionary<Design.EDesignCode, Design.IDesignCode> Values { get; set; }

        #endregion


        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        { return this.Values.Values.GetEnumerator(); }

        #endregion


        #region IEnumerable<IDesignCode> Members

        public IEnumerator<Design.IDesignCode> GetEnumerator()
        { return this.Values.Values.GetEnumerator(); }

        #endregion


        #region IDisposable Members

        public void Dispose()
        { }

        #endregion


        #region IService Members

        public void OnApplicationServiceLoadFinished(Design.IApplicationService sender)
        {
            // Fills only on the first call. A repeated ID would make Dictionary.Add throw.
            if (this.Values.Count == 0)
            {
                //das Factory-Objekt muss zuerst da sein
                foreach (var item in sender.GetService<Design.IFactoryService>().DesignCodeFactory.createDesignCodes(sender.GetService<Design.IDataBaseService>()))
                {
                    this.Values.Add(item.ID, item);
                }

                // Resolves through the static process-wide accessor rather than sender, so it
                // always consults the level-0 container.
                var viewControllerdesignCode = ApplicationServices.getService<Design.IViewController>();
                if (viewControllerdesignCode != null)
                {
                    var pos = (viewControllerdesignCode.Model as Design.IPosition);
                    //Falls der DesignCode nicht im Datenbankmodell ist, muss er umgesetzt werden.
                    if (!this.Any(n => n.ID == pos.Common.DesignCode)
                        && this.Count() > 0)
                    {
                        pos.Common.DesignCode = this.First().ID;
                    }
                }
            }
        }

        #endregion
    }
}
