/*
 * Creates PDF export objects from the native assembly by reflection. CreateParams wraps a
 * WritePdfParams built from a Model. CreateWorkUnit passes that wrapped instance and a file name
 * to the WritePdf constructor and returns the result as a WriteFileAsync. Either method returns
 * null when the expected public constructor is not found.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Translators;

using System;
using System.Linq;
using System.Reflection;

namespace SellaVia.Eyeshot
{
    public class WritePdfFactory : AbstractNativeFactory, IWritePdfFactory
    {
        public WritePdfFactory(INativeAssemblyLoader assemblyLoader) 
            : base(assemblyLoader)
        { }

        public IWritePdfParamsWrapper CreateParams(Model model)
        {
            var exportedTypes = NativeAssembly.GetExportedTypes();

            // Throws if no exported type, or more than one, is named WritePdfParams, ignoring
            // case.
            var writeParamType = exportedTypes.Single(t => t.Name.Equals("WritePdfParams", StringComparison.OrdinalIgnoreCase));

            var constructor = writeParamType.GetConstructor(new Type[] { typeof(Model) });

            if (constructor != null)
            {
                // The cast throws InvalidCastException if the constructed native object does not
                // derive from WriteParamsWithDrawings.
                return new WritePdfParamsWrapper((WriteParamsWithDrawings)constructor.Invoke(new object[] { model}));
            }

            return null;
        }

        public WriteFileAsync CreateWorkUnit(IWritePdfParamsWrapper writeParams, string fileName)
        {
            var exportedTypes = NativeAssembly.GetExportedTypes();

            var workUnitType = exportedTypes.Single(t => t.Name.Equals("WritePdf", StringComparison.OrdinalIgnoreCase));

            var constructor = workUnitType.GetConstructor(new Type[] { writeParams.NativeInstance.GetType(), typeof(string) });

            if (constructor != null)
            {
                return (WriteFileAsync)constructor.Invoke(new object[] { writeParams.NativeInstance, fileName });
            }

            return null;
        }
    }

    /// <summary>
    /// Holds only the native params object; unlike the Autodesk wrapper it exposes no settings.
    /// </summary>
    internal class WritePdfParamsWrapper : IWritePdfParamsWrapper
    {
        internal WritePdfParamsWrapper(WriteParamsWithDrawings nativeInstance)
        {
            NativeInstance = nativeInstance;
        }

        public WriteParams NativeInstance { get; private set; }
    }
}
