namespace i_SerwisGT.Properties
{
    /// <summary>
    /// Every setting is written on Save, also one still at its default (see Pomocne.UstawKazdePrzedZapisem).
    /// </summary>
    internal sealed partial class Settings
    {
        public Settings()
        {
            SettingsSaving += Pomocne.Pomocne.UstawKazdePrzedZapisem;
        }
    }
}
