/*
 * Returns the named manifest resource stream from the given assembly, left open for the caller.
 */
using System.IO;
using System.Reflection;

#nullable disable
namespace Pro.Common.DataStore
{
  public class EmbeddedResourceReader : IEmbeddedResourceReader
  {
    public Stream Read(Assembly assembly, string resourceName)
    {
      return assembly.GetManifestResourceStream(resourceName);
    }
  }
}
