// Stand-in for System.Speech's SpeechSynthesizer (a speech device), which Mono does not have.
// It holds the members CalriZa calls; speaking is silent.
namespace System.Speech.Synthesis
{
    public class SpeechSynthesizer : IDisposable
    {
        public int Volume { get; set; } = 100;

        public int Rate { get; set; }

        public void SpeakAsync(string textToSpeak)
        {
        }

        public void Dispose()
        {
        }
    }
}
