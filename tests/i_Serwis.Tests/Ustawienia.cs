using System.Configuration;

namespace i_Serwis.Tests
{
    /// <summary>Both settings stores, the order form's and the program's (internal, so reached by reflection).</summary>
    public static class Ustawienia
    {
        public static i_Serwis.Properties.Settings Zlecenie
        {
            get { return i_Serwis.Properties.Settings.Default; }
        }

        public static ApplicationSettingsBase Program
        {
            get
            {
                return (ApplicationSettingsBase)typeof(i_SerwisGT.Parametry).Assembly.GetType("i_SerwisGT.Properties.Settings")
                    .GetProperty("Default").GetValue(null);
            }
        }

        /// <summary>Every test starts from the default values of both stores.</summary>
        public static void Domyslne()
        {
            Zlecenie.Reset();
            Program.Reset();
        }
    }
}
