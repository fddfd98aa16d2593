/*
 * Holds a three-valued selection state; FALSE is zero, so an unset value reads as FALSE.
 */
namespace MelriRio.Component
{
    public enum ProSelectStatus
    {
        FALSE,
        TRUE,
        NULL

    }
}
