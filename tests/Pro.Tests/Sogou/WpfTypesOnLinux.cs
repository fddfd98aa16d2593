using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Loader;

namespace Pro.Tests.Sogou
{
    /// <summary>
    /// The Sogou AppGlobal keeps the main window's state in a static field (System.Windows.WindowState), so loading
    /// the class needs PresentationFramework, which Linux does not have. Where that is missing, this hands the loader
    /// a small assembly of that name holding just that enum, so the non-UI members can run.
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
            Assembly stand = null;
            AssemblyLoadContext.Default.Resolving += (context, name) =>
            {
                if (name.Name != "PresentationFramework") return null;
                if (stand == null)
                {
                    PersistedAssemblyBuilder builder = new PersistedAssemblyBuilder(new AssemblyName("PresentationFramework") { Version = name.Version }, typeof(object).Assembly);
                    ModuleBuilder module = builder.DefineDynamicModule("PresentationFramework");
                    EnumBuilder state = module.DefineEnum("System.Windows.WindowState", TypeAttributes.Public, typeof(int));
                    state.DefineLiteral("Normal", 0);
                    state.DefineLiteral("Minimized", 1);
                    state.DefineLiteral("Maximized", 2);
                    state.CreateTypeInfo();
                    using (MemoryStream image = new MemoryStream())
                    {
                        builder.Save(image);
                        image.Position = 0;
                        stand = context.LoadFromStream(image);
                    }
                }
                return stand;
            };
        }
    }
}
