/*
 * Checks what the Tools menu holds right after the host starts on seeded entries. Each valid entry
 * becomes an enabled command with a handler, in entry order. With no entries, the custom tools
 * menu item is disabled. An unparseable entry is skipped with message 22's neighbour code 24, and
 * an entry lacking the show-output flag still loads with output off. A missing icon gives message
 * 22 and a default image.
 */
using System.Linq;
using torneTec.SystemDesk.Components.Interpreter.Internal;
using torneTec.SystemDesk.Host;
using Xunit;

namespace torneTec.SystemDesk.Components.Tests
{
	public class StartupTests
	{
		[Fact]
		public void ToolsInTheUserSettingsBecomeEnabledToolsMenuCommands()
		{
			// The second entry has one more empty field than the nine-field layout written by the
			// preferences page, and it still loads.
			SystemDeskHost host = TestHost.Start("Lint|Checks the model|lint.exe|/opt/lint|-v|/tmp||ExternalTool|True", "Report|Writes a report|report.py|/opt/scripts|||||PythonTool|False");
			HostDropDownMenuItem menuItem = (HostDropDownMenuItem)host.BarKeeper.Menu.MenuItems["ToolsCustomToolsMenuItem"];
			Assert.True(menuItem.Enabled);
			Assert.Equal(new[] { "Lint", "Report" }, menuItem.Commands.Select(command => command.Caption));
			Assert.Equal("Writes a report", menuItem.Commands[1].Description);
			Assert.True(menuItem.Commands.All(command => command.Enabled && command.EventHasHandler));

			// A second host with no entries at all.
			host = TestHost.Start();
			Assert.False(((HostDropDownMenuItem)host.BarKeeper.Menu.MenuItems["ToolsCustomToolsMenuItem"]).Enabled);
			Assert.Empty(host.BarKeeper.GuiCommands);
		}

		[Fact]
		public void CorruptedEntryIsSkippedAndOldFormatLoadsWithoutOutput()
		{
			// "corrupted" has a single field. "Old" has eight fields, lacking the trailing
			// show-output flag.
			SystemDeskHost host = TestHost.Start("corrupted", "Old|From an old version|old.exe|/opt/old||||ExternalTool");
			Assert.Equal(new[] { 24 }, host.MessageCodes());
			// Old gets index 0 although the skipped entry came before it in the settings.
			Assert.Equal("Old", host.BarKeeper.GuiCommands.GetGuiCommand("Tools_0_GuiCommand").Caption);
			Assert.Single(host.BarKeeper.GuiCommands);

			CustomToolControl page = (CustomToolControl)host.Preferences.CreatePage("Custom Tools");
			// A missing flag loads as show output off.
			Assert.False(PreferencesTests.Field<System.Windows.Forms.CheckBox>(page, "showOutputCheckBox").Checked);
		}

		[Fact]
		public void MissingIconGivesMessage22AndTheDefaultIcon()
		{
			// The seventh field holds the icon path, which points to a file that does not exist.
			SystemDeskHost host = TestHost.Start("Lint|Checks|lint.exe|/opt/lint|||/nowhere/lint.png|ExternalTool|False");
			Assert.Equal(new[] { 22 }, host.MessageCodes());
			Assert.Equal("/nowhere/lint.png", host.Messages[0].Parameters[0]);
			// The fallback image is 16 pixels wide.
			Assert.Equal(16, host.BarKeeper.FindCommand("Lint").Image.Width);
		}
	}
}
