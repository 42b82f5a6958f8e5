/*
 * Connects a structural calculation to an XML exchange file named on the command line. It fills
 * the view's position model from that file and from an optional saved .valdezo file, then writes
 * results back into the same exchange file. The host calls the methods in a fixed order. Init
 * parses the arguments, loads the exchange document and sets paths, culture and a digit checksum.
 * OnApplicationServiceLoadFinished stores the services that Load, Print and Save need, and Load
 * fills the model and hands a clone to the view. Save adds an Ergebnisse section to the document
 * loaded in Init and overwrites the file.
 */
namespace VALDEZO.valdeVik.Services
{
  using SellaVia.Data;
  using SellaVia.Measurement;
  using VALDEZO.Contracts;
  using System;
  using System.Globalization;
  using System.Linq;
  using System.Text.RegularExpressions;
  using System.Threading;
  using System.Xml;
  using System.Xml.Linq;

  /// <summary>
  ///   Service-Class for valdeVik
  /// </summary>
  internal class valdeVikService : ImbAECService
  {
    #region Private Fields

	  /// <summary>
	  /// Set in OnApplicationServiceLoadFinished and used by LoadmbAEC to create every point load,
	  /// so Load must not run before that callback.
	  /// </summary>
	  private IFactoryService FactoryService { get; set; }

	  /// <summary>
	  /// Assigned only in OnApplicationServiceLoadFinished; Load, Print and Save all dereference
	  /// it, so each of them needs that callback to have run first.
	  /// </summary>
	  private IApplicationService applicationService;

    /// <summary>
    /// Built in Init as InputPath\InputFilename.valdezo. LoadVALDEZO reads it only if the file
    /// exists, and SaveVALDEZO writes to the same path.
    /// </summary>
    private string valdezoFileName = string.Empty;

    /// <summary>
    /// Taken from the view controller's model in Load and then replaced by a clone of itself. Every
    /// later read or write goes to that clone.
    /// </summary>
    private IPosition position;

    private IViewController viewController;

    /// <summary>
    /// Copied from ProgramProperties in Init; Save checks it to decide whether the .valdezo file is
    /// written as well.
    /// </summary>
    private EProgramMode programMode;

    /// <summary>
    /// Exchange document loaded in Init from TmpFileName. LoadmbAEC reads its Eingabe section and
    /// SavembAEC appends results to the same in-memory tree before saving it.
    /// </summary>
    private XDocument xDoc;

    /// <summary>
    /// Sum of the decimal digits found in m_strProzessUUID, computed once in Init and echoed back
    /// under the same tag name inside Ergebnisse.
    /// </summary>
    private int uuidTotalCross;

    #endregion Private Fields

    #region Public Constructors

    /// <summary>
    ///   Initializes a new instance of the <see cref="valdeVikService" /> class.
    /// </summary>
    public valdeVikService()
    {
    }

    #endregion Public Constructors

    #region Public Properties

    /// <summary>
    ///   Gets the name of the service.<br />
    ///   Returns the type name without namespace.
    /// </summary>
    /// <value>Name</value>
    public string Name
    {
      // GetType returns the runtime type, so a derived class reports its own name rather than
      // valdeVikService.
      get { return GetType().Name; }
    }

    /// <summary>Gets the culture.</summary>
    /// <value>The culture.</value>
    public CultureInfo Culture
    {
      get;
      private set;
    }

    /// <summary>Gets the Inputfilename.</summary>
    /// <value>The TmpFileName.</value>
    public string TmpFileName
    {
      get;
      private set;
    }

    /// <summary>Gets the InputPath.</summary>
    /// <value>The InputPath.</value>
    public string InputPath
    {
      get;
      private set;
    }

    /// <summary>Gets the OutputPath.</summary>
    /// <value>The aecOutputPath.</value>
    public string TmpOutputPath
    {
      get;
      private set;
    }

    /// <summary>Gets the aecOutputPrefix.</summary>
    /// <value>The aecOutPrefix.</value>
    public string OutputPrefix
    {
      get;
      private set;
    }

    /// <summary>Gets the InputFilename.</summary>
    /// <value>The InputFilename.</value>
    public string InputFilename
    {
      get;
      private set;
    }

    /// <summary>Gets the version.</summary>
    /// <value>The version.</value>
    public string Version
    {
      // The initializer value holds until Init runs, and Init falls back to it again when the
      // Version tag is missing or empty.
      get;
      private set;
    } = "2017";

    #endregion Public Properties

    #region Public Methods

    public void Dispose()
    {
    }

    /// <summary>
    ///   the arguments which are initialized.
    /// </summary>
    /// <param name="args"></param>
    public void Init(string[] args)
    {
      // Captured at Init time; a later change to ProgramProperties.ProgramMode does not affect
      // Save.
      programMode = ProgramProperties.ProgramMode;

      // The exchange file path is the third argument when the first argument contains VALDEVIK (in
      // any case), and the second argument otherwise. So args must hold at least three or two
      // entries.
      if (args[0].ToUpper().Contains("VALDEVIK"))
        TmpFileName = args[2];
      else
        TmpFileName = args[1];

      // XDocument.Load throws if the file is missing or is not well-formed XML, and then none of
      // the fields below are set.
      xDoc = XDocument.Load(TmpFileName);

      // Returns the raw text of the first element named tagName at any depth under any Allgemein
      // element, or an empty string when there is none. The text is not trimmed here, so callers
      // trim where they need it.
      Func<string, string> findValue = delegate (string tagName)
      {
        foreach (XElement element in from simpleItem in xDoc.Descendants("Allgemein").Descendants(tagName)
                                           select simpleItem)
        {
          return element.Value;
        }

        return string.Empty;
      };

      // Trimmed so that stray whitespace around the paths in the XML does not end up in the output
      // path, the prefix or the .valdezo file name.
      TmpOutputPath = findValue("m_strAusgabePfad").Trim();
      OutputPrefix = findValue("m_strAusgabePrefix").Trim();
      InputPath = findValue("m_strEingabePfad").Trim();
      InputFilename = findValue("m_strEingabeDateiname").Trim();

      // Example: InputPath "C:\work" and InputFilename "beam" give "C:\work\beam.valdezo". A
      // missing tag leaves its part empty, so both empty give "\.valdezo".
      valdezoFileName = string.Format("{0}\\{1}.valdezo", InputPath, InputFilename);

      // Only the exact untrimmed text "0" selects de-DE; any other value, including a missing tag
      // or " 0", selects en-GB.
      if (findValue("m_nSprache") == "0")
        Culture = new CultureInfo("de-DE");
      else
        Culture = new CultureInfo("en-GB");

      // Unlike the path values, Version is taken untrimmed; only null or empty falls back to
      // "2017".
      Version = findValue("Version");
      if (string.IsNullOrEmpty(Version))
        Version = "2017";

      // Both cultures apply to the thread that called Init. Load later swaps CurrentCulture to the
      // invariant culture only while it parses input, then restores this one.
      Thread.CurrentThread.CurrentCulture = Culture;
      Thread.CurrentThread.CurrentUICulture = Culture;

      //Prüfsumme für den Gesamtprozess
      uuidTotalCross = UUIDtotalcross(findValue("m_strProzessUUID"));
    }

