namespace VALDEZO.Contracts
{
    /// <summary>
    /// Repräsentiert ein Gütesicherungsgesetz Zugfestigkeit der gewünschten Schraube 
    /// nach DIN EN 14399
    /// </summary>
    public interface IBoltMetaMaterial : IBoltMetaData
    {

        /// <summary>
        /// Wertet aus, ob 'f' + 'v' und/oder '4' + '6' im Sortenbezeichnung der gewünschten Sortenbezeichnung
        /// </summary>
        bool FV46 { get; set; }

        /// <summary>
        /// Wertet aus, ob 'g' + 'v' und/oder '4'  + '6' im Sortenbezeichnung der gewünschten Sortenbezeichnung
        /// </summary>
        bool GV46 { get; set; }

        /// <summary>
        /// Wertet aus, ob 'f' + 'v' und/oder '8' + '8' im Sortenbezeichnung der gewünschten Sortenbezeichnung
        /// </summary>
        bool FV88 { get; set; }

        /// <summary>
        /// Wertet aus, ob 'g' + 'v' und/oder '8' + '8' im Sortenbezeichnung der gewünschten Sortenbezeichnung
        /// </summary>
        bool GV88 { get; set; }

        /// <summary>
        /// Wertet aus, ob 'A4' und/oder '50'im Sortenbezeichnung der gewünschten Sortenbezeichnung
        /// </summary>
        bool A450 { get; set; }

        /// <summary>
        /// Wertet aus, ob 'A4'  + '70' im Sortenbezeichnung der gewünschten Sortenbezeichnung
        /// </summary>
        bool A470 { get; set; }

        /// <summary>
        /// Wertet aus, ob 'HC' und/oder 'R' im Sortenbezeichnung der gewünschten Sortenbezeichnung
        /// </summary>
        bool HCR { get; set; }
    }
}
