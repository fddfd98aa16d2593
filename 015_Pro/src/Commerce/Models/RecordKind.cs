/*
 * Names two record kinds numbered from 1, so zero matches neither.
 */
namespace Commerce.Models{
internal enum RecordKind{Conv=1,Customer=2}
}
