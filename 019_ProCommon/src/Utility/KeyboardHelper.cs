/*
 * Keyboard helpers that check whether any of the given modifiers is held and whether a key is
 * Ctrl, Shift or Alt.
 */
using System.Linq;
using System.Windows.Input;

namespace Pro.Common.Utility;

public static class KeyboardHelper
{
	public static bool IsModifierPressed(params ModifierKeys[] keys) =>
		keys.Any(k => Keyboard.Modifiers.HasFlag(k));

	public static bool IsModifierKey(this Key key) =>
		key is Key.LeftCtrl or Key.RightCtrl or
			Key.LeftShift or Key.RightShift or
			Key.LeftAlt or Key.RightAlt;
}
