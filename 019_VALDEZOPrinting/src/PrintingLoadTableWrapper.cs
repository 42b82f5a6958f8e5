/*
 * Builds and draws the load table of a printed result page. Reset clears the row store and the two
 * drawing tables, then calls setContent, which reads units, design code, load type and rail
 * profile into flags, fixes the column count and turns each point load into a row of formatted
 * strings. print then sizes the table from that row count, may start a new page, and draws one of
 * two layouts: one wide table for characteristic loads, or two half-width tables side by side that
 * share the rows alternately for design loads. The column count set in setContent bounds both the
 * cells addRow keeps and the columns the tables are set up with, so the row branches there and the
 * header branches in print have to pick the same columns. Reset must run before print or
 * printAdjustingZone, since both read state it sets.
 */
using System;
using System.Drawing;
using System.Linq;
using FentaVan.Extensions;

namespace VALDEZO.Printing
{

 // <summary>
 // Zusammenfassung für loadTable.
 // </summary>
 internal class PrintingLoadTableWrapper
 {
  /// <summary>
  /// Formatter behind the short helper methods below; the constructor creates it.
  /// </summary>
  protected PageFrameFormatProvider m_formatProvider;//                                                                    ;

  /// <summary>
  /// Text written into a cell when getCellValue receives null.
  /// </summary>
  private const string m_noValue = "---";//                                                                                ;

  /// <summary>
  /// Position model taken from the view controller in the constructor; setContent reads its design
  /// code, rail profile type and point loads.
  /// </summary>
  private VALDEZO.Contracts.IPosition m_position;//                                                                            ;

  /// <summary>
  /// Loads last passed to setContent; printAdjustingZone reads the load corridor from here, so it
  /// stays null until Reset has run.
  /// </summary>
  private VALDEZO.Contracts.ILoads Loads;//                                                                                    ;

  /// <summary>
  /// Number format for lengths; setContent overwrites this default with the format the measurement
  /// service gives for its main linear unit.
  /// </summary>
  private string MainLinearUnitFormat = "0.00";//                                                                          ;

  /// <summary>
  /// Number format for point loads; setContent replaces it with the service's format for the main
  /// point-load unit.
  /// </summary>
  private string MainPointloadUnitFormat = "0.00";//                                                                       ;

  /// <summary>
  /// The container must provide a view controller that is an IController whose model is an
  /// IPosition, because setContent reads the design code, rail and loads from that position. The
  /// as-casts mean a controller of another type throws when Model is read, and a model of another
  /// type leaves m_position null.
  /// </summary>
  public PrintingLoadTableWrapper(System.IServiceProvider serviceContainer, SellaVia.PageFrame pageFrame)// constructor    ;
  {
   this.PageFrame = pageFrame;//                                                                                           ;
   this.m_formatProvider = new PageFrameFormatProvider();//                                                                ;
   this.ServiceContainer = serviceContainer;//                                                                             ;
   // ---------------------------------------------------------------------------                                         ;
   if (serviceContainer != null)//                                                                                         ;
   {
    // CalculationService may stay null, since setContent checks it before using SelectedRail;
    // MeasurementService is used in setContent, print and getCellValue without a check.
    this.MeasurementService = serviceContainer.GetService<VALDEZO.Contracts.IMeasurementService>();//                          ;
    this.CalculationService = serviceContainer.GetService<VALDEZO.Contracts.ICalculationService>();//                          ;
   }
   // ---------------------------------------------------------------------------                                         ;
   this.m_position = (serviceContainer.GetService<VALDEZO.Contracts.IViewController>() as SellaVia.Common.IController).Model as VALDEZO.Contracts.IPosition;// ;
  }

  /// <summary>
  /// Kept so print can look up the variable-name service each time it draws.
  /// </summary>
  protected System.IServiceProvider ServiceContainer { get; private set; }// serviceContainer                              ;

  /// <summary>
  /// Supplies the main units, their symbols for the unit header row and their number formats for
  /// cell values.
  /// </summary>
  protected VALDEZO.Contracts.IMeasurementService MeasurementService { get; private set; }

  protected VALDEZO.Contracts.ICalculationService CalculationService { get; private set; }

  /// <summary>
  /// Frame that supplies font, row height, page breaks and the current drawing position; Reset and
  /// print both read it.
  /// </summary>
  protected SellaVia.PageFrame PageFrame { get; set; }// PageFrame                                                          ;

  /// <summary>
  /// Left or only table: it gets every row for characteristic loads and the even-indexed rows for
  /// design loads.
  /// </summary>
  protected FentaVan.Printing.Table.Table TableL { get; private set; }//                                                                    ;

  /// <summary>
  /// Right table, drawn only for design loads; it gets the odd-indexed rows.
  /// </summary>
  protected FentaVan.Printing.Table.Table TableR { get; private set; }//                                                                    ;

  /// <summary>
  /// One string array per point load, each of length ColumnCount, added by addRow in load order;
  /// Reset replaces it with an empty list.
  /// </summary>
  protected System.Collections.Generic.IList<string[]> Rows { get; private set; }//                                       ;

  /// <summary>
  /// Chooses the six-column base layout and the single wide table in print.
  /// </summary>
  protected bool IsCharacteristicLoad { get; private set; }//                                                              ;

