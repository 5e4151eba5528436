/*
 * Exposes VDSwitcher's application-scoped settings as read-only typed properties over
 * ApplicationSettingsBase. When the config file lacks a setting, the property gives its
 * DefaultSettingValue. Default is the one instance that all callers share. Values are cached once
 * they have been read, so a change in the file shows only after the settings are reloaded.
 */
using System.Configuration;

namespace VDSwitcher
{
	/// <summary>
	/// The settings in the section VDSwitcher.VDCSettings of VDSwitcher.exe.config.
	/// </summary>
	internal sealed class VDCSettings : ApplicationSettingsBase
	{
		/// <summary>
		/// Synchronized marks the instance thread-safe and returns that same object, which is why
		/// the cast to VDCSettings holds.
		/// </summary>
		public static VDCSettings Default { get; } = (VDCSettings)Synchronized(new VDCSettings());

		/// <summary>
		/// A comma-separated list of edge names, matched without regard to case or surrounding
		/// spaces.
		/// </summary>
		[ApplicationScopedSetting, DefaultSettingValue("Left,Top,Bottom,Right")]
		public string Edge => (string)this["Edge"];

		/// <summary>
		/// Width in pixels of the strip along each named edge where the pointer counts as being at
		/// that edge.
		/// </summary>
		[ApplicationScopedSetting, DefaultSettingValue("10")]
		public int EdgeWidth => (int)this["EdgeWidth"];

		/// <summary>
		/// A string rather than a bool, although its default is "False"; the tests also set NoWheel
		/// and Tablet.
		/// </summary>
		[ApplicationScopedSetting, DefaultSettingValue("False")]
		public string SideMode => (string)this["SideMode"];

		[ApplicationScopedSetting, DefaultSettingValue("True")]
		public bool WrapAround => (bool)this["WrapAround"];

		/// <summary>
		/// Size in pixels of the square at each screen corner where the edge rules do not apply.
		/// </summary>
		[ApplicationScopedSetting, DefaultSettingValue("100")]
		public int NoChangeCorner => (int)this["NoChangeCorner"];

		[ApplicationScopedSetting, DefaultSettingValue("True")]
		public bool Tilt => (bool)this["Tilt"];

		/// <summary>
		/// Milliseconds within which a second switch is refused.
		/// </summary>
		[ApplicationScopedSetting, DefaultSettingValue("500")]
		public int RepeatLimit => (int)this["RepeatLimit"];

		/// <summary>
		/// Milliseconds for which the desktop number stays on the screen.
		/// </summary>
		[ApplicationScopedSetting, DefaultSettingValue("1000")]
		public int DispDuration => (int)this["DispDuration"];

		/// <summary>
		/// "Forward" or "Reverse": the direction of the wheel.
		/// </summary>
		[ApplicationScopedSetting, DefaultSettingValue("Forward")]
		public string Wheel => (string)this["Wheel"];

		[ApplicationScopedSetting, DefaultSettingValue("True")]
		public bool Number => (bool)this["Number"];

		[ApplicationScopedSetting, DefaultSettingValue("False")]
		public bool DateTime => (bool)this["DateTime"];

		/// <summary>
		/// A .NET custom date and time format string.
		/// </summary>
		[ApplicationScopedSetting, DefaultSettingValue("MM/dd HH:mm")]
		public string DateTimeFormat => (string)this["DateTimeFormat"];

		[ApplicationScopedSetting, DefaultSettingValue("Source Sans Pro Semibold")]
		public string FontFamily => (string)this["FontFamily"];

		[ApplicationScopedSetting, DefaultSettingValue("100")]
		public int FontSize => (int)this["FontSize"];

		/// <summary>
		/// A colour name; the tests look for Lime pixels on the screen.
		/// </summary>
		[ApplicationScopedSetting, DefaultSettingValue("Lime")]
		public string FontColor => (string)this["FontColor"];

		[ApplicationScopedSetting, DefaultSettingValue("2")]
		public int FontBorder => (int)this["FontBorder"];

		[ApplicationScopedSetting, DefaultSettingValue("0")]
		public int PosX => (int)this["PosX"];

		[ApplicationScopedSetting, DefaultSettingValue("0")]
		public int PosY => (int)this["PosY"];

		[ApplicationScopedSetting, DefaultSettingValue("True")]
		public bool Sound => (bool)this["Sound"];

		[ApplicationScopedSetting, DefaultSettingValue("switch.wav")]
		public string SoundFile => (string)this["SoundFile"];

		/// <summary>
		/// Percent; with the default of 50, the tests expect a sample of 8000 to play as 4000.
		/// </summary>
		[ApplicationScopedSetting, DefaultSettingValue("50")]
		public int SoundVolume => (int)this["SoundVolume"];

		/// <summary>
		/// When false the switch uses the shell's key chord; when true it uses the API, as the
		/// tests show while Alt is held.
		/// </summary>
		[ApplicationScopedSetting, DefaultSettingValue("False")]
		public bool UseApi => (bool)this["UseApi"];
	}
}
