/*
 * Prints the long-form report for one anchor channel with its special screw onto a page frame,
 * covering the input data, then the detailed utilization tables read from the ETAD proof objects
 * of the selected rail and bolt. The constructor resolves the services and display units, then
 * builds the load-table wrapper, the reinforcement printer and, when both a rail and a bolt are
 * selected, the proof overview. printInput writes the input block, the rail graphic and the loads,
 * and printCalculation writes the utilization, the overview, the steel, concrete, reinforcement
 * and fatigue sections, in that order. Most proof blocks follow one pattern: a bold heading and a
 * line naming the decisive anchor or screw. That line gets a red "not fulfilled" note when the
 * utilization exceeds ProgramProperties.MaxStressUtilization, and is followed by a label row and a
 * value row aligned on the shared _tabs positions. printCalculation needs a selected rail and bolt
 * and returns without output otherwise.
 */
using FentaVan.Extensions;
using SellaVia;
using SellaVia.Globalization;
using SellaVia.Measurement;
using SellaVia.WPF.Controlls;
using VALDEZO.Contracts;
using VALDEZO.Printing.Overview;
using VALDEZO.Printing.Resources;
using VALDEZO.Services;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace VALDEZO.Printing.Long
{
	/// <summary>
	/// SpecificPrintingSubjectETAD
	/// </summary>
	internal class SpecificPrintingSubjectETAD : ASpecificPrintingSubjectBase
	{
		/// <summary>
		/// IProofProviderEta
		/// </summary>
		private readonly IProofProviderEta m_proofProvider;

		/// <summary>
		/// IOptionService
		/// </summary>
		IOptionService _optionService;

		/// <summary>
		/// Looked up by keys such as "Loads.Nd" and "Loads.Vd" to get the name and index used in
		/// the acting-load column label of the proof tables; it is dereferenced without a null
		/// check, so the service must be registered.
		/// </summary>
		IVarNameService _varName;

		/// <summary>
		/// Set to true by PrintCombinedHeader and reset to false at the end of
		/// PrintCombinedLoading. Within one PrintCombinedLoading call, the first block that prints
		/// calls the header, and the later blocks only call CheckPagination. The reset lets the
		/// next report print the heading again.
		/// </summary>
		bool _isCombinedHeader = false;

		/// <summary>
		/// Tab stops for the columns after the first in PrintDescriptionLine and PrintValueLine.
		/// Entry i of a list is placed at _tabs[i - 1], so one list can hold at most nine entries.
		/// Label and value rows share these stops, which keeps them aligned column by column.
		/// </summary>
		protected double[] _tabs = { 25.0, 45.0, 70.0, 90.0, 100.0, 120.0, 130.0, 145.0 };
		protected const double tabProofHeader = 10.0;
		protected const double tabProofDescription = 20.0;
		protected const double tabEquals = 35.0;
		/// <summary>
		/// printInput places every value after its label at this tab, giving the input block a
		/// two-column layout in the form "Label&lt;/TAB/40/&gt;value".
		/// </summary>
		protected const double tabProofValue = 40.0;

		/// <summary>
		/// The unit defaults here are replaced in the constructor by the measurement service's main
		/// linear, point-load and line-load units.
		/// </summary>
		private MeasurementUnit<Linear> _linearUnit = Linear.mm;

		private MeasurementUnit<Pointload> _pointloadUnit = Pointload.kN;

		private MeasurementUnit<Lineload> _lineloadUnit = Lineload.kN_mm;

		/// <summary>
		/// Never reassigned, so moments in the standoff steel table are always shown in kNm,
		/// matching _pointMomentUnitSymbol.
		/// </summary>
		private MeasurementUnit<PointMoment> _pointMomentUnit = PointMoment.kNm;

		/// <summary>
		/// The bracketed symbol strings below are built once in the constructor from the units
		/// current at that time and are appended to the column labels in the proof tables.
		/// </summary>
		private string _linearUnitSymbol = "";

		private string _pointloadUnitSymbol = "";

		private string _lineloadUnitSymbol = "";

		private string _pointMomentUnitSymbol = "";



		/// <summary>
		/// Resolves the services and captures the display units before building the printing
		/// helpers. The helper objects take the service container and page frame they need, and
		/// every print method depends on the fields set here.
		/// </summary>
		internal SpecificPrintingSubjectETAD(IServiceProvider serviceContainer,
												SellaVia.PageFrame pageFrame,
													IPrintOption printOptions)
				: base(serviceContainer, pageFrame, printOptions)
		{
			// The measurement service must be available because the following lines read its main
			// units without a null check.
			_measurementService = serviceContainer.GetService<IMeasurementService>();

			_optionService = serviceContainer.GetService<IOptionService>();

			_linearUnit = _measurementService.MainLinearUnit;

			_pointloadUnit = _measurementService.MainPointloadUnit;

			_lineloadUnit = _measurementService.MainLineloadUnit;

			// Each symbol is the unit's Symbol wrapped in square brackets, appended to labels such
			// as the point-load columns.
			_linearUnitSymbol = "[" + _measurementService.MainLinearUnit.Symbol + "]";

			_pointloadUnitSymbol = "[" + _measurementService.MainPointloadUnit.Symbol + "]";

			_lineloadUnitSymbol = "[" + _measurementService.MainLineloadUnit.Symbol + "]";

			// Uses the fixed kNm symbol rather than a service unit, consistent with
			// _pointMomentUnit never being changed.
			_pointMomentUnitSymbol = "[" + PointMoment.kNm.Symbol + "]";

			_varName = serviceContainer.GetService<IVarNameService>();

			// When no IProofProviderService is registered, m_proofProvider stays null;
			// PrintUtilization calls it unconditionally, so printCalculation relies on this
			// provider existing.
			var serv = serviceContainer.GetService<IProofProviderService>();

			if (serv != null)
				m_proofProvider = serv.GetService<IProofProviderEta>();

			// The load-table wrapper is reset with the position's loads right away, so printInput
			// can print the adjusting zones and loads without further setup.
			Loads = new PrintingLoadTableWrapper(serviceContainer, pageFrame);
			Loads.Reset(Position.Loads);


			// The overview is built only when a rail and a bolt are already selected at
			// construction; otherwise ProofOverview stays null and printCalculation skips it.
			if (_calculationService.SelectedRail != null && _calculationService.SelectedBolt != null)
			{
				ProofOverview = new PrintingProofOverviewEtaD(PageFrame, m_proofProvider);
			}
			// Created in every case; printCalculation passes it the selected rail after the
			// concrete section.
			Reinforcement = new PrintingReinforcementETA(pageFrame);
		}


		private PrintingLoadTableWrapper Loads { get; set; }

		private PrintingReinforcementETA Reinforcement { get; set; }



		/// <summary>
		/// Null when the rail or bolt was not selected at construction time.
		/// </summary>
		private PrintingProofOverviewEtaD ProofOverview { get; set; }



		/// <summary>
		/// Writes the input-data block in a fixed order. The sequence is the anchor channel,
		/// optional custom-rail data, the special screw, design method, shear-force mode, concrete
		/// and reinforcement settings, the optional 103% note, and the custom-rail values. The rail
		/// graphic, the adjusting zones, the bracket load tables and the load table follow. Each
		/// line is built from a label, a tab marker at tabProofValue and the value text.
		/// </summary>
		public override void printInput(Graphics g, int page)
		{
			PageFrame.OutTextRow(false);
			PageFrame.OutTextRowf(g, B(GeneralResource.InputData));

			string value = string.Empty;

			// With tabProofValue = 40 this yields the label followed by "</TAB/40/>", so the value
			// text appended next starts at tab 40.
			value = string.Format("{0}</TAB/{1}/>", ResultResource.AnchorChannel, tabProofValue);

			// When getRail returns null, the channel line is not printed at all, but the red "not
			// fulfilled" note below still is.
			IRail rail = getRail();

			if (rail != null)
			{
				// Appends the rail name, the number of anchors on the rail and the anchor label,
				// such as a name followed by ", 3" and the label for a rail with three anchors.
				value += string.Format("{0}, {1} {2}",
														   rail.Name,
															rail.Anchors.Count,
																ResultResource.Anchor);

				// The rail proof's success flag is passed along with the text so the line reflects
				// the channel proof result.
				PageFrame.OutTextRowf(g, value, rail.Proof.IsSuccessful);
			}


			// Prints the red bold note on the current row position both when there is no rail and
			// when its proof failed.
			if (rail == null || rail.Proof.IsSuccessful == false)
			{
				PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
										 string.Format("  </BOLD/{0}/>", Resources.ResultResource.ProofOfTheChannelIsNotFulfilled),
													 true, Color.Red);
			}


			// The extra rail-data line needs a rail, a non-null hef and a custom rail; standard
			// rails skip it.
			if (rail != null && rail.Properties.hef != null && Position.Rail.IsCustomRail)
			{
				value = string.Format(string.Format("{0}</TAB/{1}/>",
														 ResultResource.AdditionalRailData,
															tabProofValue));

				// Prints the anchoring depth and the ratio hch/hef with two decimals. For example,
				// Hch = 30 and hef = 60 in the main linear unit print 0.50.
				value += string.Format(string.Format("{0} {1} = {2}, {3} {4}/{5} = {6:F2}",
														  ResultResource.AnchoringDepth,
															V("h", "ef"), rail.Properties.hef.ToString(_linearUnit, true),
															 ResultResource.Ratio,
																V("h", "ch"), V("h", "ef"), (rail.Properties.Hch.Value(_linearUnit) / rail.Properties.hef[_linearUnit])));

				PageFrame.OutTextRowf(g, value, true);
			}


			// The screw name is appended only when a bolt exists, but the label row is printed
			// either way.
			value = string.Format("{0}</TAB/{1}/>", ResultResource.SpecialScrew, tabProofValue);

			IBolt bolt = getBolt();

			if (bolt != null)
			{
				value += string.Format("{0}", bolt.Name, getString(Position.Bolt.StrengthClass));
			}

			// Null when the bolt proof total is not an IBoltProofTotalETAD or has no selected
			// proof; in that case the screw line is printed without a success flag and without the
			// red note.
			var boltProof = (_calculationService.BoltProofTotal as IBoltProofTotalETAD)?.SelectedBoltProof;
			if (boltProof != null)
			{
				PageFrame.OutTextRowf(g, value, boltProof.IsSuccessful);
				if (boltProof.IsSuccessful == false)
				{
					PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
											 string.Format("  </BOLD/{0}/>", Resources.ResultResource.ProofOfTheBoltIsNotFulfilled),
														 true, Color.Red);
				}
			}
			else
				PageFrame.OutTextRowf(g, value);

			value = string.Format("{0}</TAB/{1}/>", ResultResource.ApprovalDesignMethod, tabProofValue);

			// The design method line always prints the same literal text, independent of the
			// selected design code.
			value += string.Format("CEN/TS 1992-4");
			PageFrame.OutTextRowf(g, value);


			value = string.Format("{0}</TAB/{1}/>", ResultResource.ShearForce, tabProofValue);
			// For a stand-off fixing the line shows the lever arm l and the degree of restraint;
			// otherwise it shows the "without lever arm" text.
			if (Position.Bolt.IsStandOffFixing)
			{
				value += string.Format("{0} {1} = {2}, {3} {4} = {5}",
												ResultResource.WithLevelArm, "l", Position.Bolt.LeverArm.ToString(_linearUnit, true),
									ResultResource.Restraint, V(S("a"), "m"), Position.Bolt.DegreeOfRestraint);
			}
			else
				value += ResultResource.WithoutLevelArm;
			PageFrame.OutTextRowf(g, value);


			value = string.Format("{0}</TAB/{1}/>", Resources.GeneralResource.Concrete, tabProofValue);
			// Combines the concrete class with the text for the cracked-concrete setting,
			// separated by a comma.
			value += string.Format("{0}, {1}", Position.Material.Concrete, getString(Position.Material.CrackedConcrete));
			PageFrame.OutTextRowf(g, value);


			value = string.Format("{0}</TAB/{1}/>", Resources.GeneralResource.Reinforcement, tabProofValue);
			// Uses the EEdgeReinforcementType overload below, so an unmapped value prints an empty
			// value column.
			value += string.Format("{0}", getString(Position.Material.EdgeReinforcement));
			PageFrame.OutTextRowf(g, value);

			value = string.Format("{0}</TAB/{1}/>", Resources.ResultResource.EdgeReinforcement, tabProofValue);
			// Uses the EConcreteEdgeFailureType overload below, which maps the four handled cases
			// to resource texts and anything else to an empty string.
			value += string.Format("{0}", getString(Position.Material.ConcreteEdgeFailureType));
			PageFrame.OutTextRowf(g, value);

			// The note is printed only when the option service exists and the 103% utilization
			// option is set to true.
			if (_optionService != null && _optionService.OptionsCalculation.MaxStressUtilization103Percent.Value == true)
			{
				PageFrame.OutTextRow(false);
				PageFrame.OutTextRow(g, Resources.GeneralResource.TheUserAllowsAMaxUtilizationUpTo103);
			}


			// For custom rails, a second block lists the user-defined base profile and effective
			// embedment depth.
			if (Position.Rail.IsCustomRail)
			{
				PageFrame.OutTextRow(false);
				PageFrame.OutTextRowf(g, B(Resources.ResultResource.UserDefinedRailValues));

				// An empty or null base profile is shown as the "Auto" resource text.
				var baseProfile = string.IsNullOrEmpty(Position.Rail.CustomRailProperties.BaseProfile) ? Resources.ResultResource.Auto : Position.Rail.CustomRailProperties.BaseProfile;
				value = string.Format("{0}</TAB/{1}/>", Resources.ResultResource.BaseProfile, tabProofValue);
				value += string.Format("{0}", baseProfile);
				PageFrame.OutTextRowf(g, value);

				value = string.Format("{0}</TAB/{1}/>", Resources.ResultResource.EffectiveEmbedmentDepth, tabProofValue);
				// This value is formatted in MeasurementService.RailLinearUnit, not in _linearUnit
				// used elsewhere in this method.
				value += string.Format("{0}", Position.Rail.CustomRailProperties.hef.ToString(MeasurementService.RailLinearUnit, true));
				PageFrame.OutTextRowf(g, value);
			}

			//the rail graph
			base.printGraphic(g, page);


			//adjusting zones
			PageFrame.OutTextRow(false);
			// Printed after the rail graphic, which printInput draws itself through
			// base.printGraphic because this class's own printGraphic override draws nothing.
			Loads.printAdjustingZone(g);

			//load and reactions
			PageFrame.OutTextRow(false);

			// The bracket tables appear only when a bracket type is set; the table's row count
			// plus two is passed to CheckPagination before its heading.
			if (Position.Common.BracketType != EFixture.None)
			{
				BracketLoadTable printBracketLoadTable = new BracketLoadTable(Position.Brackets, MeasurementService, PageFrame.ClientBound.Width);

				// The page check runs before the heading so the heading and its table are
				// requested together.
				this.CheckPagination(printBracketLoadTable.Rows + 2);

				PageFrame.OutTextRowf(g, string.Format("{0}:", ResultResource.BracketLoads));

				//bracket's input loads
				printBracketLoadTable.print(PageFrame, g, page);

				//bracket's screw loads
				this.CheckPagination(5);
				// Only the heading for the screw loads is written here; the load table printed by
				// Loads.print follows it.
				PageFrame.OutTextRowf(g, string.Format("{0}:", ResultResource.BracketLoadsToScrewLoads));
			}

			// The load table is printed in every case, whether or not brackets are present.
			Loads.print(g, page);
		}

		/// <summary>
		/// Draws nothing; the rail graphic appears only where printInput calls base.printGraphic.
		/// </summary>
		public override void printGraphic(Graphics g, int page)
		{

		}

		/// <summary>
		/// Prints all calculation results.
		/// </summary>
		public override void printCalculation(Graphics g, int page)
		{
			//START: calculation results

			if (_calculationService?.SelectedRail == null || _calculationService?.SelectedBolt == null)
			{
				// Without both a selected rail and bolt nothing is printed. The sections below
				// dereference SelectedRail and use SelectedBolt's diameter without further checks.
				return;
			}

			var rail = _calculationService?.SelectedRail;


			//Utilization
			PrintUtilization(g);

			//Overview of single utilizations
			PageFrame.OutTextRow(false);
			// ProofOverview can be null when no rail or bolt was selected at construction, even if
			// both are selected now.
			if (ProofOverview != null)
				ProofOverview.Print(g);


			//START: steel
			if (PageFrame.RowDistanceToPageEnd() < 10)
			{
				// With fewer than 10 rows left before the page end, the verifications heading
				// starts a new page; otherwise OutTextRow(false) is written and the heading
				// follows on the same page.
				PageFrame.NewPage();
			}
			else
			{
				PageFrame.OutTextRow(false);
			}

			PageFrame.OutTextRowf(g, U(Resources.GeneralResource.Verifications + ":"));
			PageFrame.OutTextRow(false);

			// Steel is printed before concrete, and the reinforcement and fatigue sections follow,
			// matching the printed order of the report.
			PrintSteel(g);

			//END: steel


			//START: concrete
			PrintConcrete(g);

			// The reinforcement printer receives the same rail that was captured above.
			Reinforcement.Print(g, page, rail);

			//END: concrete

			//START: fatigue loading
			PrintFatigueLoading(g);
			//END: fatigue loading

			//START: Prints the quality assurance
			if (rail != null)
				PrintQualityMarks(g, page, rail);
			//END: Prints the quality assurance



		}//ok

		/// <summary>
		/// Prints the same adjusting-zone, bracket and load-table sequence as the end of
		/// printInput, without the input data in front of it.
		/// </summary>
		protected virtual void printLoads(Graphics g, int page)
		{
			//adjusting zones
			PageFrame.OutTextRow(false);
			Loads.printAdjustingZone(g);

			//load and reactions
			PageFrame.OutTextRow(false);

			if (Position.Common.BracketType != EFixture.None)
			{
				BracketLoadTable bracketTable = new BracketLoadTable(Position.Brackets, MeasurementService, PageFrame.ClientBound.Width);

				this.CheckPagination(bracketTable.Rows + 2);

				PageFrame.OutTextRowf(g, string.Format("{0}:", ResultResource.BracketLoads));

				//bracket's input loads
				bracketTable.print(PageFrame, g, page);

				//bracket's screw loads
				this.CheckPagination(5);
				PageFrame.OutTextRowf(g, string.Format("{0}:", ResultResource.BracketLoadsToScrewLoads));
			}

			Loads.print(g, page);
		}//ok


		/// <summary>
		/// Prints one line with the decisive proof's formatted utilization and a success or failure
		/// text. Nothing is printed when the provider returns no decisive proof.
		/// </summary>
		private void PrintUtilization(Graphics g)
		{
			var proof = m_proofProvider.GetDecisiveProof();
			if (proof != null)
			{
				var success = proof.IsSuccessful ? ResultResource.ProofSuccessful : ResultResource.ProofNotSuccessful;

				// The utilization text comes from UtilizationFormater, so its rounding and layout
				// are decided there rather than here.
				var utilization = UtilizationFormater.Format(proof);

				PageFrame.OutTextRowf(g, $"{ResultResource.Utilisation}: {utilization} - {success}");
			}
		}

		/// <summary>
		/// Prints the steel heading, then the screw proofs, then the channel proofs, and finally
		/// any validation messages of the rail proof.
		/// </summary>
		private void PrintSteel(Graphics g)
		{
			PageFrame.OutTextRowf(g, U(Resources.ResultResource.Steel));
			//U="unterstrichen"
			PageFrame.OutTextRow(false);

			// The screw proofs must come first; PrintChannelProofs also prints the bending,
			// anchor-channel connection and fatigue blocks for the channel.
			PrintSteelProofs(g);    //Screws

			PrintChannelProofs(g);  //Channel

			//load data were not successful
			var rail = _calculationService.SelectedRail;

			// getAs converts the rail proof to IRailProofETAD; its validation proof holds messages
			// about the load data.
			var proof = rail.Proof.getAs<IRailProofETAD>().ValidationProof;

			if (proof.IsSuccessful == false)
			{
				PageFrame.OutTextRow(false);
				// Each message of a failed validation proof is printed in red on its own row, in
				// list order; a successful validation prints nothing.
				for (int i = 0; i < proof.MessageList.Count; i++)
				{
					PageFrame.OutTextRowf(g, C(proof.MessageList[i].Message, "Red"));
				}
			}

		}

		/// <summary>
		/// Prints the concrete heading and the six concrete checks. Each check is preceded by the
		/// local pagination delegate with 7 rows. The numbered comment lines record the running row
		/// totals the blocks are planned around.
		/// </summary>
		private void PrintConcrete(Graphics g)
		{
			//NewPage required
			//      1:   PulloutFailure
			//      7:   ConcreteConeFailure
			//     13:   ConcretePryOutFailure
			//     19:   ConcreteEdgeFailure
			//     25:   ConcreteEdge90Failure 
			//     31:   CombinedLoading

			Action<int> pagination = delegate (int lines)
			{
				// With more than lines + 1 rows to the page end, the delegate only calls
				// OutTextRow(false); otherwise it starts a new page. For example, with lines = 7,
				// 9 remaining rows stay on the page and 8 remaining rows force a new page.
				if (PageFrame.RowDistanceToPageEnd() > lines + 1)
				{
					PageFrame.OutTextRow(false);
					return;
				}
				PageFrame.NewPage();
			};




			// These row calls and the heading are written before the first pagination check, so
			// the heading can remain at the end of a page while the first block moves on.
			PageFrame.OutTextRow(false);
			PageFrame.OutTextRow(false);

			PageFrame.OutTextRowf(g, U(GeneralResource.Concrete));

			PageFrame.OutTextRow(false);



			// Every block gets the same 7-row request even when it prints nothing, such as an edge
			// check skipped for calculated reinforcement.
			pagination(7);

			PrintPulloutFailure(g);
			//7

			pagination(7);

			PrintConcreteConeFailure(g);
			//13           

			pagination(7);

			PrintConcretePryOutFailure(g);
			//19

			pagination(7);

			PrintConcreteEdgeFailure(g);
			//25

			pagination(7);

			PrintConcreteEdge90Failure(g);
			//31

			pagination(7);

			PrintCombinedLoading(g);
		}



		/// <summary>
		/// Prints the pull-out check for the most heavily loaded anchor, using the N_cp entry of
		/// MaxLoadedAnchor. Nothing is printed unless that entry exists and its proof is an
		/// IAnchorProofETAD.
		/// </summary>
		private void PrintPulloutFailure(Graphics g)
		{
			var maxRail = _calculationService.SelectedRail;
			// The direct cast requires the selected rail's proof to be an IRailProofETAD and
			// throws otherwise; the other concrete and channel methods rely on the same cast.
			var anchorProofsTotal = ((IRailProofETAD)maxRail.Proof).AnchorProofTotal;

			var anchorMaxProofs = anchorProofsTotal.MaxLoadedAnchor;


			// The is check guards the as cast below, so proofETAD is never null inside the block.
			if (anchorMaxProofs.N_cp != null && anchorMaxProofs.N_cp.Proof is IAnchorProofETAD)
			{
				IAnchorProofETAD proofETAD = anchorMaxProofs.N_cp.Proof as IAnchorProofETAD;

				PageFrame.OutTextRowf(g, B($"{ResultResource.TensionLoad} - {ResultResource.PullOutFailure}"));


				// The printed load position is the first point load's x plus the proof's dx, both
				// in _linearUnit. With the first load at 100 and dx = 250 it prints 350. Reading
				// Pointloads[0] needs at least one point load.
				Linear pointloadFromLeft = Linear.Create(((VALDEZO.Contracts.IDesignLoad)this.Position.Loads.Pointloads[0]).x[this._linearUnit] + proofETAD.MaxProofs.N_cp.dx.Value(this._linearUnit), this._linearUnit);

				// Argument {4} is the anchor number, printed one-based, so Index 2 appears as
				// anchor 3 ahead of the load position text.
				PageFrame.OutTextRowf(g, string.Format("{0}: {4}, {1} {2} = {3}",
														   ResultResource.mostUnfavourableAnchor,
														   ResultResource.loadPosition,
															V("xs", "1"),
															pointloadFromLeft.ToString(this._linearUnit),
															anchorMaxProofs.N_cp.Index + 1),
																(double)proofETAD.MaxProofs.N_cp.Beta_N_cp < ProgramProperties.MaxStressUtilization);

				// Only a utilization strictly above the limit triggers the red note.
				if (proofETAD.MaxProofs.N_cp.Beta_N_cp > ProgramProperties.MaxStressUtilization)
				{
					PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
												string.Format("  </BOLD/{0}/>", Resources.ResultResource.ProofOfTheChannelIsNotFulfilled),
														true, Color.Red);
				}


				// Five labels: the characteristic and design resistance, the partial factor, the
				// acting load and the utilization. PrintValueLine below must supply values in the
				// same order to land under them.
				PrintDescriptionLine(g, new List<string>()
										{
											 V("N","Rk,cp") + " " + _pointloadUnitSymbol,
												V(S("g"),"M,cp"),
											     V("N","Rd,cp") + " " + _pointloadUnitSymbol,
													 V(_varName["Loads.Nd"].Name, _varName["Loads.Nd"].Index) + " " + _pointloadUnitSymbol,
														V(S("b"),"N")
										});

				// The utilization value is wrapped by C in "Red" when it exceeds the limit and in
				// "Black" otherwise.
				PrintValueLine(g, new List<string>()
										{
									  proofETAD.MaxProofs.N_cp.NRk_cp.ToString(_pointloadUnit),
											proofETAD.MaxProofs.N_cp.GammaM_cp.ToString("0.0"),
										       proofETAD.MaxProofs.N_cp.NRd_cp.ToString(_pointloadUnit),
												   proofETAD.MaxProofs.N_cp.NaEd.ToString(_pointloadUnit),
													   C(proofETAD.MaxProofs.N_cp.Beta_N_cp.ToString("0.00"), proofETAD.MaxProofs.N_cp.Beta_N_cp > ProgramProperties.MaxStressUtilization?"Red":"Black")
										});


				PageFrame.OutTextRow(false);
				// The label for the characteristic pull-out resistance shows "Rk,p(C15)" for the
				// ETACN design code and "Rk,p(C12/15)" for all others. The value below is
				// NRk_pC12_15 in both cases.
				PrintDescriptionLine(g, new List<string>()
										{
											V("N",Position.Common.DesignCode==EDesignCode.ETACN?"Rk,p(C15)":"Rk,p(C12/15)") + " " + _pointloadUnitSymbol,
												V(S("y"),"ucr,N")
										});

				// Psi_ucr_N uses the format "0.#", so 1.0 prints as "1" and 1.4 as "1.4".
				PrintValueLine(g, new List<string>()
										{
									  proofETAD.MaxProofs.N_cp.NRk_pC12_15.ToString(_pointloadUnit),
											proofETAD.MaxProofs.N_cp.Psi_ucr_N.ToString("0.#")
										});
			}
		}


		/// <summary>
		/// Prints the concrete cone check from the N_c entry in the same layout as pull-out. A
		/// second table lists the eight cone factors, which is one entry short of the nine-column
		/// limit set by _tabs.
		/// </summary>
		private void PrintConcreteConeFailure(Graphics g)
		{
			var maxRail = _calculationService.SelectedRail;
			var anchorProofsTotal = ((IRailProofETAD)maxRail.Proof).AnchorProofTotal;

			var anchorMaxProofs = anchorProofsTotal.MaxLoadedAnchor;

			if (anchorMaxProofs.N_c != null && anchorMaxProofs.N_c.Proof is IAnchorProofETAD)
			{
				IAnchorProofETAD proofETAD = anchorMaxProofs.N_c.Proof as IAnchorProofETAD;

				PageFrame.OutTextRowf(g, B($"{ResultResource.TensionLoad} - {ResultResource.ConcreteConeFailure}"));

				Linear pointloadFromLeft = Linear.Create(((VALDEZO.Contracts.IDesignLoad)this.Position.Loads.Pointloads[0]).x[this._linearUnit] + proofETAD.MaxProofs.N_c.dx.Value(this._linearUnit), this._linearUnit);

				PageFrame.OutTextRowf(g, string.Format("{0}: {4}, {1} {2} = {3}",
														   ResultResource.mostUnfavourableAnchor,
														   ResultResource.loadPosition,
															V("xs", "1"),
															pointloadFromLeft.ToString(this._linearUnit),
															anchorMaxProofs.N_c.Index + 1),
																(double)proofETAD.MaxProofs.N_c.Beta_N_c < ProgramProperties.MaxStressUtilization);

				if (proofETAD.MaxProofs.N_c.Beta_N_c > ProgramProperties.MaxStressUtilization)
				{
					PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
												string.Format("  </BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled),
														true, Color.Red);
				}


				PrintDescriptionLine(g, new List<string>()
										{
											 V("N","Rk,c") + " " + _pointloadUnitSymbol,
												V(S("g"),"M,c"),
											     V("N","Rd,c") + " " + _pointloadUnitSymbol,
													 V(_varName["Loads.Nd"].Name, _varName["Loads.Nd"].Index) + " " + _pointloadUnitSymbol,
														V(S("b"),"N")
										});

				PrintValueLine(g, new List<string>()
										{
											  proofETAD.MaxProofs.N_c.NRk_c.ToString(_pointloadUnit),
												proofETAD.MaxProofs.N_c.GammaM_c.ToString("0.0"),
										           proofETAD.MaxProofs.N_c.NRd_c.ToString(_pointloadUnit),
													   proofETAD.MaxProofs.N_c.NaEd.ToString(_pointloadUnit),
															C(proofETAD.MaxProofs.N_c.Beta_N_c.ToString("0.##"),proofETAD.MaxProofs.N_c.Beta_N_c > ProgramProperties.MaxStressUtilization?"Red":"Black")
										});


				PageFrame.OutTextRow(false);
				// Eight labels, matching the eight values in the next row; the edge factor of the
				// re-entrant corner and the cracked-concrete factor come last.
				PrintDescriptionLine(g, new List<string>()
										{
											 V("N0","Rk,c") + " " + _pointloadUnitSymbol,
												 V("s","cr,N") + " " + _linearUnitSymbol,
													 V(S("a"),"s,N"),
													  V("c","cr,N") + " " + _linearUnitSymbol,
													   V(S("a"),"e,N"),
														V(S("a"),"c,N"),
														  V(S("y"),"re,N"),
															V(S("y"),"ucr,N")
										});

				PrintValueLine(g, new List<string>()
										{
										proofETAD.MaxProofs.N_c.N0Rk_c.ToString(_pointloadUnit),
											proofETAD.MaxProofs.N_c.S_cr_N.ToString(_linearUnit),
												proofETAD.MaxProofs.N_c.Alfa_sN.ToString("0.00"),
												   proofETAD.MaxProofs.N_c.C_cr_N.ToString(_linearUnit),
													   proofETAD.MaxProofs.N_c.Alfa_eN.ToString("0.00"),
														   proofETAD.MaxProofs.N_c.Alfa_cN.ToString("0.00"),
														      proofETAD.MaxProofs.N_c.Psi_reN.ToString("0.#"),
															      proofETAD.MaxProofs.N_c.Psi_ucr_N.ToString("0.#")
										});
			}
		}


		/// <summary>
		/// Prints the pry-out check from the V_cp entry, using the shear load label and a short
		/// second table with the alpha factor and k5.
		/// </summary>
		private void PrintConcretePryOutFailure(Graphics g)
		{
			var maxRail = _calculationService.SelectedRail;
			var anchorProofsTotal = ((IRailProofETAD)maxRail.Proof).AnchorProofTotal;

			var anchorMaxProofs = anchorProofsTotal.MaxLoadedAnchor;

			if (anchorMaxProofs.V_cp != null && anchorMaxProofs.V_cp.Proof is IAnchorProofETAD)
			{
				IAnchorProofETAD proofETAD = anchorMaxProofs.V_cp.Proof as IAnchorProofETAD;

				PageFrame.OutTextRowf(g, B($"{ResultResource.ShearLoad} - {ResultResource.ConcretePryOutFailure}"));

				Linear pointloadFromLeft = Linear.Create(((VALDEZO.Contracts.IDesignLoad)this.Position.Loads.Pointloads[0]).x[this._linearUnit] + proofETAD.MaxProofs.V_cp.dx.Value(this._linearUnit), this._linearUnit);

				PageFrame.OutTextRowf(g, string.Format("{0}: {4}, {1} {2} = {3}",
														   ResultResource.mostUnfavourableAnchor,
														   ResultResource.loadPosition,
															V("xs", "1"),
															pointloadFromLeft.ToString(this._linearUnit),
															anchorMaxProofs.V_cp.Index + 1),
																(double)proofETAD.MaxProofs.V_cp.Beta_V_cp < ProgramProperties.MaxStressUtilization);

				if (proofETAD.MaxProofs.V_cp.Beta_V_cp > ProgramProperties.MaxStressUtilization)
				{
					PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
												string.Format("  </BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled),
														true, Color.Red);
				}


				PrintDescriptionLine(g, new List<string>()
										{
											 V("V","Rk,cp") + " " + _pointloadUnitSymbol,
												V(S("g"),"Mc"),
											     V("V","Rd,cp") + " " + _pointloadUnitSymbol,
													 V(_varName["Loads.Vd"].Name, _varName["Loads.Vd"].Index) + " " + _pointloadUnitSymbol,
														V(S("b"), "V")
										});

				PrintValueLine(g, new List<string>()
										{
											  proofETAD.MaxProofs.V_cp.VRk_cp.ToString(_pointloadUnit),
												proofETAD.MaxProofs.V_cp.GammaM_c.ToString("0.0"),
										           proofETAD.MaxProofs.V_cp.VRd_cp.ToString(_pointloadUnit),
													   proofETAD.MaxProofs.V_cp.VaEd.ToString(_pointloadUnit),
													       C(proofETAD.MaxProofs.V_cp.Beta_V_cp.ToString("0.##"), proofETAD.MaxProofs.V_cp.Beta_V_cp > ProgramProperties.MaxStressUtilization?"Red":"Black")
										});


				PageFrame.OutTextRow(false);
				PrintDescriptionLine(g, new List<string>()
										{
											 V(S("a"),"s,N(cp)"),
												V("k","5")

										});

				// K5 uses the format "#", which drops the fraction and prints nothing for zero.
				PrintValueLine(g, new List<string>()
										{
											 proofETAD.MaxProofs.V_cp.Alfa_sV.ToString("0.##"),
												proofETAD.MaxProofs.V_cp.K5.ToString("#")

										});

				PageFrame.OutTextRow(false);




			}
		}


		/// <summary>
		/// Prints the concrete edge check from the V_c entry. The whole block is skipped when the
		/// edge failure type is CalculatedReinforcement, because reinforcement is then handled by
		/// the reinforcement printer.
		/// </summary>
		private void PrintConcreteEdgeFailure(Graphics g)
		{
			var maxRail = _calculationService.SelectedRail;
			var anchorProofsTotal = ((IRailProofETAD)maxRail.Proof).AnchorProofTotal;

			var anchorMaxProofs = anchorProofsTotal.MaxLoadedAnchor;

			if (anchorMaxProofs.V_c != null && anchorMaxProofs.V_c.Proof is IAnchorProofETAD)
			{

				IAnchorProofETAD proofETAD = anchorMaxProofs.V_c.Proof as IAnchorProofETAD;

				if (Position.Material.ConcreteEdgeFailureType != EConcreteEdgeFailureType.CalculatedReinforcement)
				{
					PageFrame.OutTextRowf(g, B($"{ResultResource.ShearLoad} - {ResultResource.ConcreteEdgeFailure}"));

					Linear pointloadFromLeft = Linear.Create(((VALDEZO.Contracts.IDesignLoad)this.Position.Loads.Pointloads[0]).x[this._linearUnit] + proofETAD.MaxProofs.V_c.dx.Value(this._linearUnit), this._linearUnit);

					PageFrame.OutTextRowf(g, string.Format("{0}: {4}, {1} {2} = {3}",
															   ResultResource.mostUnfavourableAnchor,
															   ResultResource.loadPosition,
																V("xs", "1"),
																pointloadFromLeft.ToString(this._linearUnit),
																anchorMaxProofs.V_c.Index + 1),
																	(double)proofETAD.MaxProofs.V_c.Beta_V_c < ProgramProperties.MaxStressUtilization);

					if (proofETAD.MaxProofs.V_c.Beta_V_c > ProgramProperties.MaxStressUtilization)
					{
						PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
													string.Format("  </BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled),
															true, Color.Red);
					}


					PrintDescriptionLine(g, new List<string>()
										{
											 V("V","Rk,c") + " " + _pointloadUnitSymbol,
												V(S("g"),"Mc"),
											     V("V","Rd,c") + " " + _pointloadUnitSymbol,
													 V(_varName["Loads.Vd"].Name, _varName["Loads.Vd"].Index) + " " + _pointloadUnitSymbol,
														V(S("b"),"V")
										});

					PrintValueLine(g, new List<string>()
										{
											  proofETAD.MaxProofs.V_c.VRk_c.ToString(_pointloadUnit),
												proofETAD.MaxProofs.V_c.GammaM_c.ToString("0.0"),
										           proofETAD.MaxProofs.V_c.VRd_c.ToString(_pointloadUnit),
													   proofETAD.MaxProofs.V_c.VaEd.ToString(_pointloadUnit),
													       C(proofETAD.MaxProofs.V_c.Beta_V_c.ToString("0.##"), proofETAD.MaxProofs.V_c.Beta_V_c > ProgramProperties.MaxStressUtilization?"Red":"Black")
										});


					PageFrame.OutTextRow(false);
					// Two of these labels are products, alpha_p times psi_re,V and psi_re,V times
					// V0Rk,c; the values row computes those products rather than reading stored
					// fields.
					PrintDescriptionLine(g, new List<string>()
										{
											V(S("a"),"p") + "*" + V(S("y"),"re,V"),
												V("c","1,1") + " " + _linearUnitSymbol,
													V(S("y"),"re,V") + "*" + V("V0","Rk,c") + " " + _pointloadUnitSymbol,
														V("s","cr,V") + " " + _linearUnitSymbol,
															V(S("a"),"s,V"),
																 V("c","cr,V") + " " + _linearUnitSymbol,
																	V(S("a"),"c,V"),
																		V(S("a"),"h,V")
										});

					// The products are computed here. For example, Alfa_p = 2.5 and Psi_reV = 1.2
					// print as 3 with the "0.#" format. Psi_reV = 1.2 and V0Rk_c = 10 in the
					// point-load unit print as 12.
					PrintValueLine(g, new List<string>()
										{
												(proofETAD.MaxProofs.V_c.Alfa_p * proofETAD.MaxProofs.V_c.Psi_reV).ToString("0.#"),
													proofETAD.MaxProofs.V_c.c1_.ToString(_linearUnit),
														(proofETAD.MaxProofs.V_c.Psi_reV * proofETAD.MaxProofs.V_c.V0Rk_c.Value(_pointloadUnit)).ToString("0.##"),
														   proofETAD.MaxProofs.V_c.S_cr_V.ToString(_linearUnit),
															   proofETAD.MaxProofs.V_c.Alfa_sV.ToString("0.##"),
															       proofETAD.MaxProofs.V_c.C_cr_V.ToString(_linearUnit),
																	  proofETAD.MaxProofs.V_c.Alfa_cV.ToString("0.##"),
																		  proofETAD.MaxProofs.V_c.Alfa_hV.ToString("0.##")
										});

					PageFrame.OutTextRow(false);
				}
			}
		}


		/// <summary>
		/// Prints the edge check with a 90° load direction from the V_c_90 entry. Unlike
		/// PrintConcreteEdgeFailure it does not check the edge failure type, so it prints whenever
		/// the entry exists.
		/// </summary>
		private void PrintConcreteEdge90Failure(Graphics g)
		{
			var maxRail = _calculationService.SelectedRail;
			var anchorProofsTotal = ((IRailProofETAD)maxRail.Proof).AnchorProofTotal;

			var anchorMaxProofs = anchorProofsTotal.MaxLoadedAnchor;

			if (anchorMaxProofs.V_c_90 != null && anchorMaxProofs.V_c_90.Proof is IAnchorProofETAD)
			{

				IAnchorProofETAD proofETAD = anchorMaxProofs.V_c_90.Proof as IAnchorProofETAD;

				PageFrame.OutTextRowf(g, B($"{ResultResource.ShearLoad} - {ResultResource.ConcreteEdgeFailure} (V_c_90)"));

				Linear pointloadFromLeft = Linear.Create(((VALDEZO.Contracts.IDesignLoad)this.Position.Loads.Pointloads[0]).x[this._linearUnit] + proofETAD.MaxProofs.V_c_90.dx.Value(this._linearUnit), this._linearUnit);

				PageFrame.OutTextRowf(g, string.Format("{0}: {4}, {1} {2} = {3}",
														   ResultResource.mostUnfavourableAnchor,
														   ResultResource.loadPosition,
															V("xs", "1"),
															pointloadFromLeft.ToString(this._linearUnit),
															anchorMaxProofs.V_c_90.Index + 1),
																(double)proofETAD.MaxProofs.V_c_90.Beta_V_c < ProgramProperties.MaxStressUtilization);

				if (proofETAD.MaxProofs.V_c_90.Beta_V_c > ProgramProperties.MaxStressUtilization)
				{
					PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
												string.Format("  </BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled),
														true, Color.Red);
				}


				PrintDescriptionLine(g, new List<string>()
										{
											 V("V","Rk,c") + " " + _pointloadUnitSymbol,
												V(S("g"),"Mc"),
											     V("V","Rd,c") + " " + _pointloadUnitSymbol,
													 V(_varName["Loads.Vd"].Name, _varName["Loads.Vd"].Index) + " " + _pointloadUnitSymbol,
														V(S("b"),"V")
										});

				PrintValueLine(g, new List<string>()
										{
											  proofETAD.MaxProofs.V_c_90.VRk_c.ToString(_pointloadUnit),
												proofETAD.MaxProofs.V_c_90.GammaM_c.ToString("0.0"),
										           proofETAD.MaxProofs.V_c_90.VRd_c.ToString(_pointloadUnit),
													   proofETAD.MaxProofs.V_c_90.VaEd.ToString(_pointloadUnit),
													       C(proofETAD.MaxProofs.V_c_90.Beta_V_c.ToString("0.##"), proofETAD.MaxProofs.V_c_90.Beta_V_c > ProgramProperties.MaxStressUtilization?"Red":"Black")
										});


				PageFrame.OutTextRow(false);
				PrintDescriptionLine(g, new List<string>()
										{
											V(S("a"),"p") + "*" + V(S("y"),"re,V"),
												V("c","1,1") + " " + _linearUnitSymbol,
													V(S("y"),"re,V") + "*" + V("V0","Rk,c") + " " + _pointloadUnitSymbol,
														V("s","cr,V") + " " + _linearUnitSymbol,
															V(S("a"),"s,V"),
																 V("c","cr,V") + " " + _linearUnitSymbol,
																	V(S("a"),"c,V"),
																		V(S("a"),"h,V")
										});

				PrintValueLine(g, new List<string>()
										{
												(proofETAD.MaxProofs.V_c_90.Alfa_p * proofETAD.MaxProofs.V_c_90.Psi_reV).ToString("0.#"),
													proofETAD.MaxProofs.V_c_90.c1_.ToString(_linearUnit),
														(proofETAD.MaxProofs.V_c_90.Psi_reV * proofETAD.MaxProofs.V_c_90.V0Rk_c.Value(_pointloadUnit)).ToString("0.##"),
														   proofETAD.MaxProofs.V_c_90.S_cr_V.ToString(_linearUnit),
															   proofETAD.MaxProofs.V_c_90.Alfa_sV.ToString("0.##"),
															       proofETAD.MaxProofs.V_c_90.C_cr_V.ToString(_linearUnit),
																	  proofETAD.MaxProofs.V_c_90.Alfa_cV.ToString("0.##"),
																		  proofETAD.MaxProofs.V_c_90.Alfa_hV.ToString("0.##")
										});

				PageFrame.OutTextRow(false);
			}
		}



		/// <summary>
		/// Asks CheckPagination for 8 rows before the bold combined-loading heading and then marks
		/// the heading as printed for the rest of the current PrintCombinedLoading call.
		/// </summary>
		private void PrintCombinedHeader(Graphics g)
		{
			PageFrame.OutTextRow(false);
			this.CheckPagination(8);
			PageFrame.OutTextRowf(g, B($"{ResultResource.CombinedLoading}"));

			_isCombinedHeader = true;
		}

		/// <summary>
		/// Prints the tension-shear interaction for concrete. It first picks the governing formula
		/// for each of the three interactions (N_c with V_c, with V_c_90 and with V_cp) and keeps
		/// the largest governing value in beta. It then prints the tension part once, and finally
		/// only the shear part with the larger interaction value among V_c/V_c_90 and V_cp.
		/// </summary>
		private void PrintCombinedLoading(Graphics g)
		{
			var maxRail = _calculationService.SelectedRail;
			var anchorProofsTotal = ((IRailProofETAD)maxRail.Proof).AnchorProofTotal;
			var anchorMaxProofs = anchorProofsTotal.MaxLoadedAnchor;

			IAnchorProofETADTensionShearInteraction proof = null;



			//Declaration
			bool isNc_Vc = false;
			// For each interaction, exactly one of its two flags is set when that interaction
			// exists. The plain flag marks the linear sum and the "15" flag marks the power-1.5
			// form.
			bool isNc_Vc15 = false;

			bool isNc_Vcp = false;
			bool isNc_Vcp15 = false;

			bool isNc_Vc90 = false;
			bool isNc_Vc905 = false;

			// Stay 0.0 when the matching interaction is missing, which drives the branch choice
			// further below.
			double beta_Nc_Vc = 0.0;
			double beta_Nc_Vc90 = 0.0;
			double beta_Nc_Vcp = 0.0;

			// Overall governing utilization across all present interactions; it decides the pass
			// text, the red note and the colour of every interaction value.
			double beta = 0.0;




			// When the linear sum divided by 1.2 is below the power-1.5 sum, the linear form is
			// used, and beta takes the divided value while beta_Nc_Vc keeps the undivided sum. For
			// example, a divided sum of 0.9 against a power form of 0.85 selects the power form
			// and stores 0.85 in both beta_Nc_Vc and beta.
			if (anchorMaxProofs.Nc_Vc_Interaction != null)
			{
				proof = anchorMaxProofs.Nc_Vc_Interaction.Proof.getAs<IAnchorProofETAD>().MaxProofs.Nc_Vc_Interaction;

				if (proof.BetaNc_BetaVc_Div_1dot2 < proof.BetaNc15_BetaVc15)
				{
					beta_Nc_Vc = proof.BetaNc_BetaVc;
					isNc_Vc = true;
					beta = Math.Max(beta, proof.BetaNc_BetaVc_Div_1dot2);
				}
				else
				{
					beta_Nc_Vc = proof.BetaNc15_BetaVc15;
					isNc_Vc15 = true;
					beta = Math.Max(beta, beta_Nc_Vc);
				}
			}



			// Same selection for the 90° edge interaction; note that the flag for its power form
			// is named isNc_Vc905.
			if (anchorMaxProofs.Nc_Vc90_Interaction != null)
			{
				proof = anchorMaxProofs.Nc_Vc90_Interaction.Proof.getAs<IAnchorProofETAD>().MaxProofs.Nc_Vc90_Interaction;

				if (proof.BetaNc_BetaVc_Div_1dot2 < proof.BetaNc15_BetaVc15)
				{
					beta_Nc_Vc90 = proof.BetaNc_BetaVc;
					isNc_Vc90 = true;
					beta = Math.Max(beta, proof.BetaNc_BetaVc_Div_1dot2);
				}
				else
				{
					beta_Nc_Vc90 = proof.BetaNc15_BetaVc15;
					isNc_Vc905 = true;
					beta = Math.Max(beta, beta_Nc_Vc90);
				}
			}


			// Same selection for the pry-out interaction, using the Vcp-specific properties of the
			// proof.
			if (anchorMaxProofs.Nc_Vcp_Interaction != null)
			{
				proof = anchorMaxProofs.Nc_Vcp_Interaction.Proof.getAs<IAnchorProofETAD>().MaxProofs.Nc_Vcp_Interaction;

				if (proof.BetaNc_BetaVcp_Div_1dot2 < proof.BetaNc15_BetaVcp15)
				{
					beta_Nc_Vcp = proof.BetaNc_BetaVcp;
					isNc_Vcp = true;
					beta = Math.Max(beta, proof.BetaNc_BetaVcp_Div_1dot2);
				}
				else
				{
					beta_Nc_Vcp = proof.BetaNc15_BetaVcp15;
					isNc_Vcp15 = true;
					beta = Math.Max(beta, beta_Nc_Vcp);
				}
			}

			// The tension table for N_c is printed here, before the shear part. It appears only
			// when the N_c with V_c interaction exists and the edge failure type is not
			// CalculatedReinforcement.
			if (anchorMaxProofs.Nc_Vc_Interaction != null)
			{
				var proofETAD = anchorMaxProofs.Nc_Vc_Interaction.Proof as IAnchorProofETAD;

				if (Position.Material.ConcreteEdgeFailureType != EConcreteEdgeFailureType.CalculatedReinforcement)
				{
					// The first printed block prints the heading; blocks after it only call
					// CheckPagination with 7 rows.
					if (_isCombinedHeader == false)
						PrintCombinedHeader(g);
					else
						this.CheckPagination(7);


					// The load position comes from the N_c proof's dx, so the anchor line
					// describes the tension side of the interaction.
					Linear pointloadFromLeft = Linear.Create(((VALDEZO.Contracts.IDesignLoad)this.Position.Loads.Pointloads[0]).x[this._linearUnit] + proofETAD.MaxProofs.N_c.dx.Value(this._linearUnit), this._linearUnit);


					PageFrame.OutTextRowf(g, string.Format("{0}: {4}, {1} {2} = {3}",
														  ResultResource.mostUnfavourableAnchor,
														  ResultResource.loadPosition,
															V("xs", "1"),
															pointloadFromLeft.ToString(this._linearUnit),
															anchorMaxProofs.Nc_Vc_Interaction.Index + 1),
																beta < ProgramProperties.MaxStressUtilization);

					if (beta > ProgramProperties.MaxStressUtilization)
					{
						PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
													string.Format("  </BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled),
															true, Color.Red);
					}


					PrintDescriptionLine(g, new List<string>()
										{
											 V("N","Rk,c") + " " + _pointloadUnitSymbol,
												V(S("g"),"M,c"),
											     V("N","Rd,c") + " " + _pointloadUnitSymbol,
													 V(_varName["Loads.Nd"].Name, _varName["Loads.Nd"].Index) + " " + _pointloadUnitSymbol,
														V(S("b"),"N")
										});

					PrintValueLine(g, new List<string>()
										{
											  proofETAD.MaxProofs.N_c.NRk_c.ToString(_pointloadUnit),
												proofETAD.MaxProofs.N_c.GammaM_c.ToString("0.0"),
										           proofETAD.MaxProofs.N_c.NRd_c.ToString(_pointloadUnit),
													   proofETAD.MaxProofs.N_c.NaEd.ToString(_pointloadUnit),
													       proofETAD.MaxProofs.N_c.Beta_N_c.ToString("0.##")
										});


					PageFrame.OutTextRow(false);
					PrintDescriptionLine(g, new List<string>()
										{
											 V("N0","Rk,c") + " " + _pointloadUnitSymbol,
												V("S","cr,N") + " " + _linearUnitSymbol,
													V(S("a"),"s,N"),
														V("c","cr,N") + " " + _linearUnitSymbol,
															V(S("a"),"e,N"),
																V(S("a"),"c,N"),
																   V(S("y"),"re,N"),
																	  V(S("y"),"ucr,N")
										});

					PrintValueLine(g, new List<string>()
										{
										proofETAD.MaxProofs.N_c.N0Rk_c.ToString(_pointloadUnit),
												proofETAD.MaxProofs.N_c.S_cr_N.ToString(_linearUnit),
													proofETAD.MaxProofs.N_c.Alfa_sN.ToString("0.00"),
														proofETAD.MaxProofs.N_c.C_cr_N.ToString(_linearUnit),
															proofETAD.MaxProofs.N_c.Alfa_eN.ToString("0.00"),
																proofETAD.MaxProofs.N_c.Alfa_cN.ToString("0.00"),
																    proofETAD.MaxProofs.N_c.Psi_reN.ToString("0.00"),
																	    proofETAD.MaxProofs.N_c.Psi_ucr_N.ToString("0.0")
										});

					PageFrame.OutTextRow(false);
				}
			}


			// The edge branch runs when either edge interaction value exceeds the pry-out value.
			// When all three are equal, such as all 0.0 because none exist, the pry-out branch
			// runs and prints only OutTextRow(false) if V_cp is also missing.
			if (beta_Nc_Vc > beta_Nc_Vcp || beta_Nc_Vc90 > beta_Nc_Vcp)
			{
				// A tie between V_c and V_c_90 goes to the 90° branch.
				if (beta_Nc_Vc > beta_Nc_Vc90)
				{
					if (anchorMaxProofs.Nc_Vc_Interaction != null)
					{
						var proofETAD = anchorMaxProofs.Nc_Vc_Interaction.Proof as IAnchorProofETAD;

						if (Position.Material.ConcreteEdgeFailureType != EConcreteEdgeFailureType.CalculatedReinforcement)
						{
							if (_isCombinedHeader == false)
								PrintCombinedHeader(g);
							else
								this.CheckPagination(7);


							PrintDescriptionLine(g, new List<string>()
										{
												 V("V","Rk,c") + " " + _pointloadUnitSymbol,
													V(S("g"),"Mc"),
												     V("V","Rd,c") + " " + _pointloadUnitSymbol,
														 V(_varName["Loads.Vd"].Name, _varName["Loads.Vd"].Index) + " " + _pointloadUnitSymbol
										});

							PrintValueLine(g, new List<string>()
										{
												  proofETAD.MaxProofs.V_c.VRk_c.ToString(_pointloadUnit),
													proofETAD.MaxProofs.V_c.GammaM_c.ToString("0.0"),
											           proofETAD.MaxProofs.V_c.VRd_c.ToString(_pointloadUnit),
														   proofETAD.MaxProofs.V_c.VaEd.ToString(_pointloadUnit)
										});


							PageFrame.OutTextRow(false);
							PrintDescriptionLine(g, new List<string>()
										{
												V(S("a"),"p") + "*" + V(S("y"),"re,V"),
													V("c","1,1") + " " + _linearUnitSymbol,
														V(S("y"),"re,V") + "*" + V("V0","Rk,c") + " " + _pointloadUnitSymbol,
															V("s","cr,V") + " " + _linearUnitSymbol,
																V(S("a"),"s,V"),
																	 V("c","cr,V") + " " + _linearUnitSymbol,
																		V(S("a"),"c,V"),
																			V(S("a"),"h,V")
										});

							PrintValueLine(g, new List<string>()
										{
												(proofETAD.MaxProofs.V_c.Alfa_p * proofETAD.MaxProofs.V_c.Psi_reV).ToString("0.#"),
													proofETAD.MaxProofs.V_c.c1_.ToString(_linearUnit),
														(proofETAD.MaxProofs.V_c.Psi_reV * proofETAD.MaxProofs.V_c.V0Rk_c.Value(_pointloadUnit)).ToString("0.##"),
														   proofETAD.MaxProofs.V_c.S_cr_V.ToString(_linearUnit),
															   proofETAD.MaxProofs.V_c.Alfa_sV.ToString("0.##"),
															       proofETAD.MaxProofs.V_c.C_cr_V.ToString(_linearUnit),
																	  proofETAD.MaxProofs.V_c.Alfa_cV.ToString("0.##"),
																		  proofETAD.MaxProofs.V_c.Alfa_hV.ToString("0.##")
										});

							PageFrame.OutTextRow(false);


							// The labels for the interaction row: the two single utilizations and
							// then the sum form whose flag was set during selection.
							var interaction1 = new List<string>();

							interaction1.Add(V(S("b"), "N"));
							interaction1.Add(V(S("b"), "V"));

							if (isNc_Vc)
							{
								interaction1.Add(V(S("b"), "N") + " + " + V(S("b"), "V"));
							}

							if (isNc_Vc15)
							{
								interaction1.Add(V(S("b"), "N") + T("1,5") + " + " + V(S("b"), "V") + T("1,5"));
							}


							PrintDescriptionLine(g, interaction1);

							var interaction2 = new List<string>();

							// Only the combined value is coloured; the single utilizations print
							// without C.
							interaction2.Add(proofETAD.MaxProofs.N_c.Beta_N_c.ToString("0.##"));
							interaction2.Add(proofETAD.MaxProofs.V_c.Beta_V_c.ToString("0.##"));

							if (isNc_Vc)
							{
								interaction2.Add(C(proofETAD.MaxProofs.Nc_Vc_Interaction.BetaNc_BetaVc.ToString("0.00"), beta > ProgramProperties.MaxStressUtilization ? "Red" : "Black"));
							}

							if (isNc_Vc15)
							{
								interaction2.Add(C(proofETAD.MaxProofs.Nc_Vc_Interaction.BetaNc15_BetaVc15.ToString("0.00"), beta > ProgramProperties.MaxStressUtilization ? "Red" : "Black"));
							}

							PrintValueLine(g, interaction2);

							PageFrame.OutTextRow(false);
						}

					}

				}
				else
				{
					if (anchorMaxProofs.Nc_Vc90_Interaction != null)
					{
						var proofETAD = anchorMaxProofs.Nc_Vc90_Interaction.Proof as IAnchorProofETAD;

						if (Position.Material.ConcreteEdgeFailureType != EConcreteEdgeFailureType.CalculatedReinforcement)
						{
							if (_isCombinedHeader == false)
								PrintCombinedHeader(g);
							else
								this.CheckPagination(7);


							// The anchor line is printed here only when there is no N_c with V_c
							// interaction, because that block above would already have printed the
							// anchor line for the tension side.
							if (anchorMaxProofs.Nc_Vc_Interaction == null)
							{
								Linear pointloadFromLeft = Linear.Create(((VALDEZO.Contracts.IDesignLoad)this.Position.Loads.Pointloads[0]).x[this._linearUnit] + proofETAD.MaxProofs.Nc_Vc90_Interaction.dx.Value(this._linearUnit), this._linearUnit);

								PageFrame.OutTextRowf(g, string.Format("{0}: {4}, {1} {2} = {3}",
															  ResultResource.mostUnfavourableAnchor,
															  ResultResource.loadPosition,
																V("xs", "1"),
																pointloadFromLeft.ToString(this._linearUnit),
																anchorMaxProofs.Nc_Vc90_Interaction.Index + 1),
																	beta < ProgramProperties.MaxStressUtilization);

								if (beta > ProgramProperties.MaxStressUtilization)
								{
									PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
																string.Format("  </BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled),
																		true, Color.Red);
								}
							}
							PrintDescriptionLine(g, new List<string>()
										{
											 V("V","Rk,c") + " " + _pointloadUnitSymbol,
												V(S("g"),"Mc"),
											     V("V","Rd,c") + " " + _pointloadUnitSymbol,
													 V(_varName["Loads.Vd"].Name, _varName["Loads.Vd"].Index) + " " + _pointloadUnitSymbol
										});

							// The 90° values are read from the interaction's ShearAnchorProof
							// rather than from MaxProofs.V_c, which belongs to the ordinary edge
							// check.
							PrintValueLine(g, new List<string>()
										{
											  proofETAD.MaxProofs.Nc_Vc90_Interaction.ShearAnchorProof.VRk_c.ToString(_pointloadUnit),
												proofETAD.MaxProofs.Nc_Vc90_Interaction.ShearAnchorProof.GammaM_c.ToString("0.0"),
										           proofETAD.MaxProofs.Nc_Vc90_Interaction.ShearAnchorProof.VRd_c.ToString(_pointloadUnit),
													   proofETAD.MaxProofs.Nc_Vc90_Interaction.ShearAnchorProof.VaEd.ToString(_pointloadUnit)
										});


							PageFrame.OutTextRow(false);
							PrintDescriptionLine(g, new List<string>()
										{
											V(S("a"),"p") + "*" + V(S("y"),"re,V"),
												V("c","1,1") + " " + _linearUnitSymbol,
													V(S("y"),"re,V") + "*" + V("V0","Rk,c") + " " + _pointloadUnitSymbol,
														V("s","cr,V") + " " + _linearUnitSymbol,
															V(S("a"),"s,V"),
																 V("c","cr,V") + " " + _linearUnitSymbol,
																	V(S("a"),"c,V"),
																		V(S("a"),"h,V")
										});

							PrintValueLine(g, new List<string>()
										{
												(proofETAD.MaxProofs.Nc_Vc90_Interaction.ShearAnchorProof.Alfa_p * proofETAD.MaxProofs.Nc_Vc90_Interaction.ShearAnchorProof.Psi_reV).ToString("0.#"),
													proofETAD.MaxProofs.Nc_Vc90_Interaction.ShearAnchorProof.c1_.ToString(_linearUnit),
														(proofETAD.MaxProofs.Nc_Vc90_Interaction.ShearAnchorProof.Psi_reV * proofETAD.MaxProofs.Nc_Vc90_Interaction.ShearAnchorProof.V0Rk_c.Value(_pointloadUnit)).ToString("0.##"),
														   proofETAD.MaxProofs.Nc_Vc90_Interaction.ShearAnchorProof.S_cr_V.ToString(_linearUnit),
															   proofETAD.MaxProofs.Nc_Vc90_Interaction.ShearAnchorProof.Alfa_sV.ToString("0.##"),
															       proofETAD.MaxProofs.Nc_Vc90_Interaction.ShearAnchorProof.C_cr_V.ToString(_linearUnit),
																	  proofETAD.MaxProofs.Nc_Vc90_Interaction.ShearAnchorProof.Alfa_cV.ToString("0.##"),
																		  proofETAD.MaxProofs.Nc_Vc90_Interaction.ShearAnchorProof.Alfa_hV.ToString("0.##")
										});
							PageFrame.OutTextRow(false);



							var interaction1 = new List<string>();
							interaction1.Add(V(S("b"), "N"));
							interaction1.Add(V(S("b"), "V"));

							if (isNc_Vc90)
							{
								interaction1.Add(V(S("b"), "N") + " + " + V(S("b"), "V90"));
							}

							if (isNc_Vc905)
							{
								interaction1.Add(V(S("b"), "N") + T("1,5") + " + " + V(S("b"), "V90") + T("1,5"));
							}

							PrintDescriptionLine(g, interaction1);


							var interaction2 = new List<string>();
							// Single utilizations are taken from the interaction's own tension and
							// shear proofs, so they match the combined value printed next to them.
							interaction2.Add(proofETAD.MaxProofs.Nc_Vc90_Interaction.TensionAnchorProof.Beta_N_c.ToString("0.##"));
							interaction2.Add(proofETAD.MaxProofs.Nc_Vc90_Interaction.ShearAnchorProof.Beta_V_c.ToString("0.##"));

							if (isNc_Vc90)
							{
								interaction2.Add(C(proofETAD.MaxProofs.Nc_Vc90_Interaction.BetaNc_BetaVc.ToString("0.00"), beta > ProgramProperties.MaxStressUtilization ? "Red" : "Black"));
							}

							if (isNc_Vc905)
							{
								interaction2.Add(C(proofETAD.MaxProofs.Nc_Vc90_Interaction.BetaNc15_BetaVc15.ToString("0.00"), beta > ProgramProperties.MaxStressUtilization ? "Red" : "Black"));
							}

							PrintValueLine(g, interaction2);

							PageFrame.OutTextRow(false);
						}

					}
				}
			}
			else
			{
				// The pry-out block does not test the edge failure type, so it prints even for
				// CalculatedReinforcement.
				if (anchorMaxProofs.Nc_Vcp_Interaction != null)
				{
					var proofETAD = anchorMaxProofs.Nc_Vcp_Interaction.Proof as IAnchorProofETAD;

					// This block asks CheckPagination for 8 rows instead of 7 after the heading,
					// one more than the edge blocks.
					if (_isCombinedHeader == false)
						PrintCombinedHeader(g);
					else
						this.CheckPagination(8);

					Linear pointloadFromLeft = Linear.Create(((VALDEZO.Contracts.IDesignLoad)this.Position.Loads.Pointloads[0]).x[this._linearUnit] + proofETAD.MaxProofs.N_c.dx.Value(this._linearUnit), this._linearUnit);

					PageFrame.OutTextRowf(g, string.Format("{0}: {4}, {1} {2} = {3}",
													   ResultResource.mostUnfavourableAnchor,
													   ResultResource.loadPosition,
														V("xs", "1"),
														pointloadFromLeft.ToString(this._linearUnit),
														anchorMaxProofs.Nc_Vcp_Interaction.Index + 1),
															beta < ProgramProperties.MaxStressUtilization);

					if (beta > ProgramProperties.MaxStressUtilization)
					{
						PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
													string.Format("  </BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled),
															true, Color.Red);
					}

					// Lists the pry-out resistances and the acting shear load; the pry-out factor
					// k5 and NRk,c are printed in the next table.
					var pullout = new List<string>()
										{
											 V("V","Rk,cp") + " " + _pointloadUnitSymbol,
												V(S("g"),"Mcp"),
											     V("V","Rd,cp") + " " + _pointloadUnitSymbol,
													 V(_varName["Loads.Vd"].Name, _varName["Loads.Vd"].Index) + " " + _pointloadUnitSymbol
										};

					PrintDescriptionLine(g, pullout);

					var pulloutvalues = new List<string>()
										{
											  proofETAD.MaxProofs.V_cp.VRk_cp.ToString(_pointloadUnit),
												proofETAD.MaxProofs.V_cp.GammaM_cp.ToString("0.0"),
										           proofETAD.MaxProofs.V_cp.VRd_cp.ToString(_pointloadUnit),
													   proofETAD.MaxProofs.V_cp.VaEd.ToString(_pointloadUnit)
										};

					PrintValueLine(g, pulloutvalues);



					PageFrame.OutTextRow(false);

					// Shows k5 together with NRk,c of the cone check.
					PrintDescriptionLine(g, new List<string>()
										{
												V("K","5"), V("N","Rk,c") + " " + _pointloadUnitSymbol
										});

					PrintValueLine(g, new List<string>()
										{
												  proofETAD.MaxProofs.V_cp.K5.ToString("0.#"), proofETAD.MaxProofs.N_c.NRk_c.ToString(_pointloadUnit)

										});


					PageFrame.OutTextRow(false);


					var interaction1 = new List<string>();
					interaction1.Add(V(S("b"), "N"));
					interaction1.Add(V(S("b"), "V"));

					if (isNc_Vcp)
					{
						interaction1.Add(V(S("b"), "N") + " + " + V(S("b"), "V"));
					}

					if (isNc_Vcp15)
					{
						interaction1.Add(V(S("b"), "N") + T("1,5") + " + " + V(S("b"), "V") + T("1,5"));
					}

					PrintDescriptionLine(g, interaction1);


					var interaction2 = new List<string>();
					interaction2.Add(proofETAD.MaxProofs.N_c.Beta_N_c.ToString("0.##"));
					interaction2.Add(proofETAD.MaxProofs.V_cp.Beta_V_cp.ToString("0.##"));

					if (isNc_Vcp)
					{
						interaction2.Add(C(proofETAD.MaxProofs.Nc_Vcp_Interaction.BetaNc_BetaVcp.ToString("0.00"), beta > ProgramProperties.MaxStressUtilization ? "Red" : "Black"));
					}

					if (isNc_Vcp15)
					{
						interaction2.Add(C(proofETAD.MaxProofs.Nc_Vcp_Interaction.BetaNc15_BetaVcp15.ToString("0.00"), beta > ProgramProperties.MaxStressUtilization ? "Red" : "Black"));
					}

					PrintValueLine(g, interaction2);
				}

				// Runs on the pry-out side even when no pry-out interaction exists, so that case
				// still writes OutTextRow(false).
				PageFrame.OutTextRow(false);
			}
			// Reset so the next report prints the combined-loading heading again.
			_isCombinedHeader = false;
		}


		/// <summary>
		/// Prints three screw checks: tension, shear, and, for fixings without a stand-off, the
		/// tension-shear interaction. Each check first looks up the load case in which that check
		/// is highest for the selected bolt and then prints the proof of that load case. The three
		/// blocks can therefore show different load cases.
		/// </summary>
		private void PrintSteelProofs(Graphics g)
		{
			// Cast with as, so a bolt proof total of another type yields null and the next line
			// throws.
			var boltProofsTotal = _calculationService.BoltProofTotal as IBoltProofTotalETAD;

			var boltProof = boltProofsTotal.SelectedBoltProof;

			if (boltProof != null)
			{
				this.CheckPagination(12);

				PageFrame.OutTextRowf(g, B($"{ResultResource.SpecialScrew}"));

				// The returned index selects an entry of BoltProofsPerLoad and is printed
				// one-based, so index 2 appears as screw 3.
				var maxBetaNss = boltProofsTotal.GetMaxBeta_Nss_BoltIndex(boltProof.Bolt);
				// boltProof is replaced by the proof of that load case, and the later look-ups
				// pass its Bolt.
				boltProof = boltProofsTotal.BoltProofsPerLoad[maxBetaNss].GetBoltProof(boltProof.Bolt);


				PageFrame.OutTextRowf(g, $"{ResultResource.maxScrewTensionLoad}: {ResultResource.Screw} {maxBetaNss + 1}",
																				(double)boltProof.BetaNd_s < ProgramProperties.MaxStressUtilization);


				if ((double)boltProof.BetaNd_s > ProgramProperties.MaxStressUtilization)
				{
					PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
												$"    </BOLD/{ResultResource.ProofOfTheBoltIsNotFulfilled}/>",
														true, Color.Red);
				}

				PrintDescriptionLine(g, new List<string>()
										{
											 V("N","Rk,s,s") + " " + _pointloadUnitSymbol,
												V(S("g"),"Ms"),
											     V("N","Rd,s,s") + " " + _pointloadUnitSymbol,
													 V(_varName["Loads.Nd"].Name, _varName["Loads.Nd"].Index) + " " + _pointloadUnitSymbol,
														V(S("b"),"N")
										});

				PrintValueLine(g, new List<string>()
										{
									  boltProof.Bolt.ValuesAs<IBoltValuesETA>().NRkss.ToString(_pointloadUnit),
											boltProof.Bolt.ValuesAs<IBoltValuesETA>().GammaNMss.ToString("0.00"),
										       boltProof.NRdss.ToString(_pointloadUnit),
												   boltProof.Nd.ToString(_pointloadUnit),
													       C(boltProof.BetaNd_s.ToString("0.00"), boltProof.BetaNd_s > ProgramProperties.MaxStressUtilization ? "Red" : "Black")
										});


				PageFrame.OutTextRow(false);

				maxBetaNss = boltProofsTotal.GetMaxBeta_Vss_BoltIndex(boltProof.Bolt);
				boltProof = boltProofsTotal.BoltProofsPerLoad[maxBetaNss].GetBoltProof(boltProof.Bolt);

				// The heading text depends on whether the fixing is a stand-off fixing, with or
				// without lever arm.
				PageFrame.OutTextRowf(g, $"{(Position.Bolt.IsStandOffFixing ? ResultResource.MaximumShearLoadWithLeverArmBolt : ResultResource.MaximumShearLoadWithoutLeverArmBolt)}: {ResultResource.Screw} {maxBetaNss + 1}",
																						(double)boltProof.BetaVd_s < ProgramProperties.MaxStressUtilization);

				if ((double)boltProof.BetaVd_s > ProgramProperties.MaxStressUtilization)
				{
					PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
												$"    </BOLD/{ResultResource.ProofOfTheBoltIsNotFulfilled}/>",
														true, Color.Red);
				}
				// Without a stand-off the shear table has five columns; with one it adds the
				// moment resistances M0Rk,s and MRk,s,s.
				if (Position.Bolt.IsStandOffFixing == false)
				{
					PrintDescriptionLine(g, new List<string>()
										{
											 V("V","Rk,s,s") + " " + _pointloadUnitSymbol,
												V(S("g"),"Ms"),
											     V("V","Rd,s,s") + " " + _pointloadUnitSymbol,
													 V(_varName["Loads.Vd"].Name, _varName["Loads.Vd"].Index) + " " + _pointloadUnitSymbol,
														V(S("b"),"V")
										});

					PrintValueLine(g, new List<string>()
										{
									  boltProof.Bolt.ValuesAs<IBoltValuesETA>().VRkss.ToString(_pointloadUnit),
											boltProof.Bolt.ValuesAs<IBoltValuesETA>().GammaMss.ToString("0.00"),
										       boltProof.VRdss.ToString(_pointloadUnit),
												   boltProof.Vd.ToString(_pointloadUnit),
													       C(boltProof.BetaVd_s.ToString("0.##"), boltProof.BetaVd_s > ProgramProperties.MaxStressUtilization ? "Red" : "Black")
										});
				}
				else
				{
					// The fourth label holds both the partial factor and VRd,s,s, separated by
					// spaces, and is followed by an empty entry. The seven labels therefore still
					// use seven tab columns and stay aligned with the seven values below.
					PrintDescriptionLine(g, new List<string>()
										{
											 V("V","Rk,s,s") + " " + _pointloadUnitSymbol,
												V("M","0Rk,s") + " " + _pointMomentUnitSymbol,
													V("M","Rk,s,s") + " " + _pointMomentUnitSymbol,
														V(S("g"),"Ms") + "           " +V("V","Rd,s,s") + " " + _pointloadUnitSymbol,
															"",
																 V(_varName["Loads.Vd"].Name, _varName["Loads.Vd"].Index) + " " + _pointloadUnitSymbol,
																	V(S("b"),"V")
										});

					PrintValueLine(g, new List<string>()
										{
									  boltProof.Bolt.ValuesAs<IBoltValuesETA>().VRkss.ToString(_pointloadUnit),
											boltProof.Bolt.ValuesAs<IBoltValuesETA>().M0Rks.ToString(_pointMomentUnit),
												boltProof.MRkss.ToString(_pointMomentUnit),
											       boltProof.Bolt.ValuesAs<IBoltValuesETA>().GammaMss.ToString("0.00"),
													   boltProof.VRdss.ToString(_pointloadUnit),
														   boltProof.Vd.ToString(_pointloadUnit),
															       C(boltProof.BetaVd_s.ToString("0.##"), boltProof.BetaVd_s > ProgramProperties.MaxStressUtilization ? "Red" : "Black")
										});
				}

				// The interaction check is printed only for fixings without a stand-off.
				if (Position.Bolt.IsStandOffFixing == false)
				{
					PageFrame.OutTextRow(false);

					// The interaction index again selects the load case, and its proof supplies
					// all five values of the following row.
					maxBetaNss = boltProofsTotal.GetMaxBeta_Nss_Vss_Interaction_BoltIndex(boltProof.Bolt);
					boltProof = boltProofsTotal.BoltProofsPerLoad[maxBetaNss].GetBoltProof(boltProof.Bolt);

					PageFrame.OutTextRowf(g, $"{ResultResource.CombinedLoading}, {ResultResource.mostUnfavourableScrew}: {maxBetaNss + 1}",
																						(double)boltProof.BetaNds2_BetaVds2 < ProgramProperties.MaxStressUtilization);

					if ((double)boltProof.BetaNds2_BetaVds2 > ProgramProperties.MaxStressUtilization)
					{
						PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
													$"    </BOLD/{ResultResource.ProofOfTheBoltIsNotFulfilled}/>",
															true, Color.Red);
					}


					PrintDescriptionLine(g, new List<string>()
										{
											 V("N","Ed") + " " + _pointloadUnitSymbol,
												V(S("b"),"N"),
													V(_varName["Loads.Vd"].Name, _varName["Loads.Vd"].Index) + " " + _pointloadUnitSymbol,
														V(S("b"),"V"),
															V(S("b"),"N") + T("2") + "+" + V(S("b"),"V") + T("2")

										});

					PrintValueLine(g, new List<string>()
										{
										     boltProof.Nd.ToString(_pointloadUnit),
												boltProof.BetaNd_s.ToString("0.00"),
													boltProof.Vd.ToString(_pointloadUnit),
													   boltProof.BetaVd_s.ToString("0.##"),
													       C(boltProof.BetaNds2_BetaVds2.ToString("0.##"), boltProof.BetaNds2_BetaVds2 > ProgramProperties.MaxStressUtilization ? "Red" : "Black")
										});
				}
			}
		}

		/// <summary>
		/// Prints the channel checks. The lip checks for the selected bolt's diameter come first,
		/// with bolt-distance warnings, followed by the bending check of the decisive span, the
		/// anchor-to-channel connection checks, and, for fatigue loading, the lip fatigue check.
		/// The proofs are read from the selected rail's proof, which must be an IRailProofETAD.
		/// </summary>
		private void PrintChannelProofs(Graphics g)
		{
			IBendingResistanceChannelProofETAD channelProof;

			ILocalFlexureOfLipsProofTotalETAD channelProofsTotal = ((IRailProofETAD)_calculationService.SelectedRail.Proof).LocalFlexureOfLipsProofTotal;

			// The lip proofs are filtered by the selected bolt's geometric diameter; an empty list
			// skips the whole lip section.
			var localFlexureOfLipsProofs = channelProofsTotal.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);


			//If lips of the rail
			if (localFlexureOfLipsProofs.Count > 0)
			{
				PageFrame.OutTextRow(false);
				PageFrame.OutTextRow(false);
				this.CheckPagination(12);
				PageFrame.OutTextRowf(g, B($"{ResultResource.AnchorChannel}, {ResultResource.ChannelLips}"));

				// Each of the three lip checks picks its own index from the proof total, and that
				// index addresses localFlexureOfLipsProofs directly.
				int maxBetaNRdIndex = channelProofsTotal.GetMaxBeta_Nsl_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);

				var localFlexureOfLipsProofNRd = localFlexureOfLipsProofs[maxBetaNRdIndex];

				PageFrame.OutTextRowf(g, $"{ResultResource.maxScrewTensionLoad}: {ResultResource.Screw} {maxBetaNRdIndex + 1}",
																				(double)localFlexureOfLipsProofNRd.BetaNRd_s_l < ProgramProperties.MaxStressUtilization);

				if ((double)localFlexureOfLipsProofNRd.BetaNRd_s_l > ProgramProperties.MaxStressUtilization)
				{
					PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
												$"    </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>",
														true, Color.Red);
				}

				PrintDescriptionLine(g, new List<string>()
										{
											 V("N","Rk,s,l") + " " + _pointloadUnitSymbol,
												V(S("g"),"Ms"),
											     V("N","Rd,s,l") + " " + _pointloadUnitSymbol,
													 V(_varName["Loads.Nd"].Name, _varName["Loads.Nd"].Index) + " " + _pointloadUnitSymbol,
														V(S("b"),"N")
										});

				PrintValueLine(g, new List<string>()
										{
									  localFlexureOfLipsProofNRd.NRk_s_l.ToString(_pointloadUnit),
											localFlexureOfLipsProofNRd.GammaMs_l.ToString("0.0"),
										       localFlexureOfLipsProofNRd.NRd_s_l.ToString(_pointloadUnit),
											          localFlexureOfLipsProofNRd.Nd.ToString(_pointloadUnit),
													      C(localFlexureOfLipsProofNRd.BetaNRd_s_l.ToString("0.##"), localFlexureOfLipsProofNRd.BetaNRd_s_l > ProgramProperties.MaxStressUtilization ? "Red" : "Black")
										});
				PageFrame.OutTextRow(false);




				// The variable name keeps NRd from the tension check but now holds the index with
				// the highest shear utilization.
				maxBetaNRdIndex = channelProofsTotal.GetMaxBeta_Vsl_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);

				localFlexureOfLipsProofNRd = localFlexureOfLipsProofs[maxBetaNRdIndex];

				PageFrame.OutTextRowf(g, $"{ResultResource.MaximumShearLoadWithoutLeverArmBolt}: {ResultResource.Screw} {maxBetaNRdIndex + 1}",
																				(double)localFlexureOfLipsProofNRd.BetaVRd_s_l < ProgramProperties.MaxStressUtilization);

				if ((double)localFlexureOfLipsProofNRd.BetaVRd_s_l > ProgramProperties.MaxStressUtilization)
				{
					PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
												$"    </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>",
														true, Color.Red);
				}

				PrintDescriptionLine(g, new List<string>()
										{
											 V("V","Rk,s,l") + " " + _pointloadUnitSymbol,
												V(S("g"),"Ms"),
											     V("V","Rd,s,l") + " " + _pointloadUnitSymbol,
													 V(_varName["Loads.Vd"].Name, _varName["Loads.Vd"].Index) + " " + _pointloadUnitSymbol,
														V(S("b"),"V")
										});

				PrintValueLine(g, new List<string>()
										{
									  localFlexureOfLipsProofNRd.VRk_s_l.ToString(_pointloadUnit),
											localFlexureOfLipsProofNRd.GammaMs_l.ToString("0.0"),
										       localFlexureOfLipsProofNRd.VRd_s_l.ToString(_pointloadUnit),
											          localFlexureOfLipsProofNRd.Vd.ToString(_pointloadUnit),
													      C(localFlexureOfLipsProofNRd.BetaVRd_s_l.ToString("0.##"), localFlexureOfLipsProofNRd.BetaVRd_s_l > ProgramProperties.MaxStressUtilization ? "Red" : "Black")
										});
				PageFrame.OutTextRow(false);


				// The interaction value inter_s_l decides both the pass flag and the red note.
				maxBetaNRdIndex = channelProofsTotal.GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);

				localFlexureOfLipsProofNRd = localFlexureOfLipsProofs[maxBetaNRdIndex];

				PageFrame.OutTextRowf(g, $"{ResultResource.CombinedLoading}, {ResultResource.mostUnfavourableScrew}: {maxBetaNRdIndex + 1}",
																				(double)localFlexureOfLipsProofNRd.inter_s_l < ProgramProperties.MaxStressUtilization);

				if ((double)localFlexureOfLipsProofNRd.inter_s_l > ProgramProperties.MaxStressUtilization)
				{
					PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
												$"    </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>",
														true, Color.Red);
				}


				PrintDescriptionLine(g, new List<string>()
										{
											 V(_varName["Loads.Nd"].Name, _varName["Loads.Nd"].Index) + " " + _pointloadUnitSymbol,
												V(S("b"),"N"),
													V(_varName["Loads.Vd"].Name, _varName["Loads.Vd"].Index) + " " + _pointloadUnitSymbol,
														V(S("b"),"V"),
															V(S("b"),"N") + T("2") + "+" + V(S("b"),"V") + T("2")

										});

				PrintValueLine(g, new List<string>()
										{
										     localFlexureOfLipsProofNRd.Nd.ToString(_pointloadUnit),
												localFlexureOfLipsProofNRd.BetaNRd_s_l.ToString("0.##"),
													localFlexureOfLipsProofNRd.Vd.ToString(_pointloadUnit),
													localFlexureOfLipsProofNRd.BetaVRd_s_l.ToString("0.00"),
													       C(localFlexureOfLipsProofNRd.inter_s_l.ToString("0.##"), localFlexureOfLipsProofNRd.inter_s_l > ProgramProperties.MaxStressUtilization ? "Red" : "Black")
										});
				PageFrame.OutTextRow(false);




				//Check if the minimum distance was reached.

				int count = 0;

				// The first pass counts the lip proofs that fail the bolt-distance check, and the
				// count is passed to CheckPagination before any warning is printed.
				for (int pos = 0; pos < localFlexureOfLipsProofs.Count; pos++)
				{
					localFlexureOfLipsProofNRd = localFlexureOfLipsProofs[pos];

					if (localFlexureOfLipsProofNRd.IsBoltDistanceSuccessful == false)
						count++;

				}

				this.CheckPagination(count);

				for (int pos = 0; pos < localFlexureOfLipsProofs.Count; pos++)
				{
					localFlexureOfLipsProofNRd = localFlexureOfLipsProofs[pos];

					if (localFlexureOfLipsProofNRd.IsBoltDistanceSuccessful == false)
					{
						// Each failing proof can print up to two red lines, one when the left
						// spacing s_sl and one when the right spacing s_sr is below min_s_s. The
						// comparison uses _linearUnit values, and the line starts with the
						// one-based load number.
						if (localFlexureOfLipsProofNRd.s_sl.Value(this._linearUnit) < localFlexureOfLipsProofNRd.min_s_s.Value(this._linearUnit))
						{
							PageFrame.OutTextRowf(g, C($"{pos + 1}. {ResultResource.Load} s_sl = {localFlexureOfLipsProofNRd.s_sl.ToString(this._linearUnit)} < {localFlexureOfLipsProofNRd.min_s_s.ToString(this._linearUnit)} = min_s_s", "Red"));
						}

						if (localFlexureOfLipsProofNRd.s_sr.Value(this._linearUnit) < localFlexureOfLipsProofNRd.min_s_s.Value(this._linearUnit))
						{
							PageFrame.OutTextRowf(g, C($"{pos + 1}. {ResultResource.Load} s_sr = {localFlexureOfLipsProofNRd.s_sr.ToString(this._linearUnit)} < {localFlexureOfLipsProofNRd.min_s_s.ToString(this._linearUnit)} = min_s_s", "Red"));
						}
					}
				}
			}


			//GRAPH: the decisive field graph with the bending line
			PageFrame.OutTextRow(false);
			// The bending proof names the decisive field between two neighbouring anchors.
			channelProof = ((IRailProofETAD)_calculationService.SelectedRail.Proof).BendingResistance;


            // Anchors[field] and Anchors[field + 1] are read, so field must be below the anchor
            // count minus one.
            int field = channelProof.Field;


			double x1 = _calculationService.SelectedRail.Anchors[field].x.Value(this._linearUnit);
			double x2 = _calculationService.SelectedRail.Anchors[field + 1].x.Value(this._linearUnit);




			// Requests three rows per point load plus five before the bending heading, as an upper
			// bound because only loads inside the span are listed.
			this.CheckPagination((Position.Loads.Pointloads.Count * 3) + 5);




			PageFrame.OutTextRowf(g, B($"{ResultResource.ChannelBending}"));

			// The span is named by one-based anchor numbers, so field 0 prints anchors 1 and 2.
			PageFrame.OutTextRowf(g, $"{ResultResource.DecisiveSpanBetween} {ResultResource.Anchor} {field + 1} {GeneralResource.And} {ResultResource.Anchor} {field + 2}",
			   channelProof.IsSuccessful);

			if (channelProof.IsSuccessful == false)
			{
				PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
										$"    </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>",
												true, Color.Red);
			}

			foreach (IDesignLoad variableload in Position.Loads.Pointloads)
			{
				// A load is listed when its position shifted by the proof's dx lies within the
				// span, bounds included. For example, with anchors at 100 and 350, a load at 180
				// with dx = 20 sits at 200 and is printed with position 200.
				if (variableload.x[this._linearUnit] + channelProof.dx.Value(this._linearUnit) >= x1 && variableload.x[this._linearUnit] + channelProof.dx.Value(this._linearUnit) <= x2)
				{
					PageFrame.OutTextRow(false);

					// The one-based index of the load in the position's list is appended to the
					// load label's index after a comma.
					int index = Position.Loads.Pointloads.IndexOf(variableload) + 1;

					PrintDescriptionLine(g, new List<string>()
										{
											 V(_varName["Loads.Nd"].Name, _varName["Loads.Nd"].Index + "," +index.ToString()) + " " + _pointloadUnitSymbol,
												$"{ResultResource.loadPosition} {_linearUnitSymbol}"

										});
					PrintValueLine(g, new List<string>()
										{
											variableload.Nd[this._pointloadUnit].ToString("0.##"),
												(variableload.x[this._linearUnit] + channelProof.dx.Value(this._linearUnit)).ToString("0.##")
										});
				}
			}

			PageFrame.OutTextRow(false);

			// Moments in this table are always shown in Nm, whatever the main units are, using the
			// measurement service's format for Nm.
			PrintDescriptionLine(g, new List<string>()
										{
											 V("M","Ed")+" [Nm]",
												V("M","Rk,s,flex")+" [Nm]",
												    V(S("g"),"Ms,flex"),
													   V("M","Rd,s,flex")+" [Nm]",
														   V(S("b"),"flex")
										});

			PrintValueLine(g, new List<string>()
										{
									channelProof.maxMEd.Value(PointMoment.Nm).ToString(MeasurementService.Format(PointMoment.Nm)),
														channelProof.MRk_s_flex.Value(PointMoment.Nm).ToString(MeasurementService.Format(PointMoment.Nm)),
											channelProof.Gamma_Ms_flex.ToString("#0.##"),
												channelProof.MRd_s_flex.Value(PointMoment.Nm).ToString(MeasurementService.Format(PointMoment.Nm)),
															 C(channelProof.BetaM_flex.ToString("0.##"), channelProof.BetaM_flex > ProgramProperties.MaxStressUtilization ? "Red" : "Black")
										});
			PageFrame.OutTextRow(false);


			//maximum anchor load
			var anchorProofsTotal = ((IRailProofETAD)_calculationService.SelectedRail.Proof).AnchorProofTotal;
			// The connection between anchor and channel is checked for tension, shear and their
			// interaction, each from its own decisive anchor.
			IAnchorMaxProofsETADTotal anchorMaxProofs = anchorProofsTotal.MaxLoadedAnchor;

			// Asks CheckPagination for 15 rows before the heading, covering the tension, shear and
			// interaction blocks together.
			if (anchorMaxProofs.N_sc != null && anchorMaxProofs.N_sc.Proof is IAnchorProofETAD)
			{
				var anchorProof = anchorMaxProofs.N_sc.Proof as IAnchorProofETAD;

				PageFrame.OutTextRow(false);
				this.CheckPagination(15);
				PageFrame.OutTextRowf(g, B($"{ResultResource.ConnectionBetweenAnchorAndChannel}"));

				Linear pointloadFromLeft = Linear.Create(((VALDEZO.Contracts.IDesignLoad)this.Position.Loads.Pointloads[0]).x[this._linearUnit] + anchorProof.MaxProofs.N_sc.dx.Value(this._linearUnit), this._linearUnit);

				PageFrame.OutTextRowf(g, string.Format("{0}: {4}, {1} {2} = {3}",
															   ResultResource.mostUnfavourableAnchor,
															   ResultResource.loadPosition,
																V("xs", "1"),
																pointloadFromLeft.ToString(this._linearUnit),
																anchorMaxProofs.N_sc.Index + 1),
																	(double)anchorProof.MaxProofs.N_sc.Beta_N_sc < ProgramProperties.MaxStressUtilization);

				if (anchorProof.MaxProofs.N_sc.Beta_N_sc > ProgramProperties.MaxStressUtilization)
				{
					PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
												string.Format("    </BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled),
														true, Color.Red);
				}


				PrintDescriptionLine(g, new List<string>()
										{
											 V("N","Rk,s,c") + " " + _pointloadUnitSymbol,
												V(S("g"),"Ms,ca"),
											     V("N","Rd,s,c") + " " + _pointloadUnitSymbol,
													 V(_varName["Loads.Nd"].Name, _varName["Loads.Nd"].Index) + " " + _pointloadUnitSymbol,
														V(S("b"),"N")
										});

				PrintValueLine(g, new List<string>()
										{
									  anchorProof.MaxProofs.N_sc.NRk_sc.ToString(_pointloadUnit),
											anchorProof.MaxProofs.N_sc.GammaM_sc.ToString("0.0"),
										       anchorProof.MaxProofs.N_sc.NRd_sc.ToString(_pointloadUnit),
												   anchorProof.MaxProofs.N_sc.NaEd.ToString(_pointloadUnit),
													       C(anchorProof.MaxProofs.N_sc.Beta_N_sc.ToString("0.##"), anchorProof.MaxProofs.N_sc.Beta_N_sc > ProgramProperties.MaxStressUtilization?"Red":"Black")
										});


				PageFrame.OutTextRow(false);
			}
			// The shear block has no heading of its own and continues under the connection heading
			// printed by the tension block.
			if (anchorMaxProofs.V_sc != null && anchorMaxProofs.V_sc.Proof is IAnchorProofETAD)
			{
				var anchorProof = anchorMaxProofs.V_sc.Proof as IAnchorProofETAD;

				Linear pointloadFromLeft = Linear.Create(((VALDEZO.Contracts.IDesignLoad)this.Position.Loads.Pointloads[0]).x[this._linearUnit] + anchorProof.MaxProofs.V_sc.dx.Value(this._linearUnit), this._linearUnit);

				PageFrame.OutTextRowf(g, string.Format("{0}: {4}, {1} {2} = {3}",
															   ResultResource.mostUnfavourableAnchor,
															   ResultResource.loadPosition,
																V("xs", "1"),
																pointloadFromLeft.ToString(this._linearUnit),
																anchorMaxProofs.V_sc.Index + 1),
																	(double)anchorProof.MaxProofs.V_sc.Beta_V_sc < ProgramProperties.MaxStressUtilization);

				if (anchorProof.MaxProofs.V_sc.Beta_V_sc > ProgramProperties.MaxStressUtilization)
				{
					PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
												string.Format("    </BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled),
														true, Color.Red);
				}


				PrintDescriptionLine(g, new List<string>()
										{
											 V("V","Rk,s,c") + " " + _pointloadUnitSymbol,
												V(S("g"),"Ms,ca"),
											     V("V","Rd,s,c") + " " + _pointloadUnitSymbol,
													 V(_varName["Loads.Vd"].Name, _varName["Loads.Vd"].Index) + " " + _pointloadUnitSymbol,
														V(S("b"),"V")
										});

				PrintValueLine(g, new List<string>()
										{
									  anchorProof.MaxProofs.V_sc.VRk_sc.ToString(_pointloadUnit),
											anchorProof.MaxProofs.V_sc.GammaM_sc.ToString("0.0"),
										       anchorProof.MaxProofs.V_sc.VRd_sc.ToString(_pointloadUnit),
												   anchorProof.MaxProofs.V_sc.VaEd.ToString(_pointloadUnit),
													       C(anchorProof.MaxProofs.V_sc.Beta_V_sc.ToString("0.##"), anchorProof.MaxProofs.V_sc.Beta_V_sc > ProgramProperties.MaxStressUtilization?"Red":"Black")
										});


				PageFrame.OutTextRow(false);

			}

			// The interaction block shows NEd and the tension utilization from TensionAnchorProof
			// and the shear values from ShearAnchorProof. The combined value BetaNsc2_BetaVsc2
			// decides the colour.
			if (anchorMaxProofs.Nsc_Vsc_Interaction != null && anchorMaxProofs.Nsc_Vsc_Interaction.Proof is IAnchorProofETAD)
			{
				var proofETAD = anchorMaxProofs.Nsc_Vsc_Interaction.Proof as IAnchorProofETAD;

				Linear pointloadFromLeft = Linear.Create(((VALDEZO.Contracts.IDesignLoad)this.Position.Loads.Pointloads[0]).x[this._linearUnit] + proofETAD.MaxProofs.Nsc_Vsc_Interaction.dx.Value(this._linearUnit), this._linearUnit);

				PageFrame.OutTextRowf(g, string.Format("{0}: {4}, {1} {2} = {3}",
														   ResultResource.mostUnfavourableAnchor,
														   ResultResource.loadPosition,
															V("xs", "1"),
															pointloadFromLeft.ToString(this._linearUnit),
															anchorMaxProofs.Nsc_Vsc_Interaction.Index + 1),
																(double)proofETAD.MaxProofs.Nsc_Vsc_Interaction.BetaNsc2_BetaVsc2 < ProgramProperties.MaxStressUtilization);

				// This failure note uses the bolt text, while the two blocks above use the channel
				// text.
				if (proofETAD.MaxProofs.Nsc_Vsc_Interaction.BetaNsc2_BetaVsc2 > ProgramProperties.MaxStressUtilization)
				{
					PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
												string.Format("    </BOLD/{0}/>", ResultResource.ProofOfTheBoltIsNotFulfilled),
														true, Color.Red);
				}


				PrintDescriptionLine(g, new List<string>()
										{
											 V("N","Ed") + " " + _pointloadUnitSymbol,
												V(S("b"),"N"),
											     V(_varName["Loads.Vd"].Name, _varName["Loads.Vd"].Index) + " " + _pointloadUnitSymbol,
												    V(S("b"),"V"),
															V(S("b"),"N") + T("2") + "+" + V(S("b"),"V") + T("2")

										});

				PrintValueLine(g, new List<string>()
										{
									   proofETAD.MaxProofs.Nsc_Vsc_Interaction.TensionAnchorProof.NaEd.ToString(_pointloadUnit),
											proofETAD.MaxProofs.Nsc_Vsc_Interaction.TensionAnchorProof.Beta_N_sc.ToString("0.00"),
										     proofETAD.MaxProofs.Nsc_Vsc_Interaction.ShearAnchorProof.VaEd.ToString(_pointloadUnit),
												proofETAD.MaxProofs.Nsc_Vsc_Interaction.ShearAnchorProof.Beta_V_sc.ToString("0.##"),
													       C(proofETAD.MaxProofs.Nsc_Vsc_Interaction.BetaNsc2_BetaVsc2.ToString("0.##"), proofETAD.MaxProofs.Nsc_Vsc_Interaction.BetaNsc2_BetaVsc2 > ProgramProperties.MaxStressUtilization?"Red":"Black")
										});
			}


			//print fatigue loading
			if (Position.Loads.AdditionalLoadProof.Equals(EAdditionalLoadProof.FatigueLoading))
			{
				// The lip fatigue block prints only when the additional load proof is
				// FatigueLoading; it uses the proof total's selected proof.
				PageFrame.OutTextRow(false);
				PageFrame.OutTextRow(false);
				this.CheckPagination(12);
				PageFrame.OutTextRowf(g, B($"{ResultResource.FatigueLoading}"));

				IFatigueLoadingRailProofTotal fatigueLoadingRailProofTotal = ((IRailProofETAD)_calculationService.SelectedRail.Proof).FatigueLoadingRailProofTotal;
				IFatigueLoadingRailProof fatigueLoadingProof = fatigueLoadingRailProofTotal.SelectedProof;

				if (fatigueLoadingProof != null)
				{
					//Tension load
					int maxBetaDeltaNIndex = fatigueLoadingRailProofTotal.GetMaxBeta_deltaN_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);

					// Pass and red note follow the proof's IsSuccessful flag rather than a
					// comparison with the utilization limit.
					PageFrame.OutTextRowf(g, $"{ResultResource.maxScrewTensionLoad}: {ResultResource.Screw} {maxBetaDeltaNIndex + 1}",
																			fatigueLoadingProof.IsSuccessful);

					if (!fatigueLoadingProof.IsSuccessful)
					{
						PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
													$"    </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>",
															true, Color.Red);
					}

					PrintDescriptionLine(g, new List<string>()
										{
											 V(S("D"),"Nd") + " " + _pointloadUnitSymbol,
												V(S("D"),"NRd,l"),
											     V(S("b")+S("D"),"NRd,l")
										});

					PrintValueLine(g, new List<string>()
										{
									   fatigueLoadingProof.DeltaNd.ToString(_pointloadUnit),
											fatigueLoadingProof.DeltaNRd_l.ToString(_pointloadUnit),
										     C(fatigueLoadingProof.BetaDeltaNRd_l.ToString("0.###"), fatigueLoadingProof.BetaDeltaNRd_l > ProgramProperties.MaxStressUtilization?"Red":"Black")
										});

					PageFrame.OutTextRow(false);

					// The approval line ends with the name of the design code for the position, or
					// with nothing when the design-code service returns null for it.
					var boltDesignCode = "";
					var serv = ServiceContainer.GetService<IDesignCodeService>();
					var boltDesign = serv[Position.Common.DesignCode];
					if (boltDesign != null)
					{
						boltDesignCode = boltDesign.Name;
					}
					// OutTextMultiRowf is used here, so the text can span more than one row.
					PageFrame.OutTextMultiRowf(g, $"{ResultResource.MeasurementBasedOnGeneralTechnicalApproval}{boltDesignCode}");
				}
			}
		}


		/// <summary>
		/// Prints the anchor fatigue section for fatigue loading: an underlined heading, a bold
		/// subheading, and the decisive anchor with ΔN acting, resistance and utilization. It skips
		/// silently when the rail proof is not an IRailProofETAD or no fatigue proof exists.
		/// </summary>
		private void PrintFatigueLoading(Graphics g)
		{
			if (Position.Loads.AdditionalLoadProof.Equals(EAdditionalLoadProof.FatigueLoading))
			{
				this.CheckPagination(12);
				PageFrame.OutTextRowf(g, U($"{ResultResource.FatigueLoading}"));      //U="unterstrichen"
				PageFrame.OutTextRow(false);
				PageFrame.OutTextRowf(g, B($"{ResultResource.FatigueLoading} {ResultResource.Anchor}"));


				// An as cast with a null check, unlike the direct casts in the other methods.
				var serv = _calculationService.SelectedRail.Proof as IRailProofETAD;
				if (serv != null)
				{
					var maximumAnchorProof = serv.AnchorProofTotal.MaxLoadedAnchor;

					// DeltaN is the entry of the anchor with the highest fatigue load; without it
					// only the headings are printed.
					if (maximumAnchorProof != null && maximumAnchorProof.DeltaN != null)
					{
						var anchorProof = maximumAnchorProof.DeltaN.Proof as IAnchorProofETAD;

						var prooffatigue = anchorProof != null ? anchorProof.FatigueLoadingAnchorProof : null;

						if (prooffatigue != null)
						{
							// Shows the one-based anchor number and its x position in _linearUnit.
							PageFrame.OutTextRowf(g, $"{ResultResource.DecisivedAnchor} {maximumAnchorProof.DeltaN.Index + 1}:  x={maximumAnchorProof.DeltaN.x.ToString(_linearUnit)}",
																												(double)prooffatigue.BetaDeltaNRd_a < ProgramProperties.MaxStressUtilization);

							if ((double)prooffatigue.BetaDeltaNRd_a > ProgramProperties.MaxStressUtilization)
							{
								PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
															$"    </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>",
																	true, Color.Red);
							}


							PrintDescriptionLine(g, new List<string>()
											{
												 V(S("D") + "N","ad") + " " + _pointloadUnitSymbol,
													V(S("D") + "N","Rd,a"),
													     V(S("b") + S("D") + "N","Rd,a"),

											});

							PrintValueLine(g, new List<string>()
											{
										  prooffatigue.DeltaNad.ToString( _pointloadUnit),
												prooffatigue.DeltaNRd_a.ToString(_pointloadUnit),
											        C(prooffatigue.BetaDeltaNRd_a.ToString("0.###"), prooffatigue.BetaDeltaNRd_a > ProgramProperties.MaxStressUtilization?"Red":"Black")
											});

							PageFrame.OutTextRow(false);
						}
					}
				}
			}
		}






		/// <summary>
		/// Joins the labels into one row, placing entry i at tab _tabs[i - 1], and then calls
		/// LineRow. For example, labels a, b and c become "a&lt;/Tab/25/&gt;b&lt;/Tab/45/&gt;c". A
		/// null or empty list prints nothing.
		/// </summary>
		private void PrintDescriptionLine(Graphics g, List<string> descriptionList)
		{
			if (descriptionList != null && descriptionList.Count > 0)
			{
				StringBuilder tmpBuilder = new StringBuilder(descriptionList[0]);

				for (int i = 1; i < descriptionList.Count; i++)
				{
					// Reading _tabs[i - 1] limits a list to nine entries, since _tabs holds eight
					// stops.
					tmpBuilder.Append($"</Tab/{_tabs[i - 1]}/>{descriptionList[i]}");
				}
				PageFrame.OutTextRowf(g, tmpBuilder.ToString());
				PageFrame.LineRow(g);
			}
		}//ok

		/// <summary>
		/// Builds the value row with the same tab stops as PrintDescriptionLine, without a
		/// following LineRow, so each value sits under the label with the same list position.
		/// </summary>
		private void PrintValueLine(Graphics g, List<string> valueList)
		{
			if (valueList != null && valueList.Count > 0)
			{
				StringBuilder tmpBuilder = new StringBuilder(valueList[0]);

				for (int i = 1; i < valueList.Count; i++)
				{
					tmpBuilder.Append($"</Tab/{_tabs[i - 1]}/>{valueList[i]}");
				}
				PageFrame.OutTextRowf(g, tmpBuilder.ToString());
			}
		}//ok



		/// <summary>
		/// Maps the edge failure type to its display text; any value not listed returns an empty
		/// string.
		/// </summary>
		protected string getString(EConcreteEdgeFailureType value)
		{
			switch (value)
			{
				case EConcreteEdgeFailureType.CalculatedReinforcement:
					return GeneralResource.Verification;
				case EConcreteEdgeFailureType.CrackedConcreteAndReinforcement:
					return ResultResource.StraightEdge;
				case EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement:
					return ResultResource.NoEdgeReinforcement;
				case EConcreteEdgeFailureType.NonCrackedConcreteOrReinforcementWithLittleDistance:
					return ResultResource.Stirrups;
			}
			return string.Empty;
		}

		/// <summary>
		/// Maps the edge reinforcement type to its display text; values other than normal and
		/// compact return an empty string.
		/// </summary>
		protected string getString(EEdgeReinforcementType value)
		{
			switch (value)
			{
				case EEdgeReinforcementType.normal:
					return ResultResource.NoDenseReinforcement;
				case EEdgeReinforcementType.compact:
					return ResultResource.DenseReinforcement;
			}
			return string.Empty;
		}

		/// <summary>
		/// Wraps the value text with the colour name through the format provider; the callers pass
		/// "Red" or "Black".
		/// </summary>
		protected string C(string v, string c)
		{
			return m_formatProvider.Color(v, c);
		}


		/// <summary>
		/// Produces no output, so the quality-mark step at the end of printCalculation adds nothing
		/// for this subject.
		/// </summary>
		protected override void PrintQualityMarks(Graphics g, int page, IRail rail)
		{

		}
	}
}
