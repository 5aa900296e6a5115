namespace torneTec.SystemDesk.Components.Interpreter.Messages
{
	/// <summary>
	/// Wrongly configured Custom tool is about to be removed
	/// </summary>
	internal class DiscardNewCustomToolQuestion : CustomToolErrorMessage
	{
		#region public methods

		/// <summary>
		/// Constructor
		/// </summary>
		public DiscardNewCustomToolQuestion()
			: base()
		{
			MessageCode = 20;
			// Shown as a yes/no question rather than with the inherited UserChoice format.
			DialogFormat = Core.DialogFormat.YesNo;
		}
		#endregion
	}
}
