namespace torneTec.SystemDesk.Components.Interpreter.Messages
{
	/// <summary>
	/// Error message will be shown, when the custom tool settings is corrupted
	/// </summary>
	internal class CustomToolConversionErrorMessage : CustomToolErrorMessage
	{
		#region public methods

		/// <summary>
		/// Constructor
		/// </summary>
		public CustomToolConversionErrorMessage()
			: base()
		{
			// Raised by CustomToolConverter when a stored settings entry cannot be parsed. It has
			// code 24 and only beeps.
			MessageCode = 24;
			DialogFormat = Core.DialogFormat.Beep;
		}
		#endregion public methods
	}
}
