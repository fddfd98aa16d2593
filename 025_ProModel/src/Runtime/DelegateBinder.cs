/*
 * Fills fields at run time from metadata tokens: BindDelegates resolves a type in this module and
 * gives each public field of it a delegate to the method whose token is derived from that field's
 * token. It uses the module cached by the static constructor.
 */
using System;

namespace Pro.Model.Runtime
{
    internal class DelegateBinder
    {
        internal delegate void ObjectHandler(Object o);
        internal static System.Reflection.Module module;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DelegateBinder()
        {
            eeNhRy3EgbKv8ukm1k.dplFNhDLZnZJwGfwAj.VO3cAK3zFpZpm();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static DelegateBinder()
        {
            eeNhRy3EgbKv8ukm1k.dplFNhDLZnZJwGfwAj.VO3cAK3zFpZpm();
            module = typeof(DelegateBinder).Module;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void BindDelegates(int typeToken)
        {
            // For example, a typeToken of 5 becomes token 0x2000005.
            System.Type type = module.ResolveType(0x2000000 + typeToken);
            System.Reflection.MethodInfo methodInfo;
            foreach (System.Reflection.FieldInfo f in type.GetFields())
            {
                // For example, field token 0x04000012 plus 0x6000000 gives 0x0A000012.
                methodInfo = (System.Reflection.MethodInfo)module.ResolveMethod((int)((uint)f.MetadataToken + 0x6000000U));
                f.SetValue(null, Delegate.CreateDelegate(type, methodInfo));
            }
        }
    }
}
