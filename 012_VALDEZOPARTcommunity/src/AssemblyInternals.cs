using System.Runtime.CompilerServices;

// The parts list (VALDEZO.PartsList) shows its wizard with the view models and resources of this part.
[assembly: InternalsVisibleTo("VALDEZO.PartsList")]
[assembly: InternalsVisibleTo("VALDEZO.Tests")]
