/*
 * Loads settings either by number or from a source config file, then writes them to the target;
 * any nonzero load result becomes the exit code.
 */
using System;

namespace Settings
{
  static class Program
  {
    // Settings.exe SOURCE TARGET
    // SOURCE:設定番号(1～5)または設定ファイルのパス名  TARGET:書き込む設定ファイルのパス名
    [STAThread]
    static int Main(string[] args)
    {
      if (args.Length != 2)
      {
        Console.Error.WriteLine("usage: Settings.exe (1-5|SOURCE.config) TARGET.config");
        return 1;
      }
      VCSSettings settings = new VCSSettings();
      int nRes = int.TryParse(args[0], out int nSettingNo) ? settings.LoadFrom(nSettingNo) : settings.LoadFrom(args[0]);
      // Saves only when loading returned 0.
      return nRes != 0 ? nRes : settings.SaveToFile(args[1]);
    }
  }
}
