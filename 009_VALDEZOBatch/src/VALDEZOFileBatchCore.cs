/*
 * Runs a .valdezo batch: the project file is loaded into the emptied project, every position at
 * any depth of the component tree is calculated, and the whole project with results is saved to
 * the .valdezo target. StartProcess runs loadFile, Calculating and save in that order on the
 * worker thread and stops only if loading fails. PositionCounter and computing walk the tree the
 * same way, so the count behind progressSteps matches the refreshProgress calls. Each calculated
 * position is a clone carrying rail and bolt names and a status. It replaces the original through
 * replacementDictionary before saving.
 */
namespace VALDEZO.Batch
{
    using System;
    using System.IO;
    using System.Windows;
    using Contracts;
    using SellaVia.Data;
    using Enums;

    internal class VALDEZOFileBatchCore : BatchCoreBase
    {
        public VALDEZOFileBatchCore( Model model )
            : base( model )
        {
        }

        protected override string FileExtension
        {
            get
            {
                return ".valdezo";
            }
        }

        protected override void StartProcess()
        {
            if ( !this.loadFile() )
                return;

            this.Calculating();
            this.save();
        }

        /// <summary>
        /// Recursively counts StructurePositions below components; other element types add nothing.
        /// A root with one component of 3 positions plus 2 direct positions gives 5, so
        /// progressSteps becomes 7.
        /// </summary>
        private void PositionCounter( StructureElement element )
        {
            if ( element is StructureComponent )
                foreach ( StructureElement item in ( element as StructureComponent ).List )
                    this.PositionCounter( item );
            else if ( element is StructurePosition )
                this.calculationCount++;
        }

        private bool loadFile()
        {
            // Unlike the CSV core, the existence check, load and counting all sit inside one try.
            try
            {
                this.AddLog( LogItemType.Info, "lade Datensatz" );
                this.calculationCount = 0;
                this.currentProgressStep = 0;

                if ( !File.Exists( this.sourceFile ) )
                {
                    this.AddLog( LogItemType.Error, $"Datei \"{this.sourceFile}\" nicht vorhanden." );
                    return false;
                }
                this.DataElementService.Root.Load( this.sourceFile );
                this.PositionCounter( this.DataElementService.Root.RootComponent );
                this.AddLog( LogItemType.Info, $"Anzahl der Berechnungen: {this.calculationCount}" );
                this.progressSteps = this.calculationCount + 2;
                this.refreshProgress();
            }
            catch ( Exception ex )
            {
                // wenn auf einem anderen thread gearbeitet wird, diese Zwischenstufe
                Application.Current.Dispatcher.Invoke( new MessageExceptionDelegate( this.handleException ), "Fehler beim Laden!", ex );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each recursive call has its own try, so a failing position is logged and its siblings
        /// are still calculated.
        /// </summary>
        private void computing( StructureElement element )
        {
            try
            {
                if ( element is StructureComponent )
                    foreach ( StructureElement item in ( element as StructureComponent ).List )
                        this.computing( item );
                else
                    if ( element is StructurePosition )
                {
                    // Progress advances before the counter, so the log and any error message carry
                    // this position's number.
                    this.refreshProgress();
                    this.currentCalculationCount++;
                    this.AddLog( LogItemType.Info, $"{this.currentCalculationCount}. Berechnung" );
                    this.Position = element as IPosition;
                    this.calculationService.Start();

                    // The rail, bolts and status are written as PositionApplyCommand.RefreshResults
                    // writes them, on a copy: a change of the view controller's model clears the
                    // calculation service.
                    IPosition calculated = this.Position.Clone();
                    // Empty strings stand for no selected rail or bolt.
                    calculated.Results.Rail = this.calculationService.SelectedRail != null ? this.calculationService.SelectedRail.Name : string.Empty;
                    calculated.Results.Bolts = this.calculationService.SelectedBolt != null ? this.calculationService.SelectedBolt.Name : string.Empty;
                    // No rail and no bolt gives None; otherwise IsSuccessful decides, e.g. a rail
                    // with no bolt and a failed proof gives NotErrorFree.
                    if ( this.calculationService.SelectedRail == null && this.calculationService.SelectedBolt == null )
                        calculated.Status = EPositionStatus.None;
                    else if ( this.calculationService.IsSuccessful )
                        calculated.Status = EPositionStatus.OK;
                    else
                        calculated.Status = EPositionStatus.NotErrorFree;

                    // The original element is the key and its clone the value, swapped in by
                    // ReplaceAllPositionsInData after the whole walk.
                    this.replacementDictionary.Add( (StructurePosition)element, (StructurePosition)calculated );
                }
            }
            catch ( Exception ex )
            {
                // wenn auf einem anderen thread gearbeitet wird, diese Zwischenstufe
                Application.Current.Dispatcher.Invoke( new ExceptionDelegate( this.handleCalculationException ), ex );
            }
        }

        private void Calculating()
        {
            this.AddLog( LogItemType.Info, "---------- starte Berechnung" );
            // Starting at the root component lets computing reach positions in nested components.
            this.computing( this.DataElementService.Root.RootComponent );

            this.ReplaceAllPositionsInData();

            this.AddLog( LogItemType.Info, "---------- Berechnung beendet" );
        }

        private void save()
        {
            try
            {
                this.AddLog( LogItemType.Info, "speichere Datensatz" );
                // Writes the whole project, now holding the calculated clones, to the target; no
                // culture switch is made here.
                this.DataElementService.Root.Save( this.targetFile );

                // Copies are named after the target, e.g. "out.valdezo - Input.valdezo", and are
                // saved after replacement, so they hold the calculated positions.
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
                // 100% is reported only when every save succeeded.
                this.ReportProgress( 100 );
            }
            catch ( Exception ex )
            {
                // wenn auf einem anderen thread gearbeitet wird, diese Zwischenstufe
                Application.Current.Dispatcher.Invoke( new MessageExceptionDelegate( this.handleException ), "Fehler beim Speichern!", ex );
            }
        }
    }
}
