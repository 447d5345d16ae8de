using System;
using System.Reflection;
using GameSparks.Core;

namespace EvneTec.ForgingFighters.Tests
{
    /// <summary>
    /// Small helpers of the rule tests: server JSON as the SDK's data, and fields the scenes would fill.
    /// </summary>
    internal static class RuleTests
    {
        /// <summary>
        /// JSON parsed as the SDK parses a response (numbers as doubles).
        /// </summary>
        public static GSData Data(string json)
        {
            return (GSData)typeof(GSData).GetMethod("Parse", BindingFlags.Static | BindingFlags.NonPublic)
                .Invoke(null, new object[] { json });
        }

        /// <summary>
        /// Sets a field (private or inherited) as the editor's serialized value would.
        /// </summary>
        public static T Set<T>(this T target, string field, object value)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (info != null)
                {
                    info.SetValue(target, value);
                    return target;
                }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }
    }
}
