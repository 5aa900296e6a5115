/*
 * Drives the "Custom Tools" preferences page through its named child controls, then checks what
 * ApplyPreferences returns, what it stores in Settings.Default.customToolConfiguration and which
 * host messages it raises. The helpers open the page from a started host, look controls up by name
 * and fill in a new tool by clicking the new button and then setting each field. Each test seeds
 * the settings through TestHost.Start before the host loads them. The save test then starts a
 * second host on the reloaded settings to check that the entries round-trip.
 */
using System.Linq;
using System.Windows.Forms;
using torneTec.SystemDesk.Components.Interpreter.Internal;
using torneTec.SystemDesk.Components.Properties;
using torneTec.SystemDesk.Host;
using Xunit;

namespace torneTec.SystemDesk.Components.Tests
{
	public class PreferencesTests
	{
		internal static T Field<T>(Control page, string name) where T : Control
		{
			// The search covers nested children. Single throws on zero or several matches, so a
			// renamed or duplicated control fails the test at lookup instead of editing the wrong
			// one.
			return (T)page.Controls.Find(name, true).Single();
		}

		private static CustomToolControl OpenPage(SystemDeskHost host)
		{
			// The cast fails if the page registered under this title is not a CustomToolControl.
			return (CustomToolControl)host.Preferences.CreatePage("Custom Tools");
		}

		private static void Click(Control page, string name)
		{
			Field<Button>(page, name).PerformClick();
		}

		private static void EnterTool(Control page, string name, string description, string executable, string arguments, bool showOutput)
		{
			// The new button is clicked first so the following fields edit a freshly added tool. A
			// second call therefore adds another tool instead of overwriting the first.
			Click(page, "newButton");
			Field<TextBox>(page, "nameTextBox").Text = name;
			Field<TextBox>(page, "descriptionTextBox").Text = description;
			Field<TextBox>(page, "executableTextBox").Text = executable;
			Field<TextBox>(page, "argumentsTextBox").Text = arguments;
			Field<CheckBox>(page, "showOutputCheckBox").Checked = showOutput;
		}

		[Fact]
		public void ToolsEnteredOnThePageAreSavedAndLoadedAtTheNextStartup()
		{
			string script = TestHost.WriteScript("report.py", "print('report')\n");
			string executable = TestHost.WriteScript("lint.cmd", "#!/bin/sh\n");
			CustomToolControl page = OpenPage(TestHost.Start());
			EnterTool(page, "Lint", "Checks the model", executable, "-v", true);
			EnterTool(page, "Report", "Writes a report", script, "all", false);
			// The label reflects the last tool entered, whose executable is a .py file.
			Assert.Equal(Resources.PythonCustomTool, Field<Label>(page, "toolTypeLabel").Text);
			Assert.True(page.ApplyPreferences());

			string[] saved = Settings.Default.customToolConfiguration.Cast<string>().ToArray();
			Assert.Equal(2, saved.Length);
			// Entries are pipe-joined fields: name, description, file name only, its folder,
			// arguments, two empty fields, tool type and show-output flag, for example
			// "Report|Writes a report|report.py|<folder>|all|||PythonTool|False".
			Assert.Equal("Report|Writes a report|report.py|" + System.IO.Path.GetDirectoryName(script) + "|all|||PythonTool|False", saved[1]);

			// Reload discards in-memory values and rereads the stored settings, so the next checks
			// pass only if ApplyPreferences persisted the entries.
			Settings.Default.Reload();
			// The host is started directly because TestHost.Start would overwrite the settings
			// under test.
			SystemDeskHost host = SystemDeskHost.Start(new InterpreterComponent());
			Assert.Equal(new[] { "Lint", "Report" }, host.BarKeeper.GuiCommands.Values.Select(command => command.Caption));
			// Applying the untouched page writes back identical strings, so loading and saving
			// lose nothing.
			Assert.True(OpenPage(host).ApplyPreferences());
			Assert.Equal(saved, Settings.Default.customToolConfiguration.Cast<string>());
		}

		[Fact]
		public void InvalidToolsKeepThePageOpenWithTheirMessage()
		{
			SystemDeskHost host = TestHost.Start("Lint|Checks|sh|/bin||||ExternalTool|False");
			// The page's questions are answered No here. Switching to Yes later turns the final
			// failing apply into a success.
			host.QuestionAnswer = DialogResult.No;
			CustomToolControl page = OpenPage(host);
			EnterTool(page, "", "", "", "", false);
			TextBox name = Field<TextBox>(page, "nameTextBox");
			TextBox description = Field<TextBox>(page, "descriptionTextBox");
			TextBox executable = Field<TextBox>(page, "executableTextBox");

			Assert.False(page.ApplyPreferences());
			// An all-empty tool yields codes 20 and 25 in that order.
			Assert.Equal(new[] { 20, 25 }, host.MessageCodes());
			name.Text = "Check";
			description.Text = "a|b";
			Assert.False(page.ApplyPreferences());
			// A description containing the field separator is rejected. The message parameters
			// carry the character, the field name and the tool name.
			Assert.Equal(new[] { "|", "Description", "Check" }, host.Messages.Last().Parameters);
			description.Text = "";
			Assert.False(page.ApplyPreferences());
			Assert.Equal(26, host.Messages.Last().MessageCode);
			executable.Text = "/nowhere/check";
			Assert.False(page.ApplyPreferences());
			Assert.Equal(33, host.Messages.Last().MessageCode);
			executable.Text = "/bin/sh";
			// Adds a second tool with the same name and executable as the corrected one.
			EnterTool(page, "Check", "", "/bin/sh", "", false);
			Assert.False(page.ApplyPreferences());
			// Exactly ten messages exist by now. Skip(8) drops those of the four earlier failing
			// applies, leaving this apply's 20 and 34.
			Assert.Equal(new[] { 20, 34 }, host.MessageCodes().Skip(8));

			host.QuestionAnswer = DialogResult.Yes;
			Assert.True(page.ApplyPreferences());
			Assert.Equal(20, host.Messages.Last().MessageCode);
			// Only one Check entry is stored. Its tool type stays Unspecified because it was never
			// set, and "/bin/sh" is split into file name and folder.
			Assert.Equal(new[] { "Lint|Checks|sh|/bin||||ExternalTool|False", "Check||sh|/bin||||Unspecified|False" }, Settings.Default.customToolConfiguration.Cast<string>());
		}

		[Fact]
		public void DeletingAToolDisablesItsToolsMenuCommand()
		{
			SystemDeskHost host = TestHost.Start("Lint|Checks|sh|/bin||||ExternalTool|False", "Shell|Opens a shell|bash|/bin||||ExternalTool|False");
			CustomToolControl page = OpenPage(host);
			// Deletes the selected tool, which the assertions show is the first, Lint.
			Click(page, "deleteButton");
			Assert.True(page.ApplyPreferences());
			// The deleted tool's command stays findable but disabled, while the remaining tool's
			// command stays enabled.
			Assert.False(host.BarKeeper.FindCommand("Lint").Enabled);
			Assert.True(host.BarKeeper.FindCommand("Shell").Enabled);
		}
	}
}
