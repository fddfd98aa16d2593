using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Loader;

namespace Pro.Tests.Sogou
{
    /// <summary>
    /// The Sogou AppGlobal keeps the main window's state in a static field (System.Windows.WindowState), so loading
    /// the class needs PresentationFramework, which Linux does not have; the Shenma tag model (MTabs) holds
    /// System.Windows.Visibility fields, from PresentationCore. Where these are missing, this hands the loader a small
    /// assembly of each name holding just that enum, so the non-UI members can run.
    /// </summary>
    internal static class WpfTypesOnLinux
    {
        private static bool installed;

        public static void Install()
        {
            if (installed) return;
            installed = true;
            try
            {
                Assembly.Load("PresentationFramework, Version=10.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35");
                return;
            }
            catch (Exception)
            {
            }
            Assembly stand = null, core = null;
            AssemblyLoadContext.Default.Resolving += (context, name) =>
            {
                if (name.Name == "PresentationCore") return core ??= Stand(context, name, "System.Windows.Visibility", "Visible", "Hidden", "Collapsed");
                if (name.Name != "PresentationFramework") return null;
                return stand ??= Stand(context, name, "System.Windows.WindowState", "Normal", "Minimized", "Maximized");
            };
        }

        private static Assembly Stand(AssemblyLoadContext context, AssemblyName name, string enumName, params string[] members)
        {
            PersistedAssemblyBuilder builder = new PersistedAssemblyBuilder(new AssemblyName(name.Name) { Version = name.Version }, typeof(object).Assembly);
            ModuleBuilder module = builder.DefineDynamicModule(name.Name);
            EnumBuilder type = module.DefineEnum(enumName, TypeAttributes.Public, typeof(int));
            for (int i = 0; i < members.Length; i++)
                type.DefineLiteral(members[i], i);
            type.CreateTypeInfo();
            using (MemoryStream image = new MemoryStream())
            {
                builder.Save(image);
                image.Position = 0;
                return context.LoadFromStream(image);
            }
        }
    }
}
