/*
 * Creates one shared instance of every concrete type in an assembly that implements the interface
 * given as the type argument, all at once in the constructor, and then serves those same instances
 * by Type, by short class name, or as a list. The parameterless constructor scans the assembly
 * whose code called it. Lookups for unknown keys return default instead of throwing.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

namespace UtilsLib.Generic
{
    public class DynamicSingletonsFactory<Interface>
    {
        public DynamicSingletonsFactory() : this(Assembly.GetCallingAssembly())
        { }

        private Assembly assembly;
        private Dictionary<System.Type, Interface> implMapTypes = new Dictionary<System.Type, Interface>();
        private Dictionary<string, Interface> implMapNames = new Dictionary<string, Interface>();

        public DynamicSingletonsFactory(Assembly assembly)
        {
            this.assembly = assembly;
            foreach (System.Type type in this.assembly.GetTypes())
            {
                // The interface is matched by its simple name; interfaces are abstract, so they
                // are skipped along with abstract classes.
                System.Type implementor = type.GetInterface(typeof(Interface).Name);
                if (null != implementor && !type.IsAbstract)
                {
                    // Each matching type needs a public parameterless constructor for
                    // CreateInstance to succeed.
                    Interface obj = (Interface)assembly.CreateInstance(type.FullName);
                    implMapTypes.Add(type, obj);
                    // Two implementors with the same short name in different namespaces make this
                    // Add throw ArgumentException, which aborts construction.
                    implMapNames.Add(type.Name, obj);
                }
            }   //  foreach type... 
        }

        public Interface this[System.Type type]
        {
            get
            {
                Interface implementor = default(Interface);
                implMapTypes.TryGetValue(type, out implementor);
                return implementor;
            }
        }

        public Interface this[string name]
        {
            get
            {
                Interface implementor = default(Interface);
                implMapNames.TryGetValue(name, out implementor);
                return implementor;
            }
        }

        public int Count
        {
            get
            {
                return implMapTypes.Count;
            }
        }

        public List<Interface> GetAllImplementations()
        {
            List<Interface> res = new List<Interface>();
            foreach (KeyValuePair<Type, Interface> keyValue in implMapTypes)
            {
                res.Add(keyValue.Value);
            }
            return res;
        }
    }   //  class DynamicSingletonsFactory 
}   //  namespace UtilsLib.Generic  
