using System.Collections.Generic;

namespace torneTec.SystemDesk.Components.Interpreter.Internal
{
	/// <summary>
	/// Collection of custom tools, keyed by the name of the tool.
	/// </summary>
	public class CustomToolDictionary : Dictionary<string, CustomTool>
	{
		private Dictionary<string, CustomTool> dict = new Dictionary<string, CustomTool>();

	}
}