  /// <summary>
  /// Set only when the loads are characteristic and the additional proof is fatigue loading; it
  /// adds the ΔN column.
  /// </summary>
  protected bool IsFatigueLoading { get; private set; }//                                                                  ;

  /// <summary>
  /// The design-code flags are set from the position's design code in setContent; together with
  /// IsToothedRail and the load type they decide whether Nx columns appear.
  /// </summary>
  protected bool IsDIBt { get; private set; }//                                                                            ;

  protected bool IsIcc { get; private set; }

  protected bool IsEOTA { get; private set; }

  protected bool IsEOTAAUS { get; private set; }

  /// <summary>
  /// True for a toothed profile, or for a smooth one that meets the check in setContent; it adds
  /// the Nx column under EOTA, and under Icc or EOTA_AUS for design loads.
  /// </summary>
  protected bool IsToothedRail { get; private set; }

  /// <summary>
  /// Cells per row and columns per table; setContent assigns it from scratch and then increments
  /// it, so repeated calls do not accumulate.
  /// </summary>
  public int ColumnCount { get; protected set; }//                                                                         ;

  /// <summary>
  /// Reset sets this to the frame's row height, so a custom value has to be set after Reset; print
  /// draws the first header row at twice this height.
  /// </summary>
  public float RowHeight { get; set; }//                                                                                   ;// rowHeight             ;

  public int CurrentRow { get; private set; }//                                                                            ;

  /// <summary>
  /// Must be set before Reset, because setContent reads it to take the rows from PointloadsRailPair
  /// instead of Pointloads.
  /// </summary>
  public bool IsRailPair { get; set; }// IsRailPair                                                                        ;

  /// <summary>
  /// Each of these helpers forwards its arguments to the format provider and returns the string it
  /// produces.
  /// </summary>
  protected string B(string value)    //                                                                                   ;
  {
   return this.m_formatProvider.Bold(value);//                                                                             ;
  }

  protected string U(string value)    //                                                                                   ;
  {
   return this.m_formatProvider.Underline(value);//                                                                        ;
  }

  /// <summary>
  /// Unlike the other helpers, this formats with double.ToString under the current culture; for
  /// example, 2.5 with "0.00" gives 2.50 or 2,50 depending on the culture.
  /// </summary>
  protected string F(double value, string format)    //                                                                       ;
  {
   return value.ToString(format);//                                                                                        ;
  }

  protected string I(string value)    //                                                                                   ;
  {
   return this.m_formatProvider.Italic(value);//                                                                           ;
  }

  protected string D(string value)    //                                                                                   ;
  {
   return this.m_formatProvider.Down(value);//                                                                             ;
  }

  protected string T(string value)    //                                                                                   ;
  {
   return this.m_formatProvider.Top(value);//                                                                              ;
  }

  /// <summary>
  /// The three T overloads differ only by parameter types, so T("x") goes to Top and T(1.5) to Tab.
  /// </summary>
  protected string T(double tab)    //                                                                                    ;
  {
   return this.m_formatProvider.Tab(tab);//                                                                                ;
  }

  protected string T(string value, double tab)    //                                                                       ;
  {
   return this.m_formatProvider.Tab(value, tab);//                                                                         ;
  }

  protected string S(string value)    //                                                                                   ;
  {
   return this.m_formatProvider.Symbol(value);//                                                                           ;
  }

  protected string R(string value, int e)    //                                                                            ;
  {
   return this.m_formatProvider.Root(value, e);//                                                                          ;
  }

  protected string V(string n, string i)    //                                                                              ;
  {
   return this.m_formatProvider.Var(n, i);//                                                                               ;
  }

  protected string C(string v, string c)    //                                                                              ;
  {
   return this.m_formatProvider.Color(v, c);//                                                                             ;
  }

  /// <summary>
  /// Starts a fresh build: the row counter, row list and both tables are replaced, the tables take
  /// the frame's font, and setContent fills the rows.
  /// </summary>
  public void Reset(VALDEZO.Contracts.ILoads loads)//                                                                           ;
  {
   this.CurrentRow = 0;//                                                                                                  ;
   // A new list is needed because setContent only appends; calling setContent without Reset would
   // add a second set of rows to the old list.
   this.Rows = new System.Collections.Generic.List<string[]>();//                                                                 ;
   this.TableL = new FentaVan.Printing.Table.Table();//                                                                                    ;
   this.TableR = new FentaVan.Printing.Table.Table();//                                                                                    ;
   this.TableL.Font = this.PageFrame.Font;//                                                                               ;
   this.TableR.Font = this.PageFrame.Font;//                                                                               ;
   // This overwrites any RowHeight a caller set earlier.
   this.RowHeight = this.PageFrame.HeightRow;//                                                                            ;
   this.setContent(loads);//                                                                                               ;
  }

