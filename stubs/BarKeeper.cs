// Stand-in for the SystemDesk host program: the bar keeper's interfaces (menus, commands, windows).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace torneTec.SystemDesk.BarKeeper.Interfaces
{
	/// <summary>
	/// The host's menus, toolbars, commands and windows.
	/// </summary>
	public interface IBarKeeper
	{
		/// <summary>
		/// Raised while the GUI is built: components hand back the command sets they want.
		/// </summary>
		event EventHandler<CustomGuiCommandsEventArgs> RequestCustomGuiCommands;

		/// <summary>
		/// Gets the commands of the host.
		/// </summary>
		GuiCommandCollection GuiCommands { get; }

		/// <summary>
		/// Gets the windows of the host by name.
		/// </summary>
		Dictionary<string, IWindow> Windows { get; }

		/// <summary>
		/// Gets the main menu.
		/// </summary>
		MenuBar Menu { get; }
	}

	/// <summary>
	/// A command of the host, shown as a menu item or toolbar button.
	/// </summary>
	public interface IGuiCommand
	{
		/// <summary>
		/// Gets the caption.
		/// </summary>
		string Caption { get; }

		/// <summary>
		/// Gets or sets whether the command can be clicked.
		/// </summary>
		bool Enabled { get; set; }

		/// <summary>
		/// Gets whether a handler is attached to PrimaryEventHandler.
		/// </summary>
		bool EventHasHandler { get; }

		/// <summary>
		/// Raised when the command is clicked, with the command as sender.
		/// </summary>
		event EventHandler PrimaryEventHandler;
	}

	/// <summary>
	/// A window of the host.
	/// </summary>
	public interface IWindow
	{
		/// <summary>
		/// Gets the control the window shows.
		/// </summary>
		Control Content { get; }
	}

	/// <summary>
	/// An item of the main menu.
	/// </summary>
	public interface IMenuItem
	{
		/// <summary>
		/// Gets the name.
		/// </summary>
		string Name { get; }
	}

	/// <summary>
	/// A menu item that drops down further items.
	/// </summary>
	public interface IDropDownMenuItem : IMenuItem
	{
		/// <summary>
		/// Gets or sets whether the item can be opened.
		/// </summary>
		bool Enabled { get; set; }
	}

	/// <summary>
	/// The commands of the host, by name.
	/// </summary>
	public class GuiCommandCollection : Dictionary<string, IGuiCommand>
	{
		/// <summary>
		/// Gets the command of that name.
		/// </summary>
		/// <param name="name">Name of the command</param>
		/// <returns>The command</returns>
		public IGuiCommand GetGuiCommand(string name)
		{
			return this[name];
		}
	}

	/// <summary>
	/// The main menu.
	/// </summary>
	public class MenuBar
	{
		/// <summary>
		/// Gets the menu items by name.
		/// </summary>
		public Dictionary<string, IMenuItem> MenuItems { get; } = new Dictionary<string, IMenuItem>();
	}

	/// <summary>
	/// Arguments of IBarKeeper.RequestCustomGuiCommands.
	/// </summary>
	public class CustomGuiCommandsEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the command sets to create, by the name of the menu item that holds them.
		/// </summary>
		public Dictionary<string, CustomToolSetConfig> GuiCommandConfigurations { get; } = new Dictionary<string, CustomToolSetConfig>();
	}

	/// <summary>
	/// Configuration of one command to create (the stand-in host has no toolbars or shortcuts).
	/// </summary>
	public class CustomGuiCommandConfig
	{
		/// <summary>
		/// Creates the configuration of one command.
		/// </summary>
		public CustomGuiCommandConfig(string caption, string description, string tooltip, Image image, string shortcut)
		{
			this.Caption = caption;
			this.Description = description;
			this.Image = image;
		}

		public string Caption { get; }

		public string Description { get; }

		public Image Image { get; }
	}

	/// <summary>
	/// Configuration of a set of commands, named prefix + index + suffix.
	/// </summary>
	public class CustomToolSetConfig
	{
		/// <summary>
		/// Creates the configuration of a set of commands.
		/// </summary>
		public CustomToolSetConfig(string commandPrefix, string toolbarName, string commandSuffix, List<CustomGuiCommandConfig> commands)
		{
			this.CommandPrefix = commandPrefix;
			this.CommandSuffix = commandSuffix;
			this.Commands = commands;
		}

		public string CommandPrefix { get; }

		public string CommandSuffix { get; }

		public List<CustomGuiCommandConfig> Commands { get; }
	}
}
