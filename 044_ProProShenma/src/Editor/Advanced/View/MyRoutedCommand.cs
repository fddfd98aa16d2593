/*
 * Wraps a delegate as a WPF command that, when run, calls the delegate with the object captured at
 * construction instead of the command parameter.
 */
using System;
using System.Windows.Input;
using System.Windows;

namespace Pro.ProShenma.Editor.Advanced.View
{
    public class MyRoutedCommand : ICommand
    {
        private Object _sender;
        public Action<object> _exec;
        public MyRoutedCommand(Object sender)
            : this(sender, null)
        {
            _sender = sender;
        }
        public MyRoutedCommand(Object sender, Action<object> e)
        {
            _sender = sender;
            _exec = e;
        }


        #region ICommand Members

        /// <summary>
        /// The command is always enabled, so bound controls are never disabled by it.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// This event is never raised here, since the CanExecute result never changes.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            _exec(_sender);
        }

        #endregion



    }
}
