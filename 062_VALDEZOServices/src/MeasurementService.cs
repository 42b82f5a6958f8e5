/*
 * Holds the program's current display units for length, point load, line load, surface and moment,
 * and formats numbers for them. The main length and point-load units are read from Setting at
 * construction and written back when they change. Changing the main length unit also resets the
 * rail and bolt length units, the rounding step and the derived surface and moment units. Each
 * unit setter reports through fireUnitChanged, which calls the attached listeners and then raises
 * PropertyChanged. Once OnApplicationServiceLoadFinished has supplied the option, design-code and
 * view services, ModelPropertyChanged can replace the main units with those of the model's design
 * code.
 */
using FentaVan.Extensions;
using SellaVia;
using SellaVia.Common;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;

namespace VALDEZO.Services
{
	internal class MeasurementService : NotifyPropertyChanged, IMeasurementService, IView
	{
		#region Fields

		/// <summary>
		/// Built once and reused, so a rounding change raises PropertyChanged without building new
		/// event args each time.
		/// </summary>
		private static readonly PropertyChangedEventArgs m_mainLinearUnitRoundingValueArgs
			= EventExtensions.CreatePropertyChangedArgs<MeasurementService>((o) => o.MainLinearUnitRoundingValue);

		/// <summary>
		/// Used only to reject duplicate attaches and unknown detaches; the callbacks themselves
		/// live in m_measurementUnitChangedEvent.
		/// </summary>
		private List<IMeasurementServiceListener> m_listener;

		private IOptionService m_optionsService;

		private MeasurementUnitChangedHandler m_measurementUnitChangedEvent;

		private IDesignCodeService m_designCodeService;

		private MeasurementUnit<Linear> m_mainLinearUnit = Linear.mm;

		private MeasurementUnit<Lineload> m_mainLineloadUnit = Lineload.kN_m;

		private MeasurementUnit<Pointload> m_mainPointloadUnit = Pointload.kN;

		private MeasurementUnit<Linear> m_railLinearUnit = Linear.mm;

		private MeasurementUnit<Linear> m_boltLinearUnit = Linear.mm;

		private VALDEZO.Contracts.IViewController m_viewController;
		private double m_mainLinearUnitRoundingValue;
		private MeasurementUnit<PointMoment> m_MainPointMomentUnit = PointMoment.Nm;
		private MeasurementUnit<Surface> m_MainSurfaceUnit = Surface.mm2;

		#endregion Fields

		#region Constructors

		public MeasurementService()
		{
			//Initialize members.
			m_listener = new List<IMeasurementServiceListener>();

			//Initialize units.
			MainLinearUnitRoundingValue = 1d;
			// If the saved symbol matches no unit, the main linear unit falls back to mm, because
			// the Set calls below read its Name and Symbol.
			m_mainLinearUnit = Linear.GetUnits().Where(n =>
			{
				// This runs once per candidate unit, before m_mainLinearUnit is assigned, so the
				// default symbol here is still the mm initializer.
				string symbol = Setting.GetValue<string>("MeasurementUnit", "MainLinearUnit", m_mainLinearUnit.Symbol);
				// Both spellings "inch" and "in." are mapped to the symbol of Linear.Inch, so
				// either saved form selects the inch unit.
				if (symbol.Equals("inch") || symbol.Equals("in."))
				{ symbol = Linear.Inch.Symbol; }
				return n.Symbol == symbol;
			}).FirstOrDefault() ?? Linear.mm;
			// Rail and bolt units are not saved separately and always start equal to the main
			// length unit.
			m_railLinearUnit = m_mainLinearUnit;
			m_boltLinearUnit = m_mainLinearUnit;
			m_mainPointloadUnit = Pointload.GetUnits().Where(n => n.Symbol == Setting.GetValue<string>("MeasurementUnit", "MainPointloadUnit", m_mainPointloadUnit.Symbol)).FirstOrDefault() ?? Pointload.kN;
			// These run after both main units are known, because the moment unit depends on the
			// length and point-load pair. With no listeners yet, only PropertyChanged is raised.
			SetMainLinearUnitRoundingValue();
			SetMainSurfaceUnit();
			SetMainPointMomentUnit();
		}

