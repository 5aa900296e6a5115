// Stand-in for the SystemDesk host program: its core services (preferences, output window, transactions, help, messages).
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.MessageHelper;
using torneTec.SystemDesk.Host;

namespace torneTec.SystemDesk.Core
{
	/// <summary>
	/// The host's preference manager.
	/// </summary>
	public interface IPreference
	{
		/// <summary>
		/// Registers a page of the preferences dialog.
		/// </summary>
		/// <param name="caption">Caption of the page</param>
		/// <param name="description">Description of the page</param>
		/// <param name="createControl">Creates the page when the dialog opens</param>
		void RegisterPreferenceControl(string caption, string description, Func<PreferenceControlBase> createControl);
	}

	/// <summary>
	/// A page of the host's preferences dialog.
	/// </summary>
	public abstract class PreferenceControlBase : UserControl
	{
		/// <summary>
		/// Creates a page with the caption given.
		/// </summary>
		/// <param name="caption">Caption of the page</param>
		protected PreferenceControlBase(string caption)
		{
			this.Text = caption;
		}

		/// <summary>
		/// Called by the dialog on OK.
		/// </summary>
		/// <returns>Whether the page took its values; false keeps the dialog open</returns>
		public abstract bool ApplyPreferences();
	}

	/// <summary>
	/// The host's output window.
	/// </summary>
	public interface IOutputWindow
	{
		/// <summary>
		/// Writes a line.
		/// </summary>
		/// <param name="text">The line</param>
		void WriteLine(string text);
	}

	/// <summary>
	/// A user transaction: the stand-in host has no undo, so it only marks the scope.
	/// </summary>
	public class UserTransaction : IDisposable
	{
		/// <summary>
		/// Ends the transaction.
		/// </summary>
		public void Dispose()
		{
		}
	}

	/// <summary>
	/// Creates user transactions.
	/// </summary>
	public static class UserTransactionManager
	{
		/// <summary>
		/// Creates a transaction of the type given.
		/// </summary>
		public static UserTransaction CreateTransaction(UserTransactionType type)
		{
			return new UserTransaction();
		}
	}

	/// <summary>
	/// A context of the host's help.
	/// </summary>
	public interface IHelpContext
	{
	}

	/// <summary>
	/// Creates help contexts: the stand-in host has no help to open.
	/// </summary>
	public static class HelpManager
	{
		/// <summary>
		/// Creates the standard help context of a module.
		/// </summary>
		public static IHelpContext CreateHelpContext(int mainModuleNumber, int subModuleNumber)
		{
			return new HelpContext();
		}

		/// <summary>
		/// Creates a help context of a module.
		/// </summary>
		public static IHelpContext CreateHelpContext(int mainModuleNumber, int subModuleNumber, int contextId)
		{
			return new HelpContext();
		}

		private class HelpContext : IHelpContext
		{
		}
	}

	/// <summary>
	/// How a message is shown.
	/// </summary>
	public enum DialogFormat
	{
		UserChoice,
		Beep,
		Animate,
		YesNo,
	}

	/// <summary>
	/// A message to the user, identified by module numbers and message code.
	/// </summary>
	public class RawMessage
	{
		/// <summary>
		/// Gets or sets the module name.
		/// </summary>
		public string ModuleName { get; set; }

		public int MainModuleNumber { get; set; }

		public int SubModuleNumber { get; set; }

		public int MessageCode { get; set; }

		public DialogFormat DialogFormat { get; set; }

		/// <summary>
		/// Gets the parameters of the message text.
		/// </summary>
		public List<string> Parameters { get; } = new List<string>();

		/// <summary>
		/// Adds a parameter.
		/// </summary>
		public void AddParameter(string text)
		{
			this.Parameters.Add(text);
		}

		/// <summary>
		/// Adds a parameter that links to a target (see MessageForwarder.EncodeParameterLinkInfo).
		/// </summary>
		public void AddParameter(string text, string link)
		{
			this.Parameters.Add(text);
		}

		/// <summary>
		/// Submits the message to the host.
		/// </summary>
		/// <returns>The submitted message</returns>
		public SubmittedMessageAdapter Submit()
		{
			SystemDeskHost.Current.Submit(this);
			return new SubmittedMessageAdapter(this);
		}

		/// <summary>
		/// Gets the message as the host prints it.
		/// </summary>
		public override string ToString()
		{
			return this.ModuleName + " " + this.MainModuleNumber + "." + this.SubModuleNumber + "." + this.MessageCode + ": " + string.Join(" | ", this.Parameters);
		}
	}

	/// <summary>
	/// Links parameters to targets and groups messages into contexts.
	/// </summary>
	public static class MessageForwarder
	{
		/// <summary>
		/// Encodes the link of a parameter.
		/// </summary>
		public static string EncodeParameterLinkInfo(LinkType linkType, object target)
		{
			return linkType + ":" + target;
		}

		/// <summary>
		/// Ends the context set by SubmittedMessageAdapter.SetAsContext: the stand-in host keeps none.
		/// </summary>
		public static void RemoveContext()
		{
		}
	}
}

namespace torneTec.SystemDesk.Core.MessageHelper
{
	/// <summary>
	/// A message that has been submitted to the host.
	/// </summary>
	public class SubmittedMessageAdapter
	{
		private readonly RawMessage message;

		/// <summary>
		/// Wraps a submitted message.
		/// </summary>
		public SubmittedMessageAdapter(RawMessage message)
		{
			this.message = message;
		}

		/// <summary>
		/// Makes the message the context of the next ones: the stand-in host keeps none.
		/// </summary>
		public SubmittedMessageAdapter SetAsContext()
		{
			return this;
		}

		/// <summary>
		/// Shows the message.
		/// </summary>
		/// <returns>The user's answer: for a YesNo question the one the host was set to give</returns>
		public DialogResult Display()
		{
			return this.message.DialogFormat == DialogFormat.YesNo ? SystemDeskHost.Current.QuestionAnswer : DialogResult.OK;
		}
	}
}

namespace torneTec.SystemDesk.Core.Enumerations
{
	/// <summary>
	/// Kinds of user transaction.
	/// </summary>
	public enum UserTransactionType
	{
		UserOnly,
	}

	/// <summary>
	/// Kinds of link target in a message.
	/// </summary>
	public enum LinkType
	{
		File,
	}
}

namespace torneTec.SystemDesk.Core.Messages
{
	/// <summary>
	/// An error message.
	/// </summary>
	public class ErrorMessage : RawMessage
	{
	}

	/// <summary>
	/// An informational message made of one text.
	/// </summary>
	public class InfoMessage : RawMessage
	{
		/// <summary>
		/// Creates an informational message.
		/// </summary>
		public InfoMessage(string text)
		{
			this.AddParameter(text);
		}
	}
}
