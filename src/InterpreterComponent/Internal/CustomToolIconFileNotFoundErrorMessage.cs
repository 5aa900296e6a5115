namespace torneTec.SystemDesk.Components.Interpreter.Messages
{
	/// <summary>
	/// Message displayed in case the icon flie of the tool doesn't exist
	/// </summary>
	internal class CustomToolIconFileNotFoundErrorMessage : CustomToolErrorMessage
	{
		#region public methods

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="iconFileName">File Name</param>
		/// <param name="customToolName">Name of the custom tool</param>
		public CustomToolIconFileNotFoundErrorMessage(object iconFileName, object customToolName)
			: base()
		{
			MessageCode = 22;
			// This message only beeps, unlike the executable-not-found message, which uses
			// UserChoice. Parameters are the icon name with its file link, then the tool name.
			DialogFormat = Core.DialogFormat.Beep;
			string encodedStr = Core.MessageForwarder.EncodeParameterLinkInfo(Core.Enumerations.LinkType.File, iconFileName);
			AddParameter(iconFileName.ToString(), encodedStr);
			AddParameter(customToolName.ToString());
		}
		#endregion
	}
}
