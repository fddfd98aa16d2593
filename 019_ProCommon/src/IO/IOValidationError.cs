/*
 * Kinds of name validation failure; None is zero, the default for an unset value.
 */
namespace Pro.Common.IO;

public enum IOValidationError
{
    None,
    Exists,
    TooLong,
    InvalidCharacters,
    ReservedWord,
    Empty,
    InvalidEnding
}
