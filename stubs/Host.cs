// Stand-in for the SystemDesk host program: its startup and the services it hands to a component.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using torneTec.SystemDesk.BarKeeper.Interfaces;
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Host
{
	/// <summary>
	/// The stand-in host: starts one component and provides the services it requires.
	/// </summary>
	public class SystemDeskHost
	{
		#region private members
		private readonly List<RawMessage> messages = new List<RawMessage>();
		#endregion

		#region public properties

		/// <summary>
		/// Gets the host started last.
		/// </summary>
		public static SystemDeskHost Current { get; private set; }

		public HostBarKeeper BarKeeper { get; } = new HostBarKeeper();

		public HostOutputWindow OutputWindow { get; } = new HostOutputWindow();

		public HostPreferences Preferences { get; } = new HostPreferences();

		/// <summary>
		/// Gets the services of the host by type.
		/// </summary>
		public Dictionary<Type, object> Services { get; } = new Dictionary<Type, object>();

		/// <summary>
		/// Gets or sets the answer given to a YesNo question.
		/// </summary>
		public DialogResult QuestionAnswer { get; set; } = DialogResult.Yes;

		/// <summary>
		/// Gets the messages submitted so far.
		/// </summary>
		public RawMessage[] Messages
		{
			get
			{
				lock (this.messages)
				{
					return this.messages.ToArray();
				}
			}
		}
		#endregion

		#region public methods

		/// <summary>
		/// Starts the host with the component given.
		/// </summary>
		/// <param name="component">The component to load</param>
		/// <returns>The started host</returns>
		public static SystemDeskHost Start(ComponentBase component)
		{
			SystemDeskHost host = new SystemDeskHost();
			host.Services.Add(typeof(IBarKeeper), host.BarKeeper);
			host.Services.Add(typeof(IOutputWindow), host.OutputWindow);
			host.Services.Add(typeof(IPreference), host.Preferences);
			Current = host;
			component.Create();
			component.InitializeComponents();
			host.BarKeeper.BuildGui();
			component.PrepareToStart();
			component.StartupCompleted();
			return host;
		}

		/// <summary>
		/// Writes a submitted message to standard output and keeps it.
		/// </summary>
		public void Submit(RawMessage message)
		{
			lock (this.messages)
			{
				this.messages.Add(message);
			}
			Console.WriteLine("Message " + message);
		}
		#endregion
	}

	/// <summary>
	/// The host's bar keeper.
	/// </summary>
	public class HostBarKeeper : IBarKeeper
	{
		/// <summary>
		/// Creates the menu and windows of the host.
		/// </summary>
		public HostBarKeeper()
		{
			this.Menu.MenuItems.Add("ToolsCustomToolsMenuItem", new HostDropDownMenuItem("ToolsCustomToolsMenuItem"));
			this.Windows.Add("OutputControlBar", new HostWindow());
		}

		public event EventHandler<CustomGuiCommandsEventArgs> RequestCustomGuiCommands;

		public GuiCommandCollection GuiCommands { get; } = new GuiCommandCollection();

		public Dictionary<string, IWindow> Windows { get; } = new Dictionary<string, IWindow>();

		public MenuBar Menu { get; } = new MenuBar();

		/// <summary>
		/// Gets the command with that caption, or null.
		/// </summary>
		public HostGuiCommand FindCommand(string caption)
		{
			foreach (HostGuiCommand command in this.GuiCommands.Values)
			{
				if (command.Caption == caption)
				{
					return command;
				}
			}
			return null;
		}

		/// <summary>
		/// Builds the GUI: creates the command sets that the components hand back.
		/// </summary>
		internal void BuildGui()
		{
			CustomGuiCommandsEventArgs eventArgs = new CustomGuiCommandsEventArgs();
			this.RequestCustomGuiCommands?.Invoke(this, eventArgs);
			foreach (KeyValuePair<string, CustomToolSetConfig> set in eventArgs.GuiCommandConfigurations)
			{
				HostDropDownMenuItem menuItem = this.Menu.MenuItems[set.Key] as HostDropDownMenuItem;
				for (int index = 0; index < set.Value.Commands.Count; index++)
				{
					HostGuiCommand command = new HostGuiCommand(set.Value.Commands[index]);
					this.GuiCommands.Add(set.Value.CommandPrefix + index + set.Value.CommandSuffix, command);
					menuItem.Commands.Add(command);
				}
			}
		}
	}

	/// <summary>
	/// A command of the host.
	/// </summary>
	public class HostGuiCommand : IGuiCommand
	{
		/// <summary>
		/// Creates a command from its configuration.
		/// </summary>
		public HostGuiCommand(CustomGuiCommandConfig config)
		{
			this.Caption = config.Caption;
			this.Description = config.Description;
			this.Image = config.Image;
		}

		public event EventHandler PrimaryEventHandler;

		public string Caption { get; }

		public string Description { get; }

		public Image Image { get; }

		public bool Enabled { get; set; }

		public bool EventHasHandler
		{
			get { return this.PrimaryEventHandler != null; }
		}

		/// <summary>
		/// Clicks the command, as the user does in the menu: a disabled command does nothing.
		/// </summary>
		public void Click()
		{
			if (this.Enabled)
			{
				this.PrimaryEventHandler?.Invoke(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// A drop-down item of the main menu.
	/// </summary>
	public class HostDropDownMenuItem : IDropDownMenuItem
	{
		/// <summary>
		/// Creates a drop-down item.
		/// </summary>
		public HostDropDownMenuItem(string name)
		{
			this.Name = name;
		}

		public string Name { get; }

		public bool Enabled { get; set; } = true;

		/// <summary>
		/// Gets the commands the item drops down.
		/// </summary>
		public List<HostGuiCommand> Commands { get; } = new List<HostGuiCommand>();
	}

	/// <summary>
	/// A window of the host.
	/// </summary>
	public class HostWindow : IWindow
	{
		public Control Content { get; } = new TextBox();
	}

	/// <summary>
	/// The host's output window: writes each line to standard output and keeps it.
	/// </summary>
	public class HostOutputWindow : IOutputWindow
	{
		private readonly List<string> lines = new List<string>();

		/// <summary>
		/// Gets the lines written so far.
		/// </summary>
		public string[] Lines
		{
			get
			{
				lock (this.lines)
				{
					return this.lines.ToArray();
				}
			}
		}

		public void WriteLine(string text)
		{
			lock (this.lines)
			{
				this.lines.Add(text);
				Console.WriteLine(text);
			}
		}
	}

	/// <summary>
	/// The host's preference manager and its preferences dialog.
	/// </summary>
	public class HostPreferences : IPreference
	{
		private readonly Dictionary<string, Func<PreferenceControlBase>> pages = new Dictionary<string, Func<PreferenceControlBase>>();

		public void RegisterPreferenceControl(string caption, string description, Func<PreferenceControlBase> createControl)
		{
			this.pages.Add(caption, createControl);
		}

		/// <summary>
		/// Creates the registered page of that caption.
		/// </summary>
		public PreferenceControlBase CreatePage(string caption)
		{
			return this.pages[caption]();
		}

		/// <summary>
		/// Shows the preferences dialog with every registered page; OK asks each page to take its values.
		/// </summary>
		/// <returns>OK or Cancel</returns>
		public DialogResult ShowDialog()
		{
			using (Form dialog = new Form())
			{
				TabControl tabs = new TabControl() { Dock = DockStyle.Fill };
				List<PreferenceControlBase> controls = new List<PreferenceControlBase>();
				foreach (string caption in this.pages.Keys)
				{
					PreferenceControlBase page = this.CreatePage(caption);
					page.Dock = DockStyle.Fill;
					controls.Add(page);
					TabPage tabPage = new TabPage(caption);
					tabPage.Controls.Add(page);
					tabs.TabPages.Add(tabPage);
				}
				Button ok = new Button() { Text = "OK" };
				Button cancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 80 };
				ok.Click += (sender, e) =>
				{
					if (controls.TrueForAll(page => page.ApplyPreferences()))
					{
						dialog.DialogResult = DialogResult.OK;
					}
				};
				Panel buttons = new Panel() { Dock = DockStyle.Bottom, Height = 30 };
				buttons.Controls.Add(ok);
				buttons.Controls.Add(cancel);
				dialog.Controls.Add(tabs);
				dialog.Controls.Add(buttons);
				dialog.Text = "Preferences";
				dialog.Size = new Size(600, 420);
				dialog.CancelButton = cancel;
				return dialog.ShowDialog();
			}
		}
	}
}
