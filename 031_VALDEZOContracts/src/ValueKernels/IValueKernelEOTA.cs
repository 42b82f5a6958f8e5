using System;
using SellaVia.Measurement;
using VALDEZO.Contracts.Enum;

namespace VALDEZO.Contracts.ValueKernels
{
    /// <summary>
    /// Get Koeffizienten and other values for the EOTA Specification
    /// </summary>
    public interface IValueKernelEOTA : IValueKernel
    {
        #region ↯X1

        /// <summary>
        /// Koeffizient k12
        /// </summary>
        /// <param name="profileName">Name des Profils</param>
        double getK12(string profileName, ECrackedConcreteType crackedConcrete, ERailMaterial railMaterial);
        /// <summary>
        /// Koeffizient Psi_reV
        /// </summary>
        double getPsi_reV(IRail rail, EConcreteEdgeFailureType concreteEdgeFailure, ECrackedConcreteType crackedConcrete);

        /// <summary>
        /// Empfohlener Mindestachsabstand smin_s
        /// </summary>
        /// <param name="boltDiameter">Schraubendurchmesser</param>
        double getSmin_s(int boltDiameter);

        /// <summary>
        /// Empfohlener Mindestrandabstand cmin_s
        /// </summary>
        /// <param name="boltDiameter">Schraubendurchmesser</param>
        double getCmin_s(int boltDiameter);

        /// <summary>
        /// Schienenlochdurchmesser s1 in Abhängigkeit vom Profil
        /// </summary>
        /// <param name="profileName">Name des Profils</param>
        double getS1N(string profileName);
        
        /// <summary>
        /// Rolldurchriss-Lastwiderstand des Profils unter Berücksichtigung eines Teilsicherheitsbeiwertes
        /// </summary>
        /// <param name="profileName">Name des Profils</param>
        /// <param name="intendedUse">Anwendungszweck</param>
        /// <returns>N0Rk,s,l</returns>
        double getN0Rk_s_l(string profileName, ERailMaterial railMaterial, EIntendedUse intendedUse);

        /// <summary>
        /// N0Rk_s_l_eq
        /// </summary>
        double getN0Rk_s_l_eq(string profileName, ERailMaterial railMaterial, EPerformanceCategory performanceCategory, EIntendedUse intendedUse);

        /// <summary>
        /// Charakteristischer Lastwiderstand des Profils
        /// </summary>
        /// <param name="profileName">Name des Profils</param>
        /// <param name="intendedUse">Anwendungszweck</param>
        /// <returns>V0Rk,s,l</returns>
        double getV0Rk_s_l(string profileName, ERailMaterial railMaterial, EIntendedUse intendedUse);

        /// <summary>
        /// V0Rksl_y_eq
        /// </summary>
        double getV0Rksl_y_eq(string profileName, ERailMaterial railMaterial, EPerformanceCategory performanceCategory, EIntendedUse intendedUse);

        /// <summary>
        /// V0Rksl_x_eq
        /// </summary>
        double getV0Rksl_x_eq(string profileName, ERailMaterial railMaterial, Linear boltsDiameter, EPerformanceCategory performanceCategory, EIntendedUse intendedUse);

        /// <summary>
        /// Charakteristischer Momentenwiderstand des Profils
        /// </summary>
        /// <param name="profileName">Name des Profils</param>
        /// <param name="intendedUse">Anwendungszweck</param>
        /// <returns>Mrk,s,flex</returns>
        double getMRk_s_flex(string profileName, ERailMaterial railMaterial, EIntendedUse intendedUse);

        /// <summary>
        /// Charakteristischer Momentenwiderstand des Profils
        /// </summary>
        /// <param name="profileName">Name des Profils</param>
        /// <param name="intendedUse">Anwendungszweck</param>
        /// <returns>Mrk,s,flex</returns>
        double getM0Rk_s_flex_eq(string profileName, ERailMaterial railMaterial, EPerformanceCategory performanceCategory, EIntendedUse intendedUse);

