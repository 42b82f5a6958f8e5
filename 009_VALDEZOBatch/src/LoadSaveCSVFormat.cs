/*
 * Reads and writes positions as semicolon-separated rows after three header lines. Load skips
 * lines until one whose trimmed text begins with "Position", which is the last header line Save
 * writes. It then turns each later line into a position and adds it to the data element service.
 * Save collects the element tree into positionList and writes the headers and one row per
 * position. Both switch the thread culture to a number format with the configured decimal
 * separator and afterwards restore the culture captured at construction.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;

using VALDEZO.Contracts;
using VALDEZO.Services;

using SellaVia.Data;
using SellaVia.Measurement;


namespace VALDEZO.Batch
{
	class LoadSaveCSVFormat
	{
		/// <summary>
		/// Filled only during Save and cleared at the start of each Positions call, so repeated
		/// saves do not duplicate rows.
		/// </summary>
		private List<IPosition> positionList = new List<IPosition>();
		/// <summary>
		/// Culture-neutral settings whose number format the constructor replaces; it is the thread
		/// culture during Load and Save, so Double.TryParse and the 0.0## formats use the
		/// configured separator.
		/// </summary>
		private CultureInfo defaultCulture = new CultureInfo("");
		/// <summary>
		/// Captured when the object is built, not when Load or Save run; both set it back as their
		/// last step.
		/// </summary>
		private CultureInfo systemCulture = Thread.CurrentThread.CurrentCulture;

		private string decimalSeparator;


		public LoadSaveCSVFormat( string decimalSeparator) 
		{
			FactoryService = ApplicationServices.getService<IFactoryService>();
			this.decimalSeparator = decimalSeparator;

			NumberFormatInfo ni = new NumberFormatInfo();

			ni.CurrencyDecimalSeparator = this.decimalSeparator;
			ni.NumberDecimalSeparator = this.decimalSeparator;

			defaultCulture.NumberFormat = ni;
		}

		private IFactoryService FactoryService { get; set; }


		#region Methoden für Load
		public void Load( string fileName)
		{
			Thread.CurrentThread.CurrentCulture = defaultCulture;

			StreamReader sr = new StreamReader(fileName, Encoding.Default);

			String line = string.Empty;
			bool loadData = false;

            // Counts every physical line, header lines included, so the error message points at
            // the real line in the file.
            int lineNumber = 0;

			do
			{
				line = sr.ReadLine();

				if (line != null)
				{
                    lineNumber++;
					try
					{
						if (loadData)
						{
							CreatePositionFromLine(line);
						}
						else
						{
							// The first header line lacks "Position" and the second only contains
							// it, so data starts right after the third; once set, the flag never
							// resets and that start line itself is never parsed.
							loadData = line.Contains("Position") && (line.Trim().IndexOf("Position") == 0);
						}
					}
					catch (Exception e)
					{
						// Any parse failure, such as an unknown enum name or too few columns,
						// closes the reader and is rethrown with the line number; later lines are
						// not read.
						sr.Close();
						throw new Exception(String.Format("Fehler in Zeile {0}: {1}", lineNumber, e.Message));
					}
				}
			}
			while (line != null);

			sr.Close();

			Thread.CurrentThread.CurrentCulture = systemCulture;
		}

		/// <summary>
		/// Enum.Parse matches names case-sensitively, also accepts numeric text, and throws for any
		/// other value.
		/// </summary>
		private T ParseEnum<T>( string value)
		{
			return (T)Enum.Parse(typeof(T), value);
		}

		/// <summary>
		/// Columns: 0-3 common, 4-7 material, 8-13 rail, 14-17 bolt, 18 thickness, 19-22 edge
		/// distances, 23 reinforcement, 24-25 ignored, 26-28 load corridor, 29 load type, loads
		/// from 30. Splitting on ';' has no quoting, so indices hold only while no field contains a
		/// semicolon.
		/// </summary>
		private void CreatePositionFromLine( string line)
		{
			// Create a new Position
			IPosition position = Activator.CreateInstance(ApplicationServices.getService<IViewController>().Model.GetType()) as IPosition;

			// The position created above has the runtime type of the view controller's model, so
			// that type needs a public parameterless constructor and must be an IPosition; the
			// final Add casts it to StructureElement.
			string[] mParam = line.Split(';');

			position.Name = mParam[0];
			position.Common.DesignCode = ParseEnum<EDesignCode>(mParam[1]);
            position.Common.Remark = mParam[2];
			// Convert.ToInt32 throws on empty or non-integer text, unlike ConvertToDouble, so
			// Count must be present.
			position.Common.Count = Convert.ToInt32(mParam[3]);

			// Lade Material
			position.Material.Concrete = mParam[4];
			position.Material.CrackedConcrete = ParseEnum<ECrackedConcreteType>(mParam[5]);
			position.Material.EdgeReinforcement = ParseEnum<EEdgeReinforcementType>(mParam[6]);
			position.Material.ConcreteEdgeFailureType = ParseEnum<EConcreteEdgeFailureType>(mParam[7]);

			position.Rail.RailProfileType = ParseEnum<ERailProfileType>(mParam[8]);
			position.Rail.RolledType = ParseEnum<ERolledType>(mParam[9]);
			position.Rail.Material = ParseEnum<ERailMaterial>(mParam[10]);
			position.Rail.RailType = ParseEnum<ERailType>(mParam[11]);
			position.Rail.Profil = mParam[12];
			position.Rail.Length[Linear.mm] = ConvertToDouble(mParam[13]);

			position.Bolt.Diameter[Linear.mm] = ConvertToDouble(mParam[14]);
			position.Bolt.Length[Linear.mm] = ConvertToDouble(mParam[15]);
			position.Bolt.Material = ParseEnum<EBoltMaterial>(mParam[16]);
			position.Bolt.StrengthClass = ParseEnum<EBoltStrengthClass>(mParam[17]);

			position.Geometry.ComponentThickness[Linear.mm] = ConvertToDouble(mParam[18]);

			// An edge is enabled when its cell holds any digit: an empty cell or "-" turns it off,
			// "120.0" turns it on at 120 mm. Save writes an empty cell for a disabled edge, so the
			// flag round-trips.
			if (Regex.Match(mParam[19], "[0-9]").Success)
			{
				position.Geometry.EdgeC11 = true;
				position.Geometry.c11[Linear.mm] = ConvertToDouble(mParam[19]);
			}
			else
				position.Geometry.EdgeC11 = false;

			if (Regex.Match(mParam[20], "[0-9]").Success)
			{
				position.Geometry.EdgeC12 = true;
				position.Geometry.c12[Linear.mm] = ConvertToDouble(mParam[20]);
			}
			else
				position.Geometry.EdgeC12 = false;

			if (Regex.Match(mParam[21], "[0-9]").Success)
			{
				position.Geometry.EdgeE1 = true;
				position.Geometry.e1[Linear.mm] = ConvertToDouble(mParam[21]);
			}
			else
				position.Geometry.EdgeE1 = false;

			if (Regex.Match(mParam[22], "[0-9]").Success)
			{
				position.Geometry.EdgeE2 = true;
				position.Geometry.e2[Linear.mm] = ConvertToDouble(mParam[22]);
			}
			else
				position.Geometry.EdgeE2 = false;

			// Columns 24 and 25 are skipped; Save fills them with "-".
			position.Reinforcement.Type = ParseEnum<EReinforcementType>(mParam[23]);

			// Load corridor
			position.Loads.LoadCorridor.LoadCorridorType = ParseEnum<ELoadCorridorType>(mParam[26]);
			position.Loads.LoadCorridor.maxLoadMovement[Linear.mm] = ConvertToDouble(mParam[27]);
			position.Loads.LoadCorridor.loadMovementIntermediateStepWidth[Linear.mm] = ConvertToDouble(mParam[28]);

			position.Loads.LoadType = ParseEnum<ELoadType>(mParam[29]);

			// A new position holds a default load; s counts from the load before, so the row's
			// loads replace it, as the valdeVik exchange clears the loads before filling them.
			position.Loads.Pointloads.Clear();

			// Punktlasten
			int  columnsPerLoad;
			int  anzPointloads;

			switch (position.Loads.LoadType)
			{
				case ELoadType.characteristic:
				{
					// Lasttyp `charakteristische Lasten` mit 5 Spalten: Abstand, Nkg, Nkq, Vkg, Vkq
					columnsPerLoad = 5;

					// Save ends every field with ';', so a row has one empty field after its last
					// value. With two characteristic loads the row has 41 fields, upper bound 40,
					// and (40 - 29) / 5 = 2; integer division drops that empty field and any
					// incomplete group.
					anzPointloads = (mParam.GetUpperBound(0) - 29) / columnsPerLoad;

					for (int i=0; i<anzPointloads*columnsPerLoad; i+=columnsPerLoad)
					{
						// A group is added only if its distance or one of its forces reaches 0.001
						// in magnitude (forces tested through the N unit); blank cells read as 0,
						// so an all-blank group adds nothing.
						ICharacteristicLoad cl = FactoryService.createCharacteristicLoad();

						cl.s[Linear.mm]  = ConvertToDouble(mParam[30+i]);
						cl.Nkg[Pointload.kN] = ConvertToDouble(mParam[31+i]);
						cl.Nkq[Pointload.kN] = ConvertToDouble(mParam[32+i]);
						cl.Vkg[Pointload.kN] = ConvertToDouble(mParam[33+i]);
						cl.Vkq[Pointload.kN] = ConvertToDouble(mParam[34+i]);
						
						// Leere zeilen nicht einlesen.
						if (System.Math.Abs(cl.s[Linear.mm]) >= 0.001 || System.Math.Abs(cl.Nkg[Pointload.N]) >= 0.001 || System.Math.Abs(cl.Nkq[Pointload.N]) >= 0.001 || System.Math.Abs(cl.Vkg[Pointload.N]) >= 0.001 || System.Math.Abs(cl.Vkq[Pointload.N]) >= 0.001)
                            position.Loads.Pointloads.Add(cl);
					}
					break;
				}
				case ELoadType.design:
				{
					// Design Load
					columnsPerLoad = 3;

					// With two design loads the row has 30 + 6 + 1 = 37 fields, upper bound 36,
					// and (36 - 29) / 3 = 2.
					anzPointloads = (mParam.GetUpperBound(0) - 29) / columnsPerLoad;

					for (int i=0; i<anzPointloads*columnsPerLoad; i+=columnsPerLoad)
					{
						// Unlike characteristic loads, design groups are added even when every
						// value is zero.
						IDesignLoad dl = FactoryService.createDesignLoad();

						dl.s[Linear.mm]  = ConvertToDouble(mParam[30+i]);
						dl.Nd[Pointload.kN] = ConvertToDouble(mParam[31+i]);
						dl.Vd[Pointload.kN] = ConvertToDouble(mParam[32+i]);

                        position.Loads.Pointloads.Add(dl);
					}
					break;
				}
			}

			ApplicationServices.getService<IDataElementService>().Add(position as StructureElement);
		}

		#endregion
		#region Methoden für Save

		/// <summary>
		/// Walks the element tree depth first, descending into components and collecting positions
		/// in list order; other element kinds are ignored.
		/// </summary>
		private void FillPositionList( StructureElement element)
		{
			if (element is StructureComponent)
			{
				foreach (StructureElement elem in (element as StructureComponent).List)
				{
					FillPositionList(elem);
				}
			}
			else if (element is StructurePosition)
			{
				positionList.Add(element as IPosition);
			}
		}

		/// <summary>
		/// Load finds the data by the third line's leading "Position", so that first word must
		/// stay. The label rows name two design load groups, but rows carry as many groups as the
		/// position has.
		/// </summary>
		private string Header()
		{
			StringBuilder sb = new StringBuilder();

			// 1.Header (Gruppenbeschreibung der einzelnen Parameter)
			sb.AppendLine("Allgemeine Angabe;;;;Beton;;;;Schiene;;;;;;Schraube;;;;Geometrie;;;;;Bewehrung;;;Lasten;;;;Last 1;;;;;");

			// 2.Header (Name der einzelnen Parameter)
			sb.AppendLine( "Bezeichnung der Position;Berechnungnorm: ETAD oder DiBt;Beschreibung;Anzahl der Position;Beton;Beton gerissen=Cracked oder ungerissen =NonCracked;Typ der Randbewehrung normal, compact;Art des Randversagens: CrackedConcreteWithoutReinforcement,CrackedConcreteAndReinforcement, NonCrackedConcreteOrReinforcementWithLittleDistance;Typ der Schiene: Smooth, Toothed;RolledType: Hot, Cold;Schienenmaterial: fv, wb, A2, A4, HCR;;RailProfil;Länge der Schiene in mm;Schraubendurchmesser;Schraubenlänge;Schraubenmaterial;Festigkeitsklasse der Schraube;Bauteildicke in [mm];Randabstände [mm];;;;;;;Lastkorridor: DefinedAdjustment, PrecisePositioning, FullVariability;seitliche Verschiebung beidseits [mm];Interval der Lastverschiebung;Lasttyp: DesignLoad, CharacteristicLoad;Lastabstand [mm];Zugbeanspruchung [kN];Querzug [kN];;;");

			// 3.Header (Name der einzelnen Parameter)
			sb.AppendLine( "Position;DesignCode;Remark;Count;Concrete;CrackedConcrete;EdgeReinforcementType;ConcreteEdgeFailureType;RailProfileType;RolledType;RailMaterial;RailType;RailProfil;RailLength;BoltDiameter;BoltLength;BoltMaterial;BoltStrengthClass;Width;c11;c12;e1;e2;Type;-;-;Corridortype;max. shift;shift interval;LoadType;delta s 1;Nd 1;Vd 1;delta s 2;Nd 2;Vd 2");

			return sb.ToString();
		}

		/// <summary>
		/// Writes fields in the column order CreatePositionFromLine reads, each followed by ';'.
		/// Numbers use 0.0## with the thread's decimal separator: 12 becomes "12.0", 3.14159
		/// becomes "3.142".
		/// </summary>
		private string PositionLine( IPosition position)
		{
			StringBuilder sb = new StringBuilder();

			// Zeile anfang
			sb.Append(position.Name + ";");
			sb.Append(position.Common.DesignCode.ToString() + ";");
            sb.Append(position.Common.Remark + ";");
			sb.Append(position.Common.Count.ToString() + ";");

			sb.Append(position.Material.Concrete + ";");
			sb.Append(position.Material.CrackedConcrete.ToString() + ";");
			sb.Append(position.Material.EdgeReinforcement.ToString() + ";");
			sb.Append(position.Material.ConcreteEdgeFailureType.ToString() + ";");

			sb.Append(position.Rail.RailProfileType.ToString() + ";");
			sb.Append(position.Rail.RolledType.ToString() + ";");
			sb.Append(position.Rail.Material.ToString() + ";");
			sb.Append(position.Rail.RailType.ToString() + ";");
			sb.Append(position.Rail.Profil.ToString() + ";");
			sb.Append(String.Format("{0:0.0##};", position.Rail.Length[Linear.mm]));

			sb.Append(String.Format("{0:0.0##};", position.Bolt.Diameter[Linear.mm]));
			sb.Append(String.Format("{0:0.0##};", position.Bolt.Length[Linear.mm]));
			sb.Append(position.Bolt.Material.ToString() + ";");
			sb.Append(position.Bolt.StrengthClass.ToString() + ";");

			sb.Append(String.Format("{0:0.0##};", position.Geometry.ComponentThickness[Linear.mm]));

			if (position.Geometry.EdgeC11)
				sb.Append(String.Format("{0:0.0##};", position.Geometry.c11[Linear.mm]));
			else
				sb.Append(";");

			if (position.Geometry.EdgeC12)
				sb.Append(String.Format("{0:0.0##};", position.Geometry.c12[Linear.mm]));
			else
				sb.Append(";");

			if (position.Geometry.EdgeE1)
				sb.Append(String.Format("{0:0.0##};", position.Geometry.e1[Linear.mm]));
			else
				sb.Append(";");

			if (position.Geometry.EdgeE2)
				sb.Append(String.Format("{0:0.0##};", position.Geometry.e2[Linear.mm]));
			else
				sb.Append(";");

			sb.Append(position.Reinforcement.Type.ToString() + ";");

			// Two placeholder columns keep the load corridor at index 26, where Load expects it.
			sb.Append("-;");
			sb.Append("-;");

			// Load corridor
			sb.Append(position.Loads.LoadCorridor.LoadCorridorType.ToString() + ";");
			sb.Append(String.Format("{0:0.0##};", position.Loads.LoadCorridor.maxLoadMovement[Linear.mm]));
			sb.Append(String.Format("{0:0.0##};", position.Loads.LoadCorridor.loadMovementIntermediateStepWidth[Linear.mm]));

			// Punktlasten
			sb.Append(position.Loads.LoadType.ToString() + ";");
			switch (position.Loads.LoadType)
			{
				case ELoadType.characteristic:
				{
					// Each characteristic load adds five cells; list elements are cast to
					// ICharacteristicLoad for the four forces.
					for (int i=0; i<position.Loads.Pointloads.Count; i++)
					{
						ICharacteristicLoad cpl = position.Loads.Pointloads[i] as ICharacteristicLoad;

						sb.Append(String.Format("{0:0.0##};", position.Loads.Pointloads[i].s[Linear.mm]));
						sb.Append(String.Format("{0:0.0##};", cpl.Nkg[Pointload.kN]));
						sb.Append(String.Format("{0:0.0##};", cpl.Nkq[Pointload.kN]));
						sb.Append(String.Format("{0:0.0##};", cpl.Vkg[Pointload.kN]));
						sb.Append(String.Format("{0:0.0##};", cpl.Vkq[Pointload.kN]));
					}
					break;
				}
				case ELoadType.design:
				{
					for (int i=0; i<position.Loads.Pointloads.Count; i++)
					{
						sb.Append(String.Format("{0:0.0##};", position.Loads.Pointloads[i].s[Linear.mm]));
						sb.Append(String.Format("{0:0.0##};", position.Loads.Pointloads[i].Nd[Pointload.kN]));
						sb.Append(String.Format("{0:0.0##};", position.Loads.Pointloads[i].Vd[Pointload.kN]));
					}
					break;
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Rebuilds positionList from the root component, then writes one line per position in tree
		/// order; with no positions only the header is saved.
		/// </summary>
		private string Positions()
		{
			// Liste leeren
			positionList.Clear();

			// Alle Position sammeln
			FillPositionList(ApplicationServices.getService<IDataElementService>().Root.RootComponent);

			// Alle Positionen erfassen
			StringBuilder sb = new StringBuilder();

			for (int i = 0; i < positionList.Count; i++)
			{
				sb.AppendLine(string.Format("{0}", PositionLine(positionList[i])));
			}

			return sb.ToString();
		}

		// Schreibt die Datei
		public void Save( string fileName)
		{
			// Culture setzen
			Thread.CurrentThread.CurrentCulture = defaultCulture;

			// Overwrites any existing file, with the same Encoding.Default that Load reads with.
			StreamWriter sw = new StreamWriter(fileName, false, Encoding.Default);

			sw.Write(Header());
			sw.Write(Positions());

			sw.Flush();
			sw.Close();

			Thread.CurrentThread.CurrentCulture = systemCulture;
		}
		#endregion

		#region Hilfsmethoden
		// Konvertiert die Eingabe in double, 0 bei ungültiger Eingabe
		private double ConvertToDouble( string value)
		{
			// Parsing uses the thread culture, which Load sets to the configured separator; blank
			// edge or load cells therefore read as 0.
			double res; ;

			if (Double.TryParse( value, out res))
				return res;

			return 0;
		}
		#endregion
	}
}
