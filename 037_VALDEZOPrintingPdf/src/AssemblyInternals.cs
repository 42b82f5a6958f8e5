using System.Runtime.CompilerServices;

// The tests run the PDF export through PdfRunController, as PdfPrintingService does.
[assembly: InternalsVisibleTo("VALDEZO.Tests")]
