// Stand-in for DevExpress.Skins.SkinManager (DevExpress WinForms): registers the skins that an assembly
// declares through classes with "SkinInfoN" properties ({skin name, resource prefix}); the stand-in keeps the
// names and prefixes, Windows Forms does the drawing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DevExpress.Skins
{
    public class SkinManager
    {
        public static SkinManager Default { get; } = new SkinManager();

        private readonly Dictionary<string, KeyValuePair<Assembly, string>> skins =
            new Dictionary<string, KeyValuePair<Assembly, string>>(StringComparer.OrdinalIgnoreCase);

        public void RegisterAssembly(Assembly assembly)
        {
            foreach (Type type in assembly.GetExportedTypes().Where(t => t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null))
            {
                var infos = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.Name.StartsWith("SkinInfo") && p.PropertyType == typeof(string[])).ToList();
                if (infos.Count == 0) continue;
                object holder = Activator.CreateInstance(type);
                foreach (PropertyInfo info in infos)
                {
                    var pair = (string[])info.GetValue(holder, null);
                    if (pair != null && pair.Length >= 2)
                        skins[pair[0]] = new KeyValuePair<Assembly, string>(assembly, pair[1]);
                }
            }
        }
    }
}
