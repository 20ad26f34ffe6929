using System.Runtime.CompilerServices;

// The test project drives 005's internal classes (updaters, controls) in-process.
[assembly: InternalsVisibleTo("Tests")]