        #endregion
        /// <summary>
        /// Ermittelt die Grenzzuglast der Schiene in KN
        /// </summary>
        /// <param name="profileName">Name des Profils</param>
        /// <param name="boltDiameter">Durchmesser der Schraube in mm</param>
        /// <param name="fireResistance">Feuerwirstandsklasse (zB. R30)</param>
        /// <returns>NRk,fi,l in KN</returns>
        double getNRd_fi_l(string profileName, double boltDiameter, String fireResistance);
        /// <summary>
        /// Frässpanngsmoment TIns für Normale Schraube/Normale Schiene aus der EOTA
        /// </summary>
        /// <param name="profileName">Name des Profils</param>
        /// <param name="diameter">Durchmesse der Schraube</param>
        /// <returns>Anzugsmoment des Profils</returns>
        [Obsolete("Der Wert wird aktuell nicht mehr benötigt!", true)]
        PointMoment getTinstGeneral(string profileName, double diameter);
        /// <summary>
        /// Frässpanngsmoment TIns für Stahlschraube/Stahlschiene aus der EOTA
        /// </summary>
        /// <param name="bsc">Schraubenquallität in KN</param>
        /// <param name="diameter">Durchmesse der Schraube</param>
        /// <returns>Anzugsmoment des Profils</returns>
        [Obsolete("Der Wert wird aktuell nicht mehr benötigt!", true)]
        PointMoment getTinstSteelSteel(EBoltStrengthClass bsc, double diameter);
        /// <summary>
        /// Ermittelt die Grenzquerlast der Schiene in KN
        /// </summary>
        /// <param name="profileName">Name des Profils</param>
        /// <param name="boltDiameter">Durchmesser der Schraube in mm</param>
        /// <param name="fireResistance">Feuerwirstandsklasse (zB. R30)</param>
        /// <returns>VRk,fi,l in KN</returns>
        double getVRd_fi_l(string profileName, double boltDiameter, String fireResistance);
        /// <summary>
        /// Ermittelt die Grenzzuglast des Profils in KN
        /// </summary>
        /// <param name="profileName">Name des Profils</param>
        /// <param name="fireResistance">Feuerwirstandsklasse (zB. R30)</param>
        /// <returns>NRk,fi,a in KN</returns>
        double getNRd_fi_a(string profileName, String fireResistance);
        /// <summary>
        /// Ermittelt die Grenzquerlast des Profils in KN
        /// </summary>
        /// <param name="profileName">Name des Profils</param>
        /// <param name="fireResistance">Feuerwirstandsklasse (zB. R30)</param>
        /// <returns>VRk,fi,a in KN</returns>
        double getVRd_fi_a(string profileName, String fireResistance);
        /// <summary>
        /// Ermittelt die Reduktion von NRd,l in (%)
        /// </summary>
        /// <param name="profileName">Name des Profils</param>
        /// <param name="boltDiameter">BM in mm</param>
        /// <param name="isStainlessSteel">Legierung der Schiene</param>
        /// <returns>Reduktion in %</returns>
        double getDeltaNRd_l(string profileName, double boltDiameter, bool isStainlessSteel);
        /// <summary>
        /// Ermittelt die Reduktion von VRd,l in (%)
        /// </summary>
        /// <param name="profileName">Name des Profils</param>
        /// <param name="boltDiameter">BM in mm</param>
        /// <param name="isStainlessSteel">Legierung der Schiene</param>
        /// <returns>Reduktion in %</returns>
        double getDeltaVRd_l(string profileName, double boltDiameter, bool isStainlessSteel);
        /// <summary>
        /// Ermittelt die Reduktion von NRk,.. des Profils in (%)
        /// </summary>
        /// <param name="profileName">Name des Profils</param>
        /// <param name="isStainlessSteel">Legierung der Schiene</param>
        /// <returns>Reduktion in %</returns>
        double getDeltaNRd_a(string profileName, bool isStainlessSteel);
        /// <summary>
        /// Ermittelt die Reduktion von VRk,.. des Profils in (%)
        /// </summary>
        /// <param name="profileName">Name des Profils</param>
        /// <param name="isStainlessSteel">Legierung der Schiene</param>
        /// <returns>Reduktion in %</returns>
        double getDeltaVRd_a(string profileName, bool isStainlessSteel);
        /// <summary>
        /// Hef,nom
        /// </summary>
        /// <param name="rail">Schiene</param>
        /// <returns>Hef in mm</returns>
        double getH_nom(IRail rail);
        /// <summary>
        /// Hmin
        /// </summary>
        /// <param name="rail">Schiene</param>
        /// <returns>Hmin in mm</returns>
        double getH_min(IRail rail);
        /// <summary>
        /// EA is looked up by rail profile name alone. Unlike most lookups here, it has no
        /// material, intended-use or performance-category argument, so one profile yields one
        /// value.
        /// </summary>
        double getEA(string railProfileName);

