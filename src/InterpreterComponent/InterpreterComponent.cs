/*
 * Forwards the host's startup calls to one InterpreterPart and exposes three required ports as
 * shared singletons. CreateParts must run before InitializeComponents, PrepareToStart or
 * StartupCompleted, because those three methods call into the part that CreateParts stores. The
 * empty connect and multi-port overrides add nothing to the base behaviour.
 */
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.BarKeeper.Interfaces;

using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Components.Interpreter;
using torneTec.SystemDesk.Components.Interpreter.Internal;

namespace torneTec.SystemDesk.Components
{
	/// <summary>
	/// Component providing an integrated Python interpreter.
	/// This component can be extended by custom Python tools as well as other third party tools.
	/// </summary>
	public class InterpreterComponent : ComponentBase
	{
		#region internal methods

		/// <summary>
		/// Required implementation
		/// </summary>
		public override void InitializeComponents()
		{
			// Relies on CreateParts having set interpreterPart already; if this runs first, the
			// field is still null and the call throws a NullReferenceException.
			interpreterPart.InitializeComponents();
		}

		/// <summary>
		/// Required implementation
		/// </summary>
		public override void PrepareToStart()
		{
			interpreterPart.PrepareToStart();
		}

		/// <summary>
		/// Required implementation
		/// </summary>
		public override void StartupCompleted()
		{
			interpreterPart.StartupCompleted();
		}
		#endregion

		#region protected methods

		/// <summary>
		/// Required implementation
		/// </summary>
		protected override void ConnectProvidedInternal()
		{
		}

		/// <summary>
		/// Required implementation
		/// </summary>
		protected override void ConnectRequiredInternal()
		{
		}

		/// <summary>
		/// Required implementation
		/// </summary>
		protected override void CreateMultiPorts()
		{
		}

		/// <summary>
		/// Required implementation
		/// </summary>
		protected override void CreateParts()
		{
			// The part built here is kept in the field below and reused by all three lifecycle
			// forwards, so this must run only once per component.
			interpreterPart = CreateIncludedComponentPart<InterpreterPart>();
		}
		#endregion

		#region private members
		InterpreterPart interpreterPart;
		#endregion

		#region internal port types

		internal class BasicServicesPort : MultiPort<IPreference>
		{
			/// <summary>
			/// The field is static, so every InterpreterComponent in the process shares the same
			/// port object.
			/// </summary>
			private static BasicServicesPort instance;

			private BasicServicesPort()
			{
			}

			internal static BasicServicesPort GetInstance()
			{
				// The instance is created on the first request and the same object is returned on
				// every later call.
				if (instance == null)
				{
					instance = new BasicServicesPort();
				}
				return instance;
			}

			public IPreference Preference
			{
				// Reads Interface0 from the MultiPort base; with one generic argument, it is typed
				// as IPreference.
				get { return this.Interface0; }
			}
		}

		internal class GuiServicesPort : MultiPort<IBarKeeper>
		{
			private static GuiServicesPort instance;

			private GuiServicesPort() { }

			public IBarKeeper BarKeeper
			{
				get { return this.Interface0; }
			}

			internal static GuiServicesPort GetInstance()
			{
				if (instance == null)
				{
					instance = new GuiServicesPort();
				}
				return instance;
			}
		}

		internal class OutputWindowPort : MultiPort<IOutputWindow>
		{
			private static OutputWindowPort instance;

			private OutputWindowPort() { }

			internal static OutputWindowPort GetInstance()
			{
				if (instance == null)
				{
					instance = new OutputWindowPort();
				}
				return instance;
			}

			public IOutputWindow OutputWindow
			{
				get { return this.Interface0; }
			}
		}
		#endregion internal port types

		#region internal port members
		/// <summary>
		/// Each call returns the shared singleton, so every component instance reads from and
		/// connects to the same port.
		/// </summary>
		internal BasicServicesPort RpBasicServices
		{
			get { return BasicServicesPort.GetInstance(); }
		}

		internal GuiServicesPort RpGuiServices
		{
			get { return GuiServicesPort.GetInstance(); }
		}

		internal OutputWindowPort RpOutputWindow
		{
			get { return OutputWindowPort.GetInstance(); }
		}
		#endregion

	}
}
