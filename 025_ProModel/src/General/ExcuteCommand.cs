using System;

namespace Pro.Model.General
{
    /// <summary>
    /// A command that runs an action: the account check's command under the desktop program's
    /// name.
    /// </summary>
    public class ExcuteCommand : Pro.GallaLor.Command.ExcuteCommand
    {
        public ExcuteCommand(Action<Object> exec) : base(exec)
        {
        }

        public ExcuteCommand(Predicate<Object> canEx, Action<Object> exec) : base(canEx, exec)
        {
        }
    }
}
