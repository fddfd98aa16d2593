/*
 * Produces identifier strings by formatting a new Guid and removing every occurrence of a string
 * fetched from Messages by index, all under one lock shared by every caller.
 */
using System;
using System.Runtime.CompilerServices;

namespace IdGeneration
{
	internal class IdGenerator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string CreateId()
		{
			object obj = IdGenerator.syncRoot;
			string result;
			lock (obj)
			{
				result = Guid.NewGuid().ToString().Replace(IMHbNLJ4QR1sjNQZfe.Messages.ygfESYh38R(0), string.Empty);
			}
			return result;
		}

		private static object syncRoot = IMHbNLJ4QR1sjNQZfe.Messages.ygfESYh38R(5632);
	}
}
