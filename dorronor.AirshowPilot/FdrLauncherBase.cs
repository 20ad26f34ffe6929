/*
 * Starts the external recorder executable with a numeric start mode and, optionally, a quoted
 * input-file path. Standard input is redirected when no path is given, and standard output is
 * always redirected. Subclasses send serialized input either to that file before the start or to
 * standard input after it. All process access goes through ProcessFlightDataRecorder, whose setter
 * disposes the replaced process. WaitForFdrExit blocks and then releases the process. KillFdr only
 * requests termination through the overridable KillFdrCore and keeps the reference.
 */
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace dorronor.AirshowPilot {

	using dorronor.FDRLibFP;
	using static dorronor.FDRLibFP.Startup;

	/// <summary>
	/// Starts the external flight data recorder and owns its Process; a new start disposes the
	/// previous process.
	/// </summary>
	class FdrLauncherBase {

		private static string ExeFDR = FileMgr.FDRExe;
		protected static bool UseStdIn { get { return Properties.Settings.Default.FDRUseStdIn; } }

		private Process processFlightDataRecorder;

		protected FdrLauncherBase() {
		} // FdrLauncherBase

		#region Public Instance Methods

		/// <summary>
		/// Setting the property to null disposes the exited process, so IsActive is false
		/// afterwards.
		/// </summary>
		public void WaitForFdrExit() {
			if (ProcessFlightDataRecorder == null) { return; }
			if (!ProcessFlightDataRecorder.HasExited) {
				ProcessFlightDataRecorder.WaitForExit();
			}
			ProcessFlightDataRecorder = null;
		} // WaitForFdrExit

		public void KillFdr() {
			if (ProcessFlightDataRecorder == null) { return; }
			if (!ProcessFlightDataRecorder.HasExited) {
				KillFdrCore();
			}
		} // KillFdr

		/// <summary>
		/// Only asks the main window to close; the process may keep running.
		/// </summary>
		protected virtual void KillFdrCore() {
			ProcessFlightDataRecorder.CloseMainWindow();
		} // KillFdrCore

		#endregion

		#region Protected Instance Methods

		/// <summary>
		/// Format "D" writes the enum's numeric value: a mode with value 1 and file in.dat gives
		/// the arguments 1 "in.dat". UseShellExecute must be false for stream redirection.
		/// </summary>
		protected void StartFDR(FDRStartMode pStartMode, string pInputFile) {
			bool lInputIsStdIn = string.IsNullOrEmpty(pInputFile);	// Standard input
			ProcessStartInfo lStartInfo = new ProcessStartInfo(ExeFDR);
			lStartInfo.Arguments = pStartMode.ToString("D");
			if (!lInputIsStdIn) {
				lStartInfo.Arguments += " \"" + pInputFile + "\"";
			}
			lStartInfo.RedirectStandardInput = lInputIsStdIn;
			lStartInfo.RedirectStandardOutput = true;
			lStartInfo.UseShellExecute = false;
			ProcessFlightDataRecorder = Process.Start(lStartInfo);
		} // StartFDR

		/// <summary>
		/// Closing the stream ends the data. On redirected standard input this is how the recorder
		/// sees the end of its input; the stream cannot be written again afterwards.
		/// </summary>
		protected void SerializeInputData(Stream pStream, FdrInputDataBase pInputData) {
			BinaryFormatter bf = new BinaryFormatter();
			bf.Serialize(pStream, pInputData);
			pStream.Flush();
			pStream.Close();

		} // SerializeInputData

		#endregion

		#region Protected Instance Properties

		public bool IsActive {
			get { return ProcessFlightDataRecorder != null && !ProcessFlightDataRecorder.HasExited; }
		} // IsActive

		protected Process ProcessFlightDataRecorder {
			get { return processFlightDataRecorder; }
			set {
				// Disposes the old process when clearing or when a new process replaces it.
				if (processFlightDataRecorder != null && value != processFlightDataRecorder) {
					processFlightDataRecorder.Dispose();
				}
				processFlightDataRecorder = value;
			}
		} // ProcessFlightDataRecorder

		#endregion

	} // FdrLauncherBase

} // namespace
