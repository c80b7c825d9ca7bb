/*
 * Exception for a service call given up as cancelled, recording the service type, the called
 * method and optional user data; its message is built from the type and method names.
 */
using System;
using System.Reflection;

namespace Galrovel.Common.Remoting
{
	public class ServiceCallCancelledException : ApplicationException
	{
		public Type ServiceType
		{
			get;
			private set;
		}

		public MethodBase Method
		{
			get;
			private set;
		}

		public object UserData
		{
			get;
			private set;
		}
		
		/// <summary>
		/// Leaves UserData null.
		/// </summary>
		public ServiceCallCancelledException(Type serviceType, MethodBase method, Exception innerException)
			: this(serviceType, method, innerException, null)
		{
			
		}
		
		/// <summary>
		/// Both serviceType and method must be non-null, since their names are read while building
		/// the message.
		/// </summary>
		public ServiceCallCancelledException(Type serviceType, MethodBase method, Exception innerException, object userData)
			: base(string.Format("Service call to service:{0}.{1} was cancelled due to unaccessibility.", serviceType.Name, method.Name), innerException)
		{
			ServiceType = serviceType;
			Method = method;
			UserData = userData;
		}
	}
}
