namespace torneTec.SystemDesk.Components.Interpreter.Messages
{
	/// <summary>
	/// Base class for all custom tools error handling messages
	/// </summary>
	public class CustomToolErrorMessage : Core.Messages.ErrorMessage
	{
		#region public methods

		/// <summary>
		/// Constructor
		/// </summary>
		public CustomToolErrorMessage()
			: base()
		{
			// Derived constructors run after this one, so their MessageCode and DialogFormat
			// replace the -1 and UserChoice defaults set here. Caption and module numbers are
			// shared by all custom tool messages.
			ModuleName = Properties.Resources.CustomToolsCaption;
			MainModuleNumber = Internal.InterpreterPart.MainModuleNumber;
			SubModuleNumber = Internal.InterpreterPart.SubModuleNumber;
			MessageCode = -1;
			DialogFormat = Core.DialogFormat.UserChoice;
		}
		#endregion
	}
}
