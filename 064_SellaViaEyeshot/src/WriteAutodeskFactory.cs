/*
 * Creates Autodesk export objects from the native assembly's exported types through reflection.
 * CreateParams builds a WriteAutodeskParams instance and wraps it. CreateWorkUnit then takes that
 * wrapper and passes its native instance, with a file name, to the WriteAutodesk constructor, so
 * the two calls must be made in that order. The wrapper exposes Format and Version by reading and
 * writing same-named properties on the native object.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Translators;

using System;
using System.Linq;
using System.Reflection;

namespace SellaVia.Eyeshot
{
    public class WriteAutodeskFactory : AbstractNativeFactory, IWriteAutodeskFactory
    {
        public WriteAutodeskFactory(INativeAssemblyLoader assemblyLoader)
           : base(assemblyLoader)
        { }

        public IWriteAutodeskParamsWrapper CreateParams(Model model)
        {
            const double AUTOCAD_UNIT = 1; // VALUE TO SCALE UNITS USE WHEN IMPORT WITH AUTODESK.

            var exportedTypes = NativeAssembly.GetExportedTypes();

            var writeParamType = exportedTypes.Single(t => t.Name.Equals("WriteAutodeskParams", StringComparison.OrdinalIgnoreCase));

            // The argument array passed to Invoke below must follow this parameter order: model,
            // drawings, two flags and the unit scale. Drawings is passed as null and both flags as
            // false.
            var constructor = writeParamType.GetConstructor(new Type[] { typeof(Model), typeof(Drawings), typeof(bool), typeof(bool), typeof(double) });

            if (constructor != null)
            {
                return new WriteAutodeskParamsWrapper((WriteParamsWithDrawings)constructor.Invoke(new object[] { model, null, false, false, AUTOCAD_UNIT }));
            }

            return null;
        }

        public WriteFileAsyncWithUnits CreateWorkUnit(IWriteAutodeskParamsWrapper writeParams, string fileName)
        {
            var exportedTypes = NativeAssembly.GetExportedTypes();

            var workUnitType = exportedTypes.Single(t => t.Name.Equals("WriteAutodesk", StringComparison.OrdinalIgnoreCase));

            // The first parameter type comes from the wrapped object's runtime type, so the lookup
            // targets a constructor that accepts whichever params type CreateParams produced.
            var constructor = workUnitType.GetConstructor(new Type[] { writeParams.NativeInstance.GetType(), typeof(string) });

            if (constructor != null)
            {
                return (WriteFileAsyncWithUnits)constructor.Invoke(new object[] { writeParams.NativeInstance, fileName });
            }

            return null;
        }
    }

    internal class WriteAutodeskParamsWrapper : IWriteAutodeskParamsWrapper
    {
        internal WriteAutodeskParamsWrapper(WriteParamsWithDrawings nativeInstance)
        {
            NativeInstance = nativeInstance;
        }

        public WriteParams NativeInstance { get; private set; }

        public AutocadFormatType Format
        {
            get
            {
                // The property is looked up on the runtime type on each call, because
                // NativeInstance is typed as the WriteParams base. The boxed value is then cast
                // back to the enum.
                return (AutocadFormatType)NativeInstance.GetType().GetProperty("Format").GetValue(NativeInstance);
            }
            set
            {
                NativeInstance.GetType().GetProperty("Format").SetValue(NativeInstance, value);
            }
        }

        public AutocadVersionType Version
        {
            get
            {
                return (AutocadVersionType)NativeInstance.GetType().GetProperty("Version").GetValue(NativeInstance);
            }
            set
            {
                NativeInstance.GetType().GetProperty("Version").SetValue(NativeInstance, value);
            }
        }
    }
}
