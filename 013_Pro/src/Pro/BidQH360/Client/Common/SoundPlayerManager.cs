/*
 * Plays a WAV prompt tone loaded from an application resource; one SoundPlayer is kept in a static
 * field, so the resource stream is opened only on the first successful call, and any failure is
 * logged rather than thrown.
 */
using System;
using System.Media;
using System.Windows;

namespace Pro.BidQH360.Client.Common
{
    public class SoundPlayerManager
    {
        private static SoundPlayer sp = null;

        public static void PlayPromptTone()
        {
            try
            {
                if (sp == null)
                    sp = new SoundPlayer(Application.GetResourceStream(new Uri("Resource/Sound/PromptTone.wav", UriKind.Relative)).Stream);
                // Play returns without waiting for the sound to finish.
                sp.Play();
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("SoundPlayerManager->PlayPromptTone()", ex);
            }
        }
    }
}
