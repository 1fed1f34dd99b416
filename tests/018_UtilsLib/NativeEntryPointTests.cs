using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

namespace Security.Tests.UtilsLib
{
    public class NativeEntryPointTests
    {
        // Each DllImport of the built parts resolves: to a native stand-in built beside the tests, through
        // the dllmap of its assembly's config, or to a library of the system.
        [Fact]
        public void EveryDllImportOfTheBuildNamesAnEntryPointThatResolves()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            var missing = new List<string>();
            foreach (string project in Directory.GetFiles(Path.Combine(dir, "../../.."), "*.csproj", SearchOption.AllDirectories))
            {
                string name = Path.GetFileNameWithoutExtension(project);
                string file = Path.Combine(dir, name + (name == "P2CGui" ? ".exe" : ".dll"));
                if (!File.Exists(file)) continue;
                Type[] types;
                try { types = Assembly.LoadFrom(file).GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, t => t != null); }
                foreach (Type type in types)
                    foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly))
                    {
                        if ((m.Attributes & MethodAttributes.PinvokeImpl) == 0) continue;
                        try { Marshal.Prelink(m); }
                        catch (Exception e) when (e is EntryPointNotFoundException || e is DllNotFoundException)
                        {
                            var import = (DllImportAttribute)Attribute.GetCustomAttribute(m, typeof(DllImportAttribute));
                            missing.Add(e.GetType().Name + " " + name + " " + type.FullName + "." + m.Name + ": " + import?.Value + " " + (import?.EntryPoint ?? m.Name));
                        }
                    }
            }
            Assert.True(missing.Count == 0, string.Join("\n", missing));
        }
    }
}
