/*
 * Checks MethodCallFailureEventArgs and ServiceCallCancelledException. A RealProxy subclass
 * records the real IMethodCallMessage produced by a call on its transparent proxy, and the failure
 * args are built from that message. The cancelled exception is built directly from the method's
 * reflection data.
 */
using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Galrovel.Common.Remoting;
using Xunit;

namespace Galrovel.Common.Tests
{
	public class RemotingTests
	{
		/// <summary>
		/// Service derives from MarshalByRefObject so that a RealProxy can stand in for this class
		/// type.
		/// </summary>
		public class Service : MarshalByRefObject
		{
			public int Add(int a, int b)
			{
				return a + b;
			}
		}

		// Catches the call made on its transparent proxy and answers it with 0.
		private class CatchingProxy : RealProxy
		{
			public IMethodCallMessage Caught;

			public CatchingProxy() : base(typeof(Service)) { }

			public override IMessage Invoke(IMessage msg)
			{
				Caught = (IMethodCallMessage)msg;
				// The proxy returns 0 with no out arguments, so Add(1, 2) completes without
				// running Service at all.
				return new ReturnMessage(0, null, 0, Caught.LogicalCallContext, Caught);
			}
		}

		[Fact]
		public void FailureEventArgsDescribeTheCallAndTakeOnlyATransparentProxy()
		{
			var proxy = new CatchingProxy();
			var service = (Service)proxy.GetTransparentProxy();
			service.Add(1, 2);
			var failure = new Exception("unreachable");

			// ServiceType and Method come from the captured message. The URL and the exception are
			// kept as given.
			var args = new MethodCallFailureEventArgs("tcp://localhost:8080/Service", proxy.Caught, failure);

			Assert.Equal(typeof(Service), args.ServiceType);
			Assert.Equal("Add", args.Method.Name);
			Assert.Same(failure, args.Exception);
			Assert.Equal("tcp://localhost:8080/Service", args.ServiceURL);
			args.RecoveredPoxy = service;
			Assert.Same(service, args.RecoveredPoxy);
			// A plain Service instance is not a transparent proxy, so assigning it throws
			// ArgumentException.
			Assert.Throws<ArgumentException>(() => args.RecoveredPoxy = new Service());
		}

		[Fact]
		public void CancelledExceptionNamesTheServiceCall()
		{
			var method = typeof(Service).GetMethod("Add");
			var inner = new Exception("unreachable");

			var ex = new ServiceCallCancelledException(typeof(Service), method, inner, "data");

			// The message names the call as service:Type.Method, here Service.Add.
			Assert.Equal("Service call to service:Service.Add was cancelled due to unaccessibility.", ex.Message);
			Assert.Equal(typeof(Service), ex.ServiceType);
			Assert.Same(method, ex.Method);
			Assert.Same(inner, ex.InnerException);
			Assert.Equal("data", ex.UserData);
		}
	}
}
