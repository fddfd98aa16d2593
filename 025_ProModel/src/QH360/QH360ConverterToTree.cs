/*
 * Translates QH360 values (navigation edit results, online sync states, enable/pause status and
 * numeric error codes) into the tree's ErrorType, StateType and StatusType values through four
 * independent static switch mappings. Each method starts from a default value, overwrites it when
 * a case matches and returns that default for any input no case covers. No state is shared, so the
 * methods can be called in any order.
 */
using System;
using static Pro.Model.Enum.QH360Enum;
using static Pro.Model.Enum.TreeEnum;

namespace Pro.Model.QH360
{
    public class QH360ConverterToTree
    {
        /// <summary>
        /// 导航栏转换
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static global::Pro.Model.Enum.TreeEnum.ErrorType NavigateEditTypeConverterToTree(NavigateEditType type)
        {
            // Only the Error variants (AddError, DeletedError, EditError) map to Error. Add,
            // Deleted, Edit, None and any value cast from an unlisted number all give None, so the
            // result no longer says which operation was attempted.
            global::Pro.Model.Enum.TreeEnum.ErrorType type1 = global::Pro.Model.Enum.TreeEnum.ErrorType.None;

            switch (type)
            {
                case NavigateEditType.Add:
                    type1 = global::Pro.Model.Enum.TreeEnum.ErrorType.None;
                    break;
                case NavigateEditType.AddError:
                    type1 = global::Pro.Model.Enum.TreeEnum.ErrorType.Error;
                    break;
                case NavigateEditType.Deleted:
                    type1 = global::Pro.Model.Enum.TreeEnum.ErrorType.None;
                    break;
                case NavigateEditType.DeletedError:
                    type1 = global::Pro.Model.Enum.TreeEnum.ErrorType.Error;
                    break;
                case NavigateEditType.Edit:
                    type1 = global::Pro.Model.Enum.TreeEnum.ErrorType.None;
                    break;
                case NavigateEditType.EditError:
                    type1 = global::Pro.Model.Enum.TreeEnum.ErrorType.Error;
                    break;
                case NavigateEditType.None:
                    type1 = global::Pro.Model.Enum.TreeEnum.ErrorType.None;
                    break;
            }

            return type1;
        }

        public static global::Pro.Model.Enum.TreeEnum.StateType OnlineTypeConverterToTree(OnlineType type)
        {
            // Cut variants are folded into plain operations: CutAdd becomes Add and CutDelete
            // becomes Delete, so the tree state cannot tell a cut from a direct add or delete. Any
            // unlisted value returns None.
            global::Pro.Model.Enum.TreeEnum.StateType type1 = global::Pro.Model.Enum.TreeEnum.StateType.None;

            switch (type)
            {
                case OnlineType.Add:
                    type1 = global::Pro.Model.Enum.TreeEnum.StateType.Add;
                    break;
                case OnlineType.Conflict:
                    type1 = global::Pro.Model.Enum.TreeEnum.StateType.Conflict;
                    break;
                case OnlineType.CutAdd:
                    type1 = global::Pro.Model.Enum.TreeEnum.StateType.Add;
                    break;
                case OnlineType.CutDelete:
                    type1 = global::Pro.Model.Enum.TreeEnum.StateType.Delete;
                    break;
                case OnlineType.Default:
                    type1 = global::Pro.Model.Enum.TreeEnum.StateType.Default;
                    break;
                case OnlineType.Delete:
                    type1 = global::Pro.Model.Enum.TreeEnum.StateType.Delete;
                    break;
                case OnlineType.None:
                    type1 = global::Pro.Model.Enum.TreeEnum.StateType.None;
                    break;
                case OnlineType.Update:
                    type1 = global::Pro.Model.Enum.TreeEnum.StateType.Update;
                    break;
            }

            return type1;
        }

        public static global::Pro.Model.Enum.TreeEnum.StatusType StatusConverterToTree(Status type)
        {

            // Status_Enabled is the fallback, so every Status other than pause, including values
            // outside the declared members, is shown as enabled.
            global::Pro.Model.Enum.TreeEnum.StatusType type1 = global::Pro.Model.Enum.TreeEnum.StatusType.Status_Enabled;
            switch (type)
            {
                case Status.enable:
                    type1 = global::Pro.Model.Enum.TreeEnum.StatusType.Status_Enabled;
                    break;
                case Status.pause:
                    type1 = global::Pro.Model.Enum.TreeEnum.StatusType.Status_Pause;
                    break;
            }
            return type1;
        }

        public static global::Pro.Model.Enum.TreeEnum.ErrorType ErrorStateConverterToTree(long error)
        {
            global::Pro.Model.Enum.TreeEnum.ErrorType type1 = global::Pro.Model.Enum.TreeEnum.ErrorType.None;
            // Only zero means no error. Every other code, positive or negative, falls to the
            // default branch: error = 42 gives Error, while error = 0 gives None.
            switch (error)
            {
                case 0:
                    type1 = global::Pro.Model.Enum.TreeEnum.ErrorType.None;
                    break;
                default:
                    type1 = global::Pro.Model.Enum.TreeEnum.ErrorType.Error;
                    break;
            }
            return type1;
        }
    }
}
