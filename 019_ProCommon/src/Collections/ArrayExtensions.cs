/*
 * Provides array helpers: index lookup, wrapping a single item in an array, and visiting every
 * index of an array of any rank. ForEach hands each index tuple to the callback, and a private
 * walker advances that tuple like an odometer with the first dimension changing fastest.
 */
namespace Pro.Common.Collections
{
	public static class ArrayExtensions
	{
		public static int IndexOf<T>(this T[] array, T value) => Array.IndexOf(array, value);

		public static T[] MakeArray<T>(this T item)
		{
			return [item];
		}

		public static void ForEach(this Array source, Action<Array, int[]> action)
		{
			// Any zero-length dimension makes the array empty; without this check the callback
			// would still run once with all-zero indices.
			if (source.LongLength == 0)
			{
				return;
			}

			var walker = new ArrayWalker(source);
			do
			{
				// The same Position array is reused and changed by each Step, so a callback that
				// keeps it must copy it.
				action(source, walker.Position);
			} while (walker.Step());
		}

		private sealed class ArrayWalker
		{
			private readonly int[] _maxLengths;

			public ArrayWalker(Array array)
			{
				_maxLengths = new int[array.Rank];
				for (int i = 0; i < array.Rank; ++i)
				{
					_maxLengths[i] = array.GetLength(i) - 1;
				}

				Position = new int[array.Rank];
			}

			public int[] Position { get; set; }

			public bool Step()
			{
				for (int i = 0; i < Position.Length; ++i)
				{
					// For a 2x3 array the maxima are {1,2}, so {1,0} steps to {0,1}, and {1,2}
					// ends the walk.
					if (Position[i] < _maxLengths[i])
					{
						Position[i]++;
						for (int j = 0; j < i; j++)
						{
							Position[j] = 0;
						}

						return true;
					}
				}

				return false;
			}
		}

	}
}
