namespace torneTec.SystemDesk.Components.Interpreter.Messages
{
	/// <summary>
	/// Message displayed when no executable file has been specified
	/// </summary>
	internal class EnterValidExecutableForCustomToolMessage : CustomToolErrorMessage
	{
		#region public methods

		/// <summary>
		/// Constructor
		/// </summary>
		public EnterValidExecutableForCustomToolMessage()
			: base()
		{
			// Takes no parameters, so the message names no tool.
			MessageCode = 26;
			DialogFormat = Core.DialogFormat.UserChoice;
		}
		#endregion
	}
}
