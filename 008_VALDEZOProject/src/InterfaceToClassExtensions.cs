/*
 * Casts a contract interface back to its concrete type, returning the same instance.
 */
namespace VALDEZO.Project
{
    using System;

    using VALDEZO.Contracts;

    /// <summary>
    ///     Converts contract interfaces to their concrete implementation types.
    /// </summary>
    public static class InterfaceToClassExtensions
    {
        public static Rail ToRail(this IRail rail)
        {
            // This is a type pattern, so an instance of a subclass of Rail also passes.
            if (rail is Rail r)
            {
                return r;
            }
            else
            {
                // Any other implementation, and null, throws NotSupportedException rather than
                // returning null.
                throw new NotSupportedException();
            }
        }

        public static Anchor ToAnchor(this IAnchor anchor)
        {
            if (anchor is Anchor a)
            {
                return a;
            }
            else
            {
                throw new NotSupportedException();
            }
        }
    }
}
