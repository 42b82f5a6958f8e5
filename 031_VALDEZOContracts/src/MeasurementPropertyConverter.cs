/*
 * Turns a measurement property into one display string: lengths in millimetres, point loads in
 * kilonewtons, and other measurements through their wrapped value's ToString. Every other case
 * goes to ExpandableObjectConverter.
 */
using SellaVia.Measurement;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace VALDEZO.Contracts
{
    public class MeasurementPropertyConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value.GetType().GetGenericArguments()[0].BaseType.BaseType == typeof(MeasurementBase))
            {

                if (value is MeasurementProperty<Linear>)
                {
                    // Keeps at most one decimal; for example, 12.34 gives "12.3 mm" and 12.0 gives
                    // "12 mm".
                    return string.Format("{0:0.#} mm", (value as MeasurementProperty<Linear>)[Linear.mm]);
                }
                else if (value is MeasurementProperty<Pointload>)
                {
                    return string.Format("{0:0.###} kN", (value as MeasurementProperty<Pointload>)[Pointload.kN]);
                }
                else
                {
                    // Reads the private m_value field by reflection; without that field, the value
                    // falls through to the base conversion.
                    FieldInfo fieldInfo = value.GetType().GetField("m_value", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (fieldInfo != null)
                    {
                        return fieldInfo.GetValue(value).ToString();
                    }
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
