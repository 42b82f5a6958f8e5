using System.Runtime.CompilerServices;

// The tests run the DIBt bolt proof totals and the EOTA-AUS supplementary reinforcement of this part.
[assembly: InternalsVisibleTo("VALDEZO.Tests")]
