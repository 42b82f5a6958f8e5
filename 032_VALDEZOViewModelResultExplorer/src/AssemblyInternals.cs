using System.Runtime.CompilerServices;

// The tests build the result tree through the node factories of this part.
[assembly: InternalsVisibleTo("VALDEZO.Tests")]
