// Stand-in for the Pixel Crushers Dialogue System's Lua layer, not that library. Lua runs on MoonSharp.
using System;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using MoonSharp.Interpreter;

namespace PixelCrushers.DialogueSystem
{
    public static class Lua
    {
        /// <summary>
        /// In the Dialogue System, Lua.Result also has asFloat and asTable; this stub converts only
        /// to bool, int and string.
        /// </summary>
        public struct Result
        {
            private readonly object _value;

            public Result(object value) { _value = value; }

            public bool isNil => _value == null;
            public bool asBool => _value is bool b ? b : _value is double d ? d != 0 : (_value is string s && string.Equals(s, "true", StringComparison.OrdinalIgnoreCase));
            public bool AsBool => asBool;
            public int asInt => (int)AsDouble();
            public string asString => _value == null ? "" : _value is bool b ? (b ? "true" : "false") : _value is double d ? NumberToString(d) : _value.ToString();

            private double AsDouble()
            {
                if (_value is double d) return d;
                if (_value is bool b) return b ? 1 : 0;
                return _value is string s && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
            }

            public override string ToString() => asString;
        }

        internal static readonly Script Environment = CreateEnvironment();

        private static Script CreateEnvironment()
        {
            // MoonSharp takes the Unity stand-in's types for a Unity player and would look for Unity's asset loader.
            var detector = typeof(Script).Assembly.GetType("MoonSharp.Interpreter.Platforms.PlatformAutoDetector");
            detector?.GetMethod("AutoDetectPlatformFlags", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)?.Invoke(null, null);
            detector?.GetProperty("IsRunningOnUnity", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)?.SetValue(null, false);
            var script = new Script(CoreModules.Preset_SoftSandbox);
            // The Dialogue System registers many more Lua functions, such as CurrentQuestState and
            // SetQuestEntryState; this stub registers only SetQuestState, which takes the state as
            // a string.
            RegisterFunction("SetQuestState", null, typeof(Lua).GetMethod(nameof(LuaSetQuestState), BindingFlags.Static | BindingFlags.NonPublic), script);
            return script;
        }

        private static void LuaSetQuestState(string questName, string state) => QuestLog.SetQuestState(questName, QuestLog.StringToState(state));

        /// <summary>
        /// In the Dialogue System, a database reset refills the Actor, Item, Location, Variable and
        /// Conversation tables from the database; this stub only replaces Variable and Item with
        /// empty tables.
        /// </summary>
        internal static void ResetTables()
        {
            Environment.Globals["Variable"] = new Table(Environment);
            Environment.Globals["Item"] = new Table(Environment);
        }

        internal static Table Globals(string tableName)
        {
            var value = Environment.Globals.Get(tableName);
            if (value.Type == DataType.Table) return value.Table;
            var table = new Table(Environment);
            Environment.Globals[tableName] = table;
            return table;
        }

        internal static Table Record(string tableName, string index, bool create)
        {
            var parent = Globals(tableName);
            var value = parent.Get(index);
            if (value.Type == DataType.Table) return value.Table;
            if (!create) return null;
            var table = new Table(Environment);
            parent.Set(index, DynValue.NewTable(table));
            return table;
        }

        internal static string StringToTableIndex(string s) => s == null ? "" : Regex.Replace(s, @"[^\w\.]", "_");

        /// <summary>
        /// The Dialogue System's Lua.Run also takes debug and allowExceptions flags; this stub has
        /// neither, so any error is logged and gives a nil result, never an exception to the
        /// caller.
        /// </summary>
        public static Result Run(string luaCode)
        {
            if (string.IsNullOrWhiteSpace(luaCode)) return new Result(null);
            try
            {
                return new Result(ToObject(Environment.DoString(luaCode)));
            }
            catch (Exception e)
            {
                var inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                var message = inner is InterpreterException ie && ie.DecoratedMessage != null ? ie.DecoratedMessage : inner.Message;
                UnityEngine.Debug.LogError("Dialogue System: Lua code '" + luaCode + "' threw exception '" + message + "'");
                return new Result(null);
            }
        }

        public static void RegisterFunction(string functionName, object target, MethodInfo method) => RegisterFunction(functionName, target, method, Environment);

        private static void RegisterFunction(string functionName, object target, MethodInfo method, Script script)
        {
            if (string.IsNullOrEmpty(functionName) || method == null)
            {
                UnityEngine.Debug.LogWarning("Dialogue System: Can't register Lua function '" + functionName + "': no method.");
                return;
            }
            script.Globals[functionName] = DynValue.NewCallback((context, args) => Invoke(target, method, args), functionName);
        }

        public static void UnregisterFunction(string functionName)
        {
            if (!string.IsNullOrEmpty(functionName)) Environment.Globals.Remove(functionName);
        }

        private static DynValue Invoke(object target, MethodInfo method, CallbackArguments args)
        {
            var parameters = method.GetParameters();
            var values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                values[i] = FromLua(i < args.Count ? args[i] : DynValue.Nil, parameters[i].ParameterType);
            }
            object result;
            try
            {
                result = method.Invoke(target, values);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                throw new ScriptRuntimeException(method.Name + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            return method.ReturnType == typeof(void) ? DynValue.Nil : ToLua(result);
        }

        private static object FromLua(DynValue value, Type type)
        {
            if (type == typeof(bool)) return value.CastToBool();
            if (type == typeof(string)) return value.IsNil() ? null : value.Type == DataType.String ? value.String : value.Type == DataType.Number ? NumberToString(value.Number) : value.ToPrintString();
            if (type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(value.CastToNumber() ?? 0, type, CultureInfo.InvariantCulture);
            return ToObject(value);
        }

        internal static object ToObject(DynValue value)
        {
            if (value == null) return null;
            switch (value.Type)
            {
                case DataType.Boolean: return value.Boolean;
                case DataType.Number: return value.Number;
                case DataType.String: return value.String;
                case DataType.Nil:
                case DataType.Void: return null;
                case DataType.Tuple: return value.Tuple.Length > 0 ? ToObject(value.Tuple[0]) : null;
                default: return value.ToPrintString();
            }
        }

        internal static DynValue ToLua(object value)
        {
            switch (value)
            {
                case null: return DynValue.Nil;
                case bool b: return DynValue.NewBoolean(b);
                case string s: return DynValue.NewString(s);
                case sbyte or byte or short or ushort or int or uint or long or ulong or float or double or decimal:
                    return DynValue.NewNumber(Convert.ToDouble(value, CultureInfo.InvariantCulture));
                default: return DynValue.NewString(value.ToString());
            }
        }

        internal static string NumberToString(double d) => d == Math.Floor(d) && Math.Abs(d) < 1e15 ? ((long)d).ToString(CultureInfo.InvariantCulture) : d.ToString("R", CultureInfo.InvariantCulture);
    }
}
