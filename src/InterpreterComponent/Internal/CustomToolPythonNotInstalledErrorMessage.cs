namespace torneTec.SystemDesk.Components.Interpreter.Messages
{
	/// <summary>
	/// Message displayed in case the Python isn't installed. This happens usually when trying to execute a custom tool
	/// </summary>
	internal class CustomToolPythonNotInstalledErrorMessage : CustomToolErrorMessage
	{
		#region public methods

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="customToolName">Name of the custom tool</param>
		/// <param name="scriptFullPathName">Full path of the script to execute</param>
		public CustomToolPythonNotInstalledErrorMessage(string customToolName, string scriptFullPathName)
			: base()
		{
			MessageCode = 36;
			// Raised by PythonCustomTool when the Python environment variable is missing. It uses
			// Animate rather than the default UserChoice.
			DialogFormat = Core.DialogFormat.Animate;
			
			// add custom tool name
			AddParameter(customToolName);

			// add hyperlink to full path
			string encodedFolder = Core.MessageForwarder.EncodeParameterLinkInfo(Core.Enumerations.LinkType.File, scriptFullPathName);
			AddParameter(scriptFullPathName, encodedFolder);
		}
		#endregion
	}
}
