using System.Runtime.CompilerServices;

// The test project drives this program's internal classes (updaters, controls) in-process.
[assembly: InternalsVisibleTo("Tests")]
