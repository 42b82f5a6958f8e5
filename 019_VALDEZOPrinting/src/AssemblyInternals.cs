using System.Runtime.CompilerServices;

// The tests draw report sections of this part onto a page frame.
[assembly: InternalsVisibleTo("VALDEZO.Tests")]