    /// <summary>   Called when the application service has finished loading.</summary>
    /// <param name="sender"> . </param>
    public void OnApplicationServiceLoadFinished(IApplicationService sender)
    {
      // Everything later taken from the application (factory, view, printing, calculation,
      // validation, data element services) is resolved through this reference.
      applicationService = sender;

      FactoryService = applicationService.GetService<IFactoryService>();
    }

    /// <summary>
    ///   Load data and view.
    /// </summary>
    public void Load()
    {
      applicationService.GetService<IDesignCodeService>();
      viewController = applicationService.GetService<IViewController>();
      // The as cast yields null when the model does not implement IPosition, and the first member
      // access in LoadVALDEZO then throws NullReferenceException.
      position = (viewController.Model as IPosition);

      // The view stays disabled while the model is being filled and is enabled again only after
      // the clone has been assigned below.
      viewController.Enabled = false;

      CultureInfo tmpCulture = Thread.CurrentThread.CurrentCulture;
      Thread.CurrentThread.CurrentCulture = new CultureInfo("");

      // Order matters: the saved .valdezo values go in first and the exchange file values
      // overwrite them. Wherever LoadmbAEC assigns a field, the exchange file wins, and the load
      // lists are cleared and rebuilt from it.
      LoadVALDEZO();

      LoadmbAEC();

      Thread.CurrentThread.CurrentCulture = tmpCulture;
      // The view receives a clone of the filled position. From here on, this service works on that
      // same clone, so SaveVALDEZO stores what the view holds.
      position = position.Clone();
      viewController.Model = position;
      viewController.Enabled = true;
      viewController.Refresh();
    }

    /// <summary>
    ///   Calculation of the current data.
    /// </summary>
    public void Calculation()
    {
      // The calculation itself runs in the view controller; this service only triggers it and
      // later reads success from ICalculationService in SavembAEC.
      viewController.StartCalculation();
    }

    /// <summary>
    ///   Print data in predefined order.
    /// </summary>
    public void Print()
    {
      // When no printing service is registered, GetService returns null and Print does nothing.
      // Otherwise the result is printed as EMF into TmpOutputPath with OutputPrefix from the
      // Allgemein section.
      var printingService = applicationService.GetService<IPrintingService>();

      if (null != printingService)
        printingService.PrintEmf(EPrintSubject.Result, TmpOutputPath, OutputPrefix);
    }

    /// <summary>
    ///   Store data in predefined order.
    /// </summary>
    public void Save()
    {
      // The .valdezo snapshot is written only in StandAlone mode, while the results are written to
      // the exchange file in every mode.
      if (programMode == EProgramMode.StandAlone)
        SaveVALDEZO();

      SavembAEC();
    }

    #endregion Public Methods

    #region Private Methods

    /// <summary>   Loads valdezo.</summary>
    private void LoadVALDEZO()
    {
      // Set before the existence check, so the rail is hot rolled even when no .valdezo file
      // exists; values applied by SetXMLValues afterwards can still change it.
      position.Rail.RolledType = ERolledType.Hot;

      // Without a saved file the position keeps its model defaults, and LoadmbAEC alone supplies
      // the input.
      if (!System.IO.File.Exists(valdezoFileName))
        return;

      XmlDocument tmpPosition = new XmlDocument();
      tmpPosition.Load(valdezoFileName);
      if (tmpPosition.OuterXml.Length == 0)
        return;

      // The XPath is relative to the document element, so CALCULATION_LIST must be its direct
      // child; a missing or empty list leaves the position as it is.
      XmlNode values = tmpPosition.DocumentElement.SelectSingleNode("CALCULATION_LIST");
      if (values == null || values.ChildNodes.Count == 0)
        return;

      // Get the first value
      values = values.ChildNodes[0];

      ((IDataXMLValues)position).SetXMLValues(values);
    }

