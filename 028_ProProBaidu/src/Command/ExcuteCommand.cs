/*
 * Wraps a delegate pair as a WPF ICommand. Execute passes its parameter straight to the stored
 * action, and CanExecute runs the optional predicate. CanExecuteChanged forwards handlers to
 * CommandManager.RequerySuggested, so WPF re-queries CanExecute when the CommandManager suggests
 * it; this class never raises the event itself.
 */
using System;
using System.Windows.Input;

namespace Pro.ProBaidu.Command
{
    /// <summary>
    /// 按钮命令
    /// </summary>
    public class ExcuteCommand : ICommand
    {
        #region 构造函数
        public Action<Object> _exec;
        public Predicate<Object> _canEx;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="exec">执行方法</param>
        public ExcuteCommand(Action<Object> exec) :
            this(null, exec)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="exec">执行方法</param>
        /// <param name="canEx">检查方法</param>
        public ExcuteCommand(Predicate<Object> canEx, Action<Object> exec)
        {
            this._canEx = canEx;
            this._exec = exec;
        }
        #endregion

        #region ICommand 成员
        /// <summary>
        /// CanExecute
        /// </summary>
        public bool CanExecute(object parameter)
        {
            // A null predicate, as the one-argument constructor leaves it, means the command can
            // always execute.
            return _canEx == null || _canEx(parameter);
        }

        /// <summary>
        /// CanExecuteChanged
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        /// <summary>
        /// Execute
        /// </summary>
        public void Execute(object parameter)
        {
            // There is no null check, so a command built with a null action throws
            // NullReferenceException here.
            _exec(parameter);
        }
        #endregion
    }
}
