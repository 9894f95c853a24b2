using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace MelUi.Tests
{
    /// <summary>A test implementation of an interface: the answers given by member name, defaults otherwise.</summary>
    internal sealed class Answers<T> : RealProxy where T : class
    {
        private readonly Dictionary<string, Func<object[], object>> m_answers;

        private Answers(Dictionary<string, Func<object[], object>> answers) : base(typeof(T))
        {
            m_answers = answers;
        }

        public static T Create(params (string Member, Func<object[], object> Answer)[] answers) =>
            (T)new Answers<T>(answers.ToDictionary(a => a.Member, a => a.Answer)).GetTransparentProxy();

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var returnType = ((MethodInfo)call.MethodBase).ReturnType;
            object result = m_answers.TryGetValue(call.MethodName, out var answer) ? answer(call.Args)
                : returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
            return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
        }
    }
}
