namespace torneTec.SystemDesk.Components.Interpreter.Messages
{
	/// <summary>
	/// Message displayed when a property of the custom tool contains an invalid character
	/// </summary>
	internal class InvalidCharsInCustomToolPropertyMessage : CustomToolErrorMessage
	{
		#region public methods

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="invalidChar">The invalid character which causes the unexpected behavior</param>
		/// <param name="defectProperty">Property of the tool where the invalid character was added</param>
		/// <param name="customToolName">Name of the custom tool</param>
		public InvalidCharsInCustomToolPropertyMessage(object invalidChar, object defectProperty, object customToolName)
			: base()
		{
			// Three parameters in order: the character, the property name, the tool name. Each
			// ToString throws on null.
			MessageCode = 32;
			DialogFormat = Core.DialogFormat.UserChoice;
			AddParameter(invalidChar.ToString());
			AddParameter(defectProperty.ToString());
			AddParameter(customToolName.ToString());
		}
		#endregion
	}
}
