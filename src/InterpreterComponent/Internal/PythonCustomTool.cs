using System;
using System.Collections.Generic;

using System.Collections;
using System.IO;

namespace torneTec.SystemDesk.Components.Interpreter.Internal
{
	/// <summary>
	/// Represents a Python based custom tool that when called will run the
	/// Python interpreter as an external process in order to execute .PY files.
	/// </summary>
	public class PythonCustomTool : CustomTool
	{
		#region public methods

		/// <summary>
		/// Creates a new python custom tool instance object
		/// </summary>
		public PythonCustomTool() : base()
		{
			ToolType = CustomToolType.PythonTool;
		}

		/// <summary>
		/// Executes an external tool
		/// </summary>
		public override void Execute()
		{
			try
			{
				// Cleared first so that text from an earlier run is not left on this tool when a
				// check below returns early.
				ErrMessage = string.Empty;
				OutMessage = string.Empty;

				// is script existing ?
				if (!File.Exists(ExecutableFileFullPath))
				{
					new Messages.CustomToolExecutableFileNotFoundErrorMessage(ExecutableFileFullPath, Name).Submit().Display();
					return;
				}

				// The run is handed to an external tool whose executable is the Python interpreter
				// and whose arguments name the script.
				ExternalCustomTool process = new ExternalCustomTool();

				process.Name = Name;
				// Script path and Arguments are quoted separately, so all of Arguments reaches
				// Python as one argument. Example: script C:\s\a.py with Arguments -x -y gives
				// "C:\s\a.py" "-x -y".
				process.Arguments = "\"" + ExecutableFileFullPath + "\" \"" + Arguments + "\"";
				process.Description = Description;
				process.ShowOutput = ShowOutput;
				process.WorkingDirectory = WorkingDirectory;
				process.Interpreter = Interpreter;

				string pythonPath = string.Empty;

				IDictionary environmentVariables = Environment.GetEnvironmentVariables();

				// check if the environment variable exists
				pythonPath = environmentVariables["TORNETEC_PYTHON25"] as string;

				// A missing variable is reported as Python not installed, and nothing runs.
				if (pythonPath == null)
				{
					new Messages.CustomToolPythonNotInstalledErrorMessage(Name, ExecutableFileFullPath).Submit().Display();
					return;
				}

				process.ExecutableFilePath = pythonPath;

				// The executable name depends on ShowOutput. The existence check below covers
				// whichever name is chosen.
				if (ShowOutput)
					process.ExecutableFileName = "pythonw.exe";
				else
					process.ExecutableFileName = "python.exe";

				// is python enviroment  set correctly?
				if (!File.Exists(process.ExecutableFileFullPath))
				{
					new Messages.CustomToolPythonPathInvalidErrorMessage(Name, process.ExecutableFileFullPath, ExecutableFileFullPath).Submit().Display();
					return;
				}

				process.Execute();
			}
			catch (Exception ex)
			{
				// Any exception shows the call error, with the script path and the exception text
				// as details.
				Messages.MessageHelper.DisplayMessageWithDetails(new Messages.CustomToolCallErrorMessage(Name), ExecutableFileFullPath + "\n" + ex.Message);
			}
		}
		#endregion
	}
}
