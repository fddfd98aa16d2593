using System;
using System.Reflection;

namespace Pro.BidSogou.ServicesDeploy
{
    /// <summary>
    /// Version of the running program, sent with every deploy-service request.
    /// </summary>
    public static class VersionsTools
    {
        public static Version AssemblyVersion
        {
            get
            {
                Assembly assembly = Assembly.GetEntryAssembly() ?? typeof(VersionsTools).Assembly;
                return assembly.GetName().Version ?? new Version(1, 0, 0, 0);
            }
        }
    }
}
