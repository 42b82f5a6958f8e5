/*
 * Models a bolt as a name plus profile, geometry, optional material values and metadata, with an
 * optional rail link. Geometry types take plain millimetre doubles and store them as Linear
 * values; BoltGeometry1 adds the B1, B2 and K dimensions on top of diameter and length. Values can
 * be read back as a specific IBoltValues type through ValuesAs.
 */
namespace VALDEZO.Project
{
	using SellaVia.Measurement;
	using VALDEZO.Contracts;

	internal class Bolt : IBolt
	{
		/// <summary>
		/// Leaves Values and MetaData null until they are set internally.
		/// </summary>
		public Bolt(string name, IBoltProfile profile, IBoltGeometry geometry)
		{
			this.Name = name;
			this.Profile = profile;
			this.Geometry = geometry;
		}

		public Bolt(string name, IBoltProfile profile, IBoltGeometry geometry, IBoltValues values, IBoltMetaData meta)
		{
			this.Name = name;
			this.Profile = profile;
			this.Geometry = geometry;
			this.Values = values;
			this.MetaData = meta;
		}

		public IBoltProfile Profile { get; private set; }

		public IBoltGeometry Geometry { get; private set; }

		public IBoltValues Values { get; internal set; }

		public IBoltMetaData MetaData { get; internal set; }

		public string Name { get; private set; }

		public IRail Rail { get; set; }

		/// <summary>
		/// Returns null when Values is null or is not a T, since the as-cast does not throw.
		/// </summary>
		public T ValuesAs<T>() where T: class, IBoltValues
		{
			return this.Values as T;
		}
	}

	internal class BoltValues : IBoltValues
	{
		public BoltValues() { }

		public BoltValues(EBoltStrengthClass strengthClass)
			: this()
		{
			StrengthClass = strengthClass;
		}

		/// <summary>
		/// Chains through the strength-class constructor, so both the strength class and the
		/// material are set.
		/// </summary>
		public BoltValues(EBoltStrengthClass strengthClass, EBoltMaterial material)
			: this(strengthClass) 
		{
			this.Material = material;
		}

		public EBoltStrengthClass StrengthClass { get; set; }

		public EBoltMaterial Material { get; set; }
	}

	internal class BoltGeometry : IBoltGeometry
	{
		public BoltGeometry(double diameter, double length)
		{
			Diameter = Linear.Create(diameter, Linear.mm);
			Length = Linear.Create(length, Linear.mm);
		}

		public Linear Diameter { get; internal set; }

		public Linear Length { get; internal set; }
	}

	internal class BoltGeometry1 : BoltGeometry, IBoltGeometry1
	{
		public BoltGeometry1(double diameter, double length, double b1, double b2, double k)
			: base(diameter, length)
		{
			B1 = Linear.Create(b1, Linear.mm);
			B2 = Linear.Create(b2, Linear.mm);
			K = Linear.Create(k, Linear.mm);
		}

		public Linear B1 { get; private set; }

		public Linear B2 { get; private set; }

		public Linear K { get; private set; }
	}
}