  /// <summary>
  /// Derives the layout flags and the column count from the loads and the position, then adds one
  /// row per point load. It needs MeasurementService and m_position to be present and Rows to
  /// exist, which the constructor and Reset provide.
  /// </summary>
  public void setContent(VALDEZO.Contracts.ILoads loads)//                                                                      ; // load results setContent;
  {
   // The formats are fetched before any addRow call so getCellValue formats every cell with the
   // current units' formats.
   MainLinearUnitFormat = MeasurementService.Format(MeasurementService.MainLinearUnit);//                                 ;
   MainPointloadUnitFormat = MeasurementService.Format(MeasurementService.MainPointloadUnit);//                           ;
   // ---------------------------------------------------------------------------------------                             ;
   this.IsCharacteristicLoad = (loads.LoadType == VALDEZO.Contracts.ELoadType.characteristic);//                         ;
   // Base columns are index, s, Nkg, Nkq, Vkg and Vkq for characteristic loads, and index, s, Nd
   // and Vd for design loads.
   this.ColumnCount = this.IsCharacteristicLoad ? 6 : 4;//                                                                ;
   this.IsFatigueLoading = (this.IsCharacteristicLoad && loads.AdditionalLoadProof == VALDEZO.Contracts.EAdditionalLoadProof.FatigueLoading);// ;
   this.IsDIBt = (this.m_position.Common.DesignCode.Equals(VALDEZO.Contracts.EDesignCode.DiBt));//                            ;
   this.IsIcc = m_position.Common.DesignCode.Equals(VALDEZO.Contracts.EDesignCode.ICC);//                                    ;
   IsEOTA = m_position.Common.DesignCode.Equals(VALDEZO.Contracts.EDesignCode.EOTA);//                                       ;
   IsEOTAAUS = m_position.Common.DesignCode.Equals(VALDEZO.Contracts.EDesignCode.EOTAAUS);//                             ;
   // Any profile type other than toothed starts as false; only the smooth case below can turn it
   // on.
   IsToothedRail = (m_position.Rail.RailProfileType == VALDEZO.Contracts.ERailProfileType.Toothed);//                    ;
   if (m_position.Rail.RailProfileType == VALDEZO.Contracts.ERailProfileType.Smooth)
   {
    // A smooth rail counts as toothed when a calculation service with a selected rail exists and
    // at least one of the position's point loads has a non-zero Nxd in SI units. All returns true
    // on an empty list, so with no point loads this stays false; with Nxd values 0 and 2.5, All is
    // false and the flag becomes true. The check reads the position's loads, not the loads
    // argument.
    IsToothedRail = CalculationService != null && CalculationService.SelectedRail != null && !m_position.Loads.Pointloads.All(n => n.Nxd.ValueSI == 0); //        ;
   }                                                                                                                       ;
   // ---------------------------------------------------------------                                                     ;
   Loads = loads;                                                                                                          ;
   // Each flag adds one column: fatigue adds ΔN, and DIBt, a toothed rail under EOTA, or a toothed
   // rail with design loads under Icc or EOTA_AUS adds Nx. For example, design loads under Icc with a toothed rail give 4 + 1 = 5
   // columns: index, s, Nd, Vd, Nxd.
   if (IsFatigueLoading) ColumnCount++;                                                                                    ;
   if (IsDIBt) ColumnCount++;                                                                                              ;
   if (IsIcc && IsToothedRail && !IsCharacteristicLoad) ColumnCount++;                                                                              ;
   if (IsEOTA && IsToothedRail) ColumnCount++;                                                                             ;
   if (IsEOTAAUS && IsToothedRail && !IsCharacteristicLoad) ColumnCount++;                                                                          ;
   // Rail pairs take their rows from PointloadsRailPair; the column count and the row shapes are
   // otherwise the same in both branches.
   if (IsRailPair == false)
   {
    // Characteristic loads carry Nx as two columns (Nxkg and Nxkq), so DIBt or a toothed EOTA rail
    // gets a second column on top of the one added above. Characteristic DIBt without fatigue
    // gives 6 + 1 + 1 = 8 columns, and 9 with fatigue.
    if (IsCharacteristicLoad && IsDIBt || (IsCharacteristicLoad && IsEOTA && IsToothedRail)) ColumnCount++;                ;
    // rows set up ------------------------------------------------------                                                  ;
    for (int i = 0; i < loads.Pointloads.Count; i++)//                                                                     ;
    {
     // Each branch passes exactly ColumnCount values, so addRow's length check holds; the index is
     // 1-based, so the first load shows as 1.
     if (this.IsCharacteristicLoad)//                                                                                       ;
     {
      // A point load that does not implement both ICharacteristicLoad and IDesignLoad throws
      // InvalidCastException on these explicit casts.
      var pl = (VALDEZO.Contracts.ICharacteristicLoad)loads.Pointloads[i];                                                       ;
      var dl = (VALDEZO.Contracts.IDesignLoad)pl;                                                                                ;
      // Fatigue rows end with ΔN after the V values; when Nx columns also apply, ΔN follows Nxkg
      // and Nxkq, which matches print's headers in columns 6 to 8.
      if (IsFatigueLoading && !IsDIBt && !(IsEOTA && IsToothedRail))//                                                                                    ;
       this.addRow(i + 1, dl.s, pl.Nkg, pl.Nkq, pl.Vkg, pl.Vkq, dl.Delta_N);//                                               ;
      else if (!IsFatigueLoading && IsDIBt)//                                                                               ;
       this.addRow(i + 1, dl.s, pl.Nkg, pl.Nkq, pl.Vkg, pl.Vkq, pl.Nxkg, pl.Nxkq);//                                         ;
      else if (IsFatigueLoading && (IsDIBt || IsEOTA && IsToothedRail))//                                                                                ;
       this.addRow(i + 1, dl.s, pl.Nkg, pl.Nkq, pl.Vkg, pl.Vkq, pl.Nxkg, pl.Nxkq, dl.Delta_N);//                             ;
      else if (IsEOTA && IsToothedRail)//                                                                                   ;
       this.addRow(i + 1, dl.s, pl.Nkg, pl.Nkq, pl.Vkg, pl.Vkq, pl.Nxkg, pl.Nxkq);//                                         ;
      else this.addRow(i + 1, dl.s, pl.Nkg, pl.Nkq, pl.Vkg, pl.Vkq);//                                                     ;
     }
     else//                                                                                                                 ;
     {
      // Design loads read s, Nd, Vd and the Nx or ΔN value directly. The toothed Icc, EOTA and
      // EOTA_AUS branches each give the same five cells; for example, load 3 yields 3, s, Nd, Vd
      // and Nxd.
      var pl = loads.Pointloads[i];//                                                                                       ;
      if (IsFatigueLoading && !IsDIBt)//                                                                                    ;
       this.addRow(i + 1, pl.s, pl.Nd, pl.Vd, pl.Delta_N);//                                                                 ;
      else if (!IsFatigueLoading && IsDIBt)//                                                                               ;
       this.addRow(i + 1, pl.s, pl.Nd, pl.Vd, pl.Nxd);//                                                                     ;
      else if (IsFatigueLoading && IsDIBt)//                                                                                ;
       this.addRow(i + 1, pl.s, pl.Nd, pl.Vd, pl.Nxd, pl.Delta_N);//                                                         ;
      else if (IsIcc && IsToothedRail)//                                                                                    ;
       this.addRow(i + 1, pl.s, pl.Nd, pl.Vd, pl.Nxd);//                                                                     ;
      else if (IsEOTA && IsToothedRail)//                                                                                   ;
       this.addRow(i + 1, pl.s, pl.Nd, pl.Vd, pl.Nxd);//                                                                     ;
      else if (IsEOTAAUS && IsToothedRail)//                                                                                ;
       this.addRow(i + 1, pl.s, pl.Nd, pl.Vd, pl.Nxd);//                                                                     ;
      else this.addRow(i + 1, pl.s, pl.Nd, pl.Vd);//                                                                        ;
     }
    }                                                                                                                      ;
   }
   else //                                                                                                                  ;
   {
    // Same second-Nx-column rule as for single rails.
    if (IsCharacteristicLoad && IsDIBt || (IsCharacteristicLoad && IsEOTA && IsToothedRail)) ColumnCount++;              ;
    // rows set up ------------------------------------------------------                                                  ;
    for (int i = 0; i < loads.PointloadsRailPair.Count; i++)//                                                              ;
    {
     if (this.IsCharacteristicLoad)//                                                                                       ;
     {
      // Same casts and the same failure on a load of another type as in the single-rail branch,
      // applied to the rail-pair loads.
      var pl = (VALDEZO.Contracts.ICharacteristicLoad)loads.PointloadsRailPair[i];                                               ;
      var dl = (VALDEZO.Contracts.IDesignLoad)pl;                                                                                ;
      if (IsFatigueLoading && !IsDIBt && !(IsEOTA && IsToothedRail))//                                                                                    ;
       this.addRow(i + 1, dl.s, pl.Nkg, pl.Nkq, pl.Vkg, pl.Vkq, dl.Delta_N);//                                               ;
      else if (!IsFatigueLoading && IsDIBt)//                                                                               ;
       this.addRow(i + 1, dl.s, pl.Nkg, pl.Nkq, pl.Vkg, pl.Vkq, pl.Nxkg, pl.Nxkq);//                                         ;
      else if (IsFatigueLoading && (IsDIBt || IsEOTA && IsToothedRail))//                                                                                ;
       this.addRow(i + 1, dl.s, pl.Nkg, pl.Nkq, pl.Vkg, pl.Vkq, pl.Nxkg, pl.Nxkq, dl.Delta_N);//                             ;
      else if (IsEOTA && IsToothedRail)//                                                                                   ;
       this.addRow(i + 1, dl.s, pl.Nkg, pl.Nkq, pl.Vkg, pl.Vkq, pl.Nxkg, pl.Nxkq);//                                         ;
      else this.addRow(i + 1, dl.s, pl.Nkg, pl.Nkq, pl.Vkg, pl.Vkq);//                                                     ;
     }
     else//                                                                                                                 ;
     {
      // Design rows for rail pairs mirror the single-rail branch cell for cell.
      var pl = loads.PointloadsRailPair[i];//                                                                               ;
      if (IsFatigueLoading && !IsDIBt)//                                                                                    ;
       this.addRow(i + 1, pl.s, pl.Nd, pl.Vd, pl.Delta_N);//                                                                 ;
      else if (!IsFatigueLoading && IsDIBt)//                                                                               ;
       this.addRow(i + 1, pl.s, pl.Nd, pl.Vd, pl.Nxd);//                                                                     ;
      else if (IsFatigueLoading && IsDIBt)//                                                                                ;
       this.addRow(i + 1, pl.s, pl.Nd, pl.Vd, pl.Nxd, pl.Delta_N);//                                                         ;
      else if (IsIcc && IsToothedRail)//                                                                                    ;
       this.addRow(i + 1, pl.s, pl.Nd, pl.Vd, pl.Nxd);//                                                                     ;
      else if (IsEOTA && IsToothedRail)//                                                                                   ;
       this.addRow(i + 1, pl.s, pl.Nd, pl.Vd, pl.Nxd);//                                                                     ;
      else if (IsEOTAAUS && IsToothedRail)//                                                                                ;
       this.addRow(i + 1, pl.s, pl.Nd, pl.Vd, pl.Nxd);//                                                                     ;
      else this.addRow(i + 1, pl.s, pl.Nd, pl.Vd);//                                                                        ;
     }
    }                                                                                                                      ;
   }
  }

