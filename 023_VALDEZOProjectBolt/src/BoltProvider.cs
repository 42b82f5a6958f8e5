/*
 * Supplies the project's bolt list and rail-based bolt filters once the application service has
 * finished loading. OnApplicationServiceLoadFinished has to run first. It creates the
 * PositionProvider, takes the database's bolt list (both of which the Filter overloads use), and
 * replaces Bolts with a buffered copy of the factory service's bolts, which raises a Bolts change.
 * Filter(IRail) builds a fresh rail filter model and controller on each call and returns a live
 * filtered view over the database bolts, not a snapshot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SellaVia.Common;
using VALDEZO.Contracts;
using VALDEZO.Project.Bolt.Filter.Controller;
using VALDEZO.Project.Bolt.Filter.Model;
using VALDEZO.Project.Bolt.Providers;
using VALDEZO.Project.Bolt.Repositories;

namespace VALDEZO.Project.Bolt
{
    internal class BoltProvider : NotifyPropertyChanged, IBoltProvider, IBoltFilter
    {
        /// <summary>
        /// Created once and reused for every Bolts change notification.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_boltsArgs = new PropertyChangedEventArgs("Bolts");
        private PositionProvider m_positionProvider;
        private IEnumerable<IBolt> m_bolts;
        /// <summary>
        /// Kept as the concrete data bolt type because the rail filter repository works on that
        /// type instead of IBolt.
        /// </summary>
        private IEnumerable<Data.Elements.Bolts.Bolt> m_unfilteredBolts;

        public BoltProvider()
        {
        }

        public string Name => GetType().FullName;

        public IEnumerable<IBolt> Bolts
        {
            get => m_bolts;
            protected set
            {
                // Compares references, so assigning the same collection again raises no change.
                if (m_bolts != value)
                {
                    m_bolts = value;
                    firePropertyChanged(m_boltsArgs);
                }
            }
        }

        public void Dispose()
        {
        }

        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            m_positionProvider = new PositionProvider(sender);

            FactoryServiceBoltRepository source = new FactoryServiceBoltRepository(sender.GetService<IFactoryService>());
            IDataBaseService dBService = sender.GetService<IDataBaseService>();
            // The explicit cast requires the database's bolt collection to also enumerate as data
            // bolts, and throws otherwise.
            m_unfilteredBolts = (IEnumerable<Data.Elements.Bolts.Bolt>)dBService.Bolts;
            // The buffer takes a list snapshot of the factory bolts now and rebuilds it whenever
            // the factory service reports a change.
            Bolts = new BoltPufferRepository<IBolt>()
            {
                Source = source
            };
        }

        public IEnumerable<IBolt> Filter(IRail rail)
        {
            RailFilterModel filter = new RailFilterModel()
            {
                RailProfile = rail.Profile.Name
            };

            PositionRailFilterModelController railFilterModelController = new PositionRailFilterModelController(filter, m_positionProvider);

            // The repository re-evaluates its predicate on each enumeration and raises Reset when
            // the filter model changes, or when the database list changes if that list is
            // observable.
            return new RailFilterRepository(m_unfilteredBolts, filter, railFilterModelController);
        }

        /// <summary>
        /// Handed on to the database's bolt list, which filters by design code, profile and class.
        /// </summary>
        [Obsolete("Methode sollte nicht verwendet werden, da sie nur für den Datenbankumbau benötigt wird")]
        public IEnumerable<IBolt> Filter(EDesignCode designCode, string railProfile, EBoltStrengthClass bsc)
        {
            // Requires the database's bolt list to implement IBoltFilter; the cast throws
            // otherwise.
            return ((IBoltFilter)m_unfilteredBolts).Filter(designCode, railProfile, bsc);
        }

        [Obsolete("Methode sollte nicht verwendet werden, da sie nur für den Datenbankumbau benötigt wird")]
        public IEnumerable<IBolt> Filter(EDesignCode designCode, string railProfile)
        {
            return ((IBoltFilter)m_unfilteredBolts).Filter(designCode, railProfile);
        }
    }
}
