/*
 * Records a flight by starting the recorder with serialized input data and reading one serialized
 * result object back from its standard output. The input goes to a file before the process starts,
 * or to standard input once it has started, depending on the FDRUseStdIn setting. Reading blocks
 * until the recorder writes its result or closes its output. Unreadable output yields null instead
 * of an exception. Killing uses Process.Kill.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace dorronor.AirshowPilot {

	using dorronor.FDRLibFP;
	using static dorronor.FDRLibFP.Startup;

	class FdrLauncherRecording : FdrLauncherBase {

		#region Private Class Fields

		private string InputFileRec = FileMgr.FDRInputFileRec;

		#endregion

		#region Constructor

		public FdrLauncherRecording() {
		} // FdrLauncherRecording

		#endregion

		#region Public Instance Methods

		public FdrOutputDataRecording LaunchRecording(FdrInputDataRecording pInputData) {
			// The file must exist before the start because its path is passed as an argument;
			// standard input exists only once the process has started.
			if (!UseStdIn) {
				// Serialize input data and send to file
				FileStream lInputStream = new FileStream(InputFileRec, FileMode.Create, FileAccess.Write, FileShare.None);
				SerializeInputData(lInputStream, pInputData);
			}
			StartFDR(FDRStartMode.Recording, UseStdIn ? null : InputFileRec);
			if (UseStdIn) {
				// Serialize input data and send to std input stream
				SerializeInputData(ProcessFlightDataRecorder.StandardInput.BaseStream, pInputData);
			}
			// Deserialize output data from standard output
			return DeserializeOutputData();
		} // LaunchRecording

		#endregion

		#region Private Instance Methods

		/// <summary>
		/// Returns null when the output cannot be deserialized, for example when the recorder
		/// closes its output without writing a result. The output stream is closed in every case.
		/// </summary>
		private FdrOutputDataRecording DeserializeOutputData() {
			Stream lOutputStream = null;
			try {
				lOutputStream = ProcessFlightDataRecorder.StandardOutput.BaseStream;
				BinaryFormatter lSer = new BinaryFormatter();
				return (FdrOutputDataRecording)lSer.Deserialize(lOutputStream);
			} catch (SerializationException) {
				return null;
			} catch (Exception x) {
				throw x;
			} finally {
				if (lOutputStream != null) {
					lOutputStream.Close();
				}
			}
		} // DeserializeOutputData

		/// <summary>
		/// Forces termination instead of asking the window to close.
		/// </summary>
		protected override void KillFdrCore() {
			ProcessFlightDataRecorder.Kill();
		} // KillFdrCore

		#endregion

	} // FdrLauncherRecording

} // namespace
