using System.Runtime.CompilerServices;

// The tests reach the internal FlightCoordinates scoring.
[assembly: InternalsVisibleTo("Tests")]
