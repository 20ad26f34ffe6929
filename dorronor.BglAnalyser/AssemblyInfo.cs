using System.Runtime.CompilerServices;

// The home-base dialog (sz.UIBgl.SzDiaRefPoint) writes and reads the airport cache through the
// internal DirAirportData.dump/load.
[assembly: InternalsVisibleTo("sz.UIBgl")]
[assembly: InternalsVisibleTo("Tests")]
