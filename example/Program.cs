/*
 * Runs a console loop around a host started with an interpreter component, turning each typed line
 * into a look at the host's custom tools menu, a run of a command found by caption, or a
 * preferences dialog, until input ends or quit is typed.
 */
using System;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Host;

namespace torneTec.SystemDesk.Example
{
	/// <summary>
	/// Does the host's part for the Interpreter component: starts the stand-in host with it,
	/// then reads typed commands from standard input.
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			SystemDeskHost host = SystemDeskHost.Start(new InterpreterComponent());
			Console.WriteLine("Commands: tools, run <caption>, preferences, quit");
			string line;
			// The loop ends at end of input, where ReadLine returns null, or on quit with
			// surrounding spaces ignored.
			while (((line = Console.ReadLine()) != null) && (line.Trim() != "quit"))
			{
				line = line.Trim();
				if (line == "tools")
				{
					// The explicit cast throws at runtime if the entry under that key is not a
					// drop-down item.
					HostDropDownMenuItem menuItem = (HostDropDownMenuItem)host.BarKeeper.Menu.MenuItems["ToolsCustomToolsMenuItem"];
					Console.WriteLine("Tools > Custom Tools: " + (menuItem.Enabled ? "enabled" : "disabled"));
					foreach (HostGuiCommand command in menuItem.Commands)
					{
						Console.WriteLine("  " + command.Caption + " - " + command.Description + (command.Enabled ? " (enabled)" : " (disabled)"));
					}
				}
				else if (line.StartsWith("run "))
				{
					// Substring(4) drops the "run " prefix, so "run  Foo " looks up "Foo".
					HostGuiCommand command = host.BarKeeper.FindCommand(line.Substring(4).Trim());
					if (command == null)
					{
						Console.WriteLine("No such command.");
					}
					else
					{
						command.Click();
					}
				}
				else if (line == "preferences")
				{
					Console.WriteLine("Preferences: " + host.Preferences.ShowDialog());
				}
				else if (line.Length > 0)
				{
					// Blank lines fall through silently, so only non-empty unrecognised input is
					// reported.
					Console.WriteLine("Unknown command.");
				}
			}
		}
	}
}
