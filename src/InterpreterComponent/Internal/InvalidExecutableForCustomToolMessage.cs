namespace torneTec.SystemDesk.Components.Interpreter.Messages
{
	/// <summary>
	/// Message displayed when executable file which doesn't exist has been specified
	/// </summary>
	internal class InvalidExecutableForCustomToolMessage : CustomToolErrorMessage
	{
		#region public methods

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="customToolName">Name of the invalid tool</param>
		public InvalidExecutableForCustomToolMessage(object customToolName)
			: base()
		{
			// Code 33, with the tool name as its only parameter.
			MessageCode = 33;
			DialogFormat = Core.DialogFormat.UserChoice;
			AddParameter(customToolName.ToString());
		}
		#endregion
	}
}
