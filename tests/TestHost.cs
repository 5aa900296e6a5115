using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Components.Properties;
using torneTec.SystemDesk.Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace torneTec.SystemDesk.Components.Tests
{
	/// <summary>
	/// Starts the stand-in host with InterpreterComponent, as the example does, on the user settings given.
	/// </summary>
	internal static class TestHost
	{
		internal static SystemDeskHost Start(params string[] customToolConfiguration)
		{
			// With no arguments the setting becomes an empty collection, not null.
			StringCollection configuration = new StringCollection();
			configuration.AddRange(customToolConfiguration);
			// Settings.Default is shared by the whole process, so each Start replaces the previous
			// test's configuration; the assembly disables parallel tests for this reason.
			Settings.Default.customToolConfiguration = configuration;
			return SystemDeskHost.Start(new InterpreterComponent());
		}

		internal static int[] MessageCodes(this SystemDeskHost host)
		{
			return host.Messages.Select(message => message.MessageCode).ToArray();
		}

		/// <summary>
		/// Waits, at most 30 seconds, until the condition holds.
		/// </summary>
		internal static void WaitFor(Func<bool> condition)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(30))
			{
				Thread.Sleep(50);
			}
			// Checking once more after the loop makes a timeout fail the test instead of returning
			// silently.
			Assert.True(condition());
		}

		/// <summary>
		/// Creates a new temporary folder.
		/// </summary>
		internal static string NewFolder()
		{
			return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
		}

		/// <summary>
		/// Writes an executable file into a new temporary folder.
		/// </summary>
		internal static string WriteScript(string name, string text)
		{
			string path = Path.Combine(NewFolder(), name);
			File.WriteAllText(path, text);
			// Waiting for chmod ensures the script is executable before its path is returned.
			Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
			return path;
		}
	}
}
