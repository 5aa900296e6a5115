using torneTec.SystemDesk.Core.Messages;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.Interpreter.Messages
{
	/// <summary>
	/// Class used for combining and submitting a message
	/// </summary>
	public static class MessageHelper
	{
		#region public methods

		/// <summary>
		/// Display two kind of messages in sachain using parameter mechanism(main message contains parameters and subsequent message will be shwo as itself-
		/// a line of descriptions)
		/// </summary>
		/// <param name="mainMessage">Suggestive message, it will be diplayed in format of message box</param>
		/// <param name="addtionalInformation">Diagnostic message, it will be diplayed in format of output window</param>
		public static void DisplayMessageWithDetails(RawMessage mainMessage, string addtionalInformation)
		{
			// The main message becomes the context before the details are submitted, so the
			// details message is submitted inside that context.
			Core.MessageHelper.SubmittedMessageAdapter submittedMessage = mainMessage.Submit().SetAsContext();
			InfoMessage detailsMessage = new InfoMessage(addtionalInformation);
			detailsMessage.Submit();

			// Display comes only after the details are submitted. RemoveContext then ends the
			// context, so later messages are not attached to it.
			submittedMessage.Display();
			MessageForwarder.RemoveContext();
		}

		/// <summary>
		///Display Two seperated message in the same context
		/// </summary>
		/// <param name="mainMessage">Suggestive message, it will be diplayed in format of message box</param>
		/// <param name="subMessage">Diagnostic message, it will be diplayed in format of a line of descriptions</param>
		public static void DisplayCombinedMessage(RawMessage mainMessage, RawMessage subMessage)
		{
			// Same order as above, but with a ready-made sub message instead of text.
			Core.MessageHelper.SubmittedMessageAdapter submittedMessage = mainMessage.Submit().SetAsContext();
			subMessage.Submit();

			submittedMessage.Display();
			MessageForwarder.RemoveContext();
		}
		#endregion
	}
}
