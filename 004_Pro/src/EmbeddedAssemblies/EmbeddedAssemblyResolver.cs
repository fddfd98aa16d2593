/*
 * Loads dependency assemblies from manifest resources of the same assembly when the runtime fails
 * to find them. A constructor call registers the handler on the current AppDomain, and
 * EnsureResolverHooked makes sure that happens just once. On each resolve request, the requested
 * name is cut to its short form and hashed into a resource name. The matching resource is loaded
 * as raw bytes. Loaded assemblies are cached by short name, so later requests reuse them.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace EmbeddedAssemblies
{
    internal class EmbeddedAssemblyResolver
    {
        /// <summary>
        /// Short assembly name to loaded Assembly; created on the first resolve call.
        /// </summary>
        private Hashtable loadedAssemblies ;

        /// <summary>
        /// Static, so repeat calls to EnsureResolverHooked register no second handler.
        /// </summary>
        private static bool hooked ;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EmbeddedAssemblyResolver()
        {
            AppDomain domain= AppDomain.CurrentDomain;

            // The delegate held by the event keeps this instance and its cache alive.
            domain.AssemblyResolve+=new ResolveEventHandler(OnAssemblyResolve);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void EnsureResolverHooked()
        {
            if (!hooked)
            {
                hooked=true;
                new EmbeddedAssemblyResolver();
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Assembly OnAssemblyResolve(object sender,ResolveEventArgs args)
        {
            if (loadedAssemblies == null)
            {
                loadedAssemblies=new Hashtable();
            }

            // Only a short name missing from the cache triggers a resource lookup; a cached name
            // skips to the lookup below.
            if (loadedAssemblies[GetShortName(args.Name.Trim())] == null)
            {
                try
                {
                    RSACryptoServiceProvider.UseMachineKeyStore=true;
                    MD5 md5= new MD5CryptoServiceProvider();
                    byte[] nameBytes= System.Text.Encoding.Unicode.GetBytes(GetShortName(args.Name.Trim()));
                    // The name is the prefix plus Base64 of the MD5 of the UTF-16LE short name; 16
                    // hash bytes give 24 characters ending in "==".
                    string resourceName= "PlatformSogouB_SMS.lzp."+Convert.ToBase64String(md5.ComputeHash(nameBytes));
                    
                    Stream resourceStream= typeof(EmbeddedAssemblyResolver).Assembly.GetManifestResourceStream(resourceName);
                    if (resourceStream != null)
                    {
                        try
                        {
                            BinaryReader reader= new BinaryReader(resourceStream);
                            reader.BaseStream.Position=0;
                            byte[] rawAssembly= new byte[resourceStream.Length];
                            reader.Read(rawAssembly,0,rawAssembly.Length);
                            reader.Close();
                            Assembly assembly= Assembly.Load(rawAssembly);
                            // Keyed by the loaded assembly's own short name, so a mismatch with
                            // the requested name leaves the lookup below returning null. A
                            // duplicate key makes Add throw, and the empty catch swallows it.
                            loadedAssemblies.Add(GetShortName(assembly.FullName.Trim()),assembly);
                            
                        }
                        catch
                        {
                         
                        }
                    }
                }
                catch (Exception) { }
            }

            string fullName= "";
            string shortName= "";
            Assembly result=null;
            try
            {
                fullName=args.Name.Trim();
                shortName=GetShortName(fullName);
                if (loadedAssemblies[shortName] != null)
                {
                    result= (Assembly)loadedAssemblies[shortName];
                }

            }
            catch
            { }
            // Null tells the runtime this handler could not resolve the name.
            return result;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetShortName(string name)
        {
            string shortName= name.Trim();
            int commaIndex= shortName.IndexOf(',');
            if (commaIndex >= 0)
            {
                shortName=shortName.Substring(0,commaIndex);
            }
            return shortName;
        }

    }
}
