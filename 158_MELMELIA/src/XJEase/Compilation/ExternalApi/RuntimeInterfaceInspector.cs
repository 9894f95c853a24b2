/*
 * Looks inside an assembly file, loaded in the reflection-only context where its code can be
 * examined but not run, for a public static class named XJEaseRuntimeInterface.
 * GetRuntimeInterface finds that class and asks three helpers about a Finished method, a Stop
 * method and a Version property. Each helper returns one RuntimeInterfaceFlags value or None, and
 * their answers are ORed into the result. Deriving from MarshalByRefObject lets an instance live
 * in another AppDomain and be called through a proxy.
 */
using System;
using System.Linq;
using System.Reflection;

namespace MELMELIA.XJEase.Compilation.ExternalApi
{
    internal class RuntimeInterfaceInspector : MarshalByRefObject
    {
        public RuntimeInterfaceInspector ( )
        { }

        public RuntimeInterface GetRuntimeInterface ( string dllPath )
        {
            // A C# static class compiles to a type that is both abstract and sealed, which is what
            // this filter tests; when no type matches, the method returns null.
            var type = Assembly
                       .ReflectionOnlyLoadFrom ( dllPath )
                       .GetTypes ( )
                       .FirstOrDefault ( t => t.IsPublic && t.IsAbstract && t.IsSealed && t.Name == "XJEaseRuntimeInterface" );

            if ( type == null )
                return null;

            // E.g. a class with Finished and Version but no Stop yields FinishedMethod |
            // VersionProperty.
            var flags = HasFinishedMethod ( type )
                      | HasStopMethod ( type )
                      | HasVersionProperty ( type );

            return new RuntimeInterface ( type.FullName, flags );
        }

        RuntimeInterfaceFlags HasFinishedMethod ( Type type )
        {
            var method = type.GetMethod ( "Finished", BindingFlags.Public | BindingFlags.Static );

            if ( method != null && IsParameterlessVoidMethod ( method ) )
                return RuntimeInterfaceFlags.FinishedMethod;

            return RuntimeInterfaceFlags.None;
        }

        RuntimeInterfaceFlags HasStopMethod ( Type type )
        {
            var method = type.GetMethod ( "Stop", BindingFlags.Public | BindingFlags.Static );

            if ( method != null && IsParameterlessVoidMethod ( method ) )
                return RuntimeInterfaceFlags.StopMethod;

            return RuntimeInterfaceFlags.None;
        }

        RuntimeInterfaceFlags HasVersionProperty ( Type type )
        {
            var property = type.GetProperty ( "Version", BindingFlags.Public | BindingFlags.Static );

            // The property needs both a get and a set accessor and must be of type System.Version,
            // otherwise no flag is set.
            if ( property != null && property.CanRead && property.CanWrite && property.PropertyType == typeof ( Version ) )
                return RuntimeInterfaceFlags.VersionProperty;

            return RuntimeInterfaceFlags.None;
        }

        static bool IsParameterlessVoidMethod ( MethodInfo method )
        {
            return method.ReturnType == typeof ( void ) && method.GetParameters ( ).Length == 0;
        }
    }
}
