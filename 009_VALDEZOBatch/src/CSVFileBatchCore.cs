/*
 * Runs a CSV batch: positions are loaded from a CSV source through LoadSaveCSVFormat into the
 * emptied project. Each top-level position is calculated, and one semicolon-separated result row
 * per calculated position is written under a fixed header to the .csv target. StartProcess runs
 * loadFile, Calculating and save in that order on the worker thread and stops early only when
 * loading fails. Result rows build up in resultsList during computing. save writes them after
 * ReplaceAllPositionsInData has swapped the calculated positions into the project, so a .valdezo
 * input copy holds them. Numbers use the invariant culture with the model's decimal separator,
 * switched on around row building and writing.
 */
namespace VALDEZO.Batch
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using Contracts;
    using SellaVia.Data;
    using Enums;

    internal class CSVFileBatchCore : BatchCoreBase
    {
        public CSVFileBatchCore( Model model )
            : base( model )
        {
        }

        /// <summary>
        /// One finished row per calculated position, in calculation order; emptied by Clear before
        /// each run.
        /// </summary>
        private List<string> resultsList = new List<string>();

        protected override string FileExtension
        {
            get
            {
                return ".csv";
            }
        }

        protected override void Clear()
        {
            base.Clear();
            // base.Clear runs first, so this run's rows never mix with a previous run's.
            this.resultsList.Clear();
        }

        protected override void StartProcess()
        {
            // Calculation and saving run even if every position fails, in which case the target
            // holds only the header.
            if ( !this.loadFile() )
                return;

            this.Calculating();
            this.save();
        }

        /// <summary>
        /// Resets the counters, checks the source exists, loads it and sets progressSteps to the
        /// position count plus two.
        /// </summary>
        private bool loadFile()
        {
            this.AddLog( LogItemType.Info, "lade Datensatz" );
            this.calculationCount = 0;
            this.currentProgressStep = 0;

            if ( !File.Exists( this.sourceFile ) )
            {
                // Logged directly on the worker thread, while load exceptions below go through the
                // dispatcher.
                this.AddLog( LogItemType.Error, $"Datei \"{this.sourceFile}\" nicht vorhanden." );
                return false;
            }

            try
            {
                LoadSaveCSVFormat loadSaveFormat = new LoadSaveCSVFormat( this.decimalSeparator );
                // The loaded rows end up in DataElementService.Root, which is counted right after.
                loadSaveFormat.Load( this.sourceFile );
            }
            catch ( Exception ex )
            {
                // wenn auf einem anderen thread gearbeitet wird, diese Zwischenstufe
                Application.Current.Dispatcher.Invoke( new MessageExceptionDelegate( this.handleException ), "Fehler beim Einlesen der Datei!", ex );
                return false;
            }

            // Counts only direct children of the root component, matching computing, which walks
            // only that level.
            this.calculationCount = this.DataElementService.Root.RootComponent.List.Count;
            this.AddLog( LogItemType.Info, $"Anzahl der Berechnungen: {this.calculationCount}" );
            this.progressSteps = this.calculationCount + 2;
            // Counts loading as the first step, e.g. 8% for 10 positions.
            this.refreshProgress();

            return true;
        }

        /// <summary>
        /// Only the top level of the root list is calculated here. Nested components are not walked
        /// as they are in the VALDEZO batch.
        /// </summary>
        private void computing()
        {
            // The loop variable's cast happens outside the try, so a list entry that is not a
            // StructurePosition throws out of computing and ends the run through
            // RunWorkerCompleted's error log.
            foreach ( StructurePosition item in this.DataElementService.Root.RootComponent.List )
            {
                try
                {
                    this.refreshProgress();
                    this.currentCalculationCount++;
                    this.AddLog( LogItemType.Info, $"{this.currentCalculationCount}. Berechnung" );
                    // The view controller's model now holds this position; the getter used below
                    // returns whatever that model is after the calculation.
                    this.Position = item as IPosition;
                    this.calculationService.Start();

                    // Reads the calculation service's selections and proofs while they still
                    // belong to this position.
                    this.AddCurrentResultsToResultList( this.Position );

                    // The row is added before this line, so a duplicate key here leaves a row but
                    // logs a calculation error.
                    this.replacementDictionary.Add( item, (StructurePosition)this.Position );
                }
                catch ( Exception ex )
                {
                    // wenn auf einem anderen thread gearbeitet wird, diese Zwischenstufe
                    Application.Current.Dispatcher.Invoke( new ExceptionDelegate( this.handleCalculationException ), ex );
                }
            }
        }

        private void Calculating()
        {
            this.AddLog( LogItemType.Info, "---------- starte Berechnung" );
            this.computing();

            // Replacement waits until the loop over RootComponent.List has ended.
            this.ReplaceAllPositionsInData();

            this.AddLog( LogItemType.Info, "---------- Berechnung beendet" );
        }

        private void save()
        {
            try
            {
                this.AddLog( LogItemType.Info, "speichere Datensatz" );

                // auf default CultureInfo umschalten, damit das eingestellte Dezimaltrennzeichen verwendet wird
                Thread.CurrentThread.CurrentCulture = this.defaultCulture;

                // Overwrites any existing target file, using the system's default encoding.
                StreamWriter fileStream = new StreamWriter( this.targetFile, false, Encoding.Default );
                fileStream.WriteLine( this.Header() );
                fileStream.Write( this.Positions() );
                fileStream.Flush();
                fileStream.Close();

                // Input copies are named after the full target path, e.g. "out.csv" gives "out.csv
                // - Input.valdezo" or "out.csv - Input.csv"; other values save no copy.
                switch ( this.saveInputAsType )
                {
                    case ESaveInputAsType.valdezo:
                        this.DataElementService.Root.Save( this.targetFile + " - Input.valdezo" );
                        break;
                    case ESaveInputAsType.csv:
                        LoadSaveCSVFormat loadSaveFormat = new LoadSaveCSVFormat( this.decimalSeparator );
                        loadSaveFormat.Save( this.targetFile + " - Input.csv" );
                        break;
                    default:
                        break;
                }

                Thread.CurrentThread.CurrentCulture = this.systemCulture;
                // 100% is reported only when writing succeeded.
                this.ReportProgress( 100 );
            }
            catch ( Exception ex )
            {
                // wenn auf einem anderen thread gearbeitet wird, diese Zwischenstufe
                Application.Current.Dispatcher.Invoke( new MessageExceptionDelegate( this.handleException ), "Fehler beim Speichern!", ex );
            }
        }

        /// <summary>
        /// 24 column names, each followed by a semicolon, so the line ends in ";". Their order must
        /// match the cells appended in AddCurrentResultsToResultList.
        /// </summary>
        private string Header()
        {
            var _stringBuilder = new StringBuilder();
            _stringBuilder.Append( "Position;" );
            _stringBuilder.Append( "Rail;" );
            _stringBuilder.Append( "Schienennachweis total;" );
            _stringBuilder.Append( "Schienlippennachweis;" );
            _stringBuilder.Append( "betaNRd_s_l;" );
            _stringBuilder.Append( "betaVRd_s_l;" );
            _stringBuilder.Append( "inter_s_l;" );
            _stringBuilder.Append( "Biegenachweis;" );
            _stringBuilder.Append( "betaM_flex;" );
            _stringBuilder.Append( "Ankernachweis total;" );

            _stringBuilder.Append( "Zugbeanspruchung;" );
            _stringBuilder.Append( "Beta_N_c;" );
            _stringBuilder.Append( "Beta_N_cp;" );
            _stringBuilder.Append( "Beta_N_sc;" );

            _stringBuilder.Append( "Querzugbeanspruchung;" );
            _stringBuilder.Append( "Beta_V_c;" );
            _stringBuilder.Append( "Beta_V_cp;" );

            _stringBuilder.Append( "Querzugbeanspruchung ||;" );
            _stringBuilder.Append( "Beta_V_c ||;" );
            _stringBuilder.Append( "Beta_V_cp ||;" );

            _stringBuilder.Append( "Bolt;" );
            _stringBuilder.Append( "beta_Ns;" );
            _stringBuilder.Append( "beta_Vs;" );
            _stringBuilder.Append( "beta_N²_V²;" );

            return _stringBuilder.ToString();
        }

        /// <summary>
        /// Each row gets a line break, and the file is written with Write, so it ends after the
        /// last row's break; no rows give an empty string.
        /// </summary>
        private string Positions()
        {
            var _stringBuilder = new StringBuilder();

            for ( int i = 0; i < this.resultsList.Count; i++ )
            {
                var item = this.resultsList[i];
                _stringBuilder.AppendLine( $"{item}" );
            }

            return _stringBuilder.ToString();
        }

        /// <summary>
        /// Builds one row from the calculation service's current rail, bolt and proofs, and appends
        /// it to resultsList only at the end, so a failure midway adds nothing.
        /// </summary>
        private void AddCurrentResultsToResultList( IPosition position )
        {
            // Makes ToString("0.0###") use the model's separator: 1.23456 gives "1.2346", 2 gives
            // "2.0", and with "," 0.5 gives "0,5".
            System.Threading.Thread.CurrentThread.CurrentCulture = defaultCulture;
            var _stringBuilder = new StringBuilder();
            _stringBuilder.Append( position.Name + ";" );

            var rail = this.calculationService.SelectedRail;

            if ( rail != null )
            {
                _stringBuilder.Append( rail.Name + ";" );
                // bool.ToString writes "True" or "False".
                _stringBuilder.Append( this.calculationService.SelectedRail.Proof.IsSuccessful.ToString() + ";" );

                _stringBuilder.Append( ( (IRailProofETAD)rail.Proof ).LocalFlexureOfLipsProofTotal.IsSuccessful.ToString() + ";" );
                // Takes, from the lip proofs for the selected bolt's diameter, the entry at the
                // index GetMaxProofBoltIndex returns for that diameter. A null SelectedBolt throws
                // here, and computing logs it.
                var localFlexureOfLipsProof = ( (IRailProofETAD)rail.Proof ).LocalFlexureOfLipsProofTotal.GetProofOfDiameter( this.calculationService.SelectedBolt.Geometry.Diameter )[ ( (IRailProofETAD)rail.Proof ).LocalFlexureOfLipsProofTotal.GetMaxProofBoltIndex( this.calculationService.SelectedBolt.Geometry.Diameter ) ];
                _stringBuilder.Append( localFlexureOfLipsProof.BetaNRd_s_l.ToString( "0.0###" ) + ";" );
                _stringBuilder.Append( localFlexureOfLipsProof.BetaVRd_s_l.ToString( "0.0###" ) + ";" );
                _stringBuilder.Append( localFlexureOfLipsProof.inter_s_l.ToString( "0.0###" ) + ";" );
                var bendingResistance = ( (IRailProofETAD)rail.Proof ).BendingResistance;
                _stringBuilder.Append( ( (IRailProofETAD)rail.Proof ).BendingResistance.IsSuccessful.ToString() + ";" );
                _stringBuilder.Append( ( (IRailProofETAD)rail.Proof ).BendingResistance.BetaM_flex.ToString( "0.0###" ) + ";" );
                _stringBuilder.Append( ( (IRailProofETAD)rail.Proof ).AnchorProofTotal.IsSuccessful.ToString() + ";" );
                // Uses the anchor AnchorProofTotal reports as MaxTensionAnchor, and below
                // MaxShearAnchor, each cast to the ETAD proof types.
                var tensionAnchorProof = ( (IAnchorProofETAD)( (IRailProofETAD)rail.Proof ).AnchorProofTotal.MaxTensionAnchor.Proof ).TensionAnchorProof;
                _stringBuilder.Append( tensionAnchorProof.IsSuccessful.ToString() + ";" );
                _stringBuilder.Append( tensionAnchorProof.Beta_N_c.ToString( "0.0###" ) + ";" );
                _stringBuilder.Append( tensionAnchorProof.Beta_N_cp.ToString( "0.0###" ) + ";" );
                _stringBuilder.Append( tensionAnchorProof.Beta_N_sc.ToString( "0.0###" ) + ";" );
                var shearAnchorProof = ( (IAnchorProofETAD)( (IRailProofETAD)rail.Proof ).AnchorProofTotal.MaxShearAnchor.Proof ).ShearAnchorProof;
                _stringBuilder.Append( shearAnchorProof.IsSuccessful.ToString() + ";" );
                _stringBuilder.Append( shearAnchorProof.Beta_V_c.ToString( "0.0###" ) + ";" );
                _stringBuilder.Append( shearAnchorProof.Beta_V_cp.ToString( "0.0###" ) + ";" );
                // The same variable now holds the parallel-to-edge shear proof, which can be null.
                shearAnchorProof = ( (IAnchorProofETAD)( (IRailProofETAD)rail.Proof ).AnchorProofTotal.MaxShearAnchor.Proof ).ShearParallelToEdgeAnchorProof;

                // A missing parallel-to-edge proof writes "-" in each of its three columns,
                // keeping the row at 24 cells.
                _stringBuilder.Append( ( shearAnchorProof == null ) ? "-;" : shearAnchorProof.IsSuccessful.ToString() + ";" );
                _stringBuilder.Append( ( shearAnchorProof == null ) ? "-;" : shearAnchorProof.Beta_V_c.ToString( "0.0###" ) + ";" );
                _stringBuilder.Append( ( shearAnchorProof == null ) ? "-;" : shearAnchorProof.Beta_V_cp.ToString( "0.0###" ) + ";" );
                IBolt bolt = this.calculationService.SelectedBolt;
                _stringBuilder.Append( bolt.Name + ";" );
                _stringBuilder.Append( this.calculationService.BoltProofTotal.getAs<IBoltProofTotalETAD>().SelectedBoltProof.BetaNd_s.ToString( "0.0###" ) + ";" );
                _stringBuilder.Append( this.calculationService.BoltProofTotal.getAs<IBoltProofTotalETAD>().SelectedBoltProof.BetaVd_s.ToString( "0.0###" ) + ";" );
                _stringBuilder.Append( this.calculationService.BoltProofTotal.getAs<IBoltProofTotalETAD>().SelectedBoltProof.BetaNds2_BetaVds2.ToString( "0.0###" ) + ";" );

            }
            else
            {
                // Without a rail the row has only two cells, the position name and this text.
                _stringBuilder.Append( "Rail is null!!!;" );
            }

            this.resultsList.Add( _stringBuilder.ToString() );
            // Sets the worker thread back to the culture captured when the core was constructed.
            Thread.CurrentThread.CurrentCulture = systemCulture;
        }
    }
}
