using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;

namespace Pro.Common.Utility
{
    /// <summary>
    /// Keyboard input helper for hold and double press handling.
    /// </summary>
    public class KeyboardInputHelper
    {
        private const double HeldDownThresholdInMs = 100;

        private const double DoublePressThresholdInMs = 300;

        /// <summary>
        /// Keys that are currently being paid attention to
        /// </summary>
        private Key[] _registeredKeys;

        /// <summary>
        /// Keys that are on a timer mapped to that timer
        /// </summary>
        private Dictionary<Key, System.Timers.Timer> _keyTimers = new Dictionary<Key, System.Timers.Timer>();

        /// <summary>
        /// Mapping from a recorded key press to the time it was pressed
        /// </summary>
        private Dictionary<Key, DateTime> _keyHistory = new Dictionary<Key, DateTime>();

        /// <summary>
        /// Event for double pressed key.
        /// </summary>
        public event EventHandler<KeyEventArgs> OnKeyDoublePressed;

        /// <summary>
        /// Event for held down.
        /// </summary>
        public event EventHandler<KeyEventArgs> OnKeyHeldDown;

        /// <summary>
        /// Event for key being released.
        /// </summary>
        public event EventHandler<KeyEventArgs> OnKeyReleased;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="registeredKeys"></param>
        public KeyboardInputHelper(Key[] registeredKeys)
        {
            _registeredKeys = registeredKeys;
        }

        /// <summary>
        /// To be called for the OnKeyDown on the user control/view. This must be manual as WPF events can't simply be propagated.
        /// </summary>
        /// <param name="e"></param>
        public void OnKeyDown(KeyEventArgs e)
        {
            CheckOnKeyEvent(e);
        }

        /// <summary>
        /// To be called for the OnKeyUp on the user control/view. This must be manual as WPF events can't simply be propagated.
        /// </summary>
        /// <param name="e"></param>
        public void OnKeyUp(KeyEventArgs e)
        {
            CheckOnKeyEvent(e);
        }

        /// <summary>
        /// Used for both the keydown and key up. The method is to split up the events.
        /// </summary>
        /// <param name="e"></param>
        private void CheckOnKeyEvent(KeyEventArgs e)
        {
            // If the key was pressed and it was up and one of the registered keys. Aka its a new click
            if (_registeredKeys != null && _registeredKeys.Contains(e.Key))
            {
                // Auto-repeat key downs are skipped, so holding a key neither restarts the timer
                // nor counts as a double press.
                if (e.IsDown && !e.IsRepeat)
                {
                    DateTime now = DateTime.Now;
                    // If we cached this key, check whether the previous press was recent enough to count as a double press
                    if (_keyHistory.TryGetValue(e.Key, out DateTime lastTime))
                    {
                        // The entry is rewritten below, so each press is compared only with the
                        // one just before it. Three quick presses raise double press twice.
                        _keyHistory.Remove(e.Key);
                        // Stop the held down timer since its no longer needed  we already know double pressed or held down
                        _keyTimers[e.Key].Stop();
                        _keyTimers[e.Key].Close();
                        // Presses at 0 ms and 250 ms count as a double press; presses at 0 ms and
                        // 350 ms do not.
                        if ((now - lastTime).TotalMilliseconds <= DoublePressThresholdInMs)
                        {
                            OnKeyDoublePressed?.Invoke(this, e);
                        }
                    }

                    // Otherwise the key was not held down yet or it was held down so we need to settup the double pressed check and also held down check
                    _keyHistory[e.Key] = now;

                    // Make a timer and start it to see if that key was held down
                    _keyTimers[e.Key] = new System.Timers.Timer();
                    _keyTimers[e.Key].Interval = HeldDownThresholdInMs;
                    _keyTimers[e.Key].AutoReset = false;
                    // Triggered if threshold amount has passed
                    _keyTimers[e.Key].Elapsed += (object o, System.Timers.ElapsedEventArgs k) =>
                    {
                        // Elapsed runs on a thread-pool thread because no SynchronizingObject is
                        // set, so handlers must go through the Dispatcher to touch the UI. The
                        // lambda raises the event with this press's args.
                        OnKeyHeldDown?.Invoke(this, e);
                    };
                    _keyTimers[e.Key].Start();
                }
                else if (e.IsUp)
                {
                    if (_keyTimers.TryGetValue(e.Key, out System.Timers.Timer timer))
                    {
                        // A release within 100 ms stops the one-shot timer first, so held down is
                        // never raised for a short tap.
                        timer.Stop();
                    }
                    // Raised on every release of a watched key, even after a hold or double press.
                    OnKeyReleased?.Invoke(this, e);
                }
            }
        }
    }
}
