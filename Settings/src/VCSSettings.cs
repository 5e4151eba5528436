/*
 * Holds the application's settings as strings, with defaults in the property initializers, and
 * moves them between these properties and the first section of the applicationSettings group in an
 * exe-style config file. LoadFrom(string) reads such a file, LoadFrom(int) resets everything to
 * the defaults and then applies one of five built-in presets, and SaveToFile writes the properties
 * back. SaveToFile first creates the file from an embedded resource if it does not exist. No value
 * is parsed or checked here: flags such as "True" and numbers such as "10" stay text. Callers get
 * integer result codes, and loading also shows message boxes.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using System.Xml;


namespace Settings
{
  class VCSSettings
  {
    /// <summary>
    /// Each initializer is the fallback value that LoadFrom(int) copies from a fresh instance and
    /// that LoadFrom(string) keeps for any optional key the file lacks.
    /// </summary>
    public string Edge { get; set; } = "Left,Top,Bottom,Right";
    public string EdgeWidth { get; set; } = "10";
    public string SideMode { get; set; } = "False";
    public string WrapAround { get; set; } = "True";
    public string NoChangeCorner { get; set; } = "100";
    public string Tilt { get; set; } = "True";
    public string RepeatLimit { get; set; } = "500";
    public string DispDuration { get; set; } = "1000";
    public string Wheel { get; set; } = "Forward";
    public string Number { get; set; } = "True";
    public string DateTime { get; set; } = "False";
    public string DateTimeFormat { get; set; } = "MM/dd HH:mm";
    public string FontFamily { get; set; } = "Source Sans Pro Semibold";
    public string FontSize { get; set; } = "100";
    public string FontColor { get; set; } = "Lime";
    public string FontBorder { get; set; } = "2";
    public string PosX { get; set; } = "0";
    public string PosY { get; set; } = "0";
    public string Sound { get; set; } = "True";
    public string SoundFile { get; set; } = "switch.wav";
    public string SoundVolume { get; set; } = "50";
    public string UseApi { get; set; } = "False";

    // 指定パスから設定情報を読み込み
    // ConfigName:設定ファイルのパス名
    // 戻値:エラー情報(0:成功 1:読み出し失敗 2:設定形式不適合)
    public int LoadFrom(string ConfigName)
    {
      // A missing file leaves every property as it was, so the caller keeps the current values or
      // the defaults.
      if (!File.Exists(ConfigName))
      {
        MessageBox.Show(string.Format("設定ファイルが読み込めませんでした。\r\n({0})\r\n初期値を読み込みました。", Path.GetFileName(ConfigName)), "ワーニング", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return 1;
      }
      
      // Mapping the path as an exe config file lets any file be opened, not only the running
      // program's own config.
      ExeConfigurationFileMap configFile = new ExeConfigurationFileMap { ExeConfigFilename = ConfigName };
      Configuration config = ConfigurationManager.OpenMappedExeConfiguration(configFile, ConfigurationUserLevel.None);

      // Takes the first section of the applicationSettings group as the settings section. A file
      // without that group ends the load with 2.
      SettingElementCollection appSettings;
      try
      {
        // If the group is absent or its first section is not a ClientSettingsSection, `as` yields
        // null and reading .Settings throws. A missing key makes Get return null and .Value
        // throws. Both cases land in the catch and return 2. Properties assigned before the
        // failing key keep their new values.
        appSettings = (config.SectionGroups["applicationSettings"].Sections[0] as ClientSettingsSection).Settings;
        Edge            = appSettings.Get("Edge").Value.ValueXml.InnerText;
        EdgeWidth       = appSettings.Get("EdgeWidth").Value.ValueXml.InnerText;
        SideMode        = appSettings.Get("SideMode").Value.ValueXml.InnerText;
        WrapAround      = appSettings.Get("WrapAround").Value.ValueXml.InnerText;
        NoChangeCorner  = appSettings.Get("NoChangeCorner").Value.ValueXml.InnerText;
        Tilt            = appSettings.Get("Tilt").Value.ValueXml.InnerText;
        RepeatLimit     = appSettings.Get("RepeatLimit").Value.ValueXml.InnerText;
        DispDuration    = appSettings.Get("DispDuration").Value.ValueXml.InnerText;
        Wheel           = appSettings.Get("Wheel").Value.ValueXml.InnerText;
        Number          = appSettings.Get("Number").Value.ValueXml.InnerText;
        FontFamily      = appSettings.Get("FontFamily").Value.ValueXml.InnerText;
        FontSize        = appSettings.Get("FontSize").Value.ValueXml.InnerText;
        FontColor       = appSettings.Get("FontColor").Value.ValueXml.InnerText;
        FontBorder      = appSettings.Get("FontBorder").Value.ValueXml.InnerText;
        PosX            = appSettings.Get("PosX").Value.ValueXml.InnerText;
        PosY            = appSettings.Get("PosY").Value.ValueXml.InnerText;
        Sound           = appSettings.Get("Sound").Value.ValueXml.InnerText;
        SoundFile       = appSettings.Get("SoundFile").Value.ValueXml.InnerText;
      }
      catch
      {
        MessageBox.Show(string.Format("設定ファイルの形式が正しくありません。\r\n({0})", Path.GetFileName(ConfigName)), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return 2;
      }
      // These four keys are read separately so that a file lacking them still loads with result 0.
      // They are read in order: if DateTime is absent, the exception also skips DateTimeFormat,
      // SoundVolume and UseApi, and all four keep their previous values.
      try
      {
        DateTime = appSettings.Get("DateTime").Value.ValueXml.InnerText;
        DateTimeFormat = appSettings.Get("DateTimeFormat").Value.ValueXml.InnerText;
        SoundVolume = appSettings.Get("SoundVolume").Value.ValueXml.InnerText;

        UseApi          = appSettings.Get("UseApi").Value.ValueXml.InnerText;
      }
      catch{}
      return 0;
    }

    // 番号指定で設定情報を読み込み
    // nSettingNo:設定種類（1～5）
    // 戻値:エラー情報(0:成功 1:番号異常)
    public int LoadFrom(int nSettingNo)
    {
      // An out-of-range number returns before any property is touched.
      if (nSettingNo < 1 || 5 < nSettingNo)
        return 1;

      // Copying from a new instance resets every property to its initializer value, so a preset
      // never carries over values from an earlier load.
      VCSSettings s = new VCSSettings();
      Edge            = s.Edge;
      EdgeWidth       = s.EdgeWidth;
      SideMode        = s.SideMode;
      WrapAround      = s.WrapAround;
      NoChangeCorner  = s.NoChangeCorner;
      Tilt            = s.Tilt;
      RepeatLimit       = s.RepeatLimit;
      DispDuration       = s.DispDuration;
      Wheel           = s.Wheel;
      Number          = s.Number;
      DateTime        = s.DateTime;
      DateTimeFormat        = s.DateTimeFormat;
      FontFamily       = s.FontFamily;
      FontSize          = s.FontSize;
      FontColor         = s.FontColor;
      FontBorder     = s.FontBorder;
      PosX            = s.PosX;
      PosY            = s.PosY;
      Sound           = s.Sound;
      SoundFile       = s.SoundFile;
      SoundVolume     = s.SoundVolume;
      UseApi          = s.UseApi;

      // Preset 1 is the plain defaults.
      if (nSettingNo == 1)
      {
      }
      if (nSettingNo == 2)
      {
        NoChangeCorner    = "200";
        SideMode          = "NoWheel";
        FontSize           = "600";
        FontBorder      = "8";
      }
      if (nSettingNo == 3)
      {
        // For example, preset 3 gives EdgeWidth "100", NoChangeCorner "0", SideMode "Tablet",
        // FontSize "600" and FontBorder "8". All other properties, such as Edge
        // "Left,Top,Bottom,Right", stay at their defaults.
        EdgeWidth       = "100";
        NoChangeCorner  = "0";
        SideMode        = "Tablet";
        FontSize           = "600";
        FontBorder      = "8";
      }
      if (nSettingNo == 4)
      {
        NoChangeCorner  = "200";
        Number          = "False";
        FontColor         = "MediumSpringGreen";
        DispDuration       = "800";
      }
      if (nSettingNo == 5)
      {
        // Preset 5 is the only preset that changes Edge and Tilt.
        Edge            = "none";
        NoChangeCorner  = "200";
        Tilt            = "False";
        FontSize           = "600";
        FontBorder      = "8";
      }
      return 0;
    }

    // 指定パスの設定ファイルに設定情報を保存
    // ConfigName:設定ファイルのパス名
    // 戻値:エラー情報(0:成功 -1:失敗)
    public int SaveToFile(string ConfigName)
    {
      // Any exception anywhere below, including file creation, a missing section or a missing
      // required key, turns into -1.
      int nRes = 0;
      try
      {
        // The embedded resource bytes become the new file's content, and the configuration API
        // then opens that file. An existing file is never overwritten here, so its other content
        // survives the save.
        if (!File.Exists(ConfigName))
        {
          using (FileStream fs = new FileStream(ConfigName, FileMode.Create, FileAccess.Write))
          {
            byte[] byteData = Settings.Properties.Resources.VDSwitcher_exe;
            fs.Write(byteData, 0, byteData.Length);
          }
        }
        ExeConfigurationFileMap configFile = new ExeConfigurationFileMap { ExeConfigFilename = ConfigName };

        Configuration config = ConfigurationManager.OpenMappedExeConfiguration(configFile, ConfigurationUserLevel.None);

        // This is the same lookup LoadFrom uses. Keys other than the four handled below must
        // already exist, or Get returns null and the assignment throws.
        SettingElementCollection appSettings = (config.SectionGroups["applicationSettings"].Sections[0] as ClientSettingsSection).Settings;
        appSettings.Get("Edge").Value.ValueXml.InnerText = Edge;
        appSettings.Get("EdgeWidth").Value.ValueXml.InnerText = EdgeWidth;
        appSettings.Get("SideMode").Value.ValueXml.InnerText = SideMode;
        appSettings.Get("WrapAround").Value.ValueXml.InnerText = WrapAround;
        appSettings.Get("NoChangeCorner").Value.ValueXml.InnerText = NoChangeCorner;
        appSettings.Get("Tilt").Value.ValueXml.InnerText = Tilt;
        appSettings.Get("RepeatLimit").Value.ValueXml.InnerText = RepeatLimit;
        appSettings.Get("DispDuration").Value.ValueXml.InnerText = DispDuration;
        appSettings.Get("Wheel").Value.ValueXml.InnerText = Wheel;
        appSettings.Get("Number").Value.ValueXml.InnerText = Number;
        // DateTime, DateTimeFormat, SoundVolume and UseApi are added when absent, so a file that
        // lacks them gains them on save instead of failing.
        if (appSettings.Get("DateTime") == null)
        {
          var setting = new SettingElement("DateTime", SettingsSerializeAs.String);
          setting.Value = new SettingValueElement();
          // The value node has to be an XmlElement named "value", matching the element the other
          // settings already carry.
          setting.Value.ValueXml = new XmlDocument().CreateElement("value");
          setting.Value.ValueXml.InnerText = DateTime;
          appSettings.Add(setting);
          
        }
        else
          appSettings.Get("DateTime").Value.ValueXml.InnerText = DateTime;

        if (appSettings.Get("DateTimeFormat") == null)
        {
          var setting = new SettingElement("DateTimeFormat", SettingsSerializeAs.String);
          setting.Value = new SettingValueElement();
          setting.Value.ValueXml = new XmlDocument().CreateElement("value");
          setting.Value.ValueXml.InnerText = DateTimeFormat;
          appSettings.Add(setting);
        }
        else
          appSettings.Get("DateTimeFormat").Value.ValueXml.InnerText = DateTimeFormat;
        appSettings.Get("FontFamily").Value.ValueXml.InnerText = FontFamily;
        appSettings.Get("FontSize").Value.ValueXml.InnerText = FontSize;
        appSettings.Get("FontColor").Value.ValueXml.InnerText = FontColor;
        appSettings.Get("FontBorder").Value.ValueXml.InnerText = FontBorder;
        appSettings.Get("PosX").Value.ValueXml.InnerText = PosX;
        appSettings.Get("PosY").Value.ValueXml.InnerText = PosY;
        appSettings.Get("Sound").Value.ValueXml.InnerText = Sound;
        appSettings.Get("SoundFile").Value.ValueXml.InnerText = SoundFile;
        if (appSettings.Get("SoundVolume") == null)
        {
          var setting = new SettingElement("SoundVolume", SettingsSerializeAs.String);
          setting.Value = new SettingValueElement();
          setting.Value.ValueXml = new XmlDocument().CreateElement("value");
          setting.Value.ValueXml.InnerText = SoundVolume;
          appSettings.Add(setting);
        }
        else
          appSettings.Get("SoundVolume").Value.ValueXml.InnerText = SoundVolume;

        if (appSettings.Get("UseApi") == null)
        {
          var setting = new SettingElement("UseApi", SettingsSerializeAs.String);
          setting.Value = new SettingValueElement();
          setting.Value.ValueXml = new XmlDocument().CreateElement("value");
          setting.Value.ValueXml.InnerText = UseApi;
          appSettings.Add(setting);
        }
        else
          appSettings.Get("UseApi").Value.ValueXml.InnerText = UseApi;

        // forceSaveAll true writes the section even if the configuration system sees no change.
        // Minimal mode writes only properties that differ from inherited values.
        config.Save(ConfigurationSaveMode.Minimal, true);
      }
      catch
      {
        nRes = -1;
      }
      // The result is 0 on success and -1 on any failure. Unlike LoadFrom, this method shows no
      // message.
      return nRes;


    }
  }
}
