namespace i_Serwis.Properties
{
    /// <summary>
    /// Every setting is written on Save, also one still at its default (see Pomocne.UstawKazdePrzedZapisem).
    /// </summary>
    public sealed partial class Settings
    {
        public Settings()
        {
            SettingsSaving += Pomocne.Pomocne.UstawKazdePrzedZapisem;
        }
    }
}
