/*
 * Central factory service. It implements IRailFactory, IBoltFactory and IValueKernelFactory itself
 * and also exposes each of them, plus IDesignCodeFactory, as a property. It raises three change
 * events, for rail profiles, rails and bolts. Many creation methods are obsolete. Those left
 * unmarked are createRails(ICreateRailOptions), createBoltValues, getDiameterBoltDictionary,
 * createDesignCodes, createConcretes, createProperty, createDesignLoad and
 * createCharacteristicLoad.
 */
using SellaVia.Common;
using SellaVia.Data;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    public interface IFactoryService : IService,  IRailFactory , IBoltFactory, IValueKernelFactory, INotifyPropertyChanged
    {
        /// <summary>
        /// The service both implements these interfaces and returns them as properties; whether a
        /// property returns the service itself is up to the implementation.
        /// </summary>
        IRailFactory RailFactory { get; }
        IBoltFactory BoltFactory { get; }
        IDesignCodeFactory DesignCodeFactory { get; }
        IValueKernelFactory ValueKernelFactory { get; }

        event EventHandler RailProfilesChanged;
        event EventHandler RailsChanged;
        event EventHandler BoltsChanged;

        #region RailProfiles and Rails
        /// <summary>
        /// Obsolete with only a message, so existing calls still build, with a warning.
        /// </summary>
        [System.Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IEnumerable<IRailProfile> createRailProfiles();
        [System.Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IRailProfile createRailProfile(string profileName);
        [System.Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IEnumerable<IRail> createRails();
        /// <summary>
        /// The only rail creation method not marked obsolete; all filters travel in one
        /// ICreateRailOptions object.
        /// </summary>
        IEnumerable<IRail> createRails(ICreateRailOptions options);
        [System.Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IEnumerable<IRail> createRails(string profileName, EDesignCode designCode, ERolledType rolledType, ERailProfileType railProfileType);
        [System.Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IRail createRail(string profileName);
        /// <summary>
        /// The message points to IRailProvider.Rails as the place to get rail lengths.
        /// </summary>
        [System.Obsolete("-> IRailProvider.Rails")]
        IEnumerable<Linear> createRailLengths();
        #endregion
      
        #region Bolts
        [System.Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IEnumerable<IBolt> createBolts();
        /// <summary>
        /// The true flag makes every call to this overload, and to the four that follow, a build
        /// error rather than a warning. Of the createBolts overloads, only the parameterless one
        /// and the EBoltMaterial one can still be called.
        /// </summary>
        [System.Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet", true)]
        IEnumerable<IBolt> createBolts(EBoltStrengthClass bsc);
        [System.Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet", true)]
        IEnumerable<IBolt> createBolts(EDesignCode designCode, IRailProfile railProfile);
        [System.Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet", true)]
        IEnumerable<IBolt> createBolts(EDesignCode designCode, IRailProfile railProfile, EBoltStrengthClass bsc);
        [System.Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet", true)]
        IEnumerable<IBolt> createBolts(EDesignCode designCode, IRail rail);
        [System.Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet", true)]
        IEnumerable<IBolt> createBolts(EDesignCode designCode, IRail rail, EBoltStrengthClass bsc, Linear clampingLength);
        /// <summary>
        /// A warning only, unlike the strength-class overloads above; it selects by EBoltMaterial
        /// and a Linear clamping length.
        /// </summary>
        [System.Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IEnumerable<IBolt> createBolts(EDesignCode designCode, IRail rail, EBoltMaterial material, Linear clampingLength);
        /// <summary>
        /// Takes the diameter as Linear, whereas the database getBoltValuesQuery takes a double.
        /// </summary>
        IBoltValues createBoltValues(Linear diameter); // all values needed for proof from all design codes and all values for all bolt strength classes

        /// <summary>
        /// A Dictionary holds one IBolt per double key, compared exactly, so two bolts with equal
        /// diameter cannot both appear. Which one is kept, or whether an exception is raised,
        /// depends on how the implementation adds them.
        /// </summary>
        Dictionary<double, IBolt> getDiameterBoltDictionary(IEnumerable<IBolt> bolts);
        #endregion

        #region DesignCode
        IEnumerable<IDesignCode> createDesignCodes();
        IReadOnlyConcreteCollection createConcretes(EDesignCode designCode);
        #endregion
        /// <summary>
        /// The where clause limits the type to MeasurementBase subtypes with a public parameterless
        /// constructor.
        /// </summary>
        IMeasurementProperty<MeasurementType> createProperty<MeasurementType>(string propertyName) where MeasurementType:MeasurementBase,new();
        /// <summary>
        /// Makes an IDesignLoad, the element type of ILoads.Pointloads and PointloadsRailPair.
        /// </summary>
        IDesignLoad createDesignLoad();

        ICharacteristicLoad createCharacteristicLoad();
    }
}
