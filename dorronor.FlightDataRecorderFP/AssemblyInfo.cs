using System.Resources;
using System.Reflection;
using System.Runtime.CompilerServices;

// The following lines should be modified for every application.
[assembly: AssemblyTitle("FlightDataRecorderFP")]
[assembly: AssemblyProduct("FlightDataRecorderFP")]
