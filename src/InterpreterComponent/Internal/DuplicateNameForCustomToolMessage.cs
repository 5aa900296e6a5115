namespace torneTec.SystemDesk.Components.Interpreter.Messages
{
	/// <summary>
	/// Message displayed in case the name of the new custom tool already esits
	/// </summary>
	internal class DuplicateNameForCustomToolMessage : CustomToolErrorMessage
	{
		#region public methods

		/// <summary>
		/// Constructor
		/// </summary>
		public DuplicateNameForCustomToolMessage()
			: base()
		{
			// Takes no parameters, so the message names no tool.
			MessageCode = 34;
			DialogFormat = Core.DialogFormat.UserChoice;
		}
		#endregion
	}
}
