namespace torneTec.SystemDesk.Components.Interpreter.Internal
{
	/// <summary>
	/// Represents a custom tool that can be executed not only through a Python script,
	/// but for example also through batch files or executables, which are called in an
	/// external process
	/// </summary>
	public class ExternalCustomTool : CustomTool
	{
		#region constructor

		/// <summary>
		/// Creates a new external custom tool instance object
		/// </summary>
		public ExternalCustomTool() : base()
		{
			// This is set after the base constructor, so it decides the type. The converter and
			// factory also create this class for Unspecified entries.
			ToolType = CustomToolType.ExternalTool;
		}
		#endregion
	}
}
