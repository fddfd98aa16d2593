using System.Runtime.CompilerServices;

namespace ShardIndexing
{
	/// <summary>
	/// Nine shard indexes, each starting at -1 rather than the default 0. Volatile gives visibility
	/// across threads without locks, but not atomic updates.
	/// </summary>
	internal class ShardIndexes
	{
		internal volatile int ShardIndex01;
		internal volatile int ShardIndex02;
		internal volatile int ShardIndex03;
		internal volatile int ShardIndex04;
		internal volatile int ShardIndex05;
		internal volatile int ShardIndex06;
		internal volatile int ShardIndex07;
		internal volatile int ShardIndex08;
		internal volatile int ShardIndex09;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ShardIndexes()
		{
			ShardIndex01 = -1;
			ShardIndex02 = -1;
			ShardIndex03 = -1;
			ShardIndex04 = -1;
			ShardIndex05 = -1;
			ShardIndex06 = -1;
			ShardIndex07 = -1;
			ShardIndex08 = -1;
			ShardIndex09 = -1;
		}
	}
}
