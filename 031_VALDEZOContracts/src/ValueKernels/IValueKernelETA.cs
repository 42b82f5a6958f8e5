using System;
using SellaVia.Measurement;

namespace VALDEZO.Contracts.ValueKernels
{
    /// <summary>
    /// Get Koeffizienten and other values form the ETA Specification
    /// </summary>
    public interface IValueKernelETA : IValueKernel
    {
        #region ↯X1

        /// <summary>
        /// Alfa_p
        /// </summary>
        /// <param name="profileName">Name des Profils</param>
        /// <param name="isRotationallySoft">Flag ob rotationsweich angeklemmt werden soll</param>
        /// <returns>Koeffizient des Profils</returns>
        double getAlfa_p(string profileName, bool isRotationallySoft);

        /// <summary>
        /// Koeffizient Psi_reV
        /// </summary>
        double getPsi_reV(string profileName, EConcreteEdgeFailureType concreteEdgeFailure, ECrackedConcreteType crackedConcrete);

        /// <summary>
        /// Höhe des Ortbeton gem. ETA in (mm)
        /// </summary>
        /// <param name="profileName">Name des Profils</param>
        /// <returns>Höhe des OrtBeton in (mm)</returns>
        double getH_eff(string profileName);

        /// <summary>
        /// Empfohlener Mindestachsabstand smin,s
        /// </summary>
        /// <param name="boltDiameter">Durchmesser der Schraube</param>
        double getSmin_s(int boltDiameter);

        /// <summary>
        /// Empfohlener Mindestrandabstand cmin,s
        /// </summary>
        /// <param name="boltDiameter">Durchmesser der Schraube</param>
        double getCmin_s(int boltDiameter);

        /// <summary>
        /// Schienenlochdurchmesser in Abhängigkeit vom Profil
        /// </summary>
        /// <param name="profileName">Name des Profils</param>
        /// <returns>Schienenlochdurchmesser in (mm)</returns>
        double getSslb(string profileName);

        /// <summary>
        /// Rolldurchriss-Lastwiderstand des Profils (Inkl. Teilsicherheitsfaktoren)
        /// </summary>
        /// <param name="profileName">Name des Profils</param>
        /// <returns>Rolldurchriss-Lastwiderstand NRk,s,l in N</returns>
        double getNRk_s_l(string profileName);

        /// <summary>
        /// Charakteristischer Lastwiderstand des Profils
        /// </summary>
        /// <param name="profileName">Name des Profils</param>
        /// <returns>Charakteristischer Lastwiderstand VRk,s,l in N</returns>
        double getVRk_s_l(string profileName);

        /// <summary>
        /// Charakteristischer Lastwiderstand des angeklemmten Profils
        /// </summary>
        /// <param name="profileName">Name des Profils</param>
        /// <returns>Charakteristischer Lastwiderstand NRk,s,c in N</returns>
        double getNRk_s_c(string profileName);

        /// <summary>
        /// Charakteristischer Momentenwiderstand des Profils
        /// </summary>
        /// <param name="profileName">Name des Profils</param>
        /// <returns>MRk,s,flex in N*mm</returns>
        double getMRk_s_flex(string profileName, ERailMaterial material);

        #endregion
        #region ↯X2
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
        PointMoment getTinstGeneral(string profileName, double diameter);
        /// <summary>
        /// Frässpanngsmoment TIns für Stahlschraube/Stahlschiene aus der EOTA
        /// </summary>
        /// <param name="bsc">Schraubenquallität in KN</param>
        /// <param name="diameter">Durchmesse der Schraube</param>
        /// <returns>Anzugsmoment des Profils</returns>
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
        /// As in the EOTA and ICC kernels, EA is looked up by profile name alone, without a
        /// material argument.
        /// </summary>
        double getEA(string railProfileName);
        /// <summary>
        /// Hmin
        /// </summary>
        /// <param name="rail">Schiene</param>
        /// <returns>Hmin in mm</returns>
        double getH_min(IRail rail);
        #endregion
    }
}
