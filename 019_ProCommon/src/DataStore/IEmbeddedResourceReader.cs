/*
 * Opens a named embedded resource of an assembly as a stream.
 */
using System.IO;
using System.Reflection;

namespace Pro.Common.DataStore;

public interface IEmbeddedResourceReader
{
	Stream Read(Assembly assembly, string resourceName);
}
