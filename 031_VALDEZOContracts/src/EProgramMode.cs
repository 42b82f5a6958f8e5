namespace VALDEZO.Contracts
{
    public enum EProgramMode
    {
        /// <summary>
        /// No explicit values, so member order fixes the numbers; a second name for the same mode
        /// takes that mode's value.
        /// </summary>
        Default,
        ValdeVikUIVisible,
        ValdeVikUIHide,

        /// <summary>
        /// The ordinary interactive program.
        /// </summary>
        Normal = Default,

        /// <summary>
        /// Started with "BEARBEITEN": the windows read it as MB / MachineBuilder.
        /// </summary>
        CalculationMode0,
        MB = CalculationMode0,
        MachineBuilder = CalculationMode0,

        /// <summary>
        /// Started with "BERECHNEN": the headless run that the batch program reads as Batch.
        /// </summary>
        CalculationMode3,
        Batch = CalculationMode3,
        MEAS_BATCH = CalculationMode3,

        CENPlus,
        BASIC,
        CL,
        Cloud,
        EPlus,
        EntryMode,
        Glass,
        MbFX,
        Report,
        Simple,
        StandAlone,
        eGermanischerLloyd,
        iTeM
    }
}
