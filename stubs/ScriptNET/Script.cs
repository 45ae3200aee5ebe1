// Stand-in for Script.NET, which no registry serves: the scripts run on Jint.
using System;
using System.Collections.Generic;
using Jint;
using Jint.Runtime.Interop;
using ScriptNET.Runtime;

namespace ScriptNET
{
    public class Script
    {
        private Prepared<Acornima.Ast.Script> program;

        public IScriptContext Context { get; }

        public Script() : this(new ScriptContext()) { }

        public Script(IScriptContext context)
        {
            Context = context;
        }

        public static Script Compile(string code)
        {
            return new Script { program = Engine.PrepareScript(code) };
        }

        public object Execute()
        {
            Engine engine = new Engine();
            foreach (KeyValuePair<string, Type> type in RuntimeHost.Types)
            {
                engine.SetValue(type.Key, TypeReference.CreateTypeReference(engine, type.Value));
            }
            foreach (KeyValuePair<string, object> item in ((ScriptContext)Context).Items)
            {
                engine.SetValue(item.Key, item.Value);
            }
            return engine.Evaluate(program).ToObject();
        }
    }
}

namespace ScriptNET.Runtime
{
    public interface IScriptContext
    {
        void SetItem(string name, object value);
    }

    public class ScriptContext : IScriptContext
    {
        internal readonly Dictionary<string, object> Items = new Dictionary<string, object>();

        public void SetItem(string name, object value)
        {
            Items[name] = value;
        }
    }

    public static class RuntimeHost
    {
        internal static Dictionary<string, Type> Types = new Dictionary<string, Type>();

        public static void Initialize()
        {
            Types = new Dictionary<string, Type>();
        }

        public static void AddType(string alias, Type type)
        {
            Types[alias] = type;
        }
    }
}
