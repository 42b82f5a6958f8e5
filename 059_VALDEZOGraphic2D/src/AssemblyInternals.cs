using System.Runtime.CompilerServices;

// The tests build the part picture through Graphic2DFactory, as Graphic2DService does.
[assembly: InternalsVisibleTo("VALDEZO.Tests")]
