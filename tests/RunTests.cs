/*
 * Runs custom tools by clicking their Tools menu commands and checks the output window lines and
 * host messages. Entries are built by ToolEntry with show output on. Python tools are found
 * through the TORNETEC_PYTHON25 folder, which MakePythonFolder fills with links to python3. The
 * tests depend on Unix commands (ln, chmod, sh, python3). Because runs may finish after Click
 * returns, results are polled with TestHost.WaitFor.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using torneTec.SystemDesk.Host;
using Xunit;

namespace torneTec.SystemDesk.Components.Tests
{
	public class RunTests
	{
		private static string ToolEntry(string name, string executable, string arguments, string toolType)
		{
			// For example, ("Build", "/tmp/x/build.sh", "fast", "ExternalTool") gives
			// "Build||build.sh|/tmp/x|fast|||ExternalTool|True", with an empty description and two
			// empty fields.
			return name + "||" + Path.GetFileName(executable) + "|" + Path.GetDirectoryName(executable) + "|" + arguments + "|||" + toolType + "|True";
		}

		private static string MakePythonFolder(params string[] names)
		{
			string folder = TestHost.NewFolder();
			foreach (string name in names)
			{
				// Each name becomes a symbolic link to python3. The path is quoted for spaces, and
				// WaitForExit ensures the link exists before the folder is returned.
				Process.Start("ln", "-s /usr/bin/python3 \"" + Path.Combine(folder, name) + "\"").WaitForExit();
			}
			return folder;
		}

		[Fact]
		public void ExternalToolWritesItsOutputAndExitCode()
		{
			string script = TestHost.WriteScript("build.sh", "#!/bin/sh\necho \"out $1\"\necho \"err $1\" >&2\nexit 3\n");
			SystemDeskHost host = TestHost.Start(ToolEntry("Build", script, "fast", "ExternalTool"));
			host.BarKeeper.FindCommand("Build").Click();
			// Both standard output and standard error reach the output window, and the script's
			// exit status 3 is reported.
			TestHost.WaitFor(() => new[] { "out fast", "err fast", "Exit code: 3" }.All(host.OutputWindow.Lines.Contains));
			Assert.Contains("Custom Tool \"Build\" was started.", host.OutputWindow.Lines);
			Assert.Contains("Executable: " + script, host.OutputWindow.Lines);
			Assert.Empty(host.Messages);
		}

		[Fact]
		public void PythonToolWritesItsOutput()
		{
			// Both python.exe and pythonw.exe are provided. A later test shows that having only
			// python.exe gives message 35.
			Environment.SetEnvironmentVariable("TORNETEC_PYTHON25", MakePythonFolder("python.exe", "pythonw.exe"));
			string script = TestHost.WriteScript("report.py", "import sys\nprint('args', sys.argv[1:])\n");
			SystemDeskHost host = TestHost.Start(ToolEntry("Report", script, "all parts", "PythonTool"));
			host.BarKeeper.FindCommand("Report").Click();
			// The printed list shows "all parts" arrives as a single argument and is not split at
			// the space.
			TestHost.WaitFor(() => new[] { "args ['all parts']", "Exit code: 0" }.All(host.OutputWindow.Lines.Contains));
		}

		[Fact]
		public void MissingExecutableOrPythonGivesItsMessage()
		{
			string script = TestHost.WriteScript("report.py", "print('report')\n");
			SystemDeskHost host = TestHost.Start(ToolEntry("Gone", "/nowhere/gone.sh", "", "ExternalTool"), ToolEntry("NoScript", "/nowhere/gone.py", "", "PythonTool"), ToolEntry("Report", script, "", "PythonTool"));
			host.BarKeeper.FindCommand("Gone").Click();
			// The first message is polled for. The second Click then adds its message by the time
			// it returns.
			TestHost.WaitFor(() => host.MessageCodes().SequenceEqual(new[] { 23 }));
			host.BarKeeper.FindCommand("NoScript").Click();
			Assert.Equal(new[] { 23, 23 }, host.MessageCodes());

			// With the variable unset, running a Python tool gives code 36.
			Environment.SetEnvironmentVariable("TORNETEC_PYTHON25", null);
			host.BarKeeper.FindCommand("Report").Click();
			Assert.Equal(36, host.Messages.Last().MessageCode);
			Environment.SetEnvironmentVariable("TORNETEC_PYTHON25", MakePythonFolder("python.exe"));
			host.BarKeeper.FindCommand("Report").Click();
			Assert.Equal(35, host.Messages.Last().MessageCode);
			// None of the failed runs wrote any output lines.
			Assert.Empty(host.OutputWindow.Lines);
		}
	}
}
