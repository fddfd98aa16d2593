/*
 * Wraps an execute delegate and an optional can-execute predicate as an ICommand for bindings;
 * with no predicate, the command is always enabled.
 */
using System;
using System.Windows.Input;

namespace Pro.GallaLor.Command
{
    public class ExcuteCommand : ICommand
    {
        // Action 泛型委托
        // Predicate 泛型谓词
        public Action<Object> _exec;
        public Predicate<Object> _canEx;

        public ExcuteCommand(Action<Object> exec)
            : this(null, exec)
        {
        }
        public ExcuteCommand(Predicate<Object> canEx, Action<Object> exec)
        {
            _canEx = canEx;
            _exec = exec;
        }
        // 是否可执行
        public bool CanExecute(object parameter)
        {
            if (_canEx == null)
                return true;
            else
                return _canEx(parameter);
        }
        // 当CanExecute的值发生变化时，告诉Command对象，CanExecuteChanged必须被激发
        public event EventHandler CanExecuteChanged
        {
            // Handlers are forwarded to CommandManager.RequerySuggested, so WPF re-queries
            // CanExecute after its own input events instead of this class raising the event.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
        public void Execute(object parameter)
        {
            _exec(parameter);
        }
    }
}