		#endregion Constructors

		#region Properties

		public string Name
		{
			get { return this.GetType().FullName; }
		}

		public MeasurementUnit<Linear> MainLinearUnit
		{
			get { return m_mainLinearUnit; }
			set
			{
				if (value != m_mainLinearUnit)
				{
					//Set value.
					m_mainLinearUnit = value;
					//Set rounding value according to linear unit.
					SetMainLinearUnitRoundingValue();
					//Save change.
					Setting.SetValue("MeasurementUnit", "MainLinearUnit", value.Symbol);
					//Notify listeners.
					fireUnitChanged("MainLinearUnit", m_mainLinearUnit);

					//Dependent units are also changed.
					m_boltLinearUnit = value;
					// Rail and bolt are overwritten and announced on every main change, even if
					// they already matched or were set on their own.
					fireUnitChanged("BoltLinearUnit", m_boltLinearUnit);
					m_railLinearUnit = value;
					fireUnitChanged("RailLinearUnit", m_railLinearUnit);
					// The surface and moment units go through their setters and raise an event
					// when they change.
					SetMainSurfaceUnit();
					
					SetMainPointMomentUnit();
				}
			}
		}

		public double MainLinearUnitRoundingValue
		{
			get { return m_mainLinearUnitRoundingValue; }
			set
			{
				// Raises only PropertyChanged; IMeasurementServiceListener clients are not told
				// about rounding changes.
				if (!object.Equals(m_mainLinearUnitRoundingValue, value)) { m_mainLinearUnitRoundingValue = value; this.firePropertyChanged(m_mainLinearUnitRoundingValueArgs); }
			}
		}

		public MeasurementUnit<Lineload> MainLineloadUnit
		{
			get { return m_mainLineloadUnit; }
			set
			{
				if (value != m_mainLineloadUnit)
				{
					m_mainLineloadUnit = value;
					fireUnitChanged("MainLineloadUnit", m_mainLineloadUnit);
				}
			}
		}
		/// <summary>
		/// Explicit implementation, reachable only through IMeasurementService;
		/// SetMainPointMomentUnit casts this to the interface for that reason.
		/// </summary>
		MeasurementUnit<PointMoment> IMeasurementService.MainPointMomentUnit
		{
			get { return m_MainPointMomentUnit; }
			set
			{
				if (value != m_MainPointMomentUnit)
				{
					m_MainPointMomentUnit = value;
					fireUnitChanged("MainPointMomentUnit", m_MainPointMomentUnit);
				}
			}
		}
		public MeasurementUnit<Surface> MainSurfaceUnit
		{
			get { return m_MainSurfaceUnit; }
			set
			{
				if (value != m_MainSurfaceUnit)
				{
					m_MainSurfaceUnit = value;
					fireUnitChanged("MainSurfeceUnit", m_MainSurfaceUnit);
				}
			}
		}

		public MeasurementUnit<Pointload> MainPointloadUnit
		{
			get { return m_mainPointloadUnit; }
			set
			{
				if (value != m_mainPointloadUnit)
				{
					m_mainPointloadUnit = value;
					Setting.SetValue("MeasurementUnit", "MainPointloadUnit", value.Symbol);
					fireUnitChanged("MainPointloadUnit", m_mainPointloadUnit);
					// The moment unit follows the point-load unit, for example switching from kN
					// to lbf while the length unit is Inch gives lbfin.
					SetMainPointMomentUnit();
				}
			}
		}

		public MeasurementUnit<Linear> RailLinearUnit
		{
			get { return m_railLinearUnit; }
			set
			{
				if (value != m_railLinearUnit)
				{
					m_railLinearUnit = value;
					fireUnitChanged("RailLinearUnit", m_railLinearUnit);
				}
			}
		}

