/*
 * Wraps the handler constructors as extension methods, so a subscription to an option reads from
 * the option or from the material.
 */
using System;
using System.Windows.Media;
using devDept.Eyeshot;
using VALDEZO.Contracts;
using VALDEZO.Windows.Controls.Graphic3D.New.Options.Handlers;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Options
{
    /// <summary>
    /// Creates the handlers that follow option changes; the caller keeps the returned handler.
    /// </summary>
    public static class OptionExtensions
    {
        /// <summary>
        /// The compiler infers both type arguments from the target and the action, so callers need
        /// not name them.
        /// </summary>
        public static OptionChangedHandler<TTarget, TValue> CreateOptionChangedHandler<TTarget, TValue>(this IOption<TValue> option, TTarget target, Action<TTarget, TValue> action)
            where TTarget : class
        {
            return new OptionChangedHandler<TTarget, TValue>(option, target, action);
        }

        /// <summary>
        /// This method extends the material rather than the option, so the arguments change places:
        /// the material becomes the handler's target and the option is passed second.
        /// </summary>
        public static MaterialColorOptionChangedHandler CreateColorChangeHandler(this Material material, IOption<Color> option, Action<Material, Color> action)
        {
            return new MaterialColorOptionChangedHandler(option, material, action);
        }
    }
}
