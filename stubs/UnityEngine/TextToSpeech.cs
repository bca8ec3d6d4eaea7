// Stand-in for the TextSpeech plug-in's TextToSpeech: the phone's speech engine is a device, so it
// prints what it is asked to speak, with the language and rate last set.
using System;

namespace TextSpeech
{
    public class TextToSpeech
    {
        private static TextToSpeech instance;
        private string language = "en-US";
        private float pitch = 1f, rate = 1f;

        public static TextToSpeech Instance => instance ??= new TextToSpeech();

        public void Setting(string language, float pitch, float rate)
        {
            this.language = language;
            this.pitch = pitch;
            this.rate = rate;
        }

        public void StartSpeak(string message) => Console.WriteLine($"[TextToSpeech {language} pitch {pitch} rate {rate}] {message}");
    }
}
