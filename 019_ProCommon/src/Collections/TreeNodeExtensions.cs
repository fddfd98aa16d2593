/*
 * Walks node trees depth-first, each parent before its children, and builds search on that walk:
 * Search gathers matching nodes into a list in visit order, and Flatten gathers all of them.
 */
using Pro.Common.Components;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Pro.Common.Collections;

[ExcludeFromCodeCoverage]
public static class TreeNodeExtensions {
    public static void Iterate<T>(this IEnumerable<T> nodes, Predicate<T> predicate, Action<T, int> callback,
        int depth = 1) where T : ITreeNode<T>, IIdentifiable {
        foreach (var playlist in nodes) {
            // A null predicate matches every node, and a node that fails the predicate still has
            // its children walked.
            if (predicate?.Invoke(playlist) ?? true) {
                callback.Invoke(playlist, depth);
            }

            if (playlist.Children is { } && playlist.Children.Any()) {
                // Children get depth + 1, so top-level nodes report 1 and their children 2.
                Iterate(playlist.Children, predicate, callback, depth + 1);
            }
        }
    }

    public static IEnumerable<T> Flatten<T>(this IEnumerable<T> nodes) where T : ITreeNode<T>, IIdentifiable {
        return nodes.Search(null);
    }

    public static IEnumerable<T> Search<T>(this IEnumerable<T> nodes, Predicate<T>? predicate) where T : ITreeNode<T>, IIdentifiable {
        var found = new List<T>();
        nodes.Iterate(predicate, (playlist, _) => { found.Add(playlist); }, 1);

        return found;
    }
}