		public MeasurementUnit<Linear> BoltLinearUnit
		{
			get { return m_boltLinearUnit; }
			set
			{
				if (value != m_boltLinearUnit)
				{
					m_boltLinearUnit = value;
					fireUnitChanged("BoltLinearUnit", m_boltLinearUnit);
				}
			}
		}

		#endregion Properties

		#region Methods
		public override bool Equals(object obj)
		{
			VALDEZO.Contracts.IService service = obj as VALDEZO.Contracts.IService;
			// Any IService whose Name is the same full type name counts as equal, not only this
			// instance.
			return service != null && String.Equals(this.Name, service.Name);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public void Dispose()
		{
		}

		public void OnApplicationServiceLoadFinished(IApplicationService sender)
		{
			//Get required services.
			m_optionsService = sender.GetService<IOptionService>();
			m_designCodeService = sender.GetService<IDesignCodeService>();
			m_viewController = sender.GetService<VALDEZO.Contracts.IViewController>();
			// Until this runs, m_viewController and m_optionsService are null and
			// ModelPropertyChanged does nothing.
			m_viewController.Attach(this);
		}

		bool IAttachableService<IMeasurementServiceListener>.attach(IMeasurementServiceListener client)
		{
			// Null and already attached clients are refused and false is returned.
			bool result = client != null && (!m_listener.Contains(client));
			if (result)
			{
				m_measurementUnitChangedEvent += client.OnMeasurementUnitChanged;
				m_listener.Add(client);
			}
			return result;
		}

		bool IAttachableService<IMeasurementServiceListener>.detach(IMeasurementServiceListener client)
		{
			bool result = client != null && m_listener.Contains(client);
			if (result)
			{
				m_measurementUnitChangedEvent -= client.OnMeasurementUnitChanged;
				m_listener.Remove(client);
			}
			return result;
		}

		/// <summary>
		/// Returns a .NET numeric format string chosen by unit kind and Name, for example m gives
		/// "0.0##", so 1.23456 shows as 1.235 and 1.5 as 1.5. "N2" adds group separators and two
		/// decimals; unknown kinds get "0.##".
		/// </summary>
		public string Format(MeasurementUnit unit)
		{
			if (unit is MeasurementUnit<Linear>)
			{
				MeasurementUnit<Linear> specificUnit = (MeasurementUnit<Linear>)unit;
				if (specificUnit.Name == Linear.m.Name) { return "0.0##"; }
				if (specificUnit.Name == Linear.cm.Name) { return "0.#"; }
				if (specificUnit.Name == Linear.mm.Name) { return "0"; }
				if (specificUnit.Name == Linear.Inch.Name) { return "0.000"; }
				return "0.00";
			}
			else if (unit is MeasurementUnit<Pointload>)
			{
				MeasurementUnit<Pointload> specificUnit = (MeasurementUnit<Pointload>)unit;
				if (specificUnit.Name == Pointload.kN.Name) { return "0.00"; }
				if (specificUnit.Name == Pointload.N.Name) { return "0"; }
				if (specificUnit.Name == Pointload.lbf.Name) { return "0"; }
				return "N2";
			}
			else if (unit is MeasurementUnit<Lineload>)
			{
				MeasurementUnit<Lineload> specificUnit = (MeasurementUnit<Lineload>)unit;
				if (specificUnit.Name == Lineload.kN_m.Name) { return "0.0#"; }
				return "N2";
			}
			else if (unit is MeasurementUnit<Distributedload>)
			{
				MeasurementUnit<Distributedload> specificUnit = (MeasurementUnit<Distributedload>)unit;
				if (specificUnit.Name == Distributedload.kN_m2.Name) { return "0.0#"; }
				return "N2";
			}
			else if (unit is MeasurementUnit<PointMoment>)
			{
				MeasurementUnit<PointMoment> specificUnit = (MeasurementUnit<PointMoment>)unit;
				if (specificUnit.Name == PointMoment.lbfin.Name) { return "0"; }
				return "N2";
			}

			return "0.##";
		}

		public string RoundAndFormat(double value, MeasurementUnit unit)
		{
			int roundingValue;
			// Chosen by Symbol, unlike Format, which compares Name.
			switch (unit.ThrowIfNull("unit").Symbol)
			{
				case "mm": roundingValue = 0; break;
				case "cm": roundingValue = 1; break;
				case "in.": roundingValue = 3; break;
				default: roundingValue = 2; break;
			}
			string formattor = "0";
			if (!object.Equals(roundingValue, 0))
			{ formattor = "0." + new string('0', roundingValue); }
			// Rounding is to even at the midpoint, so 2.5 in mm becomes 2; 12.3456 in cm rounds to
			// one place and gives "12.3". The decimal sign follows the current UI culture.
			return Math.Round(value, roundingValue, MidpointRounding.ToEven).ToString(formattor, CultureInfo.CurrentUICulture.NumberFormat);
		}


		public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "IModel":
				case "Common.DesignCode":
					{
						//Check optionsService
						if (m_viewController != null && m_optionsService != null && m_optionsService.SetMeasurementsOnDesignCodeChange.Value)
						{
							//Get design code
							IDesignCode designCode = m_designCodeService[((m_viewController.Model as IPosition)).Common.DesignCode];
							// Linear is set before point load, so the moment unit computed inside
							// the second setter sees the final pair. Both go through the setters,
							// so the values are saved and announced.
							MainLinearUnit = designCode.MainLinearUnit;
							MainPointloadUnit = designCode.MainPointloadUnit;
						}
						break;
					}
			}
		}

