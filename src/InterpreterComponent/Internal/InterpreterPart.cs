namespace torneTec.SystemDesk.Components.Interpreter.Internal
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Windows.Forms;
  using torneTec.SystemDesk.BarKeeper.Interfaces;
  using torneTec.SystemDesk.ComponentFoundation;
  using torneTec.SystemDesk.Components.Interpreter.Messages;
  using torneTec.SystemDesk.Core.Enumerations;
  using torneTec.SystemDesk.Interpreter.Interfaces;
  using torneTec.SystemDesk.Core;
  using torneTec.SystemDesk.Components.Interpreter;

  /// <summary>
  /// Defines the InterpreterPart class.
  /// </summary>
  public class InterpreterPart : ComponentPartBase<InterpreterComponent>, ICustomTools
  {
    /// <summary>
    /// The main module number.
    /// </summary>
    public const int MainModuleNumber = 102;

    /// <summary>
    /// The sub module number.
    /// </summary>
    public const int SubModuleNumber = 100;
    private IGuiCommand[] toolsGuiCommands;
    private CustomToolDictionary customToolDictionary;

    public CustomToolDictionary CustomTools
    {
      get
      {
        return this.customToolDictionary;
      }
      set
      {
        this.customToolDictionary = value;
      }
    }

    /// <summary>
    /// Gets the bar keeper.
    /// </summary>
    /// <value>The bar keeper.</value>
    public IBarKeeper RpBarKeeper
    {
      get
      {
        return this.Component.RpGuiServices.BarKeeper;
      }
    }

    /// <summary>
    /// Gets the preference.
    /// </summary>
    /// <value>The preference.</value>
    public IPreference RpPreference
    {
      get
      {
        return this.Component.RpBasicServices.Preference;
      }
    }

    /// <summary>
    /// Gets the output window.
    /// </summary>
    /// <value>The output window.</value>
    public IOutputWindow RpOutputWindow
    {
      get
      {
        return this.Component.RpOutputWindow.OutputWindow;
      }
    }

    /// <summary>
    /// Initializes the Interpreter components.
    /// </summary>
    internal void InitializeComponents()
    {
      this.RpBarKeeper.RequestCustomGuiCommands += this.RequestCustomGuiCommandsHandler;
    }

    /// <summary>
    /// Prepares the Interpreter component to start.
    /// </summary>
    public void PrepareToStart()
    {
      this.UpdateCustomTools();
    }

    /// <summary>
    /// Interpreter Component is substantially started.
    /// </summary>
    public void StartupCompleted()
    {
      this.PreparePreferenceManager();
    }

    /// <summary>
    /// Handler of the Click event of the Custom Tools Menu Items.
    /// Executes the custom tool corresponding to clicked Menu Item.
    /// </summary>
    /// <param name="sender">The Custom Menu Item</param>
    /// <param name="e">Additional information about click event.</param>
    private void ToolsMenuItem_Click(object sender, EventArgs e)
    {
      // A click runs inside a user-only transaction.
      using (UserTransaction transaction = UserTransactionManager.CreateTransaction(UserTransactionType.UserOnly))
      {
        // update GUI  to overcome locked project explorer tree problem
        System.Windows.Forms.Application.DoEvents();
        string toolname = string.Empty;
        CustomTool tool = new CustomTool();

        try
        {
          IGuiCommand sendingCommand = sender as IGuiCommand;
          // The command caption is the key. A caption that names no tool leaves tool null, and
          // nothing runs.
          this.customToolDictionary.TryGetValue(sendingCommand.Caption, out tool);

          if (tool != null)
          {
            toolname = tool.Name;
            tool.Execute();

            if (!String.Equals(tool.OutMessage, String.Empty))
            {
              IWindow window = this.RpBarKeeper.Windows["OutputControlBar"];
              window.Content.Text += tool.OutMessage;
              this.RpOutputWindow.WriteLine(tool.OutMessage);
            }
          }
        }
        catch (Exception ex)
        {
          MessageHelper.DisplayMessageWithDetails(new CustomToolExecutionErrorMessage(toolname), ex.Message);
        }
      }
    }

    /// <summary>
    /// Creates and initializes a Help context with the specified context ID.
    /// </summary>
    /// <param name="contextId">Help context ID.</param>
    /// <returns>The help context.</returns>
    public static IHelpContext CreateHelpContext(int contextId)
    {
      return HelpManager.CreateHelpContext(InterpreterPart.MainModuleNumber, InterpreterPart.SubModuleNumber, contextId);
    }

    /// <summary>
    /// Creates and initializes standard Help context.
    /// </summary>
    /// <returns>The help context.</returns>
    public static IHelpContext CreateHelpContext()
    {
      return HelpManager.CreateHelpContext(InterpreterPart.MainModuleNumber, InterpreterPart.SubModuleNumber);
    }

    private void RequestCustomGuiCommandsHandler(object sender, CustomGuiCommandsEventArgs eventArgs)
    {
      CustomToolFactory toolFactory = new CustomToolFactory();
      // The dictionary is rebuilt from the factory on every request, replacing one set through
      // CustomTools. With no tools, no commands are added.
      this.customToolDictionary = toolFactory.CreateCustomTools(this);
      if (this.customToolDictionary.Count == 0)
      {
        return;
      }

      List<CustomGuiCommandConfig> commands = new List<CustomGuiCommandConfig>();  


      foreach (CustomTool ct in this.customToolDictionary.Values)
      {
        commands.Add(new CustomGuiCommandConfig(ct.Name, ct.Description, ct.Description, ct.Icon, "None"));
      }

      // Commands are named "Tools_" + index + "_GuiCommand" in dictionary order. UpdateCustomTools
      // finds them with the same prefix, suffix and order, so command n runs tool n.
      eventArgs.GuiCommandConfigurations.Add("ToolsCustomToolsMenuItem", new CustomToolSetConfig("Tools_", "ToolsToolbar", "_GuiCommand", commands));          
    }

    /// <summary>
    /// Updates Custom Tools.
    /// </summary>
    public void UpdateCustomTools()
    {
      // With no tools only the menu's enabling is updated.
      if (this.CustomTools.Count < 1)
      {
        this.UpdateCustomToolsEnabling();
        return;
      }

      this.toolsGuiCommands = new IGuiCommand[this.CustomTools.Count];
      int index = 0;

      foreach (CustomTool tool in this.CustomTools.Values)
      {
        if (tool == null)
        {
            break;
        }

        this.toolsGuiCommands[index] = this.RpBarKeeper.GuiCommands.GetGuiCommand("Tools_" + index.ToString() + "_GuiCommand");
        this.toolsGuiCommands[index].Enabled = true;

        // The click handler is attached only once, because this method can run again for the same
        // commands.
        if (this.toolsGuiCommands[index].EventHasHandler == false)
        {
          this.toolsGuiCommands[index].PrimaryEventHandler += this.ToolsMenuItem_Click;
        }

        index = index + 1;
      }
    }

    private void UpdateCustomToolsMenuEnabling()
    {
      IDropDownMenuItem dropDownMenuItem = null;
      // The menu is found by the name given to its command set.
      foreach (IMenuItem menuItem in RpBarKeeper.Menu.MenuItems.Values)
      {
        if (menuItem.Name == "ToolsCustomToolsMenuItem")
        {
          dropDownMenuItem = menuItem as IDropDownMenuItem;
          break;
        }
      }

      // Nothing changes while the menu doesn't exist.
      if (dropDownMenuItem == null)
      {
        return;
      }

      if (this.CustomTools.Count > 0)
      {
        dropDownMenuItem.Enabled = true;
      }
      else
      {
        dropDownMenuItem.Enabled = false;
      }
    }

    /// <summary>
    /// Updates the Custom Tools enabling in the Tools Menu
    /// "Enabled" = "true" when the configured Tool exists
    /// "Enabled" = "false" corresponding Tool doesn't exist
    /// </summary>
    public void UpdateCustomToolsEnabling()
    {
      // Before UpdateCustomTools has filled the commands, only the menu is updated.
      if ((this.toolsGuiCommands == null) || (this.CustomTools == null))
      {
           UpdateCustomToolsMenuEnabling();
           return;
      }

      if (this.CustomTools.Count > 0)
      {
        UpdateCustomToolsMenuEnabling();
      }

      foreach (IGuiCommand tool in this.toolsGuiCommands)
      {
        // A command stays enabled only while a tool still has its caption as its name, so commands
        // of renamed or deleted tools turn off.
        tool.Enabled = customToolDictionary.ContainsKey(tool.Caption);
      }
    }

    /// <summary>
    /// Prepares the preference manager
    /// </summary>
    internal void PreparePreferenceManager()
    {
      // register the PreferenceControl to the PreferenceManager
      this.RpPreference.RegisterPreferenceControl(
        Properties.Resources.CustomToolsCaption,
        Properties.Resources.CustomToolConfigurationDescription,
        CreatePreferenceCustomToolControl);
    }

    /// <summary>
    /// Creates, initializes and returns the preference Custom Tool control.
    /// </summary>
    /// <returns>
    /// The PreferenceControl of Custom Tool
    /// </returns>
    private PreferenceControlBase CreatePreferenceCustomToolControl()
    {
      // Each call builds a new page, and Initialize fills it with copies of the current tools.
      CustomToolControl pcc = new CustomToolControl(
        Properties.Resources.CustomToolConfigurationCaption,
        this);
      pcc.Initialize();
      return pcc;
    }
  }
}
