/*
 * Reads chapter texts for the named work from ../data/<name>, joins consecutive chapters in
 * batches between a shared opening and closing text, and speaks each batch to a WAV file.
 * Positional arguments that are missing or unparsable keep their defaults. Elapsed time prints
 * after the last batch.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Speech.Synthesis;

namespace PELDARIA
{
  class Program
  {
    static void Main(string[] args)
    {
      var name    = "";
      var start   = 1;
      var end     = 10000;
      var divider = 10;
      // Arguments are read in order, so a missing one throws there and leaves it and every later
      // value at its default; with no name, usage prints instead.
      try
      {
        name    = args[0];
        start   = int.TryParse(args[1], out var startArg) ? startArg : start;
        end     = int.TryParse(args[2], out var endArg) ? endArg : end;
        divider = int.TryParse(args[3], out var dividerArg) ? dividerArg : divider;
      }
      catch (Exception) { }
      if (name == "")
        Console.Write("pls run: PELDARIA.exe name [start=1, end=10000, step=10]");
      else
      {
        var stopwatch = Stopwatch.StartNew();

        var pathOutput = string.Format("../data/{0}", name);
        var headTxt    = File.ReadAllText(pathOutput + "/start.txt");
        var tailTxt    = File.ReadAllText(pathOutput + "/end.txt");
        for (var s = start; s <= end; s += divider)
        {
          // The last batch is clipped to end: with start 1, end 25 and divider 10, batches are
          // 1–10, 11–20 and 21–25.
          var e    = s + divider - 1 < end ? s + divider - 1 : end;
          var text = headTxt;
          for (var j = s; j <= e; j++)
          {
            var title = File.ReadAllText(pathOutput +
                          string.Format("/chuong-{0}.title", j));
            var cTxt  = File.ReadAllText(pathOutput + 
                          string.Format("/chuong-{0}.txt", j));
            text += title + cTxt;
          }
          text += tailTxt;
          using (SpeechSynthesizer synthesizer = new SpeechSynthesizer())
          {
            // The folder must exist before the synthesizer opens its wave file inside it.
            Directory.CreateDirectory(pathOutput + string.Format("/chuong-{0}-{1}", s, e));
            synthesizer.SelectVoice("Microsoft An");
            synthesizer.Rate = -2;
            synthesizer.SetOutputToWaveFile(pathOutput +
              string.Format("/chuong-{0}-{1}/full.wav", s, e));
            synthesizer.Speak(text);
          }
          Console.Write("DONE " + string.Format("chuong-{0}-{1}", s, e));
        }
        stopwatch.Stop();

        Console.WriteLine("Run with " + stopwatch.ElapsedMilliseconds + " .. ms");
        Console.WriteLine("Press any key to exit...");
        Console.ReadKey();
      }
    }
  }
}
