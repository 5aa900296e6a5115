using torneTec.SystemDesk.Components.Interpreter.Internal;

namespace torneTec.SystemDesk.Interpreter.Interfaces
{
	/// <summary>
	/// The custom tools of the Tools menu, as the Custom Tools preferences page edits them.
	/// </summary>
	public interface ICustomTools
	{
		/// <summary>
		/// Gets or sets the custom tools, keyed by their names.
		/// </summary>
		CustomToolDictionary CustomTools { get; set; }

		/// <summary>
		/// Enables the Tools menu commands of the existing tools and disables the others.
		/// </summary>
		void UpdateCustomToolsEnabling();
	}
}
