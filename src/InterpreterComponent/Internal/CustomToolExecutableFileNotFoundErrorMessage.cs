namespace torneTec.SystemDesk.Components.Interpreter.Messages
{
	/// <summary>
	/// Message displayed in case the executable flie of the tool doesn't exist
	/// </summary>
	internal class CustomToolExecutableFileNotFoundErrorMessage : CustomToolErrorMessage
	{
		#region public methods

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="executableFileName">File Name</param>
		/// <param name="customToolName">Name of the custom tool</param>
		public CustomToolExecutableFileNotFoundErrorMessage(object executableFileName, object customToolName)
			: base()
		{
			MessageCode = 23;
			DialogFormat = Core.DialogFormat.UserChoice;
			// The file name is added twice: as visible text and encoded as a file link. Both
			// ToString calls throw on null arguments.
			string encodedStr = Core.MessageForwarder.EncodeParameterLinkInfo(Core.Enumerations.LinkType.File, executableFileName);
			AddParameter(executableFileName.ToString(), encodedStr);
			AddParameter(customToolName.ToString());
		}
		#endregion
	}
}
