using System.Collections.Generic;

namespace torneTec.SystemDesk.Components.Interpreter.Internal
{
	/// <summary>
	/// Factory class to create custom tool objects
	/// </summary>
	public class CustomToolFactory
	{
		#region internal methods

		/// <summary>
		/// Creates a dictionary of previously used custom tools
		/// </summary>
		/// <param name="embeddedInterpreter">The interpreter the custom tools shall be assigned to</param>
		/// <returns>Dictionary of previously used custom tools</returns>
		public CustomToolDictionary CreateCustomTools(InterpreterPart embeddedInterpreter)
		{
			// Tools are keyed by Name; the interpreter is not stored in settings and is attached
			// while loading.
			CustomToolDictionary customTools = new CustomToolDictionary();

			CustomToolConverter converter = new CustomToolConverter();

			Properties.Settings settings = Properties.Settings.Default;
			System.Collections.Specialized.StringCollection serializedCustomTools = settings.customToolConfiguration;

			// A null collection, when nothing has been stored, gives an empty dictionary.
			if (serializedCustomTools == null)
				return customTools;

			foreach (string serializedCustomTool in serializedCustomTools)
			{
				// An entry that fails to parse comes back null after the converter has shown its
				// error, and is skipped.
				CustomTool customTool = (CustomTool)converter.ConvertFrom(serializedCustomTool);
				if (customTool != null)
				{
					customTool.Interpreter = embeddedInterpreter;
					// Dictionary.Add throws if two stored entries share a name, so names must be
					// unique in the settings.
					customTools.Add(customTool.Name, customTool);
				}
			}

			return customTools;
		}

		/// <summary>
		/// Creates a copy of an existing Custom Tool object
		/// </summary>
		/// <param name="originalToCopyFrom">Tool to create a copy of</param>
		/// <returns>see above</returns>
		public CustomTool CopyCustomTool(CustomTool originalToCopyFrom)
		{
			if (originalToCopyFrom == null)
				return null;

			CustomTool copyOfTool = null;
			// Unspecified gets an ExternalCustomTool, as in the converter. The next step copies
			// the original ToolType, so the copy keeps Unspecified.
			switch (originalToCopyFrom.ToolType)
			{
				case CustomToolType.PythonTool:
					copyOfTool = new PythonCustomTool();
					break;
				case CustomToolType.ExternalTool:
					copyOfTool = new ExternalCustomTool();
					break;
				case CustomToolType.Unspecified:
					copyOfTool = new ExternalCustomTool();
					break;
			}

			copyOfTool.ToolType = originalToCopyFrom.ToolType;
			copyOfTool.Name = originalToCopyFrom.Name;
			copyOfTool.Description = originalToCopyFrom.Description;
			copyOfTool.Arguments = originalToCopyFrom.Arguments;
			copyOfTool.ExecutableFilePath = originalToCopyFrom.ExecutableFilePath;
			copyOfTool.ExecutableFileName = originalToCopyFrom.ExecutableFileName;
			// Unlike the stored string, the copy also carries the last error and output text and
			// the interpreter.
			copyOfTool.ErrMessage = originalToCopyFrom.ErrMessage;
			copyOfTool.OutMessage = originalToCopyFrom.OutMessage;
			copyOfTool.WorkingDirectory = originalToCopyFrom.WorkingDirectory;
			copyOfTool.IconFilePathName = originalToCopyFrom.IconFilePathName;
			copyOfTool.ShowOutput = originalToCopyFrom.ShowOutput;
			copyOfTool.Interpreter = originalToCopyFrom.Interpreter;

			return copyOfTool;
		}
		#endregion
	}
}
