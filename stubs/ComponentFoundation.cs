// Stand-in for the SystemDesk host program: the component foundation that host components derive from.
using torneTec.SystemDesk.Host;

namespace torneTec.SystemDesk.ComponentFoundation
{
	/// <summary>
	/// Base of a component that the host loads and starts.
	/// </summary>
	public abstract class ComponentBase
	{
		#region public methods

		/// <summary>
		/// Called by the host once all components are created and connected.
		/// </summary>
		public abstract void InitializeComponents();

		/// <summary>
		/// Called by the host once its GUI is built.
		/// </summary>
		public abstract void PrepareToStart();

		/// <summary>
		/// Called by the host as the last step of its startup.
		/// </summary>
		public abstract void StartupCompleted();
		#endregion

		#region protected methods

		/// <summary>
		/// Connects the ports this component provides.
		/// </summary>
		protected abstract void ConnectProvidedInternal();

		/// <summary>
		/// Connects the ports this component requires.
		/// </summary>
		protected abstract void ConnectRequiredInternal();

		/// <summary>
		/// Creates the ports of this component.
		/// </summary>
		protected abstract void CreateMultiPorts();

		/// <summary>
		/// Creates the parts of this component.
		/// </summary>
		protected abstract void CreateParts();

		/// <summary>
		/// Creates a part of this component and hands it its component.
		/// </summary>
		/// <typeparam name="T">Type of the part</typeparam>
		/// <returns>The new part</returns>
		protected T CreateIncludedComponentPart<T>() where T : IComponentPart, new()
		{
			T part = new T();
			part.Attach(this);
			return part;
		}
		#endregion

		#region internal methods

		/// <summary>
		/// Creates the component the way the host does.
		/// </summary>
		internal void Create()
		{
			this.CreateMultiPorts();
			this.CreateParts();
			this.ConnectRequiredInternal();
			this.ConnectProvidedInternal();
		}
		#endregion
	}

	/// <summary>
	/// A part that a component includes.
	/// </summary>
	public interface IComponentPart
	{
		/// <summary>
		/// Hands the part its component.
		/// </summary>
		/// <param name="component">The component that includes the part</param>
		void Attach(ComponentBase component);
	}

	/// <summary>
	/// Base of a part included in a component.
	/// </summary>
	/// <typeparam name="TComponent">Type of the component</typeparam>
	public abstract class ComponentPartBase<TComponent> : IComponentPart where TComponent : ComponentBase
	{
		/// <summary>
		/// Gets the component that includes this part.
		/// </summary>
		public TComponent Component { get; private set; }

		void IComponentPart.Attach(ComponentBase component)
		{
			this.Component = (TComponent)component;
		}
	}

	/// <summary>
	/// A port through which a component reaches a service of the host.
	/// </summary>
	/// <typeparam name="T">Type of the service</typeparam>
	public class MultiPort<T> where T : class
	{
		/// <summary>
		/// Gets the service of type T that the host provides.
		/// </summary>
		public T Interface0
		{
			get { return (T)SystemDeskHost.Current.Services[typeof(T)]; }
		}
	}
}
