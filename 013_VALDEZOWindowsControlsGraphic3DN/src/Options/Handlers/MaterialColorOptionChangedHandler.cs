using System;
using System.Windows.Media;
using devDept.Eyeshot;
using VALDEZO.Contracts;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Options.Handlers
{
    /// <summary>
    /// Applies a colour option to a scene material each time the option changes.
    /// </summary>
    public class MaterialColorOptionChangedHandler : OptionChangedHandler<Material, Color>
    {
        public MaterialColorOptionChangedHandler(IOption<Color> option, Material material, Action<Material, Color> action)
            : base(option, material, action)
        {
        }
    }
}
