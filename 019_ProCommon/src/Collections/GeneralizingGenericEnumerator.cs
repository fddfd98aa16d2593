/*
 * Exposes an enumerator of a concrete item type as an enumerator of one of its base types by
 * passing MoveNext, Reset and Current straight through to the wrapped enumerator. The Disposable
 * attribute names _input.
 */
using System.Collections;
using Pro.Common.SourceGenerator.Attributes;

namespace Pro.Common.Collections;

[Disposable(nameof(_input))]
public partial class GeneralizingGenericEnumerator<TConcrete, TGeneral>(IEnumerator<TConcrete> input)
    : IEnumerator<TGeneral>
    where TConcrete : TGeneral
{
    private readonly IEnumerator<TConcrete> _input = input;

    public TGeneral Current => (TGeneral)(object)_input.Current!;

    object? IEnumerator.Current => ((IEnumerator)_input).Current;

    public bool MoveNext() => _input.MoveNext();

    public void Reset() => _input.Reset();
}
