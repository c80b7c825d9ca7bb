using System;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;

namespace Galrovel.Common.Remoting
{
	/// <summary>
	/// Raised when a service call fails. Handlers choose ActionToTake and may supply a recovered
	/// proxy or a replacement return message.
	/// </summary>
	public class MethodCallFailureEventArgs : EventArgs
	{
		/// <summary>
		/// This property is expected to be set right before the time its value is requested by caller ServiceClient
		/// </summary>
		public ServerUnavailableAction ActionToTake { get; set; }

		/// <summary>
		/// ReflectedType of the called method identifies the service type, so MethodCallMessage
		/// must be set before this is read.
		/// </summary>
		public Type ServiceType { get { return MethodCallMessage.MethodBase.ReflectedType; } }
		public MethodBase Method { get { return MethodCallMessage.MethodBase; } }

		public IMethodCallMessage MethodCallMessage { get; private set; }

		/// <summary>
		/// This property makes it possible to distinguish service variants of a single type.
		/// </summary>
		public string ServiceURL { get; private set; }

		public Exception Exception
		{
			get;
			private set;
		}

		/// <summary>
		/// What ever object you set as this property's value is again you get in the CancelCompleted event handler of ServiceClient's API
		/// </summary>
		public object CancelUserData { get; set; }

		private MarshalByRefObject recoveredProxy;
		/// <summary>
		/// The transparent proxy with whose invocation method the service call might be continued on through. 
		/// But this property's value must be set right before the time its value is requested by caller ServiceClient;
		/// Preferrably in the eventhandler you've attached
		/// </summary>
		public MarshalByRefObject RecoveredPoxy
		{
			get { return recoveredProxy; }
			set
			{
				// IsTransparentProxy is false for null, so once a proxy is set it cannot be
				// cleared back to null.
				if(!RemotingServices.IsTransparentProxy(value))
					throw new ArgumentException("The recovered proxy must be a transparent proxy to the service.", "value");

				recoveredProxy = value;
			}
		}

		/// <summary>
		/// Set this everytime you want to return something from invokation method and stop further actions in the eventhandler.
		/// Since at current version of this library we don't have any optional way to stop invokation process for a user otherwise then: 
		/// The object could not be recovered account to the method call failure exception and all we could do could be renewing the underlying transparent proxy
		/// by assigning it from Cached ServiceClient object (clone or not) or you could alternatively initiate a brand new instance of ServiceClient and assign
		/// it as the property RecoveredProxy to the properties of ServiceMethodCallEventArgs object. We could do service invokation stop for the wanted method of service,
		/// if we would break the method invokation process at first time it's called for its own reason, but after that it wouldn't be directed towards the local version
		/// of the service. Thus method invokation process stops immediately after the first attempt is failed.
		/// </summary>
		public IMethodReturnMessage ReturnMessageToReplace { get; set; }

		/// <summary>
		/// Without an exception, the Exception property stays null.
		/// </summary>
		public MethodCallFailureEventArgs(string serviceURL, IMethodCallMessage methodCallMessage)
			: this(serviceURL, methodCallMessage, null)
		{

		}

		public MethodCallFailureEventArgs(string serviceURL, IMethodCallMessage methodCallMessage, Exception ex)
		{
			ServiceURL = serviceURL;
			MethodCallMessage = methodCallMessage;
			Exception = ex;
		}
	}
}
