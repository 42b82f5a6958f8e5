using SellaVia.Measurement;

namespace VALDEZO.Contracts.ValueKernels
{
    /// <summary>
    /// This is the lookup contract for ICC values. The bolt values in the first region are keyed by
    /// profile, strength class and bolt diameter. The rail values in the second region are keyed by
    /// profile name and rail material, except getHef and getHmin, which take the IRail itself.
    /// Resistances and lengths come back as measurement types (Pointload, Linear, PointMoment,
    /// Surface, Lineload), while the phi, lambda, alpha and psi factors are plain doubles. A caller
    /// combining them must therefore handle the units of the double values itself.
    /// </summary>
    public interface IValueKernelICC : IValueKernel
    {
        #region ↯X1

        /// <summary>
        /// Nss Funktion
        /// </summary>
        /// <param name="profile">Schienenprofil</param>
        /// <param name="bsc">Festigkeitsklasse</param>
        /// <param name="boltDiameter">Schraubendurchmesser</param>
        Pointload getNss(string profile, EBoltStrengthClass bsc, double boltDiameter);


        /// <summary>
        /// PhiNnss Funktion
        /// </summary>
        /// <param name="profile">Schienenprofil</param>
        /// <param name="bsc">Festigkeitsklasse</param>
        /// <param name="boltDiameter">Schraubendurchmesser</param>
        double getPhiNss(string profile, EBoltStrengthClass bsc, double boltDiameter);


        /// <summary>
        /// Vss Funktion
        /// </summary>
        /// <param name="profile">Schienenprofil</param>
        /// <param name="bsc">Festigkeitsklasse</param>
        /// <param name="boltDiameter">Schraubendurchmesser</param>
        Pointload getVss(string profile, EBoltStrengthClass bsc, double boltDiameter);


        /// <summary>
        /// PhiVss Funktion
        /// </summary>
        /// <param name="profile">Schienenprofil</param>
        /// <param name="bsc">Festigkeitsklasse</param>
        /// <param name="boltDiameter">Schraubendurchmesser</param>
        double getPhiVss(string profile, EBoltStrengthClass bsc, double boltDiameter);


        /// <summary>
        /// m0ss Funktion
        /// </summary>
        /// <param name="profile">Schienenprofil</param>
        /// <param name="bsc">Festigkeitsklasse</param>
        /// <param name="boltDiameter">Schraubendurchmesser</param>
        PointMoment getM0ss(string profile, EBoltStrengthClass bsc, double boltDiameter);


        /// <summary>
        /// PhiM0ss Funktion
        /// </summary>
        /// <param name="profile">Schienenprofil</param>
        /// <param name="bsc">Festigkeitsklasse</param>
        /// <param name="boltDiameter">Schraubendurchmesser</param>
        double getPhiM0ss(string profile, EBoltStrengthClass bsc, double boltDiameter);

        #endregion 

        #region ↯X2

        #region !--- Allgemeine Beiwerte ---!

        /// <summary>
        /// alpha_chV
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getAlphaChV(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// alpha_Sa
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getAlphaSa(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// alpha_Sc
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getAlphaSc(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// alpha_Sl
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getAlphaSl(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// f_RE(eta_pp)
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Lineload getBeta(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// f_RE(eta_pp)
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getBeta1(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// cad,min
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Linear getCaMin(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Verankerungstiefe Hef
        /// </summary>
        /// <param name="rail">Schiene</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Linear getHef(IRail rail, ERailMaterial railMaterial);
        /// <summary>
        /// hmin
        /// </summary>
        /// <returns>Mindestbauteildicke</returns>
        Linear getHmin(IRail rail, ERailMaterial railMaterial);

        /// <summary>
        /// kp
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getKp(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// lambda_Nb
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getLambdaNb(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// lambda_Np
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getLambdaNp(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// lambda_Vb
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getLambdaVb(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// lambda_Vsa
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getLambdaVsa(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// lambda_Vsc
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getLambdaVsc(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// lambda_Vsl
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getLambdaVsl(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Msflex
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        PointMoment getMsflex(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// NpB6
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Pointload getNpB6(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// NpI
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Pointload getNpI(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Nsa
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Pointload getNsa(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Nsa,eq
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Pointload getNsaEq(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Nsc
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Pointload getNsc(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Nsc,eq
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Pointload getNscEq(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Nsl
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Pointload getNsl(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Nsl,eq
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Pointload getNslEq(string railProfileName, ERailMaterial railMaterial);


        /// <summary>
        /// phi_Msflex
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getPhiMsflex(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// phi_Ncb
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getPhiNcb(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// phi_Np
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getPhiNp(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Nsa
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getPhiNsa(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Nsc
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getPhiNsc(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Nsl
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getPhiNsl(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Vc
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getPhiVc(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Vsa
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getPhiVsa(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Nsc
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getPhiVsc(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Nsl
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getPhiVsl(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// psi_cN
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getPsicN(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// psi_cP
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getPsicP(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// psi_cp_N
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        double getPsicpN(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// psi_ec,V,Re1
        /// </summary>
        double getPsiCvRe1(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// psi_ec,V,Re2
        /// </summary>
        double getPsiCvRe2(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// psi_ec,V,Re3
        /// </summary>
        double getPsiCvRe3(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// psi_ec,V,ucr
        /// </summary>
        double getPsiCvUcr(string railProfileName, ERailMaterial railMaterial);

        /// <summary>
        /// Smax
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Linear getSmax(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Smin
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Linear getSmin(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Vsa
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Pointload getVsa(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Vsa,eq
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Pointload getVsaEq(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Vsc
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Pointload getVsc(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Vsc,eq
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Pointload getVscEq(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Vsl
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Pointload getVsl(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Vsl,eq
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Pointload getVslEq(string railProfileName, ERailMaterial railMaterial);

        #endregion

        #region !--- Schienenbeiwerte und reduzierte Widerstände ---!

        /// <summary>
        /// Abrg
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Surface getAbrg(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Vsl,red
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Pointload getVslRed(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Vsa,
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Pointload getVsaRed(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Vsc,
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Pointload getVscRed(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Vsc,x,
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Pointload getVsc_x(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Vsa,x,
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Pointload getVsa_x(string railProfileName, ERailMaterial railMaterial);
        /// <summary>
        /// Vsl,x,
        /// </summary>
        /// <param name="railProfileName">Schienenname</param>        
        /// <param name="railMaterial">Schienenmaterial</param>
        Pointload getVsl_x(string railProfileName, ERailMaterial railMaterial);

        #endregion

        /// <summary>
        /// EA is looked up by profile name alone, even though every other rail value in this
        /// interface also takes the rail material.
        /// </summary>
        double getEA(string railProfileName);

        #endregion
    }
}
