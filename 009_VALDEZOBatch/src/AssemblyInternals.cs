using System.Runtime.CompilerServices;

// The tests read a job file through Model and let Factory choose its batch core.
[assembly: InternalsVisibleTo("VALDEZO.Tests")]
