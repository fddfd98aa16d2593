namespace Pro.Common.ObjectBinding;

public static class CollectionHelper
{
   /// <summary>
   /// Synchronizes an existing collection to a new expected collection while attempting to reuse existing items based on the supplied equality and move callbacks
   /// </summary>
   /// <param name="source">The new expected list of items</param>
   /// <param name="destination">The current list of items</param>
   /// <param name="equal">Determines whether to reuse a source item to back an expected item</param>
   /// <param name="createAndInsert">Callback to create and insert new items at the current position in the list</param>
   /// <param name="move">Callback to move items in the list</param>
   /// <param name="removeAt">Callback to remove items at the specified indexin the list</param>
   public static void SynchronizeTo<T, K>(this IEnumerable<T> source
                                        , IReadOnlyList<K> destination
                                        , Func<T, K, bool> equal
                                        , Action<T, int> createAndInsert
                                        , Action<int, int> move
                                        , Action<int> removeAt)
   {
      source.SynchronizeTo(
         destination,
         equal,
         (T sourceItem, int index) =>
         {
            createAndInsert(sourceItem, index);
            return true;
         },
         move,
         removeAt);
   }

   /// <summary>
   /// Synchronizes an existing collection to a new expected collection while attempting to reuse existing items based on the supplied equality and move callbacks
   /// </summary>
   /// <param name="source">The new expected list of items</param>
   /// <param name="destination">The current list of items</param>
   /// <param name="equal">Determines whether to reuse a source item to back an expected item</param>
   /// <param name="tryCreateAndInsert">Callback to create and insert new items at the current position in the list</param>
   /// <param name="move">Callback to move items in the list</param>
   /// <param name="removeAt">Callback to remove items at the specified indexin the list</param>
   public static void SynchronizeTo<T, K>(this IEnumerable<T> source
                                        , IReadOnlyList<K> destination
                                        , Func<T, K, bool> equal
                                        , Func<T, int, bool> tryCreateAndInsert
                                        , Action<int, int> move
                                        , Action<int> removeAt)
   {
      int count = 0;
      foreach (var sourceItem in source)
      {
         // The match is searched only from count onward, so items already placed are never reused.
         // A rejected insert does not advance count, so that slot is filled by the next source
         // item.
         if ((FindAndMove(sourceItem, destination, count, equal, move)) || tryCreateAndInsert(sourceItem, count))
         {
            count++;
         }
      }

      // Whatever lies past count matched nothing in source. Removing from the end keeps the lower
      // indices valid. Example: destination [A,B,C], source [C,A] gives move(2,0) then [C,A,B],
      // and then removeAt(2).
      for (int i = destination.Count - 1; i >= count; i--)
      {
         removeAt(i);
      }
   }

   private static bool FindAndMove<TSource, TDestination>(TSource source,
                                                          IReadOnlyList<TDestination> destination,
                                                          int startIndex,
                                                          Func<TSource, TDestination, bool> equal,
                                                          Action<int, int> move)
   {
      // Moving the match to startIndex keeps the list's order in step with source as it is walked.
      for (int i = startIndex; i < destination.Count; i++)
      {
         if (equal(source, destination[i]))
         {
            if (startIndex != i)
            {
               // move must shift the items between the two indices up by one; otherwise later
               // indices no longer match destination.
               move(i, startIndex);
            }

            return true;
         }
      }

      return false;
   }

   public static List<(T Source, K? Destination)> MatchByKey<T, K, TKey>(
       this IEnumerable<T> source,
       IEnumerable<K> destination,
       Func<T, TKey?> sourceKey,
       Func<K, TKey?> destinationKey,
       IEqualityComparer<TKey> comparer)
       where K : class
       where TKey : class
   {
      // Destinations sharing a key are queued so each is matched at most once, in the order they
      // appeared.
      var availableDestinations = new Dictionary<TKey, Queue<K>>(comparer);

      foreach (var value in destination)
      {
         var key = destinationKey(value);

         // Items without a key can never be matched and are left out.
         if (key == null)
         {
            continue;
         }

         if (!availableDestinations.TryGetValue(key, out var values))
         {
            availableDestinations[key] = values = new Queue<K>();
         }

         values.Enqueue(value);
      }

      var result = new List<(T Source, K? Destination)>();

      foreach (var value in source)
      {
         var key = sourceKey(value);

         // A source item gets null when its key is null, unknown or already used up. Every source
         // item appears once in the result, in source order.
         var match = key != null &&
                     availableDestinations.TryGetValue(key, out var values) &&
                     values.TryDequeue(out var destinationValue)
             ? destinationValue
             : null;

         result.Add((value, match));
      }

      return result;
   }
}
