using System;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Security.Tests.P2CModel
{
    /// <summary>
    /// Answers the settings with their type's default, a temp folder for paths, and the same for
    /// settings groups (LogOptions and the like).
    /// </summary>
    internal class DefaultSettings : RealProxy
    {
        public DefaultSettings(Type type) : base(type) { }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            Type type = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
            object value = type == typeof(string) ? Path.GetTempPath()
                : type.IsInterface ? new DefaultSettings(type).GetTransparentProxy()
                : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
            return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
        }
    }
}
