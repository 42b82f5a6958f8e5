/*
 * Builds rail profiles, rail properties and complete rails from database rows. Each public method
 * asks a connection for a query, reads the result into a DataTable and maps each row through the
 * protected createRailProfile, getRailProperties and createRail helpers. Overloads that take an
 * IPosition work out the query arguments from it: the stainless flag, the rolled type, and whether
 * the length is standard or not. These overloads query the DataContext given to the constructor.
 * Their results go through Filter, which applies the EOTA seismic entries, and through
 * filterRailsByHnom when a manual hNom applies. Requests for A4 material also query HCR rows and
 * add them to the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.Contracts;
using System.Linq;
using FentaVan.Extensions;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.Enum;
using VALDEZO.Services;
using LinearSI = SellaVia.Measurement.Linear;

namespace VALDEZO.Project
{
	/// <summary>
	/// Every row-to-rail conversion resolves anchor properties through DataContext, even when the
	/// calling method queried a different connection passed in as an argument.
	/// </summary>
	class RailFactory : IRailFactory
	{
		/// <summary>
		/// The service container must supply an IBoltProvider that also implements IBoltFilter. The
		/// explicit cast throws InvalidCastException for a non-null provider that does not.
		/// </summary>
		public RailFactory(IApplicationService serviceContainer)
		{
			BoltFilter = (IBoltFilter)serviceContainer.GetService<IBoltProvider>();
			XmlRepository = null;
			DataContext = serviceContainer.GetService<IDataBaseService>();
		}
		/// <summary>
		/// BoltFilter stays null here, so rails built by a factory from this constructor get no
		/// Bolts. The createRail helpers cast DataContext to IDataBaseService, so rails can only be
		/// built when the connection given here also implements that interface.
		/// </summary>
		[Obsolete]
		public RailFactory(IDataBaseConnection dataContext)
		{
			XmlRepository = null;
			DataContext = dataContext;
		}

		/// <summary>
		/// Both constructors set this to null.
		/// </summary>
		protected IRepository<IRail> XmlRepository { get; set; }
		protected IDataBaseConnection DataContext { get; set; }
		protected IBoltFilter BoltFilter { get; set; }


		/// <summary>
		/// Only the first matching row is used. Null is returned when the table is null or has no
		/// rows.
		/// </summary>
		public IRailProfile createRailProfile(IDataBaseConnection connection, EDesignCode designCode, string name)
		{
			var dt = connection.readDataTable(connection.getRailProfileQuery(designCode, name), "profiles");
			if (dt != null && dt.Rows.Count > 0)
				return createRailProfile(dt.Rows[0]);
			return null;
		}

		
		public IEnumerable<IRailProfile> createRailProfiles(IDataBaseConnection connection, EDesignCode designCode, ERailProfileType profileType, ERolledType rolledType)
		{
			
			var retList = new List<IRailProfile>();
			// Each row becomes one profile. A null table gives an empty read-only list rather than
			// null.
			var profileDataTbl = connection.readDataTable(connection.getRailProfileQuery(designCode, profileType, rolledType), "profiles");
			if (profileDataTbl != null)
			{
				foreach (DataRow row in profileDataTbl.Rows)
					retList.Add(createRailProfile(row)); 
			}
			return retList.AsReadOnly();
		}
		/// <summary>
		/// Works like the overload above with a material filter added, and includes the extra HCR
		/// pass for A4.
		/// </summary>
		public IEnumerable<IRailProfile> createRailProfiles(IDataBaseConnection connection, EDesignCode designCode, ERailProfileType profileType, ERolledType rolledType, ERailMaterial material)
		{
			var retList = new List<IRailProfile>();
			var profileDataTbl = connection.readDataTable(connection.getRailProfileQuery(designCode, profileType, rolledType, material), "profiles");
			if (profileDataTbl != null)
			{
				foreach (DataRow row in profileDataTbl.Rows)
					retList.Add(createRailProfile(row));
			}

		
			// Add Full Profile
			// Previous logic only allowed to add HDGFull if HDG was selected
		 	if(material == ERailMaterial.A4)
        	{
				// The HCR rows are appended after the A4 rows with no check for duplicates. A
				// profile found by both queries is therefore listed twice.
				profileDataTbl = connection.readDataTable(connection.getRailProfileQuery(designCode, profileType, rolledType, ERailMaterial.HCR), "profiles");
				if (profileDataTbl != null)
				{
					foreach (DataRow row in profileDataTbl.Rows)
						retList.Add(createRailProfile(row));
				}
			}
		
			return retList.AsReadOnly();
		}


		/// <summary>
		/// Queries by design code and profile type only, without rolled-type or material
		/// restrictions.
		/// </summary>
		public IEnumerable<IRailProfile> createRailProfiles(IDataBaseConnection connection, EDesignCode designCode, ERailProfileType profileType)
		{
			var retList = new List<IRailProfile>();
			var profileDataTbl = connection.readDataTable(connection.getRailProfileQuery(designCode, profileType), "profiles");
			if (profileDataTbl != null)
			{
				foreach (DataRow row in profileDataTbl.Rows)
					retList.Add(createRailProfile(row));
			}
			return retList.AsReadOnly();
		}
		public IEnumerable<IRailProfile> createRailProfiles(IDataBaseConnection connection)
		{
			// Every row returned by the unparameterised profile query is mapped, so this is the
			// widest profile list the factory offers.
			if (connection == null) throw new ArgumentNullException(nameof(connection));

			var retList = new List<IRailProfile>();
			var profileDataTbl = connection.readDataTable(connection.getRailProfileQuery(), "profiles");
			if (profileDataTbl != null)
			{
				foreach (DataRow row in profileDataTbl.Rows)
					retList.Add(createRailProfile(row));
			}
			return retList.AsReadOnly();
		}

		/// <summary>
		/// Looks up by profile.Name, so profile must be non-null. The rail is named from the row's
		/// "Name" column and always gets ERailType.VALDEZO. Unlike createRail(DataRow), it sets no
		/// Properties, Anchors, Bolts or Proof.
		/// </summary>
		public IRail createRail(IDataBaseConnection connection, EDesignCode designCode, IRailProfile profile)
		{
			if (connection == null) throw new ArgumentNullException(nameof(connection));

			var dt = connection.readDataTable(connection.getRailQuery(designCode, profile.Name), "rail");
			if (dt != null && dt.Rows.Count > 0)
				return new Rail(new DefaultRailNameProvider((string)dt.Rows[0]["Name"]), createRailProfile(dt.Rows[0]), ERailType.VALDEZO);
			return null;
		}
		/// <summary>
		/// isShearReinforcement is only passed on to the query. The first row is mapped through
		/// getRailProperties, and null is returned when there are no rows.
		/// </summary>
		public IRailProperties createRailProperty(IDataBaseConnection connection, EDesignCode designCode, IRailProfile profile, bool isShearReinforcement)
		{
			var dt = connection.readDataTable(connection.getRailPropertyQuery(designCode, profile.Name, isShearReinforcement), "properties");
			if (dt != null && dt.Rows.Count > 0)
				return getRailProperties(dt.Rows[0]);
			return null;
		}

		public IRail createRail(IDataBaseConnection connection, string profileName, EDesignCode designCode, IMeasurementProperty<LinearSI> length, bool isStainlessSteel)
		{
			// The length is converted to millimetres for the query. The first row becomes a
			// complete rail with anchors, bolts and proof through createRail(DataRow).
			var dt = connection.readDataTable(connection.getFullRailQuery(designCode, profileName, length[LinearSI.mm], isStainlessSteel), "FullRail");
			if (dt != null && dt.Rows.Count > 0)
				return createRail(dt.Rows[0]);
			return null;
		}
		public IRail createRail(IDataBaseConnection connection, string profileName, EDesignCode designCode, IMeasurementProperty<LinearSI> length, ERailMaterial material)
		{
			// Same as the stainless-flag overload above, but the query selects by material
			// instead.
			var dt = connection.readDataTable(connection.getFullRailQuery(designCode, profileName, length[LinearSI.mm], material), "FullRail");
			if (dt != null && dt.Rows.Count > 0)
				return createRail(dt.Rows[0]);
			return null;
		}
		public IEnumerable<LinearSI> createRailLengths(IDataBaseConnection connection, string profileName, EDesignCode designCode, ERolledType rolledType, ERailProfileType profileType, bool isStainlessSteel)
		{
			var dt = connection.readDataTable(connection.getRailLengthQuery(designCode, profileName, rolledType, profileType, isStainlessSteel), "Lengths");
			// Lengths are keyed by the raw "Length" value, which must be a boxed double. For
			// example, rows of 1000, 1000 and 1500 give two lengths, 1000 mm and 1500 mm.
			var retLengths = new Dictionary<double, LinearSI>();
			if (dt != null)
			{
				foreach (DataRow row in dt.Rows)
				{
					if (!retLengths.ContainsKey((double)row["Length"]))
						retLengths.Add((double)row["Length"], MeasurementBase<LinearSI, MeasurementUnit<LinearSI>>.Create((double)row["Length"], LinearSI.mm));
				}
			}
			return retLengths.Values;
		}
		/// <summary>
		/// Uses the profile stored on the position's rail. Subclasses can go through the protected
		/// overload to supply a different profile.
		/// </summary>
		public virtual IEnumerable<LinearSI> createRailLengths(IPosition position)
		{
			if (position == null) throw new ArgumentNullException(nameof(position));

			return createRailLengths(position, position.Rail.Profil);
		}
		protected IEnumerable<LinearSI> createRailLengths(IPosition position, string overwrittenProfile)
		{
			// Always queries DataContext, not a connection passed by the caller.
			if (position == null) throw new ArgumentNullException(nameof(position));

			// Any material other than fv (galvanized) counts as stainless steel.
			var isStainlessSteel = position.Rail.Material != ERailMaterial.fv;
			var rolledType = position.Rail.RolledType;
			// Hot | Cold is queried as None (no rolled-type restriction), but an explicit None
			// returns no lengths at all.
			// The same split appears in the protected createRails below.
			if (rolledType == (ERolledType.Hot | ERolledType.Cold))
				return createRailLengths(DataContext, overwrittenProfile, position.Common.DesignCode, ERolledType.None, position.Rail.RailProfileType, isStainlessSteel);
			else if(rolledType == ERolledType.None)
				return new List<LinearSI>().AsReadOnly();
			else
				return createRailLengths(DataContext, overwrittenProfile, position.Common.DesignCode, rolledType, position.Rail.RailProfileType, isStainlessSteel);
		}

		/// <summary>
		/// Rails are kept per rail.Name, and the first rail for each name wins. The loop calls
		/// createRail once per profile, so each profile costs one query.
		/// </summary>
		public IEnumerable<IRail> createRails(IDataBaseConnection connection, EDesignCode designCode, IEnumerable<IRailProfile> profiles)
		{
			if (connection == null) throw new ArgumentNullException(nameof(connection));

			var names = new Dictionary<string, IRail>();
			foreach (var profile in profiles)
			{
				var rail = createRail(connection, designCode, profile);
				if (!names.ContainsKey(rail.Name))
					names.Add(rail.Name, rail);
			}
			return names.Values;
		}
		public IEnumerable<IRail> createRails(IDataBaseConnection connection, string profileName, EDesignCode designCode, ERolledType rolledType, ERailProfileType railProfileType, IMeasurementProperty<LinearSI> length, bool isStainlessSteel)
		{
			

			// A null length is sent to the query as 0 mm.
			var dt = connection.readDataTable(connection.getFullRailQuery(designCode, profileName, rolledType, railProfileType, length != null ? length[LinearSI.mm] : 0, isStainlessSteel), "FullRails");
			var retRails = new List<IRail>();
			if (dt != null)
			{
				foreach (DataRow row in dt.Rows)
					retRails.Add(createRail(row));
			}
			return retRails.AsReadOnly();
		}
		/// <summary>
		/// Same as the overload above, with a material added to the query and the A4 case extended
		/// by HCR rows. Unlike the non-standard methods, the rail list is not deduplicated here.
		/// </summary>
		public IEnumerable<IRail> createRails(IDataBaseConnection connection, string profileName, EDesignCode designCode, ERolledType rolledType, ERailProfileType railProfileType, IMeasurementProperty<LinearSI> length, bool isStainlessSteel, ERailMaterial material)
		{
			if (connection == null) throw new ArgumentNullException(nameof(connection));


			var dt = connection.readDataTable(connection.getFullRailQuery(designCode, profileName, rolledType, railProfileType, length != null ? length[LinearSI.mm] : 0, isStainlessSteel, material), "FullRails");
			var retRails = new List<IRail>();
			if (dt != null)
			{
				foreach (DataRow row in dt.Rows)
					retRails.Add(createRail(row));
			}

	
			//Special case: When HDG-Rail and HDGUnderLoad in stainlesssteel are computed add rails in stainlesssteel to list
			//Otherwise if HDG Shear is computed in HDGArmor this transports through to computed rails
			if(material == ERailMaterial.A4)
        	{
				dt = connection.readDataTable(connection.getFullRailQuery(designCode, profileName, rolledType, railProfileType, length != null ? length[LinearSI.mm] : 0, isStainlessSteel, ERailMaterial.HCR), "FullRails");
				if (dt != null)
				{
					foreach (DataRow row in dt.Rows)
						retRails.Add(createRail(row));
				}
			}
			return retRails.AsReadOnly();
		}
		/// <summary>
		/// Each row goes through createRail(row, length), which recomputes the anchors for the
		/// requested length unless the row's own length already matches it within 0.001 mm.
		/// </summary>
		public IEnumerable<IRail> createNonStandardRails(IDataBaseConnection connection, string profileName, EDesignCode designCode, ERolledType rolledType, ERailProfileType railProfileType, IMeasurementProperty<LinearSI> length, bool isStainlessSteel, ERailMaterial material)
		{


			var dt = connection.readDataTable(connection.getNonStandardRailQuery(designCode, profileName, rolledType, railProfileType, length != null ? length[LinearSI.mm] : 0, isStainlessSteel,material), "FullRails");
			var retRails = new Dictionary<string, IRail>();
			if (dt != null)
			{
				foreach (DataRow row in dt.Rows)
				{
					// Rows are keyed by name and the first row for each name wins, so HCR rows
					// never replace A4 rows of the same name.
					if (!retRails.ContainsKey(row["Name"].ToString()))
						retRails.Add(row["Name"].ToString(), createRail(row, length));
				}
			}

			//Special case: When HDG-Rail and HDGUnderLoad in stainlesssteel are computed add rails in stainlesssteel to list
			//Otherwise if HDG Shear is computed in HDGArmor this transports through to computed rails
			if (material == ERailMaterial.A4)
			{
				dt = connection.readDataTable(connection.getNonStandardRailQuery(designCode, profileName, rolledType, railProfileType, length != null ? length[LinearSI.mm] : 0, isStainlessSteel, ERailMaterial.HCR), "FullRails");
				if (dt != null)
				{
					foreach (DataRow row in dt.Rows)
					{
						if (!retRails.ContainsKey(row["Name"].ToString()))
							retRails.Add(row["Name"].ToString(), createRail(row, length));
					}
				}
			}
			return retRails.Values;
		}
		/// <summary>
		/// Uses default CreateRailOptions, so the template's own profile is queried and no
		/// manual-hNom override is set.
		/// </summary>
		public virtual IEnumerable<IRail> createNonStandardRails(IDataBaseConnection connection, EDesignCode designCode, IPositionRail railTemplate)
		{
			return createNonStandardRails(connection, designCode, railTemplate, new CreateRailOptions());
		}
		/// <summary>
		/// Rows are built through createRail(row, railTemplate), so a custom anchor count and a
		/// custom hef from the template are applied to every rail.
		/// </summary>
		public virtual IEnumerable<IRail> createNonStandardRails(IDataBaseConnection connection, EDesignCode designCode, IPositionRail railTemplate, ICreateRailOptions options)
		{
			if (connection == null) throw new ArgumentNullException(nameof(connection));

			var profile = railTemplate.Profil;
			// options is checked with ThrowIfNull before IsProfilOverridden is read. When that
			// flag is set, options.Profil replaces the template's profile name in both queries.
			if (options.ThrowIfNull("options").IsProfilOverridden)
				profile = options.Profil;
			// As elsewhere in the factory, any material other than fv counts as stainless steel.
			var isStainlessSteel = railTemplate.Material != ERailMaterial.fv;
			var length = railTemplate.Length;
			// Hot | Cold is queried as None. Unlike the standard-length path, an explicit
			// None still queries here.
			var rolledType = railTemplate.RolledType == (ERolledType.Hot | ERolledType.Cold) ? ERolledType.None : railTemplate.RolledType;
			var dt = connection.readDataTable(connection.getNonStandardRailQuery(designCode, profile, rolledType, railTemplate.RailProfileType, length != null ? length[LinearSI.mm] : 0, isStainlessSteel,railTemplate.Material), "FullRails");
			var retRails = new Dictionary<string, IRail>();
			if (dt != null)
			{
				foreach (DataRow row in dt.Rows)
				{
					if (!retRails.ContainsKey(row["Name"].ToString()))
						retRails.Add(row["Name"].ToString(), createRail(row, railTemplate));
				}
			}

			//Special case: When HDG-Rail and HDGUnderLoad in stainlesssteel are computed add rails in stainlesssteel to list
			//Otherwise if HDG Shear is computed in HDGArmor this transports through to computed rails
			if (railTemplate.Material == ERailMaterial.A4)
			{
				// HCR rows are added only under names not already present, so an A4 rail keeps its
				// entry when both queries return the same name.
				dt = connection.readDataTable(connection.getNonStandardRailQuery(designCode, profile, rolledType, railTemplate.RailProfileType, length != null ? length[LinearSI.mm] : 0, isStainlessSteel, ERailMaterial.HCR), "FullRails");
				if (dt != null)
				{
					foreach (DataRow row in dt.Rows)
					{
						if (!retRails.ContainsKey(row["Name"].ToString()))
							retRails.Add(row["Name"].ToString(), createRail(row, railTemplate));
					}
				}
			}
			return retRails.Values;
		}

		/// <summary>
		/// Duplicates are removed with List.Contains, which uses LinearSI equality. The result is
		/// sorted with the default comparer, so LinearSI must be comparable for Sort to succeed.
		/// </summary>
		public IEnumerable<LinearSI> getLengths(IEnumerable<IRail> rails)
		{
			var retList = new List<LinearSI>();
			foreach (var rail in rails)
			{
				if (!retList.Contains(rail.Properties.Length))
					retList.Add(rail.Properties.Length);
			}
			retList.Sort();
			return retList.AsReadOnly();
		}

		public virtual IEnumerable<IRail> createRails(IPosition position)
		{
			if (position == null) throw new ArgumentNullException(nameof(position));

			// The position's material flag and standard-length choice decide which query path
			// runs; the profile always comes from position.Rail.
			IEnumerable<IRail> rails = Enumerable.Empty<IRail>();
			var isStainlessSteel = position.Rail.Material != ERailMaterial.fv;
			if (position.Rail.IsStandardLength) 		
 				rails = createRails(position.Common.DesignCode, position.Rail.Profil, position.Rail.RolledType, position.Rail.RailProfileType, position.Rail.Length,isStainlessSteel, position.Rail.Material);
			else 
 				rails = createNonStandardRails(DataContext, position.Common.DesignCode, position.Rail);
			// Without options, the hNom filter runs only for a manual hNom under ICC.
			if (position.Rail.IsManualhNom && position.Common.DesignCode == Contracts.EDesignCode.ICC)
				rails = filterRailsByHnom(rails, position);
			// Filter is lazy, so the seismic query and the filtering run only when the caller
			// enumerates the result.
			return Filter(rails, position);
		}
	
		public virtual IEnumerable<IRail> createRails(IPosition position, ICreateRailOptions options)
		{
			if (position == null) throw new ArgumentNullException(nameof(position));

			IEnumerable<IRail> rails = Enumerable.Empty<IRail>();
			var profile = position.Rail.Profil;
			// ThrowIfNull makes a null options object fail here, before any query is made.
			if (options.ThrowIfNull("options").IsProfilOverridden)
				profile = options.Profil;
			var isStainlessSteel = position.Rail.Material != ERailMaterial.fv;
			// Standard lengths come from the full rail query. Any other length comes from the
			// non-standard query, which also honours an overridden profile in options.
			if(position.Rail.IsStandardLength) 		
				rails = createRails(position.Common.DesignCode, profile, position.Rail.RolledType, position.Rail.RailProfileType, position.Rail.Length, isStainlessSteel, position.Rail.Material);	
			else
				rails = createNonStandardRails(DataContext, position.Common.DesignCode, position.Rail, options);

			// A non-null options.ManualHnom overrides the default rule. For example, ManualHnom =
			// false skips hNom filtering even for an ICC position with a manual hNom, and true
			// forces it under any design code.
			if (options.ThrowIfNull("options").ManualHnom ?? (position.Rail.IsManualhNom && position.Common.DesignCode == Contracts.EDesignCode.ICC))
				rails = filterRailsByHnom(rails, position);
			return Filter(rails, position);
		}

		/// <summary>
		/// This is an iterator, so GetEotaSeismicEntries runs when enumeration starts and runs
		/// again on each new enumeration. Outside EOTA every rail passes.
		/// </summary>
		public IEnumerable<IRail> Filter(IEnumerable<IRail> rails, IPosition position)
		{
			var entries = GetEotaSeismicEntries(position);
			foreach (var rail in rails)
			{
				// Under EOTA, static or accidential loading checks only " PS" profiles against the
				// seismic entries, while other loadings check every rail.
				if(position.Common.DesignCode == EDesignCode.EOTA)
				{
					if(position.Common.Loading.Loading == ELoading.Static || position.Common.Loading.Loading == ELoading.Accidential)
					{
						if(rail.Profile.Name.Contains(" PS"))
						{
							// Stainless steel here means anything other than fv, as in the
							// queries above.
							if (entries.Any(e => e.RailProfile == rail.Profile.Name && e.IsStainlessSteel == (rail.Properties.Material != ERailMaterial.fv)))
								yield return rail;
						}
						else
							yield return rail;
					}
					else
					{
						// Under EOTA with any loading other than static or accidential, every rail
						// needs a matching seismic entry. When the position has no seismic option,
						// the entry list is empty and no rail is yielded.
						if (entries.Any(e => e.RailProfile == rail.Profile.Name && e.IsStainlessSteel == (rail.Properties.Material != ERailMaterial.fv)))
							yield return rail;
					}
				}
				else
					yield return rail;
			}
		}
		/// <summary>
		/// Follows the same rules as the rail Filter above. Profiles carry no material, so the
		/// stainless flag is taken from position.Rail.Material instead.
		/// </summary>
		public IEnumerable<IRailProfile> Filter(IEnumerable<IRailProfile> profiles, IPosition position)
		{
			var entries = GetEotaSeismicEntries(position);
			foreach (var profile in profiles)
			{
				if (position.Common.DesignCode == EDesignCode.EOTA)
				{
					if (position.Common.Loading.Loading == ELoading.Static || position.Common.Loading.Loading == ELoading.Accidential)
					{
						if (profile.Name.Contains(" PS"))
						{
							if (entries.Any(e => e.RailProfile == profile.Name && e.IsStainlessSteel == (position.Rail.Material != ERailMaterial.fv)))
								yield return profile;
						}
						else
							yield return profile;
					}
					else
					{
						if (entries.Any(e => e.RailProfile == profile.Name && e.IsStainlessSteel == (position.Rail.Material != ERailMaterial.fv)))
							yield return profile;
					}
				}
				else
					yield return profile;
			}
		}

		/// <summary>
		/// The limit is the manual hNom minus the head height of the rail's first anchor. For
		/// example, hNom 120 mm and a head height of 10 mm give 110 mm, so a rail with hef 100 mm
		/// passes and one with 115 mm is dropped.
		/// </summary>
		protected IEnumerable<IRail> filterRailsByHnom(IEnumerable<IRail> rails, IPosition position)
		{
			var manualHnom = position.Rail.ManualhNom;
			var filteredRails = new List<IRail>();
			// Rails whose hef is null are dropped. The result is a new list built eagerly, in
			// input order.
			foreach (var rail in rails)
				if (rail.Properties.hef != null)
				{
					// The first anchor's properties and geometry are read directly, so every rail
					// with an hef must have at least one anchor.
					var anchor = rail.Anchors.FirstOrDefault();
					var headheight = anchor.Properties.Geometry.HeadHeight;
					var heightMax = manualHnom[LinearSI.mm] - headheight[LinearSI.mm];
					if (rail.Properties.hef[LinearSI.mm] <= heightMax)
					{
						#region Check Profile Plus
						
						// Only anchors of type T are treated as profile plus rails. Any other
						// anchor passes with its hef unchanged.
						if ((anchor as IAnchorStandard)?.Properties?.Profile.AnchorType == EAnchorType.T)
						{
							//this rail is a Profile Plus version of a RHS rail. We need to be more restrictive when filtering 
							var etaStandardRail = rails.SingleOrDefault(r => r.Profile.Name == rail.Profile.Name.Replace("TA", string.Empty).Trim());
							// The base rail's profile name is this rail's name with "TA" removed
							// and trimmed. It is looked up in the list first and then through a
							// fresh createRails call with that profile overridden. SingleOrDefault
							// throws if more than one rail matches.
							if (etaStandardRail == null)
							{
								//Get base rail from factory
								etaStandardRail = createRails(position, new CreateRailOptions
								{
									IsProfilOverridden = true,
									Profil = rail.Profile.Name.Replace("TA", string.Empty).Trim()
								}).SingleOrDefault();
	
							//if base rail does not exist, check if profile plus rail fulfill the requirement,
							if (etaStandardRail != null)
							{
								// After this step the rail's hef is overwritten with heightMax,
								// including when no base rail is found. For example, heightMax 110
								// mm and a base hef of 90 mm set this rail's hef to 90 mm.
								heightMax = Math.Min(heightMax, etaStandardRail.Properties.hef[LinearSI.mm]);
							}
							}
							else
							{
								heightMax = Math.Min(heightMax, etaStandardRail.Properties.hef[LinearSI.mm]);
							}
							//otherwise use hef of profile standard profile to limit hef of profil plus versions
							rail.Properties.hef[LinearSI.mm] = heightMax;
						}
						#endregion

						filteredRails.Add(rail);			
					}
				}

			return filteredRails;
		}
		/// <summary>
		/// Queries DataContext. Hot|Cold is sent as None, while None alone returns an empty array
		/// without querying.
		/// </summary>
		protected IEnumerable<IRail> createRails(EDesignCode designCode, string profileName, ERolledType rolledType, ERailProfileType railProfileType, IMeasurementProperty<LinearSI> length, bool isStainlessSteel, ERailMaterial material)
		{
			// Hot | Cold is queried as None, while an explicit None yields an empty array.
			if (rolledType == (ERolledType.Hot | ERolledType.Cold))
				return createRails(DataContext, profileName, designCode, ERolledType.None, railProfileType, length, isStainlessSteel, material);
			else if (rolledType == ERolledType.None)
				return new Rail[0];
			else
				return createRails(DataContext, profileName, designCode, rolledType, railProfileType, length, isStainlessSteel, material);
		}

		/// <summary>
		/// The rail is named from "Name", from its length in millimetres truncated to int, and from
		/// the material name. Toothed profiles become HZA rails and all others VALDEZO rails.
		/// </summary>
		protected Rail createRail(DataRow row)
		{
			var profile = createRailProfile(row);
			var properties = getRailProperties(row);
			var nameProvider = new MaterialLengthRailNameProvider { BaseName = (string)row["Name"], Length = (int)properties.Length[LinearSI.mm], Material = GetMaterialName(properties.Material, (EDesignCode)(int)row["DesignCodeId"]) };
			var rail = new Rail(nameProvider, profile, profile.ProfileType == ERailProfileType.Toothed ? ERailType.HZA : ERailType.VALDEZO);
			rail.Properties = properties;
			if (rail.Properties != null)
			{
				var startDistance = (double)row["RailProfileX"];
                // RailProfileNa gives the anchor count directly. The first anchor sits at
                // RailProfileX from the end, and anchor properties are looked up by
                // AnchorProfileId.
                int count = (int)row["RailProfileNa"];

                rail.Anchors = new LazyAnchorCollection(new LazyAnchorCollection.AnchorCollectionParameter
                {
					count = count,
                    length = rail.Properties.Length[LinearSI.mm],
                    startDistance = startDistance,
                    propertyId = (int)row["AnchorProfileId"],
                    propertyResolver = (IDataElementFilter<IAnchorProperties>)((IDataBaseService)DataContext).AnchorProperties,
                    smin = (double)row["AnchorProfileSmin"],
                    smax = (double)row["AnchorProfileSmax"]
                });
				// Bolts are filtered only after Properties and Anchors are set, because
				// BoltFilter.Filter receives the finished rail.
				if(BoltFilter != null)
					rail.Bolts = new CacheList<IBolt>(BoltFilter.Filter(rail));
                nameProvider.AnchorCount = count;
			}
			#region Ersatz für Rail Factory POST 
			// The proof type depends on the row's design code. Codes not listed here leave Proof
			// unset.
			switch ((EDesignCode)row["DesignCodeID"])
			{
				case EDesignCode.DiBt:
					rail.Proof = new RailProofDIBt();
					break;
				case EDesignCode.ETAD:
				case EDesignCode.ETACN:
				case EDesignCode.ETAAUS:
					rail.Proof = new RailProofETAD(rail.Anchors);
					break;
				case EDesignCode.ICC:
					rail.Proof = new RailProofICC(rail);
					break;
				case EDesignCode.EOTA:
				case EDesignCode.EOTAAUS:
					rail.Proof = new RailProofEOTA(rail.Anchors);
					break;
			}
			#endregion
			return rail;
		}
		protected IRailProfile createRailProfile(DataRow row)
		{
			if (row == null) throw new ArgumentNullException(nameof(row));


			// The RolledType, Figure and ProfileType columns are unboxed straight to their enums,
			// so they must hold the enums' underlying integer type.
			return new RailProfile(row["ProfileName"].ToString(), (ERolledType)row["RolledType"], (EFigure)row["Figure"], (ERailProfileType)row["ProfileType"]);
		}
		protected IRailProperties getRailProperties(DataRow row)
		{
			if (row == null) throw new ArgumentNullException(nameof(row));


			// A DBNull hef gives a null hef. Such rails are later dropped by filterRailsByHnom and
			// skip the custom hef override.
			var hef = new MeasurementProperty<LinearSI>("hef");
			if (row["RailProfileHef"] == DBNull.Value)
				hef = null;
			else
				hef[LinearSI.mm] = (double)row["RailProfileHef"];
			// Result sets without a "RailProfileMaterial" column default to fv, which every
			// stainless check in the factory treats as galvanized.
			return new RailProperties(
				(double)row["RailProfileBch"],
				(double)row["RailProfileHch"],
				(double)row["RailProfileTnomB"],
				(double)row["RailProfileTnomL"],
				(double)row["RailProfileD"],
				(double)row["RailProfileF"],
				(double)row["RailProfileFuk"],
				(double)row["RailProfileFyk"],
				(double)row["RailProfileWpl"],
				(double)row["RailProfileIy"],
				(double)row["RailProfileL"],
				(double)row["RailProfileCMin"],
				//check if column (Material) is available in class RailProfile is available and set the appropriate material
				row.Table.Columns.Contains("RailProfileMaterial") ? (ERailMaterial)row["RailProfileMaterial"] : ERailMaterial.fv)
			{ hef = hef };
		}

		protected Rail createRail(DataRow row, IMeasurementProperty<LinearSI> length)
		{
			if (row == null) throw new ArgumentNullException(nameof(row));

			var profile = createRailProfile(row);
			var properties = getRailProperties(row);
			// The name uses the requested length, or 0 when none is given, instead of the stored
			// length.
			var nameProvider = new MaterialLengthRailNameProvider { BaseName = (string)row["Name"], Length = (length != null ? (int)length[LinearSI.mm] : 0), Material = GetMaterialName(properties.Material, (EDesignCode)(int)row["DesignCodeId"]) };
			var rail = new Rail(nameProvider, profile, profile.ProfileType == ERailProfileType.Toothed ? ERailType.HZA : ERailType.VALDEZO);
			rail.Properties = properties;

			//Regular not standart length rail creation
			var newLength = length != null ? length[LinearSI.mm] : 0;
			// When the stored length equals the requested length within 0.001 mm, the standard
			// builder is used with the catalogue anchor count.
			if (Math.Abs(rail.Properties.Length[LinearSI.mm] - newLength) < 0.001)
				return createRail(row);

			if (rail.Properties != null)
			{
				// Anchor spacing is capped at 250 mm, and the count is ceil((L - 2X) / s + 1). For
				// example, L = 1000, X = 50 and Smax = 300 give s = 250 and ceil(900 / 250 + 1) =
				// ceil(4.6) = 5 anchors.
				var maxSpacing = Math.Min((double)row["AnchorProfileSmax"], 250);
				var railMargin = (double)row["RailProfileX"];
                int count = (int)Math.Ceiling((newLength - 2 * railMargin) / maxSpacing + 1);

                rail.Anchors = new LazyAnchorCollection(new LazyAnchorCollection.AnchorCollectionParameter
                {
                    count = count,
                    length = newLength,
                    startDistance = railMargin,
                    propertyId = (int)row["AnchorProfileId"],
                    propertyResolver = (IDataElementFilter<IAnchorProperties>)((IDataBaseService)DataContext).AnchorProperties,
                    smin = (double)row["AnchorProfileSmin"],
                    smax = maxSpacing
                });
                // The stored length is replaced with the requested one before bolts are filtered,
                // so the bolt filter sees the new length.
                rail.Properties.Length[LinearSI.mm] = newLength;
				if (BoltFilter != null)
					rail.Bolts = new CacheList<IBolt>(BoltFilter.Filter(rail));
                nameProvider.AnchorCount = count;
            }
			#region Ersatz für Rail Factory POST 
			switch ((EDesignCode)row["DesignCodeID"])
			{
				case EDesignCode.DiBt:
					rail.Proof = new RailProofDIBt();
					break;
				case EDesignCode.ETAD:
				case EDesignCode.ETACN:
				case EDesignCode.ETAAUS:
					rail.Proof = new RailProofETAD(rail.Anchors);
					break;
				case EDesignCode.ICC:
					rail.Proof = new RailProofICC(rail);
					break;
				case EDesignCode.EOTA:
				case EDesignCode.EOTAAUS:
					rail.Proof = new RailProofEOTA(rail.Anchors);
					break;
			}
			#endregion

			return rail;
		}
		/// <summary>
		/// Without a custom anchor count, this delegates to createRail(row, length) and only copies
		/// the custom hef. Otherwise it builds the rail here with the template's anchor count.
		/// </summary>
		protected Rail createRail(DataRow row, IPositionRail railTemplate)
		{
			if (row == null) throw new ArgumentNullException(nameof(row));
			if (railTemplate == null) throw new ArgumentNullException(nameof(railTemplate));


			var length = railTemplate.Length;
			Rail rail = null;
			if (!railTemplate.IsCustomAnchorCount)
			{
				rail = createRail(row, length);
				if (railTemplate.IsCustomRail && rail.Properties.hef != null)
					rail.Properties.hef.ValueSI = railTemplate.CustomRailProperties.hef.ValueSI;
				return rail;
			}
			var profile = createRailProfile(row);
			var properties = getRailProperties(row);
			// On this path length is dereferenced for the name, so a template with a custom anchor
			// count must also carry a length.
			var nameProvider = new MaterialLengthRailNameProvider { BaseName = (string)row["Name"], Length = (int)length[LinearSI.mm], Material = GetMaterialName(properties.Material, (EDesignCode)(int)row["DesignCodeId"]) };
			rail = new Rail(nameProvider, profile, profile.ProfileType == ERailProfileType.Toothed ? ERailType.HZA : ERailType.VALDEZO);
			rail.Properties = properties;
			if (railTemplate.IsCustomRail && rail.Properties.hef != null)
				rail.Properties.hef.ValueSI = railTemplate.CustomRailProperties.hef.ValueSI;
			//Regular not standart length rail creation
			var dl = length != null ? length[LinearSI.mm] : 0;
			if (rail.Properties != null)
			{
				var startDistance = (double)row["RailProfileX"];
				var count = railTemplate.CustomAnchorCount;
				// The template's anchor count is used as given, with no spacing calculation. smax
				// comes straight from the row, without the 250 mm cap used for computed counts.
				rail.Anchors = new LazyAnchorCollection(new LazyAnchorCollection.AnchorCollectionParameter
				{
					count = count,
					length = dl,
					startDistance = startDistance,
					propertyId = (int)row["AnchorProfileId"],
					propertyResolver = (IDataElementFilter<IAnchorProperties>)((IDataBaseService)DataContext).AnchorProperties,
					smin = (double)row["AnchorProfileSmin"],
					smax = (double)row["AnchorProfileSmax"]
				});
				rail.Properties.Length[LinearSI.mm] = dl;
				if (BoltFilter != null)
					rail.Bolts = new CacheList<IBolt>(BoltFilter.Filter(rail));
				// The name takes its anchor count from the built collection rather than from the
				// template value.
				nameProvider.AnchorCount = rail.Anchors.Count;
			}
			switch ((EDesignCode)row["DesignCodeID"])
			{
				case EDesignCode.DiBt:
					rail.Proof = new RailProofDIBt();
					break;
				case EDesignCode.ETAD:
				case EDesignCode.ETACN:
				case EDesignCode.ETAAUS:
					rail.Proof = new RailProofETAD(rail.Anchors);
					break;
				case EDesignCode.ICC:
					rail.Proof = new RailProofICC(rail);
					break;
				case EDesignCode.EOTA:
				case EDesignCode.EOTAAUS:
					rail.Proof = new RailProofEOTA(rail.Anchors);
					break;
			}
			return rail;
		}

		/// <summary>
		/// Only ICC renames a material: fv appears as "HDG". Every other combination uses the enum
		/// name.
		/// </summary>
		private string GetMaterialName(ERailMaterial material, EDesignCode designCode)
		{
			if (designCode == EDesignCode.ICC)
			{
				// ICC shows fv as "HDG", and every other case uses the enum name.
				if (material == ERailMaterial.fv)
					return "HDG";
				else
					return material.ToString();
			}
			else
				return material.ToString();
		}

		/// <summary>
		/// Return all EOTA Seismic options applicable to curent position (uses loading and anchor selection from position to determine seismic options)
		/// </summary>
		internal EotaSeismicRailEntry[] GetEotaSeismicEntries(IPosition position)
		{
			// With no seismic option for the position, or with a null table, an empty array is
			// returned. Under EOTA, Filter then passes only non-PS rails for static or accidential
			// loading and no rails for other loadings.
			var anchorSeismicOption = position.GetSeismicOptionEota();
			if(anchorSeismicOption != null)
			{
				var cmd = DataContext.getSeismicEotaQuery(anchorSeismicOption.Value);
				var data = DataContext.readDataTable(cmd, "SeismicEota");
				if(data != null)
                {
					var result = new EotaSeismicRailEntry[data.Rows.Count];
                    for(int i = 0; i < data.Rows.Count; i++)
					{
						// "Option" must be a boxed int, "ProfileID" a string and
						// "IsStainlessSteel" a bool. Filter compares ProfileID with the profile
						// name and IsStainlessSteel with the non-fv material test.
						result[i] = new EotaSeismicRailEntry(
							(ESeismicOptionEota)(int)data.Rows[i]["Option"],
							(string)data.Rows[i]["ProfileID"],
							(bool)data.Rows[i]["IsStainlessSteel"]
							);
					}
					return result;
				}
            }
			return new EotaSeismicRailEntry[0];
		}
	}

}
