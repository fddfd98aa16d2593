/*
 * Plays a prompt sound from the application's WAV resource. It creates one shared SoundPlayer on
 * first use and reuses it afterwards.
 */
using System;
using System.IO;

namespace Pro.BidShenma.Client.Common
{
    public class SoundPlayerManager
    {
        static System.Media.SoundPlayer player;
        public static void PlayPromptTone()
        {
            try
            {
                // If loading the resource throws, player stays null and the next call tries again.
                // Errors are only logged.
                if (player == null) player = new System.Media.SoundPlayer(System.Windows.Application.GetResourceStream(new Uri("Resources/PromptTone.wav", UriKind.Relative)).Stream);
                // SoundPlayer.Play plays asynchronously, so the caller is not held while the sound
                // plays.
                player.Play();
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("Play", ex);
            }
        }
    }
}
