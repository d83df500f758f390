// Stand-in for the maker's utility library AlraLio.Utility, which can't be had; written from this
// project's calls.
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using AlraLio.Localization;

namespace AlraLio.Utility
{
    /// <summary>
    /// Creates instances of one type through its parameterless constructor, with the thread's UI
    /// culture set to the program's culture (CultureManager) while the constructor runs, so the
    /// form it builds reads its resources in that culture.
    /// </summary>
    public class TypeConstructorFactoryCultureSpecific : IDisposable
    {
        private readonly Type m_type;
        private ConstructorInfo m_constructor;

        public TypeConstructorFactoryCultureSpecific(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            m_type = type;
        }

        /// <summary>
        /// Finds the constructor; throws when the type has no parameterless one.
        /// </summary>
        public void Initialize()
        {
            m_constructor = m_type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m_constructor == null)
            {
                throw new MissingMethodException(m_type.FullName, ".ctor");
            }
        }

        public object GetCreatedType()
        {
            if (m_constructor == null)
            {
                throw new InvalidOperationException("Initialize must be called before GetCreatedType.");
            }
            CultureInfo savedCulture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = CultureManager.Culture;
                return m_constructor.Invoke(null);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = savedCulture;
            }
        }

        public void Dispose()
        {
            m_constructor = null;
        }
    }
}
