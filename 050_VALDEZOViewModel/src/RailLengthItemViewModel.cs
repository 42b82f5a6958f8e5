/*
 * Combo box entry for a rail length that formats the value in the chosen unit, looking up the
 * formatter from the injected service provider on each read.
 */
using System;
using FentaVan.Extensions;
using FentaVan.WPF.Controls.Measurement;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.ViewModel
{
	class RailLengthItemViewModel : MeasurementComboBoxItemViewModel<Linear>
	{
		private readonly IServiceProvider m_serviceProvider;

		public RailLengthItemViewModel(IServiceProvider serviceProvider)
		{
			m_serviceProvider = serviceProvider.ThrowIfNull(nameof(serviceProvider));
		}

		public override string DisplayText
		{
			get
			{
				if (Unit is null)
				{
					return "Unit not set";
				}

				IMeasurementFormatProvider formatProvider = m_serviceProvider.GetService<IMeasurementFormatProvider>();

				if (formatProvider is null)
				{
					return "No format provider";
				}

				string formated = formatProvider.RoundAndFormat(Content.Value(Unit), Unit);

				// For units other than mm, the whole-number millimetre value, left-padded to four
				// characters, comes first and the formatted text follows in parentheses: 1500 mm
				// with formatted text F shows as "1500    (F”)".
				if (Unit != Linear.mm)
				{
					formated = string.Format("{1}    ({0}”)", formated, Content.Value(Linear.mm).ToString("0").PadLeft(4));
				}

				return formated;
			}
		}
	}
}
