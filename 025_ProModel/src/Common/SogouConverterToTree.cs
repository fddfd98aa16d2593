/*
 * Translates Sogou-side edit, online and pause enum values, plus numeric error codes, into the
 * TreeEnum error, state and status values. Each static method switches on its single input and
 * returns the matching TreeEnum value, falling back to an initial default when no case matches.
 * The methods share no state and can be called in any order.
 */
using Pro.Model.Enum; 
using System.Runtime.CompilerServices; 
namespace Pro.Model.Common 
{ 
public class SogouConverterToTree 
{


[MethodImpl(MethodImplOptions.NoInlining)]
public static TreeEnum.ErrorType NavigateEditTypeConverterToTree(SogouEnum.NavigateEditType type)
{
// Only the three error variants produce Error, so any value outside the listed cases keeps this
// None.
TreeEnum.ErrorType eastatus = TreeEnum.ErrorType.None;
switch (type)
{
case SogouEnum.NavigateEditType.Add:
eastatus = TreeEnum.ErrorType.None;
break;
case SogouEnum.NavigateEditType.AddError:
eastatus = TreeEnum.ErrorType.Error;
break;
case SogouEnum.NavigateEditType.Deleted:
eastatus = TreeEnum.ErrorType.None;
break;
case SogouEnum.NavigateEditType.DeletedError:
eastatus = TreeEnum.ErrorType.Error;
break;
case SogouEnum.NavigateEditType.Edit:
eastatus = TreeEnum.ErrorType.None;
break;
case SogouEnum.NavigateEditType.EditError:
eastatus = TreeEnum.ErrorType.Error;
break;
case SogouEnum.NavigateEditType.None:
eastatus = TreeEnum.ErrorType.None;
break;
default:
break;
}
return eastatus;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public static TreeEnum.StateType OnlineTypeConverterToTree(SogouEnum.OnlineType type)
{
// Values outside the listed cases fall through default and return None.
TreeEnum.StateType assetstatus = TreeEnum.StateType.None;
switch (type)
{
case SogouEnum.OnlineType.Add:
assetstatus = TreeEnum.StateType.Add;
break;
case SogouEnum.OnlineType.Conflict:
assetstatus = TreeEnum.StateType.Conflict;
break;
// Cut variants lose their cut distinction: CutAdd reports as Add and CutDelete as Delete.
case SogouEnum.OnlineType.CutAdd:
assetstatus = TreeEnum.StateType.Add;
break;
case SogouEnum.OnlineType.CutDelete:
assetstatus = TreeEnum.StateType.Delete;
break;
case SogouEnum.OnlineType.Default:
assetstatus = TreeEnum.StateType.Default;
break;
case SogouEnum.OnlineType.Delete:
assetstatus = TreeEnum.StateType.Delete;
break;
case SogouEnum.OnlineType.None:
assetstatus = TreeEnum.StateType.None;
break;
case SogouEnum.OnlineType.Update:
assetstatus = TreeEnum.StateType.Update;
break;
default:
break;
}
return assetstatus;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public static TreeEnum.StatusType StatusConverterToTree(SogouEnum.PauseState type)
{
// Only Pause changes this, so CancelPause and any other value yield Status_Enabled.
TreeEnum.StatusType assetstatus = TreeEnum.StatusType.Status_Enabled;
switch (type)
{
case SogouEnum.PauseState.CancelPause:
assetstatus = TreeEnum.StatusType.Status_Enabled;
break;
case SogouEnum.PauseState.Pause:
assetstatus = TreeEnum.StatusType.Status_Pause;
break;
default:
break;
}
return assetstatus;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public static TreeEnum.ErrorType ErrorStateConverterToTree(long error)
{
TreeEnum.ErrorType eastatus = TreeEnum.ErrorType.None;
// Zero alone means no error; any other code, negative or positive (for example -1 or 5), maps to
// Error.
switch (error)
{
case 0:
eastatus = TreeEnum.ErrorType.None;
break;
default:
eastatus = TreeEnum.ErrorType.Error;
break;
}
return eastatus;
}
}


}