    /// <summary>   Loads valdeVik.</summary>
    private void LoadmbAEC()
    {
      // Returns the trimmed text of the first element valueName found under subName under Eingabe,
      // at any depth, or an empty string if none exists. Every scalar input below is read through
      // it.
      Func<string, string, string> findBasicValue = delegate (string subName, string valueName)
      {
        foreach (XElement element in from simpleItem in xDoc.Descendants("Eingabe").Descendants(subName).Descendants(valueName)
                                           select simpleItem)
          return element.Value.Trim();

        return string.Empty;
      };

      // Same search one level deeper. The load tables keep each column as one element whose text
      // is a comma-separated list, and this returns that list trimmed.
      Func<string, string, string, string> findValue = delegate (string subName, string valueName, string itemName)
      {
        foreach (XElement element in from simpleItem in xDoc.Descendants("Eingabe").Descendants(subName).Descendants(valueName).Descendants(itemName)
                                           select simpleItem)
          return element.Value.Trim();

        return string.Empty;
      };

      // Parses with the current culture, which Load has set to invariant. Empty or unparsable text
      // becomes 0 rather than an exception, so a missing dimension silently reads as 0 mm.
      Func<string, double> toDouble = delegate (string valueString)
      {
        return double.TryParse(valueString, out double value) ? value : 0d;
      };

      // Used for the Anzahln repetition counts; empty or non-numeric text gives 0, which the
      // callers then raise to 1.
      Func<string, int> toInt32 = delegate (string valueString)
      {
        return int.TryParse(valueString, out int value) ? value : 0;
      };

      // True only for text that parses as the integer 1. "true", "2", "1.0" and an empty string
      // all give false.
      Func<string, bool> toBool = delegate (string valueString)
      {
        return int.TryParse(valueString, out int value) && value == 1;
      };

      // Empty or null gives 0, but non-empty text that is not an integer makes Convert.ToInt32
      // throw FormatException, unlike toInt32.
      Func<string, int> toInt = delegate (string valueString)
      {
        return string.IsNullOrEmpty(valueString) ? 0 : Convert.ToInt32(valueString);
      };

      // Reads m_strNorm only as a direct child of Allgemein under the root, not through findValue.
      // When m_strNorm is missing, the explicit cast yields null and the default branch chooses
      // ETAD with a toothed rail.
      switch ((string)this.xDoc.Root.Element("Allgemein").Element("m_strNorm"))
      {
        case "HZA, DiBt Zulassung":
          position.Common.DesignCode = EDesignCode.DiBt;
          position.Rail.RailProfileType = ERailProfileType.Smooth;
          break;
        case "VALDEZO-CE, EOTA Zulassung":
          position.Common.DesignCode = EDesignCode.EOTA;
          position.Rail.RailProfileType = ERailProfileType.Toothed;
          break;
        case "VALDEZO-CE, ETA Zulassung":
        default:
          position.Common.DesignCode = EDesignCode.ETAD;
          position.Rail.RailProfileType = ERailProfileType.Toothed;
          break;
      }

      // The two checks are independent. A SchienenlaengeArt value matching neither leaves
      // IsStandardLength and Length as LoadVALDEZO or the model left them.
      if (Convert.ToString(findBasicValue("DefSystem", "SchienenlaengeArt")).Equals("aiArtLagerhaltend"))
      {
        position.Rail.IsStandardLength = true;
        position.Rail.Length[Linear.mm] = toDouble(findBasicValue("DefSystem", "SchienenlaengeArtLagerhaltend"));
      }
      if (Convert.ToString(findBasicValue("DefSystem", "SchienenlaengeArt")).Equals("aiArtManuell"))
      {
        position.Rail.IsStandardLength = false;
        position.Rail.Length[Linear.mm] = toDouble(findBasicValue("DefSystem", "SchienenlaengeArtManuell"));
      }

      position.Geometry.ComponentThickness[Linear.mm] = toDouble(findBasicValue("DefSystem", "Bauteildicke"));

      // Each edge flag is compared as a number, so "1" and, under the invariant culture, "1.0"
      // switch it on. When a flag is off, only the boolean is cleared and the stored distance
      // keeps its earlier value; c12, e1 and e2 follow the same pattern.
      if (toDouble(findBasicValue("DefSystem", "Rand_c11JN")).Equals(1d))
      {
        position.Geometry.EdgeC11 = true;
        position.Geometry.c11[Linear.mm] = toDouble(findBasicValue("DefSystem", "Rand_c11"));
      }
      else
      {
        position.Geometry.EdgeC11 = false;
      }
      if (toDouble(findBasicValue("DefSystem", "Rand_c12JN")).Equals(1d))
      {
        position.Geometry.EdgeC12 = true;
        position.Geometry.c12[Linear.mm] = toDouble(findBasicValue("DefSystem", "Rand_c12"));
      }
      else
      {
        position.Geometry.EdgeC12 = false;
      }
      if (toDouble(findBasicValue("DefSystem", "Rand_e1JN")).Equals(1d))
      {
        position.Geometry.EdgeE1 = true;
        position.Geometry.e1[Linear.mm] = toDouble(findBasicValue("DefSystem", "Rand_e1"));
      }
      else
      {
        position.Geometry.EdgeE1 = false;
      }
      if (toDouble(findBasicValue("DefSystem", "Rand_e2JN")).Equals(1d))
      {
        position.Geometry.EdgeE2 = true;
        position.Geometry.e2[Linear.mm] = toDouble(findBasicValue("DefSystem", "Rand_e2"));
      }
      else
      {
        position.Geometry.EdgeE2 = false;
      }
      // A rail pair is possible only under DiBt with PosTyp aiSchienenpaar; every other case
      // clears RailPairUsed. The flag then decides whether the single or the paired load tables
      // are read below.
      if (position.Common.DesignCode == EDesignCode.DiBt &&
          Convert.ToString(findBasicValue("DefSystem", "PosTyp")).Equals("aiSchienenpaar"))
      {
        position.Geometry.RailPairUsed = true;
        position.Geometry.RailPairMargin[Linear.mm] = toDouble(findBasicValue("DefSystem", "Schienenabstand"));
      }
      else
      {
        position.Geometry.RailPairUsed = false;
      }

      // Only the three listed values change AdditionalLoadProof; anything else keeps the earlier
      // value. A fatigue load type further down overwrites it with FatigueLoading.
      if (Convert.ToString(findBasicValue("DefNachweise", "Art_Brandfall")).Equals("aiOhne"))
        position.Loads.AdditionalLoadProof = EAdditionalLoadProof.None;
      if (Convert.ToString(findBasicValue("DefNachweise", "Art_Brandfall")).Equals("aiR60"))
        position.Loads.AdditionalLoadProof = EAdditionalLoadProof.FireExposureR60;
      if (Convert.ToString(findBasicValue("DefNachweise", "Art_Brandfall")).Equals("aiR90"))
        position.Loads.AdditionalLoadProof = EAdditionalLoadProof.FireExposureR90;

      // Both lists are emptied so that loads read from the .valdezo file are replaced, not added
      // to, by the tables below.
      position.Loads.Pointloads.Clear();
      position.Loads.PointloadsRailPair.Clear();

      // DiBt reads the tables whose names end in 401, with Fz/Fy/Fx columns and separate rail pair
      // tables. Every other design code reads the tables with NGk/NQk/VGk/VQk or Nd/Vd columns.
      if (position.Common.DesignCode == EDesignCode.DiBt)
      {
        if (findBasicValue("DefBelastung", "Lastart") == "aiLastartCharakteristisch")
        {
          position.Loads.LoadType = ELoadType.characteristic;

          // Each column is a comma-separated list, and entry i of every list forms one row.
          // Example: Delta_s "100,,250", Fzkg "1,0,2" and Anzahln "2,1,3" give two loads at s=100
          // with Nkg 1, skip row 1 because its Delta_s is empty, and add three loads at s=250 with
          // Nkg 2.
          if (!position.Geometry.RailPairUsed && findBasicValue("DefBelastung", "qBelastungCharakteristisch401") != string.Empty)
          {
            string delta_s = findValue("DefBelastung", "qBelastungCharakteristisch401", "Delta_s");
            string nzkg = findValue("DefBelastung", "qBelastungCharakteristisch401", "Fzkg");
            string nzkq = findValue("DefBelastung", "qBelastungCharakteristisch401", "Fzkq");
            string vykg = findValue("DefBelastung", "qBelastungCharakteristisch401", "Fykg");
            string vykq = findValue("DefBelastung", "qBelastungCharakteristisch401", "Fykq");
            string nxkg = findValue("DefBelastung", "qBelastungCharakteristisch401", "Fxkg");
            string nxkq = findValue("DefBelastung", "qBelastungCharakteristisch401", "Fxkq");
            string anzahlN = findValue("DefBelastung", "qBelastungCharakteristisch401", "Anzahln");
            
            string[] arrDeltaS = delta_s.Split(',');
            string[] arrNkg = nzkg.Split(',');
            string[] arrNkq = nzkq.Split(',');
            string[] arrVkg = vykg.Split(',');
            string[] arrVkq = vykq.Split(',');
            string[] arrNxkg = nxkg.Split(',');
            string[] arrNxkq = nxkq.Split(',');
            string[] arrAnzahlN = anzahlN.Split(',');
            for (int i = 0; i < arrDeltaS.Length; i++)
            {
              if (arrDeltaS[i].Length > 0)
              {
                // A row is added once when Anzahln has no entry at that index. Math.Max turns 0, a
                // negative value or unparsable text into a single copy.
                int viewAnzahl = 1;
                if (arrAnzahlN.Length > i)
                  viewAnzahl = (Math.Max(1, toInt32(arrAnzahlN[i])));
                for (int viewIndex = 0; viewIndex < viewAnzahl; viewIndex++)
                {
                  // Each repetition gets its own object from the factory, so the copies of one row
                  // are separate list entries with equal values.
                  ICharacteristicLoad pointload = FactoryService.createCharacteristicLoad();
                  pointload.s[Linear.mm] = toDouble(arrDeltaS[i]);
                  pointload.Nkg[Pointload.kN] = toDouble(arrNkg[i]);
                  pointload.Nkq[Pointload.kN] = toDouble(arrNkq[i]);
                  pointload.Vkg[Pointload.kN] = toDouble(arrVkg[i]);
                  pointload.Vkq[Pointload.kN] = toDouble(arrVkq[i]);
                  pointload.Nxkg[Pointload.kN] = toDouble(arrNxkg[i]);
                  pointload.Nxkq[Pointload.kN] = toDouble(arrNxkq[i]);
                  position.Loads.Pointloads.Add(pointload);
                }
              }
            }
          }
          // LageLast selects the target list per row: aiOben adds to Pointloads, aiUnten to
          // PointloadsRailPair, and aiBeide adds one to each per repetition. Any other value adds
          // nothing. Example: "aiBeide" with Anzahln "2" puts two loads in each list. Only s, Nkg
          // and Nkq are filled here.
          if (position.Geometry.RailPairUsed && findBasicValue("DefBelastung", "qBelastungCharakteristischPaar401") != string.Empty)
          {
            string lage = findValue("DefBelastung", "qBelastungCharakteristischPaar401", "LageLast");
            string delta_s = findValue("DefBelastung", "qBelastungCharakteristischPaar401", "Delta_s");
            string nzkg = findValue("DefBelastung", "qBelastungCharakteristischPaar401", "Fzkg");
            string nzkq = findValue("DefBelastung", "qBelastungCharakteristischPaar401", "Fzkq");
            string anzahlN = findValue("DefBelastung", "qBelastungCharakteristischPaar401", "Anzahln");

            string[] arrLage = lage.Split(',');
            string[] arrDeltaS = delta_s.Split(',');
            string[] arrNkg = nzkg.Split(',');
            string[] arrNkq = nzkq.Split(',');
            string[] arrAnzahlN = anzahlN.Split(',');
            for (int i = 0; i < arrDeltaS.Length; i++)
            {
              if (arrDeltaS[i].Length > 0)
              {
                int viewAnzahl = 1;
                if (arrAnzahlN.Length > i)
                  viewAnzahl = (Math.Max(1, toInt32(arrAnzahlN[i])));
                for (int viewIndex = 0; viewIndex < viewAnzahl; viewIndex++)
                {
                  if (arrLage[i].Equals("aiOben") || arrLage[i].Equals("aiBeide"))
                  {
                    ICharacteristicLoad pointload = FactoryService.createCharacteristicLoad();
                    pointload.s[Linear.mm] = toDouble(arrDeltaS[i]);
                    pointload.Nkg[Pointload.kN] = toDouble(arrNkg[i]);
                    pointload.Nkq[Pointload.kN] = toDouble(arrNkq[i]);
                    position.Loads.Pointloads.Add(pointload);
                  }
                  if (arrLage[i].Equals("aiUnten") || arrLage[i].Equals("aiBeide"))
                  {
                    ICharacteristicLoad pointload = FactoryService.createCharacteristicLoad();
                    pointload.s[Linear.mm] = toDouble(arrDeltaS[i]);
                    pointload.Nkg[Pointload.kN] = toDouble(arrNkg[i]);
                    pointload.Nkq[Pointload.kN] = toDouble(arrNkq[i]);
                    position.Loads.PointloadsRailPair.Add(pointload);
                  }
                }
              }
            }
          }
        }
        // The fatigue load type overrides whatever the Art_Brandfall values set, because
        // AdditionalLoadProof is assigned here after them.
        if (findBasicValue("DefBelastung", "Lastart") == "aiLastartCharakteristischErmuedung")
        {
          position.Loads.LoadType = ELoadType.characteristic;
          position.Loads.AdditionalLoadProof = EAdditionalLoadProof.FatigueLoading;

          // Same row layout as the plain characteristic table, with an extra Delta_N list stored
          // per load in kN.
          if (!position.Geometry.RailPairUsed && findBasicValue("DefBelastung", "qBelastungCharakteristischErmuedung401") != string.Empty)
          {
            string delta_s = findValue("DefBelastung", "qBelastungCharakteristischErmuedung401", "Delta_s");
            string nzkg = findValue("DefBelastung", "qBelastungCharakteristischErmuedung401", "Fzkg");
            string nzkq = findValue("DefBelastung", "qBelastungCharakteristischErmuedung401", "Fzkq");
            string vykg = findValue("DefBelastung", "qBelastungCharakteristischErmuedung401", "Fykg");
            string vykq = findValue("DefBelastung", "qBelastungCharakteristischErmuedung401", "Fykq");
            string nxkg = findValue("DefBelastung", "qBelastungCharakteristischErmuedung401", "Fxkg");
            string nxkq = findValue("DefBelastung", "qBelastungCharakteristischErmuedung401", "Fxkq");
            string delta_N = findValue("DefBelastung", "qBelastungCharakteristischErmuedung401", "Delta_N");
            string anzahlN = findValue("DefBelastung", "qBelastungCharakteristischErmuedung401", "Anzahln");

            string[] arrDeltaS = delta_s.Split(',');
            string[] arrNkg = nzkg.Split(',');
            string[] arrNkq = nzkq.Split(',');
            string[] arrVkg = vykg.Split(',');
            string[] arrVkq = vykq.Split(',');
            string[] arrNxkg = nxkg.Split(',');
            string[] arrNxkq = nxkq.Split(',');
            string[] arrDeltaN = delta_N.Split(',');
            string[] arrAnzahlN = anzahlN.Split(',');
            for (int i = 0; i < arrDeltaS.Length; i++)
            {
              if (arrDeltaS[i].Length > 0)
              {
                int viewAnzahl = 1;
                if (arrAnzahlN.Length > i)
                  viewAnzahl = (Math.Max(1, toInt32(arrAnzahlN[i])));
                for (int viewIndex = 0; viewIndex < viewAnzahl; viewIndex++)
                {
                  ICharacteristicLoad pointload = FactoryService.createCharacteristicLoad();
                  pointload.s[Linear.mm] = toDouble(arrDeltaS[i]);
                  pointload.Nkg[Pointload.kN] = toDouble(arrNkg[i]);
                  pointload.Nkq[Pointload.kN] = toDouble(arrNkq[i]);
                  pointload.Vkg[Pointload.kN] = toDouble(arrVkg[i]);
                  pointload.Vkq[Pointload.kN] = toDouble(arrVkq[i]);
                  pointload.Nxkg[Pointload.kN] = toDouble(arrNxkg[i]);
                  pointload.Nxkq[Pointload.kN] = toDouble(arrNxkq[i]);
                  pointload.Delta_N[Pointload.kN] = toDouble(arrDeltaN[i]);
                  position.Loads.Pointloads.Add(pointload);
                }
              }
            }
          }
          // Same LageLast routing as the characteristic pair table, adding Delta_N to each load
          // placed in either list.
          if (position.Geometry.RailPairUsed && findBasicValue("DefBelastung", "qBelastungCharakteristischErmuedungPaar401") != string.Empty)
          {
            string lage = findValue("DefBelastung", "qBelastungCharakteristischErmuedungPaar401", "LageLast");
            string delta_s = findValue("DefBelastung", "qBelastungCharakteristischErmuedungPaar401", "Delta_s");
            string nzkg = findValue("DefBelastung", "qBelastungCharakteristischErmuedungPaar401", "Fzkg");
            string nzkq = findValue("DefBelastung", "qBelastungCharakteristischErmuedungPaar401", "Fzkq");
            string delta_N = findValue("DefBelastung", "qBelastungCharakteristischErmuedungPaar401", "Delta_N");
            string anzahlN = findValue("DefBelastung", "qBelastungCharakteristischErmuedungPaar401", "Anzahln");

            string[] arrLage = lage.Split(',');
            string[] arrDeltaS = delta_s.Split(',');
            string[] arrNkg = nzkg.Split(',');
            string[] arrNkq = nzkq.Split(',');
            string[] arrDeltaN = delta_N.Split(',');
            string[] arrAnzahlN = anzahlN.Split(',');
            for (int i = 0; i < arrDeltaS.Length; i++)
            {
              if (arrDeltaS[i].Length > 0)
              {
                int viewAnzahl = 1;
                if (arrAnzahlN.Length > i)
                  viewAnzahl = (Math.Max(1, toInt32(arrAnzahlN[i])));
                for (int viewIndex = 0; viewIndex < viewAnzahl; viewIndex++)
                {
                  if (arrLage[i] == "aiOben" || arrLage[i] == "aiBeide")
                  {
                    ICharacteristicLoad pointload = FactoryService.createCharacteristicLoad();
                    pointload.s[Linear.mm] = toDouble(arrDeltaS[i]);
                    pointload.Nkg[Pointload.kN] = toDouble(arrNkg[i]);
                    pointload.Nkq[Pointload.kN] = toDouble(arrNkq[i]);
                    pointload.Delta_N[Pointload.kN] = toDouble(arrDeltaN[i]);
                    position.Loads.Pointloads.Add(pointload);
                  }
                  if (arrLage[i].Equals("aiUnten") || arrLage[i].Equals("aiBeide"))
                  {
                    ICharacteristicLoad pointload = FactoryService.createCharacteristicLoad();
                    pointload.s[Linear.mm] = toDouble(arrDeltaS[i]);
                    pointload.Nkg[Pointload.kN] = toDouble(arrNkg[i]);
                    pointload.Nkq[Pointload.kN] = toDouble(arrNkq[i]);
                    pointload.Delta_N[Pointload.kN] = toDouble(arrDeltaN[i]);
                    position.Loads.PointloadsRailPair.Add(pointload);
                  }
                }
              }
            }
          }
        }
        // Design values map Fzd to Nd, Fxd to Nxd and Fyd to Vd, one IDesignLoad per row and
        // repetition.
        if (findBasicValue("DefBelastung", "Lastart") == "aiLastartBemessung")
        {
          position.Loads.LoadType = ELoadType.design;

          if (!position.Geometry.RailPairUsed && findBasicValue("DefBelastung", "qBelastungBemessung401") != string.Empty)
          {
            string delta_s = findValue("DefBelastung", "qBelastungBemessung401", "Delta_s");
            string fzd = findValue("DefBelastung", "qBelastungBemessung401", "Fzd");
            string fxd;
            string fyd = findValue("DefBelastung", "qBelastungBemessung401", "Fyd");
            fxd = findValue("DefBelastung", "qBelastungBemessung401", "Fxd");
            string anzahlN = findValue("DefBelastung", "qBelastungBemessung401", "Anzahln");

            string[] arrDeltaS = delta_s.Split(',');
            string[] arrFyd = fyd.Split(',');
            string[] arrFzd = fzd.Split(',');
            string[] arrFxd = fxd.Split(',');
            string[] arrAnzahlN = anzahlN.Split(',');
            for (int i = 0; i < arrDeltaS.Length; i++)
            {
              if (arrDeltaS[i].Length > 0)
              {
                int viewAnzahl = 1;
                if (arrAnzahlN.Length > i)
                  viewAnzahl = (Math.Max(1, toInt32(arrAnzahlN[i])));
                for (int viewIndex = 0; viewIndex < viewAnzahl; viewIndex++)
                {
                  IDesignLoad pointload = FactoryService.createDesignLoad();
                  pointload.s[Linear.mm] = toDouble(arrDeltaS[i]);
                  pointload.Nd[Pointload.kN] = toDouble(arrFzd[i]);
                  pointload.Nxd[Pointload.kN] = toDouble(arrFxd[i]);
                  pointload.Vd[Pointload.kN] = toDouble(arrFyd[i]);
                  position.Loads.Pointloads.Add(pointload);
                }
              }
            }
          }
          // Paired design loads carry only s and Nd, routed to the two lists by LageLast as in the
          // characteristic pair tables.
          if (position.Geometry.RailPairUsed && findBasicValue("DefBelastung", "qBelastungBemessungPaar401") != string.Empty)
          {
            string lage = findValue("DefBelastung", "qBelastungBemessungPaar401", "LageLast");
            string delta_s = findValue("DefBelastung", "qBelastungBemessungPaar401", "Delta_s");
            string fzd = findValue("DefBelastung", "qBelastungBemessungPaar401", "Fzd");
            string anzahlN = findValue("DefBelastung", "qBelastungBemessungPaar401", "Anzahln");

            string[] arrLage = lage.Split(',');
            string[] arrDeltaS = delta_s.Split(',');
            string[] arrFzd = fzd.Split(',');
            string[] arrAnzahlN = anzahlN.Split(',');
            for (int i = 0; i < arrDeltaS.Length; i++)
            {
              if (arrDeltaS[i].Length > 0)
              {
                int viewAnzahl = 1;
                if (arrAnzahlN.Length > i)
                  viewAnzahl = (Math.Max(1, toInt32(arrAnzahlN[i])));
                for (int viewIndex = 0; viewIndex < viewAnzahl; viewIndex++)
                {
                  if (arrLage[i].Equals("aiOben") || arrLage[i].Equals("aiBeide"))
                  {
                    IDesignLoad pointload = FactoryService.createDesignLoad();
                    pointload.s[Linear.mm] = toDouble(arrDeltaS[i]);
                    pointload.Nd[Pointload.kN] = toDouble(arrFzd[i]);
                    position.Loads.Pointloads.Add(pointload);
                  }
                  if (arrLage[i].Equals("aiUnten") || arrLage[i].Equals("aiBeide"))
                  {
                    IDesignLoad pointload = FactoryService.createDesignLoad();
                    pointload.s[Linear.mm] = toDouble(arrDeltaS[i]);
                    pointload.Nd[Pointload.kN] = toDouble(arrFzd[i]);
                    position.Loads.PointloadsRailPair.Add(pointload);
                  }
                }
              }
            }
          }
        }
      }
      else
      {
        // RailPairUsed is false for these design codes, so all loads go to Pointloads.
        // NGk/NQk/VGk/VQk fill Nkg/Nkq/Vkg/Vkq, and the Nxk components are not set.
        if (findBasicValue("DefBelastung", "Lastart") == "aiLastartCharakteristisch")
        {
          position.Loads.LoadType = ELoadType.characteristic;

          if (findBasicValue("DefBelastung", "qBelastungCharakteristisch") != string.Empty)
          {
            string delta_s = findValue("DefBelastung", "qBelastungCharakteristisch", "Delta_s");
            string nGk = findValue("DefBelastung", "qBelastungCharakteristisch", "NGk");
            string nQk = findValue("DefBelastung", "qBelastungCharakteristisch", "NQk");
            string vGk = findValue("DefBelastung", "qBelastungCharakteristisch", "VGk");
            string vQk = findValue("DefBelastung", "qBelastungCharakteristisch", "VQk");
            string anzahlN = findValue("DefBelastung", "qBelastungCharakteristisch", "Anzahln");

            string[] arrDeltaS = delta_s.Split(',');
            string[] arrNGk = nGk.Split(',');
            string[] arrNQk = nQk.Split(',');
            string[] arrVGk = vGk.Split(',');
            string[] arrVQk = vQk.Split(',');
            string[] arrAnzahlN = anzahlN.Split(',');
            for (int i = 0; i < arrDeltaS.Length; i++)
            {
              if (arrDeltaS[i].Length > 0)
              {
                int viewAnzahl = 1;
                if (arrAnzahlN.Length > i)
                  viewAnzahl = (Math.Max(1, toInt32(arrAnzahlN[i])));
                for (int viewIndex = 0; viewIndex < viewAnzahl; viewIndex++)
                {
                  ICharacteristicLoad pointload = FactoryService.createCharacteristicLoad();
                  pointload.s[Linear.mm] = toDouble(arrDeltaS[i]);
                  pointload.Nkg[Pointload.kN] = toDouble(arrNGk[i]);
                  pointload.Nkq[Pointload.kN] = toDouble(arrNQk[i]);
                  pointload.Vkg[Pointload.kN] = toDouble(arrVGk[i]);
                  pointload.Vkq[Pointload.kN] = toDouble(arrVQk[i]);
                  position.Loads.Pointloads.Add(pointload);
                }
              }
            }
          }
        }
        // Same mapping as the plain characteristic branch plus Delta_N, with AdditionalLoadProof
        // forced to FatigueLoading.
        if (findBasicValue("DefBelastung", "Lastart") == "aiLastartCharakteristischErmuedung")
        {
          position.Loads.LoadType = ELoadType.characteristic;
          position.Loads.AdditionalLoadProof = EAdditionalLoadProof.FatigueLoading;

          if (findBasicValue("DefBelastung", "qBelastungCharakteristischErmuedung") != string.Empty)
          {
            string delta_s = findValue("DefBelastung", "qBelastungCharakteristischErmuedung", "Delta_s");
            string nGk = findValue("DefBelastung", "qBelastungCharakteristischErmuedung", "NGk");
            string nQk = findValue("DefBelastung", "qBelastungCharakteristischErmuedung", "NQk");
            string vGk = findValue("DefBelastung", "qBelastungCharakteristischErmuedung", "VGk");
            string vQk = findValue("DefBelastung", "qBelastungCharakteristischErmuedung", "VQk");
            string delta_N = findValue("DefBelastung", "qBelastungCharakteristischErmuedung", "Delta_N");
            string anzahlN = findValue("DefBelastung", "qBelastungCharakteristischErmuedung", "Anzahln");

            string[] arrDeltaS = delta_s.Split(',');
            string[] arrNGk = nGk.Split(',');
            string[] arrNQk = nQk.Split(',');
            string[] arrVGk = vGk.Split(',');
            string[] arrVQk = vQk.Split(',');
            string[] arrDeltaN = delta_N.Split(',');
            string[] arrAnzahlN = anzahlN.Split(',');
            for (int i = 0; i < arrDeltaS.Length; i++)
            {
              if (arrDeltaS[i].Length > 0)
              {
                int viewAnzahl = 1;
                if (arrAnzahlN.Length > i)
                  viewAnzahl = (Math.Max(1, toInt32(arrAnzahlN[i])));
                for (int viewIndex = 0; viewIndex < viewAnzahl; viewIndex++)
                {
                  ICharacteristicLoad pointload = FactoryService.createCharacteristicLoad();
                  pointload.s[Linear.mm] = toDouble(arrDeltaS[i]);
                  pointload.Nkg[Pointload.kN] = toDouble(arrNGk[i]);
                  pointload.Nkq[Pointload.kN] = toDouble(arrNQk[i]);
                  pointload.Vkg[Pointload.kN] = toDouble(arrVGk[i]);
                  pointload.Vkq[Pointload.kN] = toDouble(arrVQk[i]);
                  pointload.Delta_N[Pointload.kN] = toDouble(arrDeltaN[i]);
                  position.Loads.Pointloads.Add(pointload);
                }
              }
            }
          }
        }

        // Only Nd and Vd exist for these design codes, so Nxd keeps whatever the factory gives a
        // new design load.
        if (findBasicValue("DefBelastung", "Lastart") == "aiLastartBemessung")
        {
          position.Loads.LoadType = ELoadType.design;

          if (findBasicValue("DefBelastung", "qBelastungBemessung") != string.Empty)
          {
            string delta_s = findValue("DefBelastung", "qBelastungBemessung", "Delta_s");
            string nd = findValue("DefBelastung", "qBelastungBemessung", "Nd");
            string vd = findValue("DefBelastung", "qBelastungBemessung", "Vd");
            string anzahlN = findValue("DefBelastung", "qBelastungBemessung", "Anzahln");

            string[] arrDeltaS = delta_s.Split(',');
            string[] arrVd = vd.Split(',');
            string[] arrNd = nd.Split(',');
            string[] arrAnzahlN = anzahlN.Split(',');
            for (int i = 0; i < arrDeltaS.Length; i++)
            {
              if (arrDeltaS[i].Length > 0)
              {
                int viewAnzahl = 1;
                if (arrAnzahlN.Length > i)
                  viewAnzahl = (Math.Max(1, toInt32(arrAnzahlN[i])));
                for (int viewIndex = 0; viewIndex < viewAnzahl; viewIndex++)
                {
                  IDesignLoad pointload = FactoryService.createDesignLoad();
                  pointload.s[Linear.mm] = toDouble(arrDeltaS[i]);
                  pointload.Nd[Pointload.kN] = toDouble(arrNd[i]);
                  pointload.Vd[Pointload.kN] = toDouble(arrVd[i]);
                  position.Loads.Pointloads.Add(pointload);
                }
              }
            }
          }
        }
      }

      // The grade code is compared against each listed value in turn, and a code matching none
      // leaves Concrete as it was before this method.
      if (Convert.ToString(findBasicValue("DefMatQS", "C_Normalbeton")).Equals("aiC20_25"))
        position.Material.Concrete = "C20/25";
      if (Convert.ToString(findBasicValue("DefMatQS", "C_Normalbeton")).Equals("aiC25_30"))
        position.Material.Concrete = "C25/30";
      if (Convert.ToString(findBasicValue("DefMatQS", "C_Normalbeton")).Equals("aiC30_37"))
        position.Material.Concrete = "C30/37";
      if (Convert.ToString(findBasicValue("DefMatQS", "C_Normalbeton")).Equals("aiC35_45"))
        position.Material.Concrete = "C35/45";
      if (Convert.ToString(findBasicValue("DefMatQS", "C_Normalbeton")).Equals("aiC40_50"))
        position.Material.Concrete = "C40/50";
      if (Convert.ToString(findBasicValue("DefMatQS", "C_Normalbeton")).Equals("aiC20_25"))
        position.Material.Concrete = "C20/25";
      if (Convert.ToString(findBasicValue("DefMatQS", "C_Normalbeton")).Equals("aiC45_55"))
        position.Material.Concrete = "C45/55";
      if (Convert.ToString(findBasicValue("DefMatQS", "C_Normalbeton")).Equals("aiC50_60"))
        position.Material.Concrete = "C50/60";

      // Values other than aiGerissen and aiUngerissen leave CrackedConcrete unchanged.
      if (Convert.ToString(findBasicValue("DefMatQS", "Art_Normalbeton")).Equals("aiGerissen"))
        position.Material.CrackedConcrete = ECrackedConcreteType.Cracked;
      if (Convert.ToString(findBasicValue("DefMatQS", "Art_Normalbeton")).Equals("aiUngerissen"))
        position.Material.CrackedConcrete = ECrackedConcreteType.NonCracked;

      // "1" selects compact edge reinforcement; an empty value or any other integer selects
      // normal, and non-numeric text throws through toInt.
      if (toInt(findBasicValue("DefMatQS", "DichteBewJN")).Equals(1))
        position.Material.EdgeReinforcement = EEdgeReinforcementType.compact;
      else
        position.Material.EdgeReinforcement = EEdgeReinforcementType.normal;

      // Only an integer 1 marks the concrete as reinforced; a missing tag gives false.
      position.Material.IsReinforcedConcrete = toBool(findBasicValue("DefMatQS", "BetonBewehrtJN"));

      // The Delta_s value under DefMatQS, not the load table column of the same name, sets the
      // rear concrete cover in mm.
      position.Geometry.ConcreteCoverBack[Linear.mm] = toDouble(findBasicValue("DefMatQS", "Delta_s"));

      ///////////////////////////////////////////////////////////////////////////
      // print parameter
      applicationService.GetService<IPrintingService>().Options.LongPrinting = findBasicValue("DefAusgabe", "Art_Umfang") == "aiLang";
    }

