namespace torneTec.SystemDesk.Components.Interpreter.Messages
{
	/// <summary>
	/// Message displayed in case the Python path the custom tool has been configured with doesn't exist
	/// </summary>
	internal class CustomToolPythonPathInvalidErrorMessage : CustomToolErrorMessage
	{
		#region public methods

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="customToolName">Name of the custom tool</param>
		/// <param name="pythonPath">Full path of the Python interpreter</param>
		/// <param name="scriptFullPathName">Full path of the script to execute</param>
		public CustomToolPythonPathInvalidErrorMessage(string customToolName, string pythonPath, string scriptFullPathName)
			: base()
		{
			// Three parameters in this order: tool name, Python path, script path. Each path is
			// paired with its file link.
			MessageCode = 35;
			DialogFormat = Core.DialogFormat.UserChoice;
			
			// add custom tool name
			AddParameter(customToolName);

			// add hyperlink to full path of python directory
			string encodedFolder = Core.MessageForwarder.EncodeParameterLinkInfo(Core.Enumerations.LinkType.File, pythonPath);
			AddParameter(pythonPath, encodedFolder);

			// add hyperlink to full path of script to execute
			encodedFolder = Core.MessageForwarder.EncodeParameterLinkInfo(Core.Enumerations.LinkType.File, scriptFullPathName);
			AddParameter(scriptFullPathName, encodedFolder);
		}
		#endregion
	}
}
