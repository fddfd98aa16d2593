/*
 * Lists mouse and key states for checkbox and grid; None, being zero, is the default value.
 */
namespace MelriRio.Component
{
    public enum ProMouseStatus
    {
        None,
        CheckBoxDown,
        GridDown,
        CheckBoxUp,
        GridUp,
        Select,
        KeyUp
    }
}
