using System.Reflection;
using Xunit;

// The tests share the forms' thread state and Application.OpenForms.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsFormsApp1.Tests
{
    /// <summary>
    /// The forms keep their parts private, as the designer writes them; the tests reach them by name.
    /// </summary>
    static class Reflect
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Field<T>(object target, string name) => (T)target.GetType().GetField(name, Flags).GetValue(target);

        public static void Call(object target, string name, params object[] args) =>
            target.GetType().GetMethod(name, Flags).Invoke(target, args);
    }
}