  /// <summary>
  /// Writes one text row that names the adjusting zone. It reads Loads, so it needs a prior Reset.
  /// </summary>
  public void printAdjustingZone(System.Drawing.Graphics g)//                                                              ;
  {
   string AdjustingZoneText = VALDEZO.Printing.Resources.ResultResource.AdjustingZone + ": ";                                 ;
   switch (Loads.LoadCorridor.LoadCorridorType)//                                                                          ;
   {
    // A defined adjustment appends the maximum load movement and the shift interval, both given in
    // the main linear unit.
    case VALDEZO.Contracts.ELoadCorridorType.DefinedAdjustment: AdjustingZoneText += VALDEZO.Printing.Resources.ResultResource.DefinedAdjustment + string.Format(" {0}, {1} {2}", Loads.LoadCorridor.maxLoadMovement.ToString(this.MeasurementService.MainLinearUnit, true), VALDEZO.Printing.Resources.ResultResource.ShiftInterval, Loads.LoadCorridor.loadMovementIntermediateStepWidth.ToString(this.MeasurementService.MainLinearUnit, true)); break;//;
    // Full variability appends only its label; any other corridor type leaves the text ending
    // after the colon.
    case VALDEZO.Contracts.ELoadCorridorType.FullVariability: AdjustingZoneText += VALDEZO.Printing.Resources.ResultResource.FullVariability; break;//;
   }                                                                                                                       ;
   this.PageFrame.OutTextRowf(g, AdjustingZoneText);//                                                                     ;
  }

