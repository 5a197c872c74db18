/*
 * Holds one shared instance of T for each closed generic type. The instance is created by
 * reflection from T's non-public parameterless constructor the first time Singleton<T> is used.
 */
namespace Selvivik.Types
{
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Reflection;

    public static class Singleton<T> where T : class
    {
        #region Singleton and constructors
        [SuppressMessage(
            "Microsoft.Design", 
            "CA1000:DoNotDeclareStaticMembersOnGenericTypes", Justification = "By design of the singleton.")]
        [SuppressMessage(
            "Microsoft.Security", 
            "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "Singleton is immutable.")]
        public static readonly T Instance;

        [SuppressMessage(
            "Microsoft.Performance", 
            "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "This class design.")]
        static Singleton()
        {
            // Passing null arguments selects the parameterless constructor. Because only NonPublic
            // is bound, T must declare that constructor as private, protected or internal. Any
            // failure here surfaces as a TypeInitializationException.
            Instance = typeof(T).InvokeMember(
                null,
                BindingFlags.CreateInstance | BindingFlags.NonPublic | BindingFlags.Instance,
                null,
                null,
                null,
                CultureInfo.InvariantCulture) as T;
        }
        #endregion
    }
}
