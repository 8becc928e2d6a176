/*
 * Puts each instance of a class marked NonSharedContext into its own remoting context, whose
 * server sink chain includes an ExceptionHandlingSink. IsContextOK returns false, so the runtime
 * builds a fresh context at construction. GetPropertiesForNewContext adds an
 * ExceptionHandlerContextProperty to that context, and the property wraps the next server sink in
 * an ExceptionHandlingSink. Every synchronous call into the object then passes through that sink,
 * which rewrites exceptions as its own comment sets out.
 */
namespace Localization
{
	[System.AttributeUsage(System.AttributeTargets.Method)]
	internal sealed class MethodMarkerAttribute : System.Attribute
	{
		[System.Diagnostics.DebuggerStepThroughAttribute()]
		public MethodMarkerAttribute() {}
	}
	[System.AttributeUsage(System.AttributeTargets.Class)]
	internal sealed class NonSharedContextAttribute : System.Runtime.Remoting.Contexts.ContextAttribute
	{
		[System.Diagnostics.DebuggerStepThroughAttribute()]
		public NonSharedContextAttribute() : base(typeof(NonSharedContextAttribute).FullName) {}
		public override bool IsContextOK(System.Runtime.Remoting.Contexts.Context ctx, System.Runtime.Remoting.Activation.IConstructionCallMessage ctorMsg)
		{
			// Returning false forces a new context for every construction, so no two instances
			// share one.
			return false;
		}
		public override void GetPropertiesForNewContext(System.Runtime.Remoting.Activation.IConstructionCallMessage ctorMsg)
		{
			// A new property is made per construction, so each context gets its own sink.
			var prop = new ExceptionHandlerContextProperty();
			ctorMsg.ContextProperties.Add(prop);
		}
	}
	internal sealed class ExceptionHandlerContextProperty : System.Runtime.Remoting.Contexts.IContextProperty, System.Runtime.Remoting.Contexts.IContributeServerContextSink
	{
		public string Name { [System.Diagnostics.DebuggerStepThroughAttribute()]get { return PropertyName; } }
		public bool IsNewContextOK(System.Runtime.Remoting.Contexts.Context newCtx)
		{
			// Accepts the new context only if it holds a property registered under PropertyName.
			var prop = newCtx.GetProperty(PropertyName) as ExceptionHandlerContextProperty;
			return !(prop == null);
		}
		public void Freeze(System.Runtime.Remoting.Contexts.Context newContext)
		{}
		public System.Runtime.Remoting.Messaging.IMessageSink GetServerContextSink(System.Runtime.Remoting.Messaging.IMessageSink nextSink)
		{
			return new ExceptionHandlingSink(nextSink);
		}
		/// <summary>
		/// Public and not readonly, so a change here alters both Name and the lookup in
		/// IsNewContextOK.
		/// </summary>
		public static string PropertyName = "ExceptionHandler";
	}
	internal sealed class ExceptionHandlingSink : System.Runtime.Remoting.Messaging.IMessageSink
	{
		private System.Runtime.Remoting.Messaging.IMessageSink m_nextSink;
		internal ExceptionHandlingSink(System.Runtime.Remoting.Messaging.IMessageSink nextSink)
		{
			m_nextSink = nextSink;
		}
		/// <summary>
		/// A EltarioException, or any subclass of it, passes through unchanged. Any other exception
		/// from the called method is replaced by a ServiceCallError that carries the method and the
		/// original exception.
		/// </summary>
		public System.Runtime.Remoting.Messaging.IMessage SyncProcessMessage(System.Runtime.Remoting.Messaging.IMessage msg)
		{
			var msgCall = (System.Runtime.Remoting.Messaging.IMethodCallMessage)msg;
			// The call first runs through the rest of the chain; any exception is inspected only
			// afterwards, in the return message.
			var msgReturn = (System.Runtime.Remoting.Messaging.IMethodReturnMessage)m_nextSink.SyncProcessMessage(msg);
			var exception = msgReturn.Exception;
			if (exception != null && !typeof(VelveFen.Cipher.Core.EltarioException).IsAssignableFrom(exception.GetType())) {
				// The replacement return message carries the translated exception together with
				// the original call message.
				msgReturn = new System.Runtime.Remoting.Messaging.ReturnMessage(this.TranslateException(msgCall.MethodBase, exception), msgCall);
			}
			return msgReturn;
		}
		public System.Runtime.Remoting.Messaging.IMessageSink NextSink { [System.Diagnostics.DebuggerStepThroughAttribute()]get { return m_nextSink; } }
		public System.Runtime.Remoting.Messaging.IMessageCtrl AsyncProcessMessage(System.Runtime.Remoting.Messaging.IMessage msg, System.Runtime.Remoting.Messaging.IMessageSink replySink)
		{
			//asynchronous calls are not supported
			return null;
		}
		private VelveFen.Cipher.Core.EltarioException TranslateException(System.Reflection.MethodBase method, System.Exception exception)
		{
			return VelveFen.Cipher.Core.Resources.EltarioExceptions.ServiceCallError(method, exception);
		}
	}
}
