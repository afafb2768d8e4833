using System.Configuration;

namespace i_Serwis.Properties
{
    /// <summary>
    /// Under Mono, Save writes an empty value for every setting still at its default (not set since the
    /// store was loaded), and the next start loads that empty value (SQL texts of the autocompletes, printers).
    /// Before saving, every setting is given its current value, so each one is written as it is.
    /// </summary>
    public sealed partial class Settings
    {
        public Settings()
        {
            SettingsSaving += (sender, e) =>
            {
                foreach (SettingsProperty oWlasciwosc in Properties)
                {
                    this[oWlasciwosc.Name] = this[oWlasciwosc.Name];
                }
            };
        }
    }
}
