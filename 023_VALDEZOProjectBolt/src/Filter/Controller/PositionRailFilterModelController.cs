/*
 * Copies values from a position into a RailFilterModel one field at a time. The property name
 * picks which single value is copied. The empty name, sent when the base class attaches a new
 * position, copies all five values, and any other name is ignored.
 */
using System.ComponentModel;

using SellaVia.Measurement;

using VALDEZO.Contracts;
using VALDEZO.Project.Bolt.Filter.Model;
using VALDEZO.Project.Bolt.Providers;

namespace VALDEZO.Project.Bolt.Filter.Controller
{
    /// <summary>
    /// 依照區域的軌道過濾器模型控制器。
    /// </summary>
    /// <seealso cref="VALDEZO.Project.Bolt.Filter.Controller.AbstractPositionFilterModelController{RailFilterModel}" />
    internal class PositionRailFilterModelController : AbstractPositionFilterModelController<RailFilterModel>
    {
        public PositionRailFilterModelController(RailFilterModel model, PositionProvider positionProvider) : base(model, positionProvider)
        { }

        protected override void synchFilterModel(IPosition position, PropertyChangedEventArgs args)
        {
            // Names are dotted paths into the position, such as Bolt.Diameter, so a name the
            // position raises in another form falls through to default and is dropped.
            switch (args.PropertyName)
            {
                case "Bolt.Diameter":
                    // The diameter is read in millimetres and wrapped in a new Linear in
                    // millimetres, so a 20 mm bolt becomes Linear.Create(20, Linear.mm).
                    m_model.Diameter = Linear.Create(position.Bolt.Diameter[Linear.mm], Linear.mm);
                    break;

                case "Bolt.Length":
                    m_model.Length = Linear.Create(position.Bolt.Length[Linear.mm], Linear.mm);
                    break;

                case "Bolt.Material":
                    m_model.Material = position.Bolt.Material;
                    break;

                case "Bolt.StrengthClass":
                    m_model.StrengthClass = position.Bolt.StrengthClass;
                    break;

                case "Common.DesignCode":
                    m_model.DesignCode = position.Common.DesignCode;
                    break;

                // Sent on attaching a position: copies every field; a cleared (null) position
                // leaves the model as it is.
                case "":
                    if (position is null)
                        break;
                    // Setters that receive an unchanged value raise nothing, so this full copy
                    // only notifies the fields that actually differ.
                    m_model.DesignCode = position.Common.DesignCode;
                    m_model.Material = position.Bolt.Material;
                    m_model.StrengthClass = position.Bolt.StrengthClass;
                    m_model.Diameter = Linear.Create(position.Bolt.Diameter[Linear.mm], Linear.mm);
                    m_model.Length = Linear.Create(position.Bolt.Length[Linear.mm], Linear.mm);
                    break;

                default:
                    break;
            }
        }
    }
}
