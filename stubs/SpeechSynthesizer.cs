// A stand-in for System.Speech's SpeechSynthesizer, which speaks on Windows alone: it has only
// the members Program calls, and hands the speaking to espeak-ng (apt-get install espeak-ng).
using System.Diagnostics;
using System.Text;

namespace System.Speech.Synthesis
{
  public class SpeechSynthesizer : IDisposable
  {
    string waveFile;

    /// <summary>From -10 (slowest) through 0 (normal) to 10 (fastest).</summary>
    public int Rate { get; set; }

    /// <summary>
    /// The one voice here is the Vietnamese "Microsoft An", spoken by espeak-ng's vi; any other
    /// name is a voice that is not installed.
    /// </summary>
    public void SelectVoice(string name)
    {
      if (name != "Microsoft An")
        throw new ArgumentException("Voice not installed: " + name, "name");
    }

    public void SetOutputToWaveFile(string path)
    {
      waveFile = path;
    }

    public void Speak(string textToSpeak)
    {
      // Rate 0 is espeak-ng's default of 175 words a minute; each step of 10 doubles or halves it.
      var wordsPerMinute = (int)(175 * Math.Pow(2, Rate / 10.0));
      var startInfo      = new ProcessStartInfo("espeak-ng")
      {
        ArgumentList          = { "-b", "1", "-v", "vi", "-s", wordsPerMinute.ToString(),
                                  "-w", waveFile },
        RedirectStandardInput = true,
        StandardInputEncoding = new UTF8Encoding(false),
      };
      using (var espeak = Process.Start(startInfo))
      {
        espeak.StandardInput.Write(textToSpeak);
        espeak.StandardInput.Close();
        espeak.WaitForExit();
      }
    }

    public void Dispose() { }
  }
}
