namespace torneTec.SystemDesk.Components.Interpreter.Messages
{
	/// <summary>
	/// Message displayed when the task of a custom tool failed
	/// </summary>
	internal class CustomToolExecutionErrorMessage : CustomToolErrorMessage
	{
		#region public methods

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="toolName">Name of the tool whose execution failed</param>
		public CustomToolExecutionErrorMessage(object toolName)
			: base()
		{
			// Code 19. The tool name is the only parameter, and a null name throws at ToString.
			MessageCode = 19;
			DialogFormat = Core.DialogFormat.UserChoice;
			AddParameter(toolName.ToString());
		}
		#endregion
	}
}
