/*
 * Shows notices and errors through MessageDialog with fixed captions.
 */
using System;
using MelriRio;

namespace Pro.DeskTopVip
{
    public class MyMessageDialog
    {
        public static void Show(String ErrroMessage)
        {
            MessageDialog.Show(ErrroMessage, "温 馨 提 示");
        }

        public static void Show(String ErrroMessage,MyResultHeader res)
        {
            // With a null result nothing is shown, even when a message is given; an empty message
            // is also silent.
            if (res == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(ErrroMessage))
            {
                MessageDialog.Show(ErrroMessage + "[" + res.Message + ":" + res.Code + "]","错 误 提 示");
            }
        }
    }
}
