/*
 * Turns the position currently held by the view controller into C# source text for an MSTest-style
 * test method. GetTest reads the model, switches the thread to the invariant culture, and runs the
 * subclass's CreateText. CreateText writes into the shared StringBuilder using the helpers Header,
 * Brackets, PropertyInfoOutput and SelectedRailandBolt. PropertyInfoOutput walks a result object's
 * public properties by reflection, in name order, and writes one Assert line per supported value
 * type. It descends into vectors, lists and any types registered in m_recursiveProperties. The
 * fields position and sb are assigned only inside GetTest, so the helpers work only while
 * CreateText is running.
 */
using SellaVia.Math;

using VALDEZO.Contracts;

using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace VALDEZO.TestWriter.Strategies
{
    using System;

    using SellaVia.Common;
    using SellaVia.Measurement;
    using SellaVia.TestWriter.Contracts;

    /// <summary>
    /// Subclasses supply CreateText and may fill the three lists below to tune the reflection
    /// output. These lists live on the instance and are reused by every GetTest call.
    /// </summary>
    internal abstract class TestWriterStrategyBase : ITestWriterStrategy
    {
        /// <summary>
        /// Replaced on each GetTest call with the view controller's model. If the model is not an
        /// IPosition, no test text is generated.
        /// </summary>
        protected IPosition position;
        protected ICalculationService calculation;
        /// <summary>
        /// A fresh builder is created for each GetTest call, and every helper appends to it.
        /// </summary>
        protected StringBuilder sb;
		/// <summary>
		/// The empty name gives the invariant culture, so numbers placed into the generated code
		/// use a dot decimal separator, for example 1.5 rather than the 1,5 a German culture would
		/// produce.
		/// </summary>
		protected CultureInfo ci = new CultureInfo("");
        protected IApplicationService applicationService;
        /// <summary>
        /// Property names listed here are skipped by PropertyInfoOutput at every nesting depth,
        /// because the check compares the name only and not the declaring type.
        /// </summary>
        protected List<string> m_propertyFilterOut = new List<string>();
        /// <summary>
        /// For list properties with these names, a blank line is written between consecutive
        /// elements but not after the last one.
        /// </summary>
        protected List<string> m_appendLineListIndexChanged = new List<string>();
        /// <summary>
        /// Property types whose values are expanded property by property instead of producing no
        /// output.
        /// </summary>
        protected List<Type> m_recursiveProperties = new List<Type>();


        /// <summary>
        /// The calculation service is resolved once here, while the position is looked up again on
        /// every GetTest call.
        /// </summary>
        public TestWriterStrategyBase(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            calculation = applicationService.GetService<ICalculationService>();
        }

        /// <summary>
        /// Returns the generated test source, or an error string when the model is null or not an
        /// IPosition.
        /// </summary>
        public string GetTest()
        {
            position = applicationService.GetService<VALDEZO.Contracts.IViewController>().Model as IPosition;

            if (position != null)
            {
                sb = new StringBuilder();
                // This local shadows the field and keeps the caller's culture so it can be put
                // back after generation.
                CultureInfo ci = Thread.CurrentThread.CurrentCulture;
                // Interpolation and string.Format inside CreateText use the current culture, so
                // this swap is what fixes number formatting in the output.
                Thread.CurrentThread.CurrentCulture = this.ci;
                CreateText();
                Thread.CurrentThread.CurrentCulture = ci;
                return sb.ToString();
            }
            else
            {
                return "Error: Position = null";
            }
        }

        /// <summary>
        /// Implementations write the complete test method into sb. They can rely on position and sb
        /// having been set beforehand.
        /// </summary>
        protected abstract void CreateText();

        #region Methods

        /// <summary>
        /// Writes the attribute, the method signature, the opening brace, the position lookup and
        /// the design code line. The closing brace is not written here, so CreateText has to add
        /// it. The method name joins testName and position.Name after replacing = + - * / space . ,
        /// ( ) with underscores. For example, "Load 1.5" and "P-1" become Load_1_5_P_1.
        /// </summary>
        protected void Header(string testName)
        {
            sb.AppendLine("[TestMethod]");
            sb.AppendLine(string.Format(
                @"public void {0}_{1}()",
                Regex.Replace(testName, @"(\=|\+|\-|\*|\/| |\.|\,|\(|\))", "_"),
                Regex.Replace(position.Name, @"(\=|\+|\-|\*|\/| |\.|\,|\(|\))", "_")));
            sb.AppendLine("{");
            sb.AppendLine(@"IPosition position = viewController.Model as IPosition;");
            sb.AppendLine();
            sb.AppendLine(@"//---- Norm");
            // The enum value is written through its ToString name, so it must match an EDesignCode
            // member in the test project.
            sb.AppendLine(string.Format(@"position.Common.DesignCode = EDesignCode.{0};", position.Common.DesignCode));
            sb.AppendLine();
        }

        /// <summary>
        /// A null result produces an IsNull assertion and a blank line, then stops. Otherwise an
        /// IsNotNull line is written, followed by assertions for each property in name order, so
        /// repeated runs give a stable order. The bool returned by the overload is ignored, so
        /// unsupported properties simply produce no output.
        /// </summary>
        protected void PropertyInfoOutput(object resultObj, string resultText)
        {
            if (resultObj == null)
            {
                sb.AppendLine("Assert.IsNull(" + resultText + ");");
                sb.AppendLine("");

                return;
            }

            sb.AppendLine("Assert.IsNotNull(" + resultText + ");");
            var pis = resultObj
                .GetType()
                .GetProperties()
                .OrderBy(n=> n.Name)
                .ToArray();
            foreach (PropertyInfo pi in pis)
            {
                PropertyInfoOutput(pi, resultObj, resultText);
            }

            sb.AppendLine("");
        }

        /// <summary>
        /// Returns true when the property was handled, which includes filtered names and null
        /// measurements. Returns false when no branch matched. A List or IList that is null or
        /// empty falls through to the recursive-type check and returns false unless its type is
        /// registered there.
        /// </summary>
        private bool PropertyInfoOutput(PropertyInfo pi, object resultObj, string resultText)
        {

            if (m_propertyFilterOut.Contains(pi.Name))
            {
                return true;
            }

            if (pi.PropertyType == typeof(bool))
            {
                var content = pi.GetValue(resultObj);
                // bool.ToString gives True or False, and lowering it yields the C# literals true
                // and false.
                sb.AppendLine($"            Assert.AreEqual({content.ToString().ToLower()}, {resultText}.{pi.Name});");
                return true;
            }
            else if (pi.PropertyType == typeof(double))
            {
                var content = (double)pi.GetValue(resultObj);

                // NaN and infinity cannot be written as C# literals through interpolation, so the
                // output checks them with IsNaN or IsInfinity. The infinity check does not tell
                // positive from negative.
                if (double.IsNaN(content))
                {
                    sb.AppendLine($"            Assert.AreEqual(true, double.IsNaN({resultText}.{pi.Name}));");
                }
                else if (double.IsInfinity(content))
                {
                    sb.AppendLine($"            Assert.AreEqual(true, double.IsInfinity({resultText}.{pi.Name}));");
                }
                else
                {
                    // Finite doubles are compared with an absolute tolerance of 0.0001 and
                    // formatted under the culture set in GetTest.
                    sb.AppendLine($"            Assert.AreEqual({content}, {resultText}.{pi.Name}, 0.0001);");
                }

                return true;
            }
            else if (pi.PropertyType == typeof(int))
            {
                var content = (int)pi.GetValue(resultObj);
                sb.AppendLine($"            Assert.AreEqual({content}, {resultText}.{pi.Name}, 0.0001);");
                return true;
            }
            else if (pi.PropertyType == typeof(string))
            {
                // Strings are written between double quotes, and a null value becomes the literal
                // null.
                var content = pi.GetValue(resultObj) != null ? $"\"{(string)pi.GetValue(resultObj)}\"" : "null";
                sb.AppendLine($"            Assert.AreEqual({content}, {resultText}.{pi.Name});");
                return true;
            }
            else if (pi.PropertyType == typeof(Lineload))
            {
                // Each measurement type below is read in one fixed unit, and the generated
                // assertion indexes the actual value with that same unit so both sides agree. Here
                // the unit is kN_m. A null measurement writes nothing but still counts as handled.
                var measurement = pi.GetValue(resultObj) as Lineload;
                if (measurement == null)
                {
                    return true;
                }

                if (double.IsNaN(measurement.Value(Lineload.kN_m)))
                {
                    sb.AppendLine($"            Assert.AreEqual(true, double.IsNaN({resultText}.{pi.Name}[Lineload.kN_m]));");
                }
                else if (double.IsInfinity(measurement.Value(Lineload.kN_m)))
                {
                    sb.AppendLine($"            Assert.AreEqual(true, double.IsInfinity({resultText}.{pi.Name}[Lineload.kN_m]));");
                }
                else
                {
                    sb.AppendLine($"            Assert.AreEqual({measurement.Value(Lineload.kN_m)}, {resultText}.{pi.Name}[Lineload.kN_m], 0.0001);");
                }

                return true;
            }
            else if (pi.PropertyType == typeof(Pointload))
            {
                // Same pattern as the line load, with values read and asserted in kN.
                var measurement = pi.GetValue(resultObj) as Pointload;
                if (measurement == null)
                {
                    return true;
                }

                if (double.IsNaN(measurement.Value(Pointload.kN)))
                {
                    sb.AppendLine($"            Assert.AreEqual(true, double.IsNaN({resultText}.{pi.Name}[Pointload.kN]));");
                }
                else if (double.IsInfinity(measurement.Value(Pointload.kN)))
                {
                    sb.AppendLine($"            Assert.AreEqual(true, double.IsInfinity({resultText}.{pi.Name}[Pointload.kN]));");
                }
                else
                {
                    sb.AppendLine($"            Assert.AreEqual({measurement.Value(Pointload.kN)}, {resultText}.{pi.Name}[Pointload.kN], 0.0001);");
                }

                return true;
            }
            else if (pi.PropertyType == typeof(PointMoment))
            {
                // Moments are read and asserted in Nm. Note that Brackets writes moment inputs in
                // Nmm.
                var measurement = pi.GetValue(resultObj) as PointMoment;
                if (measurement == null)
                {
                    return true;
                }

                if (double.IsNaN(measurement.Value(PointMoment.Nm)))
                {
                    sb.AppendLine($"            Assert.AreEqual(true, double.IsNaN({resultText}.{pi.Name}[PointMoment.Nm]));");
                }
                else if (double.IsInfinity(measurement.Value(PointMoment.Nm)))
                {
                    sb.AppendLine($"            Assert.AreEqual(true, double.IsInfinity({resultText}.{pi.Name}[PointMoment.Nm]));");
                }
                else
                {
                    sb.AppendLine($"            Assert.AreEqual({measurement.Value(PointMoment.Nm)}, {resultText}.{pi.Name}[PointMoment.Nm], 0.0001);");
                }

                return true;
            }
            else if (pi.PropertyType == typeof(Linear))
            {
                // Lengths are read and asserted in mm, while Brackets writes its length inputs in
                // cm.
                var measurement = pi.GetValue(resultObj) as Linear;
                if (measurement == null)
                {
                    return true;
                }

                if (double.IsNaN(measurement.Value(Linear.mm)))
                {
                    sb.AppendLine($"            Assert.AreEqual(true, double.IsNaN({resultText}.{pi.Name}[Linear.mm]));");
                }
                else if (double.IsInfinity(measurement.Value(Linear.mm)))
                {
                    sb.AppendLine($"            Assert.AreEqual(true, double.IsInfinity({resultText}.{pi.Name}[Linear.mm]));");
                }
                else
                {
                    sb.AppendLine($"            Assert.AreEqual({measurement.Value(Linear.mm)}, {resultText}.{pi.Name}[Linear.mm], 0.0001);");
                }

                return true;
            }
            else if (pi.PropertyType == typeof(Distributedload))
            {
                // Distributed loads are read and asserted in N_mm2.
                var measurement = pi.GetValue(resultObj) as Distributedload;
                if (measurement == null)
                {
                    return true;
                }

                if (double.IsNaN(measurement.Value(Distributedload.N_mm2)))
                {
                    sb.AppendLine($"            Assert.AreEqual(true, double.IsNaN({resultText}.{pi.Name}[Distributedload.N_mm2]));");
                }
                else if (double.IsInfinity(measurement.Value(Distributedload.N_mm2)))
                {
                    sb.AppendLine($"            Assert.AreEqual(true, double.IsInfinity({resultText}.{pi.Name}[Distributedload.N_mm2]));");
                }
                else
                {
                    sb.AppendLine($"            Assert.AreEqual({measurement.Value(Distributedload.N_mm2)}, {resultText}.{pi.Name}[Distributedload.N_mm2], 0.0001);");
                }

                return true;
            }
            else if (pi.PropertyType == typeof(Surface))
            {
                // Surfaces are read and asserted in mm2.
                var measurement = pi.GetValue(resultObj) as Surface;
                if (measurement == null)
                {
                    return true;
                }

                if (double.IsNaN(measurement.Value(Surface.mm2)))
                {
                    sb.AppendLine($"            Assert.AreEqual(true, double.IsNaN({resultText}.{pi.Name}[Surface.mm2]));");
                }
                else if (double.IsInfinity(measurement.Value(Surface.mm2)))
                {
                    sb.AppendLine($"            Assert.AreEqual(true, double.IsInfinity({resultText}.{pi.Name}[Surface.mm2]));");
                }
                else
                {
                    sb.AppendLine($"            Assert.AreEqual({measurement.Value(Surface.mm2)}, {resultText}.{pi.Name}[Surface.mm2], 0.0001);");
                }

                return true;
            }
            else if (pi.PropertyType == typeof(Degree))
            {
                // Angles are read and asserted in DEG.
                var measurement = pi.GetValue(resultObj) as Degree;
                if (measurement == null)
                {
                    return true;
                }

                if (double.IsNaN(measurement.Value(Degree.DEG)))
                {
                    sb.AppendLine($"            Assert.AreEqual(true, double.IsNaN({resultText}.{pi.Name}[Degree.DEG]));");
                }
                else if (double.IsInfinity(measurement.Value(Degree.DEG)))
                {
                    sb.AppendLine($"            Assert.AreEqual(true, double.IsInfinity({resultText}.{pi.Name}[Degree.DEG]));");
                }
                else
                {
                    sb.AppendLine($"            Assert.AreEqual({measurement.Value(Degree.DEG)}, {resultText}.{pi.Name}[Degree.DEG], 0.0001);");
                }

                return true;
            }
            else if (pi.PropertyType == typeof(Vector2D))
            {
                // A Vector2D is expanded into all of its properties with the path extended, for
                // example result.Center.X. A null vector writes nothing.
                var content = (Vector2D)pi.GetValue(resultObj);

                var pis = content?
                    .GetType()
                    .GetProperties()
                    .OrderBy(n => n.Name)
                    .ToArray();
                if (pis != null)
                {
                    foreach (PropertyInfo subPi in pis)
                    {
                        PropertyInfoOutput(subPi, content, $"{resultText}.{pi.Name}");
                    }
                }

                return true;
            }
            else if (pi.PropertyType == typeof(UnitVector2D))
            {
                // For unit vectors, only X, Y and Angle are written, in the order Angle, X, Y
                // after sorting by name.
                var content = (Vector2D)pi.GetValue(resultObj);

                var pis = content?
                    .GetType()
                    .GetProperties()
                    .Where(n => n.Name == "X" || n.Name == "Y" || n.Name == "Angle")
                    .OrderBy(n => n.Name)
                    .ToArray();
                if (pis != null)
                {
                    foreach (PropertyInfo subPi in pis)
                    {
                        PropertyInfoOutput(subPi, content, $"{resultText}.{pi.Name}");
                    }
                }

                return true;
            }
            else if (pi.PropertyType.IsGenericType)
            {
                // Only properties declared as List<T> or IList<T> are expanded here. Other generic
                // types continue to the recursive-type check.
                if (pi.PropertyType.GetGenericTypeDefinition() == typeof(List<>) ||
                    pi.PropertyType.GetGenericTypeDefinition() == typeof(IList<>))
                {
                    var objValue = pi.GetValue(resultObj) as System.Collections.IList;

                    if (objValue != null && objValue.Count > 0)
                    {
                        for (int i = 0; i < objValue.Count; i++)
                        {
                            // Each element is expanded one level by its own properties, with an
                            // indexed path such as result.Items[0].Name.
                            var pis2 = objValue[i]
                            .GetType()
                            .GetProperties()
                            .OrderBy(n => n.Name)
                            .ToArray();

                            foreach (PropertyInfo subPi in pis2)
                            {
                                PropertyInfoOutput(subPi, objValue[i], resultText + $".{pi.Name}[{i}]");
                            }

                            // The check is inside the loop and skips the last index, so the blank
                            // lines only separate elements.
                            if (m_appendLineListIndexChanged.Contains(pi.Name))
                            {
                                if (i < objValue.Count - 1)
                                {
                                    sb.AppendLine();
                                }
                            }
                        }

                        return true;
                    }
                }
            }

            // Registered types are expanded by recursion with the path extended. A null value
            // writes nothing but is still reported as handled.
            if (m_recursiveProperties.Contains(pi.PropertyType))
            {
                var objValue = pi.GetValue(resultObj);

                var subPis = objValue?
                    .GetType()
                    .GetProperties()
                    .OrderBy(n => n.Name)
                    .ToArray();
                if (subPis != null)
                {
                    foreach (PropertyInfo subPi in subPis)
                    {
                        PropertyInfoOutput(subPi, objValue, $"{resultText}.{pi.Name}");
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes arrange code that sets the bracket type. Unless the type is None, it also clears
        /// the brackets and rebuilds each one with its geometry and loads. Subclasses may override
        /// this method.
        /// </summary>
        protected virtual void Brackets()
        {
            sb.AppendLine(@"//---- Anbauteil");
            // nameof produces the text position.Common.BracketType at compile time, so renaming a
            // member changes the generated text too.
            sb.AppendLine(string.Format(@"{0} = EFixture.{1};", $"{nameof(position)}.{nameof(position.Common)}.{nameof(position.Common.BracketType)}", position.Common.BracketType));

            if (position.Common.BracketType.Equals(EFixture.None) == false)
            {
                sb.AppendLine(@"IBracket bracket = null;");
                sb.AppendLine(@"position.Brackets.Clear();");
                foreach (var bracket in position.Brackets)
                {
                    // Every new bracket is created with the position-wide BracketType, and its own
                    // Type is assigned on the next line.
                    sb.AppendLine(string.Format(@"bracket = position.Brackets.AddNew(EFixture.{0});", position.Common.BracketType));
                    sb.AppendLine(string.Format(@"{0} = EFixture.{1};", $"{nameof(bracket)}.{nameof(bracket.Type)}", bracket.Type));
                    sb.AppendLine(string.Format(@"{0} = {1};", $"{nameof(bracket)}.{nameof(bracket.Distance)}[Linear.cm]", bracket.Distance[Linear.cm]));

                    // Each geometry is cast to the upstand, front-end and base geometry
                    // interfaces. Any cast the geometry does not support throws
                    // InvalidCastException, which ends generation.
                    sb.AppendLine(string.Format(@"{0} = {1};", $"{nameof(bracket)}.{nameof(bracket.Geometry)}.{nameof(IBracketGeometryUpstand.Length)}[Linear.cm]", ((IBracketGeometryUpstand)bracket.Geometry).Length[Linear.cm]));

                    sb.AppendLine(string.Format(@"{0} = {1};", $"{nameof(bracket)}.{nameof(bracket.Geometry)}.{nameof(IBracketGeometry.BoltSpacing)}[Linear.cm]", ((IBracketGeometry)bracket.Geometry).BoltSpacing[Linear.cm]));
                    sb.AppendLine(string.Format(@"{0} = {1};", $"{nameof(bracket)}.{nameof(bracket.Geometry)}.{nameof(IBracketGeometryFrontEnd.DistanceBracketTopChannel)}[Linear.cm]", ((IBracketGeometryFrontEnd)bracket.Geometry).DistanceBracketTopChannel[Linear.cm]));
                    sb.AppendLine(string.Format(@"{0} = {1};", $"{nameof(bracket)}.{nameof(bracket.Geometry)}.{nameof(IBracketGeometryFrontEnd.DistanceBracketTopLoad)}[Linear.cm]", ((IBracketGeometryFrontEnd)bracket.Geometry).DistanceBracketTopLoad[Linear.cm]));
                    sb.AppendLine(string.Format(@"{0} = {1};", $"{nameof(bracket)}.{nameof(bracket.Geometry)}.{nameof(IBracketGeometryFrontEnd.DistanceConcreteSurfaceLoad)}[Linear.cm]", ((IBracketGeometryFrontEnd)bracket.Geometry).DistanceConcreteSurfaceLoad[Linear.cm]));
                    sb.AppendLine(string.Format(@"{0} = {1};", $"{nameof(bracket)}.{nameof(bracket.Geometry)}.{nameof(IBracketGeometryUpstand.FrontProtrusion)}[Linear.cm]", ((IBracketGeometryUpstand)bracket.Geometry).FrontProtrusion[Linear.cm]));
                    sb.AppendLine(string.Format(@"{0} = {1};", $"{nameof(bracket)}.{nameof(bracket.Geometry)}.{nameof(IBracketGeometry.Height)}[Linear.cm]", ((IBracketGeometry)bracket.Geometry).Height[Linear.cm]));
                    sb.AppendLine(string.Format(@"{0} = {1};", $"{nameof(bracket)}.{nameof(bracket.Geometry)}.{nameof(IBracketGeometry.NumberOfBolts)}", ((IBracketGeometry)bracket.Geometry).NumberOfBolts));
                    sb.AppendLine(string.Format(@"{0} = {1};", $"{nameof(bracket)}.{nameof(bracket.Geometry)}.{nameof(IBracketGeometry.Thickness)}[Linear.cm]", ((IBracketGeometry)bracket.Geometry).Thickness[Linear.cm]));
                    sb.AppendLine(string.Format(@"{0} = {1};", $"{nameof(bracket)}.{nameof(bracket.Geometry)}.{nameof(IBracketGeometryFrontEnd.WebSpacing)}[Linear.cm]", ((IBracketGeometryFrontEnd)bracket.Geometry).WebSpacing[Linear.cm]));
                    sb.AppendLine(string.Format(@"{0} = {1};", $"{nameof(bracket)}.{nameof(bracket.Geometry)}.{nameof(IBracketGeometry.Width)}[Linear.cm]", ((IBracketGeometry)bracket.Geometry).Width[Linear.cm]));
                    // Lengths are written in cm, forces in kN and moments in Nmm. The generated
                    // code indexes the same units, so values round-trip unchanged.
                    sb.AppendLine(string.Format(@"{0} = {1};", $"{nameof(bracket)}.{nameof(bracket.Load)}.{nameof(IBracketLoad.Fx)}[Pointload.kN]", bracket.Load.Fx[Pointload.kN]));
                    sb.AppendLine(string.Format(@"{0} = {1};", $"{nameof(bracket)}.{nameof(bracket.Load)}.{nameof(IBracketLoad.Fy)}[Pointload.kN]", bracket.Load.Fy[Pointload.kN]));
                    sb.AppendLine(string.Format(@"{0} = {1};", $"{nameof(bracket)}.{nameof(bracket.Load)}.{nameof(IBracketLoad.Fz)}[Pointload.kN]", bracket.Load.Fz[Pointload.kN]));
                    sb.AppendLine(string.Format(@"{0} = {1};", $"{nameof(bracket)}.{nameof(bracket.Load)}.{nameof(IBracketLoad.Mx)}[PointMoment.Nmm]", bracket.Load.Mx[PointMoment.Nmm]));
                    sb.AppendLine(string.Format(@"{0} = {1};", $"{nameof(bracket)}.{nameof(bracket.Load)}.{nameof(IBracketLoad.My)}[PointMoment.Nmm]", bracket.Load.My[PointMoment.Nmm]));
                    sb.AppendLine(string.Format(@"{0} = {1};", $"{nameof(bracket)}.{nameof(bracket.Load)}.{nameof(IBracketLoad.Mz)}[PointMoment.Nmm]", bracket.Load.Mz[PointMoment.Nmm]));
                    sb.AppendLine(string.Format(@"{0} = {1};", $"{nameof(bracket)}.{nameof(bracket.Geometry)}.{nameof(IBracketGeometryUpstand.zFx)}[Linear.cm]", ((IBracketGeometryUpstand)bracket.Geometry).zFx[Linear.cm]));
                    sb.AppendLine(string.Format(@"{0} = {1};", $"{nameof(bracket)}.{nameof(bracket.Geometry)}.{nameof(IBracketGeometryUpstand.zFy)}[Linear.cm]", ((IBracketGeometryUpstand)bracket.Geometry).zFy[Linear.cm]));
                }
            }
        }

        /// <summary>
        /// Writes a region with name assertions for the selected rail and bolt. A missing selection
        /// skips that assertion, but the region markers are still written.
        /// </summary>
        protected void SelectedRailandBolt()
        {
            sb.AppendLine(@"");
            sb.AppendLine(@"#region gewählt");
            sb.AppendLine(@"");
            if (calculation.SelectedRail != null)
            {
                // The doubled quotes in the verbatim literals each produce one quote character, so
                // the name appears as a C# string literal in the output.
                sb.AppendLine(@"Assert.AreEqual(""" + calculation.SelectedRail.Name + @""", calculation.SelectedRail.Name);");
            }

            if (calculation.SelectedBolt != null)
            {
                sb.AppendLine(@"Assert.AreEqual(""" + calculation.SelectedBolt.Name + @""", calculation.SelectedBolt.Name);");
            }

            sb.AppendLine(@"");
            sb.AppendLine(@"#endregion");
        }

        #endregion

    }
}
