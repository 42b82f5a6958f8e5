/*
 * Exports a drawing database to an in-memory PDF with embedded 3D content, and maps a
 * rendering-mode enumeration to the PDF publishing library's equivalent. ExportPdfStream loads the
 * needed modules and builds export parameters from the database. It adds a PRC context from
 * CreateDevice, set to B-rep mode, and publishes into a map of stream buffers. It then hands back
 * the first buffer, rewound. Errors go to the caller's StringBuilder as text. ToPublishMode stands
 * apart from the export path.
 */
using System;
using System.Text;
using Teigha.Core;
using Teigha.TD;
using devDept.Eyeshot.Translators;

internal sealed class PdfExporter
{
    #region ExportPdfStream

    /// <summary>
    /// Returns null in two cases: a nonzero publish code, after a message is appended, or a
    /// successful publish that filled no buffers. Callers must check for null. Only the first
    /// buffer is returned, even when multi-page export produced several.
    /// </summary>
    internal static OdStreamBuf ExportPdfStream(OdDbDatabase db, StringBuilder outMessages)
    {
        OdStreamBuf result = null;
        // next activity is intended only for MS Windows
        OdTv_ModulesLoader.loadTv_ExRootModule();
        Teigha.Core.Globals.odrxDynamicLinker().loadApp("PRCModule", false);

        // create streams buffers container for multi-page export
        PRCStreamsMap pStreamBufs = new PRCStreamsMap();
        OdPdfExport pPdfExport = new PdfExportModule(OdRxModule.getCPtr(Teigha.Core.Globals.odrxDynamicLinker().loadApp("PdfExport")).Handle, false).create();
        using (PDFExportParams pPDFExportParams = new PDFExportParams())
        {
            // set input parameter : database object to export
            pPDFExportParams.setDatabase(db);
            // CreateDevice yields null when no class is registered under its lookup name, and that
            // null is passed on here unchanged.
            pPDFExportParams.setPRCContext(CreateDevice());
            pPDFExportParams.setPRCMode(PDFExportParams.PRCSupport.kAsBrep);

            // convert database to PDF format
            uint errCode = pPdfExport.publish3d(pPDFExportParams, pStreamBufs);

            // show error message if errCode is not OK
            if (errCode != 0)
            {
                string errComment = pPdfExport.exportPdfErrorCode(errCode);
                // The text opens with a 'PDF Export Results:' header line, then gives the numeric
                // code and the library's description of that code.
                outMessages.AppendLine(String.Format("PDF Export Results:\nError code: {0}, Error: {1}", errCode, errComment));
                return null;
            }

            if (pStreamBufs.Count > 0)
            {
                // get first part of PDF file output
                OdStreamBuf pStrBuf = pStreamBufs[0];
                // Rewinding lets the caller read the PDF from its first byte rather than from
                // wherever the writer left the position.
                pStrBuf.rewind();

                result = pStrBuf;
            }
        }
        return result;
    }

    private static OdRxObject CreateDevice()
    {
        OdRxObject result = null;
        // Retrieve PRCExport module object

        OdRxClass DevClass = OdRxClass.cast(Teigha.Core.Globals.odrxClassDictionary().getAt("TD_PRCExport"));
        // ReferenceEquals compares the reference directly, so any overloaded equality operator on
        // the wrapper type is bypassed.
        if (!ReferenceEquals(DevClass, null))
        {
            result = DevClass.create();
        }

        return OdRxObject.cast(result);
    }
    #endregion

    #region ToPublishMode
    /// <summary>
    /// Each listed render mode maps to the publish mode of the same name. Any other value, such as
    /// an integer cast to the enum, drops out of the switch and gets kDefault.
    /// </summary>
    internal static OdPdfPublish_Rendering_Mode ToPublishMode(WritePDF.renderMode mode)
    {
        switch (mode)
        {
            case WritePDF.renderMode.Default:
                return OdPdfPublish_Rendering_Mode.kDefault;
            case WritePDF.renderMode.Solid:
                return OdPdfPublish_Rendering_Mode.kSolid;
            case WritePDF.renderMode.SolidWireframe:
                return OdPdfPublish_Rendering_Mode.kSolidWireframe;
            case WritePDF.renderMode.SolidOutline:
                return OdPdfPublish_Rendering_Mode.kSolidOutline;
            case WritePDF.renderMode.BoundingBox:
                return OdPdfPublish_Rendering_Mode.kBoundingBox;
            case WritePDF.renderMode.Transparent:
                return OdPdfPublish_Rendering_Mode.kTransparent;
            case WritePDF.renderMode.TransparentWireframe:
                return OdPdfPublish_Rendering_Mode.kTransparentWireframe;
            case WritePDF.renderMode.TransparentBoundingBox:
                return OdPdfPublish_Rendering_Mode.kTransparentBoundingBox;
            case WritePDF.renderMode.TransparentBoundingBoxOutline:
                return OdPdfPublish_Rendering_Mode.kTransparentBoundingBoxOutline;
            case WritePDF.renderMode.Illustration:
                return OdPdfPublish_Rendering_Mode.kIllustration;
            case WritePDF.renderMode.ShadedIllustration:
                return OdPdfPublish_Rendering_Mode.kShadedIllustration;
            case WritePDF.renderMode.Wireframe:
                return OdPdfPublish_Rendering_Mode.kWireframe;
            case WritePDF.renderMode.ShadedWireframe:
                return OdPdfPublish_Rendering_Mode.kShadedWireframe;
            case WritePDF.renderMode.HiddenWireframe:
                return OdPdfPublish_Rendering_Mode.kHiddenWireframe;
            case WritePDF.renderMode.Vertices:
                return OdPdfPublish_Rendering_Mode.kVertices;
            case WritePDF.renderMode.ShadedVertices:
                return OdPdfPublish_Rendering_Mode.kShadedVertices;
            default:

                break;
        }
        return OdPdfPublish_Rendering_Mode.kDefault;
    }
    #endregion
}
