using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MELMELIA.NetClasses;

namespace MELMELIA.Runtime.ExternalHardware
{
    /// <summary>Raised when no plug-in provides the class for an external hardware board type.</summary>
    [Serializable]
    public class PluginLoadException : Exception
    {
        public PluginLoadException(string message) : base(message)
        {
        }

        public PluginLoadException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// The external hardware board plug-ins: a board type is served by the loaded class derived
    /// from the requested board base class whose CheckClass(BoardType) accepts that type.
    /// </summary>
    public static class BoardTypePlugins
    {
        private static readonly object m_lock = new object();
        private static readonly Dictionary<BoardType, Type> m_plugins = new Dictionary<BoardType, Type>();

        /// <summary>The board types whose plug-in has been found, for a runtime process to load too.</summary>
        public static IEnumerable<BoardType> LoadedPlugins
        {
            get
            {
                lock (m_lock)
                {
                    return m_plugins.Keys.ToList();
                }
            }
        }

        /// <summary>Finds the plug-in class for a board type among the loaded assemblies.</summary>
        /// <exception cref="PluginLoadException">No loaded class serves the board type.</exception>
        public static void Initialise(BoardType type)
        {
            lock (m_lock)
            {
                if (m_plugins.ContainsKey(type))
                    return;

                var boardClass = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(GetLoadableTypes)
                    .FirstOrDefault(t => t.IsClass && !t.IsAbstract && Accepts(t, type));
                if (boardClass == null)
                    throw new PluginLoadException($"No external hardware plug-in is available for board type {type}.");
                m_plugins[type] = boardClass;
            }
        }

        /// <summary>Creates the board object of the plug-in for the board type.</summary>
        /// <exception cref="PluginLoadException">No plug-in serves the board type, or it is not a <typeparamref name="T"/>.</exception>
        public static T CreateBoardObject<T>(BoardType type) where T : class
        {
            Initialise(type);
            Type boardClass;
            lock (m_lock)
            {
                boardClass = m_plugins[type];
            }
            if (!typeof(T).IsAssignableFrom(boardClass))
                throw new PluginLoadException($"The plug-in class {boardClass} for board type {type} is not a {typeof(T).Name}.");
            try
            {
                return (T)Activator.CreateInstance(boardClass);
            }
            catch (TargetInvocationException e)
            {
                throw new PluginLoadException($"The plug-in for board type {type} could not be created.", e.InnerException);
            }
        }

        private static bool Accepts(Type boardClass, BoardType type)
        {
            var checkClass = boardClass.GetMethod("CheckClass", new[] { typeof(BoardType) });
            if (checkClass == null || checkClass.ReturnType != typeof(bool) || boardClass.GetConstructor(Type.EmptyTypes) == null)
                return false;
            try
            {
                return (bool)checkClass.Invoke(Activator.CreateInstance(boardClass), new object[] { type });
            }
            catch (TargetInvocationException)
            {
                return false;
            }
        }

        private static IEnumerable<Type> GetLoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
