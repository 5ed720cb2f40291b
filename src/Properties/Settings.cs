/*
 * Declares one user-scoped boolean setting, ChineseVersion, which defaults to false and is reached
 * through one synchronized shared instance.
 */
using System.Configuration;

namespace Multichannel_ECG.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ChineseVersion
        {
            get { return (bool)this["ChineseVersion"]; }
            set { this["ChineseVersion"] = value; }
        }
    }
}
