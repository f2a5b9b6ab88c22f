using System;

namespace UnityAOT
{
    /// <summary>
    /// Marks a static method that native code calls back, so the engine's AOT compiler exposes it
    /// as a pointer of the given delegate type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}
