using System.IO;

namespace dorronor.AirshowPilot {
	using dorronor.FDRLibFP;
	using static dorronor.FDRLibFP.Startup;

	/// <summary>
	/// Playback launcher: it returns right after passing the input, with no result read back.
	/// </summary>
	class FdrLauncherPlayback : FdrLauncherBase {

		#region Private Class Fields

		private string InputFilePlay = FileMgr.FDRInputFilePlay;

		#endregion

		#region Constructor

		public FdrLauncherPlayback() {
		} // FdrLauncherPlayback

		#endregion

		#region Public Instance Methods

		public void LaunchPlayback(FdrInputDataPlaying pInputData) {
			// The file is written before the start so the recorder finds complete data.
			if (!UseStdIn) {
				// Serialize input data and send to file
				FileStream lInputStream = new FileStream(InputFilePlay, FileMode.Create, FileAccess.Write, FileShare.None);
				SerializeInputData(lInputStream, pInputData);
			}
			StartFDR(FDRStartMode.Playing, UseStdIn ? null : InputFilePlay);
			// Written after the start because the redirected input exists only then.
			if (UseStdIn) {
				// Serialize input data and send to std input stream
				SerializeInputData(ProcessFlightDataRecorder.StandardInput.BaseStream, pInputData);
			}
		} // LaunchPlayback

		#endregion

	} // FdrLauncherPlayback

} // namespace
