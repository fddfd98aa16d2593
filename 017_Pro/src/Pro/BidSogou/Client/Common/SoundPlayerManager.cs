/*
 * Plays a prompt tone from a WAV file embedded as an application resource. The SoundPlayer is
 * created on first use and reused on later calls, and any failure to load or play is logged rather
 * than thrown.
 */
using System;
using System.Windows;


namespace Pro.BidSogou.Client.Common
{

    /// <summary>
    /// 播放声音
    /// </summary>
    public class SoundPlayerManager
    {
        /// <summary>
        /// 呼叫声音播放器
        /// </summary>
        private static System.Media.SoundPlayer callSoundPlayer;

        /// <summary>
        ///播放提示音。
        /// </summary>
        public static void PlayPromptTone()
        {
            try
            {
                if (callSoundPlayer == null)
                    callSoundPlayer =
                      new System.Media.SoundPlayer(Application.GetResourceStream(new Uri("/CC452_ZGZKAssistantDialerAED35add;component/resources/music/Call_in.wav", UriKind.Relative)).Stream);
                // SoundPlayer.Play is asynchronous, so this returns while the tone plays.
                callSoundPlayer.Play();
            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error("播放提示音异常", ex);
            }
        }
    }
}
