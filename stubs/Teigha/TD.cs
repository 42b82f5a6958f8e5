// Stand-in for Teigha .NET (ODA, commercial, not served): the Teigha.TD drawing database and PDF
// export classes that 002's PdfExporter calls. No ODA engine is present, so a 3D PDF publish
// reports an error code instead of writing streams.
namespace Teigha.TD
{
    using System;
    using System.Collections.Generic;
    using Teigha.Core;

    /// <summary>
    /// A drawing database.
    /// </summary>
    public class OdDbDatabase : OdRxObject
    {
    }

    /// <summary>
    /// Loads the root module of the visualize toolkit.
    /// </summary>
    public static class OdTv_ModulesLoader
    {
        /// <summary>Loads the root module.</summary>
        public static void loadTv_ExRootModule()
        {
        }
    }

    /// <summary>
    /// The PRC streams a multi-page 3D publish produces.
    /// </summary>
    public class PRCStreamsMap
    {
        private readonly List<OdStreamBuf> m_streams = new List<OdStreamBuf>();

        /// <summary>Gets the number of streams.</summary>
        public int Count
        {
            get { return this.m_streams.Count; }
        }

        /// <summary>Gets the stream of page <paramref name="index"/>.</summary>
        public OdStreamBuf this[int index]
        {
            get { return this.m_streams[index]; }
        }
    }

    /// <summary>
    /// Rendering modes of a published 3D PDF.
    /// </summary>
    public enum OdPdfPublish_Rendering_Mode
    {
        kDefault,
        kSolid,
        kSolidWireframe,
        kSolidOutline,
        kBoundingBox,
        kTransparent,
        kTransparentWireframe,
        kTransparentBoundingBox,
        kTransparentBoundingBoxOutline,
        kIllustration,
        kShadedIllustration,
        kWireframe,
        kShadedWireframe,
        kHiddenWireframe,
        kVertices,
        kShadedVertices
    }

    /// <summary>
    /// Parameters of a PDF export.
    /// </summary>
    public class PDFExportParams : IDisposable
    {
        /// <summary>How PRC (3D) content is written.</summary>
        public enum PRCSupport
        {
            kDisabled,
            kAsMesh,
            kAsBrep
        }

        private OdDbDatabase m_database;
        private OdRxObject m_prcContext;
        private PRCSupport m_prcMode;

        /// <summary>Sets the database to export.</summary>
        public void setDatabase(OdDbDatabase database)
        {
            this.m_database = database;
        }

        /// <summary>Sets the PRC export context.</summary>
        public void setPRCContext(OdRxObject context)
        {
            this.m_prcContext = context;
        }

        /// <summary>Sets how PRC content is written.</summary>
        public void setPRCMode(PRCSupport mode)
        {
            this.m_prcMode = mode;
        }

        /// <inheritdoc />
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The PDF exporter.
    /// </summary>
    public class OdPdfExport : OdRxObject
    {
        /// <summary>Error code: the export engine is not available.</summary>
        private const uint NotAvailable = 1;

        /// <summary>
        /// Publishes the database of <paramref name="parameters"/> as 3D PDF streams into
        /// <paramref name="streams"/>; returns 0 on success, else an error code.
        /// </summary>
        public uint publish3d(PDFExportParams parameters, PRCStreamsMap streams)
        {
            return NotAvailable;
        }

        /// <summary>Gets the text of the error code <paramref name="errorCode"/>.</summary>
        public string exportPdfErrorCode(uint errorCode)
        {
            return errorCode == 0 ? "OK" : "The ODA PDF export engine is not available.";
        }
    }

    /// <summary>
    /// The PDF export module, wrapped around its native handle.
    /// </summary>
    public class PdfExportModule : OdRxModule
    {
        /// <summary>Wraps the module at <paramref name="handle"/>.</summary>
        public PdfExportModule(IntPtr handle, bool ownsMemory)
        {
        }

        /// <summary>Creates an exporter.</summary>
        public OdPdfExport create()
        {
            return new OdPdfExport();
        }
    }
}
