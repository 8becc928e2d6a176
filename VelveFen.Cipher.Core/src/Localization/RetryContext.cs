using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Activation;
using System.Reflection;
using VelveFen.Cipher.Core;

namespace Localization
{
    #region ContextAttribute Object

    /// <summary>
    /// Classes marked with this get their own remoting context, which puts the retrying sink in
    /// front of their methods.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class RetryContextAttribute : ContextAttribute
    {
        public RetryContextAttribute() : base(typeof(RetryContextAttribute).FullName)
        {
        }

        /// <summary>
        /// Returning false makes remoting build a new context for every instance, so the Retry
        /// property and its sink are always attached.
        /// </summary>
        public override bool IsContextOK(Context ctx, IConstructionCallMessage ctorMsg)
        {
            // Always create a new context
            return false;
        }

        public override void GetPropertiesForNewContext(IConstructionCallMessage ctorMsg)
        {
            // The activation type is kept so the sink can look up the retry attributes on the
            // concrete class's method declarations.
            RetryContextProperty prop = new RetryContextProperty(ctorMsg.ActivationType);
            ctorMsg.ContextProperties.Add(prop);
        }
    }
    #endregion

    #region Retry Context Property Object

    internal sealed class RetryContextProperty : IContextProperty, IContributeServerContextSink
    {
        public static string PropertyName = "Retry";
        private Type targetType = null;

        public RetryContextProperty(Type targetType)
        {
            this.targetType = targetType;
        }
        #region IContextProperty Members

        public string Name
        {
            get { return PropertyName; }
        }

        public bool IsNewContextOK(Context newCtx)
        {
            // Any context that already carries a Retry property is accepted.
            RetryContextProperty prop = newCtx.GetProperty(PropertyName) as RetryContextProperty;
            // We can still work in this context no matter what, as long as we have the same sink as this one
            return (prop != null);
        }

        public void Freeze(Context newContext)
        {
        }
        #endregion

        #region IContributeServerContextSink Members

        /// <summary>
        /// One RetryMessageSink wraps the next server sink for every call into the context.
        /// </summary>
        public IMessageSink GetServerContextSink(IMessageSink nextSink)
        {
            // Create the retrying sink for the new context
            return new RetryMessageSink(nextSink, targetType);
        }
        #endregion
    }

    #endregion

    #region Retry Aspect Object

    internal sealed class RetryMessageSink : IMessageSink
    {
        private IMessageSink m_nextSink;
        private ISessionService m_sessionService;
        private Type m_targetType;

        internal RetryMessageSink(IMessageSink nextSink, Type targetType)
        {
            m_nextSink = nextSink;
            m_targetType = targetType;
        }

        #region IMessageSink Members

        /// <summary>
        /// Only synchronous calls are handled; AsyncProcessMessage throws.
        /// </summary>
        public IMessage SyncProcessMessage(IMessage msg)
        {
            // The original call to the server
            IMethodCallMessage mcm = (IMethodCallMessage)msg;

            // The call always runs once. The result is checked for a retry only when that first
            // call did not throw.
            IMethodReturnMessage mrm = (IMethodReturnMessage)m_nextSink.SyncProcessMessage(msg);
            if (mrm.Exception == null && this.ShouldRetryCall(mcm.MethodBase, mrm.ReturnValue))
            {
                // We got a semi-failure response, so we need to revive the session before re-executing
                mrm = this.ReviveSessionAndRetryCall(mcm);
            }
            return mrm;
        }

        public IMessageSink NextSink
        {
            get { return m_nextSink; }
        }

        public IMessageCtrl AsyncProcessMessage(IMessage msg, IMessageSink replySink)
        {
            throw new System.NotSupportedException();
        }
        #endregion

        #region Internal Methods

        private bool ShouldRetryCall(MethodBase method, object ret)
        {
            // Constructors and non-public methods are never retried.
            if (method.IsConstructor || method.IsPublic == false)
            {
                return false;
            }
            // Because GetMethod() could return overload method, we are lokking for a match based on the method name and params

            // Setup param types
            ParameterInfo[] paramInfo = method.GetParameters();
            Type[] paramTypes = new Type[paramInfo.Length];
            for (int i = 0; i < paramInfo.Length; i++)
            {
                paramTypes[i] = paramInfo[i].ParameterType;
            }
            // Get method declaration which is decorated with the appropriate attribute
            method = m_targetType.GetMethod(method.Name, paramTypes);

            // Get the decorating attributes
            object[] attributes = method.GetCustomAttributes(typeof(ServiceMethodAttribute), false);

            // Look at the ServiceMethodAttribute-derived attributes and make a determination based on the value of the return
            if (attributes.Length == 1)
            {
                if (attributes[0] is RetryOnFalseAttribute)
                {
                    if (ret is bool)
                    {
                        // We retry the call if the return value is false, because false indicates a state change in the
                        // server which will not be reflected in the proxy
                        return ((bool)ret == false);
                    }
                }
                else if (attributes[0] is RetryOnNullAttribute)
                {
                    // CreateCustomMeaning is never retried on null, even when it is marked
                    // RetryOnNull.
                    if (ret == null && method.Name != "CreateCustomMeaning")
                    {
                        // We retry the call if the return value is null, because null typically indicates a session mismatch
                        return true;
                    }
                }
            }
            return false;
        }

        private IMethodReturnMessage ReviveSessionAndRetryCall(IMethodCallMessage mcm)
        {
            IMethodReturnMessage ret_msg = null;

            bool retry_call = false;

            // We must revive the session before we can re-execute the call
            try
            {
                // If the revive fails, the call is not run again. The failure comes back as the
                // return message's exception.
                Session.ReviveSession();
                // Allow the call to be retried
                retry_call = true;
            }
            catch (SessionException se)   // pass along SessionExceptions
            {
                ret_msg = new ReturnMessage(se, mcm);
            }
            catch (Exception e)    // wrap up non-SessionExceptions
            {
                // Other failures are wrapped in a SessionException, so callers only need to handle
                // that one type for revive failures.
                SessionException se = new SessionException(string.Format("An error occurred while reviving the session.  Reason:\n\n{0}", e.Message), e);
                ret_msg = new ReturnMessage(se, mcm);
            }

            if (retry_call)
            {
                // We've revived the session, which means we now need to re-execute the call
                ret_msg = (IMethodReturnMessage)m_nextSink.SyncProcessMessage(mcm);
            }
            return ret_msg;
        }

        private ISessionService Session
        {
            get
            {
                if (m_sessionService == null)
                {
                    // The session service is resolved on first use from the current provider and
                    // then kept for the life of this sink.
                    EltarioServiceProvider provider = EltarioServiceProvider.Current;
                    m_sessionService = provider.GetService(typeof(ISessionService)) as ISessionService;
                }
                return m_sessionService;
            }
        }
        #endregion

    }
    #endregion

    #region Service Method Attributes

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    internal abstract class ServiceMethodAttribute : Attribute
    {
        protected ServiceMethodAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    internal sealed class RetryOnFalseAttribute : ServiceMethodAttribute
    {
        public RetryOnFalseAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class RetryOnNullAttribute : ServiceMethodAttribute
    {
        public RetryOnNullAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class PassThroughAttribute : ServiceMethodAttribute
    {
        public PassThroughAttribute()
        {
        }
    }
    #endregion
}
