namespace torneTec.SystemDesk.Components.Interpreter.Messages
{
	/// <summary>
	/// Message displayed when a custom tool caused any unexpected errors while it was executing
	/// </summary>
	public class CustomToolCallErrorMessage : CustomToolErrorMessage
	{
		#region public methods

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="customToolName">Name of the custom tool that caused the error</param>
		public CustomToolCallErrorMessage(object customToolName)
			: base()
		{
			// The base constructor already sets UserChoice; setting it again keeps this message
			// independent of that default. A null tool name throws at ToString.
			MessageCode = 21;
			DialogFormat = Core.DialogFormat.UserChoice;
			// The tool name is the only parameter.
			AddParameter(customToolName.ToString());
		}
		#endregion
	}
}