    /// <summary>   Saves valdezo.</summary>
    private void SaveVALDEZO()
    {
      IDataElementService dataService;

      // The element tree is cleared before the position is added, so the saved file holds this one
      // position and nothing left from earlier saves.
      dataService = this.applicationService.GetService<IDataElementService>();
      dataService.Root.Clear();
      dataService.Root.AddElement(this.position as StructureElement);

      // The path is built the same way as valdezoFileName in Init, so a later Load reads this file
      // again.
      dataService.Root.Save(string.Format("{0}\\{1}.valdezo", InputPath, InputFilename));
    }

    /// <summary>   Saves valdeVik.</summary>
    private void SavembAEC()
    {
      // Upper calculation values
      XElement calculationResult = new XElement("Ergebnisse");
      // The digit checksum from Init is written back so the caller can match these results to its
      // process.
      calculationResult.Add(new XElement("m_strProzessUUID", uuidTotalCross.ToString()));

      ICalculationService calculationService = applicationService.GetService<ICalculationService>();
      // Status is 1 when the calculation service reports success and 0 otherwise, including when
      // Calculation was never called.
      calculationResult.Add(new XElement("Status", calculationService.IsSuccessful ? 1 : 0));

      // The new element is appended to the root of the document loaded in Init, and nothing here
      // removes an Ergebnisse element added by an earlier Save.
      xDoc.Root.Add(calculationResult);

      IValidationService validation = this.applicationService.GetService<IValidationService>();
      // Without a validation service, or with no messages, Ergebnisse holds only the checksum and
      // Status.
      if (validation != null)
      {
        var messageList = validation.MessageList;
        if (messageList.Count > 0)
        {
          XElement warningMessages = new XElement("Warnungen");
          XElement errorMessages = new XElement("Fehlermeldungen");
          XElement infoMessages = new XElement("Informationen");

          // Messages are grouped by type, and any type other than Warning, Error or Note is
          // dropped.
          for (int i = 0; i < messageList.Count; i++)
          {
            switch (messageList[i].Type)
            {
              case EValidationMessageType.Warning:
                warningMessages.Add(new XElement("Warnung", messageList[i].Message));
                break;
              case EValidationMessageType.Error:
                errorMessages.Add(new XElement("Fehler", messageList[i].Message));
                break;
              case EValidationMessageType.Note:
                infoMessages.Add(new XElement("Info", messageList[i].Message));
                break;
              default:
                break;
            }
          }

          // Groups are written in the order errors, warnings, information, and a group without
          // entries is left out.
          if (errorMessages.HasElements)
            calculationResult.Add(errorMessages);

          if (warningMessages.HasElements)
            calculationResult.Add(warningMessages);

          if (infoMessages.HasElements)
            calculationResult.Add(infoMessages);
        }
      }

      // The results overwrite the exchange file given on the command line, so the caller reads
      // them from the same file it passed in.
      xDoc.Save(TmpFileName);
    }

    /// <summary>   Sums up the digits of the UUID.</summary>
    /// <param name="uuid"> The UUID. </param>
    ///
    /// <returns>   Sum of all digits in the UUID.</returns>
    private int UUIDtotalcross(string uuid)
    {
      // Adds every character the regex matches as a digit. Example: "3f2a-10" gives 3+2+1+0 = 6,
      // and an empty UUID gives 0.
      int iResult = 0;
      MatchCollection digitMatches = Regex.Matches(uuid, @"(\d)");
      for (int i = 0; i < digitMatches.Count; i++)
      {
        iResult += Convert.ToInt16(digitMatches[i].Value);
      }

      return iResult;
    }

    #endregion Private Methods
  }
}
