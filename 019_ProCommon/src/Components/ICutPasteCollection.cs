/*
 * Collections that accept cut items and paste items at a given index.
 */
using System.Collections.Generic;

namespace Pro.Common.Components;

public interface ICutCollection<in T>
{
	void CutFrom(IEnumerable<T> items);
}

public interface ICutPasteCollection<in T> : ICutCollection<T>
{
	void PasteInto(IEnumerable<T> items, int index);
}
