/*
 * Describes one user-configured external tool, such as a Python script, executable or batch file,
 * by its folder, file name, arguments, working directory and icon, and launches it on its own
 * thread. When ShowOutput is set, the child's standard output and error are captured line by line
 * into OutMessage and ErrMessage and echoed to the interpreter's output window. A header is
 * written before the tool's output and an exit-code footer after it. Interpreter is set by neither
 * constructor and must be assigned before a run with ShowOutput, because the header, line and exit
 * handlers all write through it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Components.Interpreter.Internal;
using torneTec.SystemDesk.Components.Interpreter.Messages;

namespace torneTec.SystemDesk.Components.Interpreter.Internal
{
    /// <summary>
    /// CustomToolConverter is registered as the TypeConverter that System.ComponentModel uses
    /// whenever it converts this type.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(CustomToolConverter))]
    public class CustomTool
    {
        //class members
        private CustomToolType toolType ;
        private string name ;
        private string description ;
        private string executableFilePath ;
        private string executableFileName ;
        private bool showOutput ;
        /// <summary>
        /// Stays -1 until the Exited handler stores the real exit code, which happens only for runs
        /// with ShowOutput enabled.
        /// </summary>
        private int returnCode = -1;
        private string arguments = string.Empty;
        private string workingDirectory =string.Empty;
        private string iconFilePathName = string.Empty;
        private string outMessage = string.Empty;
        private string errMessage = string.Empty;
        private InterpreterPart interpreter;
        #region ctor
        public CustomTool()
        {
            // The default display name comes from the component's resources, so new tools appear
            // under a localisable placeholder.
            this.Name = torneTec.SystemDesk.Components.Properties.Resources.NewTool;
            this.Description = string.Empty;
            this.ExecutableFileName = string.Empty;
            this.ExecutableFilePath = string.Empty;
            this.Arguments = string.Empty;
            this.WorkingDirectory = string.Empty;
            this.IconFilePathName = string.Empty;
            this.ErrMessage = string.Empty;
            this.OutMessage = string.Empty;
            this.ToolType = CustomToolType.Unspecified;
            this.ShowOutput = false;
        }

       

        /// <summary>
        /// Copies every setting and the last captured output, but not Interpreter or returnCode, so
        /// a copy must be given its interpreter before it runs with output shown; a null argument
        /// throws NullReferenceException.
        /// </summary>
        public CustomTool(CustomTool originalToCopyFrom)
        {
            this.Name = originalToCopyFrom.Name;
            this.Description = originalToCopyFrom.Description;
            this.ExecutableFilePath = originalToCopyFrom.ExecutableFilePath;
            this.ExecutableFileName = originalToCopyFrom.ExecutableFileName;
            this.Arguments = originalToCopyFrom.Arguments;
            this.ErrMessage = originalToCopyFrom.ErrMessage;
            this.OutMessage = originalToCopyFrom.OutMessage;
            this.WorkingDirectory = originalToCopyFrom.WorkingDirectory;
            this.IconFilePathName = originalToCopyFrom.IconFilePathName;
            this.ToolType = originalToCopyFrom.ToolType;
            this.ShowOutput = originalToCopyFrom.ShowOutput;
        }

        #endregion
       
        #region public properties

      
        /// <summary>
        /// The check is a plain case-sensitive EndsWith, so "tool.PY" is not treated as Python; a
        /// null ExecutableFileName throws.
        /// </summary>
        public static bool IsPythonTool(CustomTool toolToCheck)
        {
            return toolToCheck.ExecutableFileName.EndsWith(".py");
        }

        /// <summary>
        /// The type is derived only from the file extension and ignores the stored ToolType, e.g.
        /// "build.cmd" gives ExternalTool and "run.sh" gives Unspecified; matching is
        /// case-sensitive and the checks run in order, first match wins.
        /// </summary>
        public static CustomToolType GetToolType(CustomTool toolToCheck)
        {
            if(toolToCheck.ExecutableFileName.EndsWith(".py"))
            {
                return CustomToolType.PythonTool;
            }
            if (toolToCheck.ExecutableFileName.EndsWith(".exe"))
            {
                return CustomToolType.ExternalTool;
            }
            if (toolToCheck.ExecutableFileName.EndsWith(".bat"))
            {
                return CustomToolType.ExternalTool;
            }
            if (toolToCheck.ExecutableFileName.EndsWith(".cmd"))
            {
                return CustomToolType.ExternalTool;
            }
            return CustomToolType.Unspecified;
        }

        public CustomToolType ToolType
        {
            get { return toolType; }
            set { toolType = value; }
        }
       
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
       
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
       
        public string ExecutableFilePath
       {
            get { return executableFilePath; }
            set { executableFilePath = value; }
        }
       
       public string ExecutableFileName
       {
            get { return executableFileName; }
            set { executableFileName = value; }
        }

        /// <summary>
        /// For example "C:\Tools" and "a.py" give "C:\Tools\a.py"; if ExecutableFileName is itself
        /// rooted, Path.Combine drops the folder part.
        /// </summary>
        public string ExecutableFileFullPath 
        {
            get { return Path.Combine(ExecutableFilePath, ExecutableFileName); }
        }

       public string Arguments
       {
            get { return arguments; }
            set { arguments = value; }
       }
       
        public string WorkingDirectory
       {
            get { return workingDirectory; }
            set { workingDirectory = value; }
       }
       
        public string IconFilePathName
       {
            get { return iconFilePathName; }
            set { iconFilePathName = value; }
        }
       
        public bool ShowOutput
        {
            get { return showOutput; }
            set { showOutput = value; }
       }
       
       public string OutMessage
       {
            get { return outMessage; }
            set { outMessage = value; }
       }
       
       public string ErrMessage
       {
            get { return errMessage; }
            set { errMessage = value; }
       }
       
       public InterpreterPart Interpreter
        {
            get { return interpreter; }
            set { interpreter = value; }
        }
       
       #endregion
      
        #region public methods
        /// <summary>
        /// Every read loads a new Bitmap from disk, with three fallbacks to the built-in icon: no
        /// path set (silent), file missing (message), or loading failed (message with the exception
        /// text).
        /// </summary>
        public Bitmap Icon
        {
            get
            {
                Bitmap myIcon;
                if (IconFilePathName != string.Empty)
                {
                    if (File.Exists(IconFilePathName))
                    {
                        try
                        {
                            myIcon = new Bitmap(IconFilePathName);
                        }
                        catch (Exception e)
                        {
                            torneTec.SystemDesk.Components.Interpreter.Messages.MessageHelper.DisplayMessageWithDetails(new torneTec.SystemDesk.Components.Interpreter.Messages.CustomToolIconFileNotFoundErrorMessage(IconFilePathName, this.Name), e.Message);
                            myIcon = torneTec.SystemDesk.Components.Properties.Resources._032203_16_CommonCustomTool;
                        }
                    }
                    else
                    {
                        torneTec.SystemDesk.Components.Interpreter.Messages.CustomToolIconFileNotFoundErrorMessage noIconFound = new torneTec.SystemDesk.Components.Interpreter.Messages.CustomToolIconFileNotFoundErrorMessage(IconFilePathName, this.Name);
                        noIconFound.Submit().Display();
                        return torneTec.SystemDesk.Components.Properties.Resources._032203_16_CommonCustomTool;
                    }
                }
                else
                {
                    return torneTec.SystemDesk.Components.Properties.Resources._032203_16_CommonCustomTool;
                }
                // Reached only when the file loaded or the catch block assigned the default icon.
                return myIcon;
            }
        }

        /// <summary>
        /// Returns at once; all work, including error messages, happens on the new thread, and
        /// nothing tracks or waits for it.
        /// </summary>
        public virtual void Execute()
        {
            System.Threading.Thread myExecutionThread = new System.Threading.Thread(new System.Threading.ThreadStart(ExecuteFunction));
            myExecutionThread.Start();
        }
       
        private void ExecuteFunction()
        {
            string completeFileName = string.Empty;
            try
            {
                // Cleared first so lines from an earlier run do not mix with this run's output.
                ErrMessage = string.Empty;
                OutMessage = string.Empty;
                completeFileName = Path.Combine(ExecutableFilePath, ExecutableFileName);

                // A missing executable is reported and the run ends without starting any process.
                if (!File.Exists(completeFileName))
                {
                    CustomToolExecutableFileNotFoundErrorMessage m = new CustomToolExecutableFileNotFoundErrorMessage(completeFileName, this.Name);
                    m.Submit().Display();
                    return;
                }
                Process myProcess = new Process();
                myProcess.StartInfo.FileName = completeFileName;
                myProcess.StartInfo.Arguments = Arguments;
                myProcess.StartInfo.WorkingDirectory = WorkingDirectory;
                // Redirecting streams requires UseShellExecute to be false; when output is not
                // shown, shell execution lets the file be opened through its file association,
                // e.g. a .py script by its registered program.
                myProcess.StartInfo.UseShellExecute = !ShowOutput;
                if (ShowOutput)
                {
                    myProcess.StartInfo.RedirectStandardOutput = true;
                    myProcess.StartInfo.RedirectStandardError = true;
                    myProcess.OutputDataReceived += new DataReceivedEventHandler(OutputDataReceived);
                    myProcess.ErrorDataReceived += new DataReceivedEventHandler(ErrorDataReceived);
                    // Without EnableRaisingEvents the Exited handler is never called, so no exit
                    // code would be recorded.
                    myProcess.EnableRaisingEvents = true;
                    myProcess.Exited += new EventHandler(Exited);
                }
                myProcess.Start();
                if (ShowOutput)
                {
                    //first print header in output window
                    CreateCustomToolInfo();
                    // Asynchronous reading can only begin after Start, and starting it after the
                    // header keeps the header ahead of the tool's first line.
                    myProcess.BeginOutputReadLine();
                    myProcess.BeginErrorReadLine();

                }

            }
            catch (System.Exception exc)
            {
                // Any failure in the try block, such as Start throwing or writing the header
                // failing, is shown with the full executable path and the exception message.
                torneTec.SystemDesk.Components.Interpreter.Messages.MessageHelper.DisplayMessageWithDetails(new torneTec.SystemDesk.Components.Interpreter.Messages.CustomToolCallErrorMessage(this.Name), completeFileName + "\n" + exc.Message);
            }
        }

        private void CreateCustomToolInfo()
        {
            // Header block naming the tool, executable, working directory and arguments, so each
            // run is marked off in the shared output window.
            this.Interpreter.RpOutputWindow.WriteLine("##############################################################" + Environment.NewLine);
            this.Interpreter.RpOutputWindow.WriteLine("Custom Tool \"" + this.Name + "\" was started.");
            this.Interpreter.RpOutputWindow.WriteLine("Executable: " + this.ExecutableFileFullPath);
            this.Interpreter.RpOutputWindow.WriteLine("Working directory: " + this.WorkingDirectory);
            this.Interpreter.RpOutputWindow.WriteLine("Arguments: " + this.Arguments + Environment.NewLine);
            this.Interpreter.RpOutputWindow.WriteLine("##############################################################" + Environment.NewLine);

        }

        private void Exited(object sender, EventArgs e)
        {
            if (e != sender)
            {
                // The sender is the process that raised Exited; its exit code is kept in
                // returnCode and printed between separator lines.
                Process p = sender as Process;
                returnCode = p.ExitCode;

                this.Interpreter.RpOutputWindow.WriteLine("##############################################################" + Environment.NewLine);
                this.Interpreter.RpOutputWindow.WriteLine("Exit code: " + returnCode.ToString());
                this.Interpreter.RpOutputWindow.WriteLine("##############################################################" + Environment.NewLine);
            }

        }

        /// <summary>
        /// Runs on a thread-pool thread for each line of standard error; null Data marks end of
        /// stream, and empty lines are skipped too, so blank lines are neither stored nor echoed.
        /// </summary>
        private void ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Data))
            {
                // Each line is appended with a newline, so ErrMessage grows to the full error text
                // of the run.
                this.ErrMessage += e.Data + System.Environment.NewLine;
                this.Interpreter.RpOutputWindow.WriteLine(e.Data);
            }
        }

        /// <summary>
        /// Mirrors ErrorDataReceived for standard output, building OutMessage one non-empty line at
        /// a time and echoing each line.
        /// </summary>
        private void OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Data))
            {
                this.OutMessage += e.Data + System.Environment.NewLine;
                this.Interpreter.RpOutputWindow.WriteLine(e.Data);
            }
        }
        
        #endregion
      
    }
}