        /// <summary>
        /// This takes both the profile name and the IRail object. Callers pass the name alongside
        /// the rail rather than letting the kernel read it from the rail. The result is a plain
        /// double, so the unit is not carried by the type.
        /// </summary>
        double getVsa_x(string railProfileName, ERailMaterial railMaterial, IRail rail, EPerformanceCategory performanceCategory, EIntendedUse intendedUse);
        /// <summary>
        /// Same argument set as getVsa_x: profile name, material, rail, performance category and
        /// intended use.
        /// </summary>
        double getVsc_x(string railProfileName, ERailMaterial railMaterial, IRail rail, EPerformanceCategory performanceCategory, EIntendedUse intendedUse);
        /// <summary>
        /// This needs the bolt diameter as a Linear but no performance category, so it is the
        /// non-seismic counterpart of getV0Rksl_x_eq.
        /// </summary>
        double getVRksl_x(string railProfileName, ERailMaterial railMaterial, Linear boltsDiameter, IRail rail, EIntendedUse intendedUse);

        /// <summary>
        /// Bolt values are keyed by the IBolt object, not by profile name or diameter. This one
        /// returns a Pointload, so its unit travels with the value, unlike the plain doubles below.
        /// </summary>
        Pointload getNRks(IBolt bolt);
        /// <summary>
        /// This is the seismic tension value of the bolt for the given performance category. It
        /// returns a plain double, while the non-seismic getNRks returns a Pointload.
        /// </summary>
        double getN0Rks_eq(IBolt bolt, EPerformanceCategory performanceCategory);
        /// <summary>
        /// Bolt bending moment, returned as a PointMoment.
        /// </summary>
        PointMoment getM0Rks(IBolt bolt);
        /// <summary>
        /// The partial safety factor for the bolt in tension depends on the loading case as well as
        /// on the bolt. The same bolt can therefore give different factors for different ELoading
        /// values.
        /// </summary>
        double getGamma_Ms_N(IBolt bolt, ELoading loading);
        /// <summary>
        /// This is the shear counterpart of getGamma_Ms_N, with the same dependence on the loading
        /// case.
        /// </summary>
        double getGamma_Ms_V(IBolt bolt, ELoading loading);
        /// <summary>
        /// This is the seismic shear value of the bolt for the given performance category, returned
        /// as a plain double.
        /// </summary>
        double getV0Rks_eq(IBolt bolt, EPerformanceCategory performanceCategory);
        /// <summary>
        /// This is keyed by profile name and material, not by IRail, and needs both the performance
        /// category and the intended use.
        /// </summary>
        double getV0Rk_sa_x_eq(string profileName, ERailMaterial railMaterial, EPerformanceCategory performanceCategory, EIntendedUse intendedUse);
        /// <summary>
        /// Same argument set as getV0Rk_sa_x_eq.
        /// </summary>
        double getV0Rk_sc_x_eq(string profileName, ERailMaterial railMaterial, EPerformanceCategory performanceCategory, EIntendedUse intendedUse);

        /// <summary>
        /// These DLS values depend only on profile name and rail material. Intended use and
        /// performance category do not enter them.
        /// </summary>
        double getDelta_N_DLS(string profileName, ERailMaterial railMaterial);
        /// <summary>
        /// Same keys as getDelta_N_DLS, given for the y shear direction.
        /// </summary>
        double getDelta_Vy_DLS(string profileName, ERailMaterial railMaterial);
        /// <summary>
        /// Same keys as getDelta_N_DLS, given for the x shear direction.
        /// </summary>
        double getDelta_Vx_DLS(string profileName, ERailMaterial railMaterial);
    }
}
