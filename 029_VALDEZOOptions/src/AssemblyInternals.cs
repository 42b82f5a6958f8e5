using System.Runtime.CompilerServices;

// The tests read configuration sections through this part's handlers.
[assembly: InternalsVisibleTo("VALDEZO.Tests")]
