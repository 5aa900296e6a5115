namespace torneTec.SystemDesk.Components.Interpreter.Messages
{
	/// <summary>
	/// Message displayed when no name has been entered for the custom tool
	/// </summary>
	internal class EnterNameForCustomToolMessage : CustomToolErrorMessage
	{
		#region public methods

		/// <summary>
		/// Constructor
		/// </summary>
		public EnterNameForCustomToolMessage()
			: base()
		{
			// Takes no parameters, so the message names no tool.
			MessageCode = 25;
			DialogFormat = Core.DialogFormat.UserChoice;
		}
		#endregion
	}
}