  /// <summary>
  /// Draws the table only when the frame's current row falls on the given page. In every case it
  /// then advances the frame's row position by the table height.
  /// </summary>
  public void print(System.Drawing.Graphics g, int page)//                                                                 ;
  {
   // Variable-name service whose entries supply the name and index for most column headers.
   VALDEZO.Contracts.IVarNameService lib = ServiceContainer.GetService<VALDEZO.Contracts.IVarNameService>();//                    ;
   // ---------------------------------------------------------------                                                       ;
   int rows = 0;                                                                                                          ;
   if (this.IsCharacteristicLoad)//                                                                                        ;
   {
    // The factors use the format 0.0#: 1.35 prints as 1.35, 1.5 as 1.5 and 1 as 1.0.
    this.PageFrame.OutTextRowf(g, string.Format("{0}: </Sym/g/></BOT/G/> = {1:0.0#}      </Sym/g/></BOT/Q/> = {2:0.0#}", VALDEZO.Printing.Resources.ResultResource.PartialSafetyFactors, Loads.DeadLoadFactor, Loads.LiveLoadFactor));//;
    // Characteristic loads use one table: two header rows plus one row per load, so 7 loads give 9
    // rows.
    rows = this.Rows.Count + 2;//                                                                                          ;
   }
   else//                                                                                                                  ;
   {
    // Design loads are split across two tables, so each table needs half the rows, rounded up. The
    // decimal cast keeps 5 / 2 from truncating: 2.5 rounds away from zero to 3, plus 2 header rows
    // gives 5; 4 loads give 2 + 2 = 4.
    rows = (int)Math.Round((decimal)this.Rows.Count / 2, MidpointRounding.AwayFromZero);//                                 ;
    rows += 2;//                                                                                                            ;
   }
   // If the rows left on the page are not more than the table needs, the whole table moves to a
   // new page instead of being split.
   bool needSeparator = this.PageFrame.RowDistanceToPageEnd() <= rows;                                                    ;
   if (needSeparator) this.PageFrame.NewPage();//                                                                          ;
   // Only the pass for the page the table lands on draws anything; other passes go straight to the
   // row advance below.
   if (PageFrame.get_PageOfRow(PageFrame.Row) == page)//                                                                 ;
   {
    // Full width for characteristic loads, half width for each design table; for example, a client
    // width of 181 gives 180 or 90.
    var tableWidth = (PageFrame.ClientBound.Width - 1) / (IsCharacteristicLoad ? 1 : 2);//                                 ;
    // The row and column counts must cover the cell loop below, which writes at row i + 2 or i / 2
    // + 2 and at columns up to ColumnCount - 1.
    this.TableL.Init(this.PageFrame.ClientBound.Left, this.PageFrame.Current.Y, tableWidth, this.RowHeight * rows, this.ColumnCount, rows);//;
    // The first header row is twice as tall as a data row.
    this.TableL.set_RowHeight(0, this.RowHeight * 2);//                                                                    ;
    // Rows 0 and 1 are the fixed header rows: row 0 holds variable names and row 1 their units in
    // brackets.
    this.TableL.FixedRows = 2;//                                                                                            ;
    this.TableL.LineWidth = 0.25f;//                                                                                        ;
    // The grid is drawn first; all header and cell text below is written into it.
    this.TableL.Draw(g);//                                                                                                  ;
    this.TableL.TextMatrix(ref g, 0, 0, VALDEZO.Printing.Resources.ResultResource.Screw);//                                     ;
    // In the left table, column 1 shows two variable names separated by a slash, the first with
    // ".1" appended to its index; the right table in the design layout shows only the second name.
    this.TableL.fTextMatrix(ref g, 0, 1, string.Format("{0}/{1}", V(lib["Geometry.Xs"].Name, lib["Geometry.Xs"].Index + ".1"), V(lib["Geometry.Ss"].Name, lib["Geometry.Ss"].Index)), FontStyle.Regular);//;
    this.TableL.fTextMatrix(ref g, 1, 1, string.Format("[{0}]", this.MeasurementService.MainLinearUnit.Symbol), FontStyle.Regular);//;
    // Characteristic headers put Nkg, Nkq, Vkg and Vkq in columns 2 to 5 with the point-load unit.
    // The branches after that add ΔN at column 6, Nxkg and Nxkq at 6 and 7, or all three at 6 to
    // 8.
    if (this.IsCharacteristicLoad)//                                                                                        ;
    {
     this.TableL.fTextMatrix(ref g, 0, 2, $"{V(lib["Loads.Nkg"].Name, lib["Loads.Nkg"].Index)}", FontStyle.Regular);        ;
     this.TableL.fTextMatrix(ref g, 0, 3, $"{V(lib["Loads.Nkq"].Name, lib["Loads.Nkq"].Index)}", FontStyle.Regular);        ;
     this.TableL.fTextMatrix(ref g, 0, 4, $"{V(lib["Loads.Vkg"].Name, lib["Loads.Vkg"].Index)}", FontStyle.Regular);        ;
     this.TableL.fTextMatrix(ref g, 0, 5, $"{V(lib["Loads.Vkq"].Name, lib["Loads.Vkq"].Index)}", FontStyle.Regular);        ;
     this.TableL.fTextMatrix(ref g, 1, 2, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
     this.TableL.fTextMatrix(ref g, 1, 3, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
     this.TableL.fTextMatrix(ref g, 1, 4, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
     this.TableL.fTextMatrix(ref g, 1, 5, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
     // These conditions mirror the characteristic row branches in setContent, so each header sits
     // over the cells added there.
     if (IsFatigueLoading && !IsDIBt && !(IsEOTA && IsToothedRail))//                                                                                     ;
     {
      this.TableL.fTextMatrix(ref g, 0, 6, $"{S("D") + "N"}", FontStyle.Regular);                                          ;
      this.TableL.fTextMatrix(ref g, 1, 6, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
     }
     else if (!IsFatigueLoading && (IsDIBt || IsEOTA && IsToothedRail))//                                                     ;
     {
      // Without fatigue, DIBt and a toothed EOTA rail share this two-column Nx header.
      this.TableL.fTextMatrix(ref g, 0, 6, $"{V(lib["Loads.Nxkg"].Name, lib["Loads.Nxkg"].Index)}", FontStyle.Regular);    ;
      this.TableL.fTextMatrix(ref g, 0, 7, $"{V(lib["Loads.Nxkq"].Name, lib["Loads.Nxkq"].Index)}", FontStyle.Regular);    ;
      this.TableL.fTextMatrix(ref g, 1, 6, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
      this.TableL.fTextMatrix(ref g, 1, 7, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
     }
     else if (IsFatigueLoading && (IsDIBt || IsEOTA && IsToothedRail))//                                                                                 ;
     {
      // With fatigue and Nx columns together, ΔN moves to column 8.
      this.TableL.fTextMatrix(ref g, 0, 6, $"{V(lib["Loads.Nxkg"].Name, lib["Loads.Nxkg"].Index)}", FontStyle.Regular);    ;
      this.TableL.fTextMatrix(ref g, 0, 7, $"{V(lib["Loads.Nxkq"].Name, lib["Loads.Nxkq"].Index)}", FontStyle.Regular);    ;
      this.TableL.fTextMatrix(ref g, 0, 8, $"{S("D") + "N"}", FontStyle.Regular);                                          ;
      this.TableL.fTextMatrix(ref g, 1, 6, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
      this.TableL.fTextMatrix(ref g, 1, 7, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
      this.TableL.fTextMatrix(ref g, 1, 8, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
     }
    }
    else //                                                                                                                 ;
    {
     // setup second table
     this.TableR.Init(this.PageFrame.ClientBound.Left + tableWidth, this.PageFrame.Current.Y, tableWidth, this.RowHeight * rows, this.ColumnCount, rows);//;
     // The right table starts one table width to the right of the left edge and shares its top,
     // size and header layout with the left table.
     this.TableR.set_RowHeight(0, this.RowHeight * 2);//                                                                   ;
     this.TableR.FixedRows = 2;//                                                                                          ;
     this.TableR.LineWidth = 0.25f;//                                                                                      ;
     this.TableR.Draw(g);//                                                                                                ;
     this.TableR.TextMatrix(ref g, 0, 0, VALDEZO.Printing.Resources.ResultResource.Screw);//                                   ;
     this.TableR.fTextMatrix(ref g, 0, 1, $"{V(lib["Geometry.Ss"].Name, lib["Geometry.Ss"].Index)}", FontStyle.Regular);  ;
     this.TableR.fTextMatrix(ref g, 1, 1, string.Format("[{0}]", this.MeasurementService.MainLinearUnit.Symbol), FontStyle.Regular);//;
     // Under EOTA and EOTA_AUS, the headers for columns 2 and 3 are literal strings in the frame's
     // markup syntax; other codes take Nd and Vd from the variable-name service.
     if (IsEOTA)
     {
      TableL.fTextMatrix(ref g, 0, 2, $"{"N</TOP/cb/></BOT/Ed/>"}", FontStyle.Regular);                                    ;
      TableR.fTextMatrix(ref g, 0, 2, $"{"N</TOP/cb/></BOT/Ed/>"}", FontStyle.Regular);                                    ;
      TableL.fTextMatrix(ref g, 0, 3, $"{"V</TOP/cb/></BOT/Ed,y/>"}", FontStyle.Regular);                                  ;
      TableR.fTextMatrix(ref g, 0, 3, $"{"V</TOP/cb/></BOT/Ed,y/>"}", FontStyle.Regular);                                  ;
     }
     else if (IsEOTAAUS)
     {
      TableL.fTextMatrix(ref g, 0, 2, $"{"N</TOP/*/></BOT/cb/>"}", FontStyle.Regular);                                     ;
      TableR.fTextMatrix(ref g, 0, 2, $"{"N</TOP/*/></BOT/cb/>"}", FontStyle.Regular);                                     ;
      TableL.fTextMatrix(ref g, 0, 3, $"{"V</TOP/*/></BOT/cb,y/>"}", FontStyle.Regular);                                   ;
      TableR.fTextMatrix(ref g, 0, 3, $"{"V</TOP/*/></BOT/cb,y/>"}", FontStyle.Regular);                                   ;
     }
     else
     {
      TableL.fTextMatrix(ref g, 0, 2, $"{V(lib["Loads.Nd"].Name, lib["Loads.Nd"].Index)}", FontStyle.Regular);             ;
      TableR.fTextMatrix(ref g, 0, 2, $"{V(lib["Loads.Nd"].Name, lib["Loads.Nd"].Index)}", FontStyle.Regular);             ;
      TableL.fTextMatrix(ref g, 0, 3, $"{V(lib["Loads.Vd"].Name, lib["Loads.Vd"].Index)}", FontStyle.Regular);             ;
      TableR.fTextMatrix(ref g, 0, 3, $"{V(lib["Loads.Vd"].Name, lib["Loads.Vd"].Index)}", FontStyle.Regular);             ;
     }                                                                                                                     ;
     // The unit labels for columns 2 and 3 are the same for every design code.
     TableL.fTextMatrix(ref g, 1, 2, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
     TableR.fTextMatrix(ref g, 1, 2, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
     TableL.fTextMatrix(ref g, 1, 3, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
     TableR.fTextMatrix(ref g, 1, 3, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
     // The column 4 and 5 headers follow the same branch order as the design rows in setContent,
     // so the Nx or ΔN header lines up with the extra cell each row got.
     if (IsFatigueLoading && !IsDIBt)
     {
      TableL.fTextMatrix(ref g, 0, 4, $"{S("D") + "N"}", FontStyle.Regular);                                               ;
      TableR.fTextMatrix(ref g, 0, 4, $"{S("D") + "N"}", FontStyle.Regular);                                               ;
      TableL.fTextMatrix(ref g, 1, 4, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
      TableR.fTextMatrix(ref g, 1, 4, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
     }
     else if (!IsFatigueLoading && IsDIBt)
     {
      // DIBt without fatigue labels column 4 with the Nxd entry.
      TableL.fTextMatrix(ref g, 0, 4, $"{V(lib["Loads.Nxd"].Name, lib["Loads.Nxd"].Index)}", FontStyle.Regular);           ;
      TableR.fTextMatrix(ref g, 0, 4, $"{V(lib["Loads.Nxd"].Name, lib["Loads.Nxd"].Index)}", FontStyle.Regular);           ;
      TableL.fTextMatrix(ref g, 1, 4, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
      TableR.fTextMatrix(ref g, 1, 4, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
     }
     else if (IsFatigueLoading && IsDIBt)
     {
      // With fatigue under DIBt, Nxd stays in column 4 and ΔN takes column 5.
      TableL.fTextMatrix(ref g, 0, 4, $"{V(lib["Loads.Nxd"].Name, lib["Loads.Nxd"].Index)}", FontStyle.Regular);           ;
      TableR.fTextMatrix(ref g, 0, 4, $"{V(lib["Loads.Nxd"].Name, lib["Loads.Nxd"].Index)}", FontStyle.Regular);           ;
      TableL.fTextMatrix(ref g, 0, 5, $"{S("D") + "N"}", FontStyle.Regular);                                               ;
      TableR.fTextMatrix(ref g, 0, 5, $"{S("D") + "N"}", FontStyle.Regular);                                               ;
      TableL.fTextMatrix(ref g, 1, 4, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
      TableR.fTextMatrix(ref g, 1, 4, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
      TableL.fTextMatrix(ref g, 1, 5, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
      TableR.fTextMatrix(ref g, 1, 5, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
     }
     else if (IsIcc && IsToothedRail)
     {
      // The toothed Icc case also uses the Nxd entry for column 4.
      TableL.fTextMatrix(ref g, 0, 4, $"{V(lib["Loads.Nxd"].Name, lib["Loads.Nxd"].Index)}", FontStyle.Regular);           ;
      TableR.fTextMatrix(ref g, 0, 4, $"{V(lib["Loads.Nxd"].Name, lib["Loads.Nxd"].Index)}", FontStyle.Regular);           ;
      TableL.fTextMatrix(ref g, 1, 4, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
      TableR.fTextMatrix(ref g, 1, 4, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
     }
     else if (IsEOTA && IsToothedRail)
     {
      // Under EOTA, the toothed-rail column gets a literal string instead of the Nxd entry.
      TableL.fTextMatrix(ref g, 0, 4, $"{"V</TOP/cb/></BOT/Ed,x/>"}", FontStyle.Regular);                                  ;
      TableR.fTextMatrix(ref g, 0, 4, $"{"V</TOP/cb/></BOT/Ed,x/>"}", FontStyle.Regular);                                  ;
      TableL.fTextMatrix(ref g, 1, 4, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
      TableR.fTextMatrix(ref g, 1, 4, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
     }
     else if (IsEOTAAUS && IsToothedRail)
     {
      // Under EOTA_AUS, the toothed-rail column likewise gets its own literal string.
      TableL.fTextMatrix(ref g, 0, 4, $"{"V</TOP/*/></BOT/cb,x/>"}", FontStyle.Regular);                                   ;
      TableR.fTextMatrix(ref g, 0, 4, $"{"V</TOP/*/></BOT/cb,x/>"}", FontStyle.Regular);                                   ;
      TableL.fTextMatrix(ref g, 1, 4, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
      TableR.fTextMatrix(ref g, 1, 4, string.Format("[{0}]", this.MeasurementService.MainPointloadUnit.Symbol), FontStyle.Regular);//;
     }
    }                                                                                                                      ;
    // Rows are written in load order starting at table row 2, below the two header rows.
    for (int i = 0; i < this.Rows.Count; i++)//                                                                            ;
    {
     // set up rows
     var row = this.Rows[i];                                                                                                ;
     // Even indexes go to the left table. Odd indexes go to the right table for design loads and
     // to the left table for characteristic loads. For design loads, i = 0 and i = 1 share table
     // row 2, and i = 3 lands in row 3 of the right table.
     var table = i % 2 == 0 ? this.TableL : (this.IsCharacteristicLoad ? this.TableL : this.TableR);                        ;
     for (int j = 0; j < row.Length; j++)//                                                                                 ;
     {
      // j runs over the row's own length, which addRow fixed at ColumnCount.
      table.TextMatrix(ref g, this.IsCharacteristicLoad ? (i + 2) : ((i / 2) + 2), j, row[j]);                              ;
     }
    }
   }
   // Moves down by rows + 2 row heights: one extra for the double-height header row and one more.
   // For example, rows = 5 and RowHeight = 4 moves 4 + 4 × 6 = 28 units down.
   this.PageFrame.SetRowAtCurrentY(this.PageFrame.Current.Y + this.RowHeight + this.RowHeight * (rows + 1));//              ;
   // ------------------------------------------------------------                                                        ;
   if (this.IsCharacteristicLoad)//                                                                                        ;
   {
    // Characteristic tables always get this closing row; design tables get it only when a new page
    // was started above.
    this.PageFrame.OutTextRow(false);//                                                                                    ;
    return;//                                                                                                              ;
   }
   if (needSeparator && !this.IsCharacteristicLoad) this.PageFrame.OutTextRow(false);//                                    ;
  }

  /// <summary>
  /// Turns the given values into one row of ColumnCount strings. Values past ColumnCount are
  /// ignored and fewer values throw, so each caller in setContent must pass one value per column.
  /// </summary>
  protected void addRow(params object[] @params)//                                                                          ;
  {
   if (@params == null || @params.Length < this.ColumnCount) throw new System.ArgumentException("Invalid @params");///     ;
   // The array length comes from ColumnCount, so setContent must have set the count before any row
   // is added.
   var row = new string[this.ColumnCount];//                                                                               ;
   for (int i = 0; i < this.ColumnCount; i++)//                                                                            ;
   {
    row[i] = this.getCellValue(@params[i]);//                                                                               ;
   }
   // Rows are appended, so their order is the order of the addRow calls, which is load order.
   this.Rows.Add(row);//                                                                                                   ;
  }

  /// <summary>
  /// Picks a format by value type: length values use the main linear unit and point-load values the
  /// main point-load unit, each with the format from setContent.
  /// </summary>
  protected string getCellValue(object obj)//                                                                              ;
  {
   // The property is indexed by the main unit and the result is formatted; with the format 0.00, a
   // value of 12.5 prints as 12.50 under a culture that uses a decimal point.
   if (obj is Contracts.IMeasurementProperty<SellaVia.Measurement.Linear> linear)//                                         ;
   {
    return linear[MeasurementService.MainLinearUnit].ToString(MainLinearUnitFormat);//                                      ;
   }
   if (obj is VALDEZO.Contracts.IMeasurementProperty<SellaVia.Measurement.Pointload> pointload)//                               ;
   {
    return pointload[MeasurementService.MainPointloadUnit].ToString(MainPointloadUnitFormat);//                             ;
   }
   // Row indexes arrive as int and print as plain numbers, so 3 gives "3"; null gives the
   // placeholder text.
   return obj != null ? obj.ToString() : m_noValue;//                                                                      ;
  }
 }

}