		private void fireUnitChanged(string propertyName, MeasurementUnit unit)
		{
			// Listeners are called before PropertyChanged, both with the same property name.
			if (m_measurementUnitChangedEvent != null)
			{ m_measurementUnitChangedEvent(this, propertyName, unit); }
			this.firePropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		private void SetMainLinearUnitRoundingValue()
		{
			// Only Inch gets a step of 0.001; every other length unit gets 1.
			if (m_mainLinearUnit.Name == Linear.Inch.Name)
			{ MainLinearUnitRoundingValue = 1 / 1000d; }
			else
			{ MainLinearUnitRoundingValue = 1; }
		}

		private void SetMainSurfaceUnit()
		{
			// The dots are stripped from the length symbol and "²" is appended, so "cm" looks for
			// "cm²". When no surface unit matches, mm2 is used.
			MeasurementUnit<Surface> unit = Surface.GetUnits().Where(n => n.Symbol == (m_mainLinearUnit.Symbol.Replace(".", string.Empty) + "²")).FirstOrDefault();
			if (unit != null) { MainSurfaceUnit = unit; }
			else { MainSurfaceUnit = Surface.mm2; }
		}

		private void SetMainPointMomentUnit()
		{
			IMeasurementService measurementService = this;
			// Units are compared with == here, not by Name. Only Inch with lbf or kip gives an
			// imperial moment; for example mm with lbf yields Nm.
			if(measurementService.MainLinearUnit == Linear.Inch && measurementService.MainPointloadUnit == Pointload.lbf)
			{ measurementService.MainPointMomentUnit = PointMoment.lbfin; }
			else if (measurementService.MainLinearUnit == Linear.Inch && measurementService.MainPointloadUnit == Pointload.kip)
			{ measurementService.MainPointMomentUnit = PointMoment.kipin; }
			else
			measurementService.MainPointMomentUnit = PointMoment.Nm;
		}
		#endregion Methods

		#region Types

		/// <summary>
		/// Signature that each listener's OnMeasurementUnitChanged must match: sender, the changed
		/// property's name and the new unit.
		/// </summary>
		private delegate void MeasurementUnitChangedHandler(object sender, string propertyName, MeasurementUnit unit);

		#endregion Types
	}
}
