/*
 * Edits working copies of the custom tools. The list `tools` stays index-aligned with the list box
 * items, and `shownIndex` marks the copy shown in the fields. Initialize fills both lists,
 * Field_Changed writes each edit into the shown copy, and New/Delete add or remove at the same
 * index in both. ApplyPreferences checks every copy, lets the user drop new tools that fail, saves
 * the rest as converter strings in the user settings and hands a fresh dictionary to ICustomTools.
 * The flag `updating` silences the change handlers while the code sets controls itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using torneTec.SystemDesk.Components.Interpreter.Messages;
using torneTec.SystemDesk.Components.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Interpreter.Interfaces;

namespace torneTec.SystemDesk.Components.Interpreter.Internal
{
	/// <summary>
	/// Preference page on which the user configures the custom tools of the Tools menu.
	/// All editing happens on copies of the tools until OK.
	/// </summary>
	public class CustomToolControl : PreferenceControlBase
	{
		#region private members
		/// <summary>
		/// Owner of the live tools; ApplyPreferences replaces its dictionary and passes it, cast to
		/// InterpreterPart, to each saved tool.
		/// </summary>
		private readonly ICustomTools customTools;
		private readonly CustomToolFactory toolFactory = new CustomToolFactory();
		/// <summary>
		/// Working copies, at the same indices as toolsListBox.Items.
		/// </summary>
		private readonly List<CustomTool> tools = new List<CustomTool>();
		/// <summary>
		/// Tools made by New and not yet applied; holds the same references as `tools`, so a
		/// replaced tool must be swapped here too.
		/// </summary>
		private readonly List<CustomTool> newTools = new List<CustomTool>();
		/// <summary>
		/// -1 while no tool is shown, which makes Field_Changed and the fields ignore edits.
		/// </summary>
		private int shownIndex = -1;
		/// <summary>
		/// True while code sets controls, so their events neither reload a tool nor write half-set
		/// fields into it.
		/// </summary>
		private bool updating;

		private ListBox toolsListBox;
		private Panel detailsPanel;
		private TextBox nameTextBox;
		private TextBox descriptionTextBox;
		private TextBox executableTextBox;
		private Label toolTypeLabel;
		private TextBox argumentsTextBox;
		private TextBox workingDirectoryTextBox;
		private PictureBox iconPictureBox;
		private CheckBox showOutputCheckBox;
		private ToolTip toolTip;
		#endregion

		#region constructor

		/// <summary>
		/// Creates the page.
		/// </summary>
		/// <param name="caption">Caption of the page</param>
		/// <param name="customTools">The custom tools the page configures</param>
		public CustomToolControl(string caption, ICustomTools customTools)
			: base(caption)
		{
			this.customTools = customTools;
			this.InitializeComponent();
		}
		#endregion

		#region public methods

		/// <summary>
		/// Lists copies of the current custom tools.
		/// </summary>
		public void Initialize()
		{
			foreach (CustomTool tool in this.customTools.CustomTools.Values)
			{
				// Copies, so nothing reaches the live tools unless OK succeeds.
				this.tools.Add(this.toolFactory.CopyCustomTool(tool));
				this.toolsListBox.Items.Add(tool.Name);
			}
			// With no tools, -1 clears the fields and disables the panel.
			this.SelectTool(this.tools.Count > 0 ? 0 : -1);
		}

		/// <summary>
		/// Checks the tools and, if all are valid, saves them in the user settings and updates the Tools menu.
		/// </summary>
		/// <returns>False if a tool is invalid: its message has been shown and the page stays open</returns>
		public override bool ApplyPreferences()
		{
			for (int index = 0; index < this.tools.Count; index++)
			{
				RawMessage failure = this.CheckTool(this.tools[index]);
				if (failure == null)
				{
					continue;
				}
				// Only a new tool may be discarded. After RemoveTool the next tool moves into this
				// slot, so index-- checks it next: for [A, B(new, invalid), C], B goes and C is
				// checked at index 1.
				if (this.newTools.Contains(this.tools[index]) && new DiscardNewCustomToolQuestion().Submit().Display() == DialogResult.Yes)
				{
					this.RemoveTool(index);
					index--;
					continue;
				}
				// Shows the failing tool before its message; false keeps the dialog open.
				this.SelectTool(index);
				failure.Submit().Display();
				return false;
			}

			// Reached only when every remaining tool passed, so names are unique dictionary keys.
			CustomToolConverter converter = new CustomToolConverter();
			CustomToolDictionary customToolDictionary = new CustomToolDictionary();
			StringCollection configuration = new StringCollection();
			foreach (CustomTool tool in this.tools)
			{
				tool.Interpreter = this.customTools as InterpreterPart;
				customToolDictionary.Add(tool.Name, tool);
				configuration.Add(converter.ConvertToString(tool));
			}
			Settings.Default.customToolConfiguration = configuration;
			Settings.Default.Save();
			// Applied tools count as existing from now on, so a later failure no longer offers
			// discarding them.
			this.newTools.Clear();
			this.customTools.CustomTools = customToolDictionary;
			this.customTools.UpdateCustomToolsEnabling();
			return true;
		}
		#endregion

		#region private methods

		/// <summary>
		/// Checks a tool.
		/// </summary>
		/// <param name="tool">The tool to check</param>
		/// <returns>The message of the first failure, or null</returns>
		private RawMessage CheckTool(CustomTool tool)
		{
			// Checks run in order and the first failure is returned.
			if (tool.Name.Length == 0)
			{
				return new EnterNameForCustomToolMessage();
			}
			// The count includes the tool itself, so more than one match means another tool has
			// this name.
			if (this.tools.FindAll(other => other.Name == tool.Name).Count > 1)
			{
				return new DuplicateNameForCustomToolMessage();
			}

			// The keys are the property names the message reports when a value contains
			// CustomToolConverter.Separator.
			Dictionary<string, string> properties = new Dictionary<string, string>()
			{
				{ "Name", tool.Name },
				{ "Description", tool.Description },
				{ "ExecutableFileName", tool.ExecutableFileName },
				{ "ExecutableFilePath", tool.ExecutableFilePath },
				{ "Arguments", tool.Arguments },
				{ "WorkingDirectory", tool.WorkingDirectory },
				{ "IconFilePathName", tool.IconFilePathName },
			};
			foreach (KeyValuePair<string, string> property in properties)
			{
				if (property.Value.IndexOf(CustomToolConverter.Separator) >= 0)
				{
					return new InvalidCharsInCustomToolPropertyMessage(CustomToolConverter.Separator, property.Key, tool.Name);
				}
			}

			if (tool.ExecutableFileName.Length == 0)
			{
				return new EnterValidExecutableForCustomToolMessage();
			}
			// Checked last, on the full path, after the text-only checks.
			if (!File.Exists(tool.ExecutableFileFullPath))
			{
				return new InvalidExecutableForCustomToolMessage(tool.Name);
			}
			return null;
		}

		/// <summary>
		/// Selects the tool of that index in the list and shows it.
		/// </summary>
		private void SelectTool(int index)
		{
			// Keeps SelectedIndexChanged from showing the tool; ShowTool then runs once, also for
			// -1.
			this.updating = true;
			this.toolsListBox.SelectedIndex = index;
			this.updating = false;
			this.ShowTool(index);
		}

		/// <summary>
		/// Shows the tool of that index in the fields, or empty fields for -1.
		/// </summary>
		private void ShowTool(int index)
		{
			this.shownIndex = index;
			this.detailsPanel.Enabled = index >= 0;
			// For -1 a blank tool, never added to `tools`, supplies empty values for the fields.
			CustomTool tool = index >= 0 ? this.tools[index] : new ExternalCustomTool() { Name = string.Empty };

			// Each assignment raises Field_Changed; `updating` stops it from writing the
			// half-filled fields into the tool.
			this.updating = true;
			this.nameTextBox.Text = tool.Name;
			this.descriptionTextBox.Text = tool.Description;
			this.executableTextBox.Text = tool.ExecutableFileFullPath;
			this.argumentsTextBox.Text = tool.Arguments;
			this.workingDirectoryTextBox.Text = tool.WorkingDirectory;
			this.showOutputCheckBox.Checked = tool.ShowOutput;
			this.updating = false;
			this.ShowToolType(tool);
			this.ShowIcon(tool);
		}

		private void ShowToolType(CustomTool tool)
		{
			this.toolTypeLabel.Text = CustomTool.IsPythonTool(tool) ? Resources.PythonCustomTool : Resources.ExternalExecutableCustomTool;
		}

		private void ShowIcon(CustomTool tool)
		{
			this.iconPictureBox.Image = tool.Icon;
			// An empty icon path means the default icon, and the tooltip says so.
			this.toolTip.SetToolTip(this.iconPictureBox, tool.IconFilePathName.Length == 0 ? Resources.ToolTipForDefaultIcon : tool.IconFilePathName);
		}

		/// <summary>
		/// Takes the fields into the shown tool; a tool whose type changes becomes the matching class.
		/// An executable with characters invalid in paths is taken as none, so that OK asks for a valid one.
		/// </summary>
		private void Field_Changed(object sender, EventArgs e)
		{
			if (this.updating || (this.shownIndex < 0))
			{
				return;
			}

			CustomTool tool = this.tools[this.shownIndex];
			// Text with characters invalid in paths becomes empty, so CheckTool asks for a valid
			// executable.
			string executable = this.executableTextBox.Text.IndexOfAny(Path.GetInvalidPathChars()) < 0 ? this.executableTextBox.Text : string.Empty;
			tool.Name = this.nameTextBox.Text;
			tool.Description = this.descriptionTextBox.Text;
			tool.ExecutableFileName = Path.GetFileName(executable);
			// "C:\Tools\run.exe" gives name "run.exe" and path "C:\Tools"; when GetDirectoryName
			// returns null, as for a root, the text itself is kept; empty text gives empty name
			// and path.
			tool.ExecutableFilePath = executable.Length > 0 ? (Path.GetDirectoryName(executable) ?? executable) : string.Empty;
			tool.Arguments = this.argumentsTextBox.Text;
			tool.WorkingDirectory = this.workingDirectoryTextBox.Text;
			tool.ShowOutput = this.showOutputCheckBox.Checked;

			// If the executable changed the tool type, the factory copies the tool into the
			// matching class. The copy replaces it in `tools`, and in `newTools` if it was new,
			// because both lists match by reference.
			CustomToolType toolType = CustomTool.GetToolType(tool);
			if (toolType != tool.ToolType)
			{
				tool.ToolType = toolType;
				CustomTool copyOfTool = this.toolFactory.CopyCustomTool(tool);
				if (this.newTools.Remove(tool))
				{
					this.newTools.Add(copyOfTool);
				}
				this.tools[this.shownIndex] = copyOfTool;
			}
			this.ShowToolType(tool);

			// Renames the list item only on change; `updating` keeps a selection event raised by
			// the replacement from reloading the fields mid-edit.
			if (!tool.Name.Equals(this.toolsListBox.Items[this.shownIndex]))
			{
				this.updating = true;
				this.toolsListBox.Items[this.shownIndex] = tool.Name;
				this.updating = false;
			}
		}

		private void ToolsListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!this.updating)
			{
				this.ShowTool(this.toolsListBox.SelectedIndex);
			}
		}

		private void NewButton_Click(object sender, EventArgs e)
		{
			CustomTool tool = new ExternalCustomTool();
			this.tools.Add(tool);
			this.newTools.Add(tool);
			// Added to both lists and to `newTools`, so OK can offer to drop it if it stays
			// invalid.
			this.toolsListBox.Items.Add(tool.Name);
			this.SelectTool(this.tools.Count - 1);
		}

		private void DeleteButton_Click(object sender, EventArgs e)
		{
			if (this.toolsListBox.SelectedIndex >= 0)
			{
				this.RemoveTool(this.toolsListBox.SelectedIndex);
			}
		}

		private void RemoveTool(int index)
		{
			// Removed from `newTools` first, while tools[index] still holds the reference.
			this.newTools.Remove(this.tools[index]);
			this.tools.RemoveAt(index);
			this.updating = true;
			this.toolsListBox.Items.RemoveAt(index);
			this.updating = false;
			// Selects the tool now at this index, or the last one: removing index 2 of 3 selects
			// Min(2, 1) = 1; an empty list gives -1.
			this.SelectTool(Math.Min(index, this.tools.Count - 1));
		}

		private void ExecutableBrowseButton_Click(object sender, EventArgs e)
		{
			string fileName = this.BrowseFile(Resources.SelectCustomToolCaption, Resources.SelectCustomToolFileFilter);
			if (fileName != null)
			{
				// Setting the text raises Field_Changed, which stores the executable.
				this.executableTextBox.Text = fileName;
			}
		}

		private void IconBrowseButton_Click(object sender, EventArgs e)
		{
			string fileName = this.BrowseFile(Resources.SelectIconCaption, Resources.SelectCustomToolIconFileFilter);
			if (fileName != null)
			{
				// The icon is not a text field, so it is stored and shown directly; the button
				// sits on the panel, which is disabled when no tool is shown.
				this.tools[this.shownIndex].IconFilePathName = fileName;
				this.ShowIcon(this.tools[this.shownIndex]);
			}
		}

		/// <summary>
		/// Lets the user pick a file.
		/// </summary>
		/// <returns>The file picked, or null</returns>
		private string BrowseFile(string title, string filter)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Title = title;
				dialog.Filter = filter;
				// Null when the user cancels.
				return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
			}
		}

		/// <summary>
		/// Builds the layout in code; every text box and the check box route their changes to
		/// Field_Changed.
		/// </summary>
		private void InitializeComponent()
		{
			this.toolTip = new ToolTip();
			this.toolsListBox = new ListBox() { Name = "toolsListBox", Location = new Point(8, 8), Size = new Size(160, 240) };
			this.toolsListBox.SelectedIndexChanged += this.ToolsListBox_SelectedIndexChanged;
			Button newButton = new Button() { Name = "newButton", Text = "New", Location = new Point(8, 256), Width = 76 };
			newButton.Click += this.NewButton_Click;
			Button deleteButton = new Button() { Name = "deleteButton", Text = "Delete", Location = new Point(92, 256), Width = 76 };
			deleteButton.Click += this.DeleteButton_Click;

			this.detailsPanel = new Panel() { Location = new Point(176, 0), Size = new Size(340, 290) };
			this.nameTextBox = this.AddField("Name:", "nameTextBox", 8);
			this.descriptionTextBox = this.AddField("Description:", "descriptionTextBox", 36);
			this.executableTextBox = this.AddField("Executable:", "executableTextBox", 64);
			this.executableTextBox.Width -= 32;
			this.AddButton("executableBrowseButton", new Point(302, 63), this.ExecutableBrowseButton_Click);
			this.toolTypeLabel = new Label() { Name = "toolTypeLabel", Location = new Point(110, 92), AutoSize = true };
			this.argumentsTextBox = this.AddField("Arguments:", "argumentsTextBox", 120);
			this.workingDirectoryTextBox = this.AddField("Working directory:", "workingDirectoryTextBox", 148);
			this.detailsPanel.Controls.Add(new Label() { Text = "Icon:", Location = new Point(0, 179), AutoSize = true });
			this.iconPictureBox = new PictureBox() { Name = "iconPictureBox", Location = new Point(110, 178), Size = new Size(16, 16) };
			this.AddButton("iconBrowseButton", new Point(134, 175), this.IconBrowseButton_Click);
			this.showOutputCheckBox = new CheckBox() { Name = "showOutputCheckBox", Text = "Show output", Location = new Point(110, 204), AutoSize = true };
			this.showOutputCheckBox.CheckedChanged += this.Field_Changed;
			this.detailsPanel.Controls.AddRange(new Control[] { this.toolTypeLabel, this.iconPictureBox, this.showOutputCheckBox });

			this.Controls.AddRange(new Control[] { this.toolsListBox, newButton, deleteButton, this.detailsPanel });
			this.Size = new Size(520, 290);
		}

		/// <summary>
		/// Adds a labelled text box to the fields of the tool.
		/// </summary>
		private TextBox AddField(string label, string name, int top)
		{
			TextBox textBox = new TextBox() { Name = name, Location = new Point(110, top), Width = 220 };
			textBox.TextChanged += this.Field_Changed;
			this.detailsPanel.Controls.Add(new Label() { Text = label, Location = new Point(0, top + 3), AutoSize = true });
			this.detailsPanel.Controls.Add(textBox);
			return textBox;
		}

		private void AddButton(string name, Point location, EventHandler click)
		{
			Button button = new Button() { Name = name, Text = "...", Location = location, Size = new Size(28, 23) };
			button.Click += click;
			this.detailsPanel.Controls.Add(button);
		}
		#endregion
	}
}
