using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Sch.Tests
{
    /// <summary>
    /// An implementation of a host interface for the tests: every member returns its type's
    /// default (false, 0, null, empty string), except the answers given by name.
    /// </summary>
    public sealed class Defaults<T> : RealProxy where T : class
    {
        private readonly Dictionary<string, Func<object[], object>> answers;

        private Defaults(Dictionary<string, Func<object[], object>> answers) : base(typeof(T))
        {
            this.answers = answers;
        }

        public static T Create(Dictionary<string, Func<object[], object>> answers = null)
        {
            return (T)new Defaults<T>(answers ?? new Dictionary<string, Func<object[], object>>()).GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var method = (MethodInfo)call.MethodBase;
            object result;
            if (answers.TryGetValue(method.Name, out var answer))
            {
                result = answer(call.Args);
            }
            else if (method.ReturnType == typeof(string))
            {
                result = string.Empty;
            }
            else if (method.ReturnType.IsValueType && method.ReturnType != typeof(void))
            {
                result = Activator.CreateInstance(method.ReturnType);
            }
            else
            {
                result = null;
            }
            return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
        }
    }
}
