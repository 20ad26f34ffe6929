namespace dorronor.AirshowPilot {

	using dorronor.FDRLibFP;
	using static dorronor.FDRLibFP.Startup;

	/// <summary>
	/// Starts the recorder in edit-options mode, with no input file, so its standard input is
	/// redirected.
	/// </summary>
	class FdrLauncherEditOptions : FdrLauncherBase {

		#region Constructor

		public FdrLauncherEditOptions() {
		} // FdrLauncherEditOptions

		#endregion

		#region Public Instance Methods

		public void LaunchEditOptions() {
			StartFDR(FDRStartMode.EditOptions, null);
		} // LaunchEditOptions

		#endregion

	} // FdrLauncherEditOptions

} // namespace
