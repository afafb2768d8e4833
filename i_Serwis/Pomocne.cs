using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Pomocne
{
    public static class Pomocne
    {
        /// <summary>
        /// Runs the SQL on the given connection, with the parameters when there are any, and returns
        /// every row it gives.
        /// </summary>
        public static DataTable Result(string sSql, SqlParameter[] aParametry, SqlConnection connection)
        {
            DataTable dtWynik = new DataTable();
            using (SqlCommand command = new SqlCommand(sSql, connection))
            {
                if (aParametry != null)
                {
                    command.Parameters.AddRange(aParametry);
                }
                using (SqlDataAdapter oAdapter = new SqlDataAdapter(command))
                {
                    oAdapter.Fill(dtWynik);
                }
            }
            return dtWynik;
        }

        /// <summary>
        /// Handler for a settings store's SettingsSaving. Under Mono, Save writes an empty value for
        /// every setting still at its default (not set since the store was loaded), and the next start
        /// loads that empty value; giving every setting its current value first writes each one as it is.
        /// </summary>
        public static void UstawKazdePrzedZapisem(object sender, CancelEventArgs e)
        {
            ApplicationSettingsBase oUstawienia = (ApplicationSettingsBase)sender;
            foreach (SettingsProperty oWlasciwosc in oUstawienia.Properties)
            {
                oUstawienia[oWlasciwosc.Name] = oUstawienia[oWlasciwosc.Name];
            }
        }
    }

    /// <summary>
    /// Finds an open window of this program by its caption and brings it to the front. The windows
    /// live on the UI thread, so both calls reach them through Invoke.
    /// </summary>
    public static class Window
    {
        public static IntPtr FindWindow(string sKlasa, string sTytul)
        {
            try
            {
                foreach (Form oOkno in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    if (oOkno != null && oOkno.IsHandleCreated
                        && (string)oOkno.Invoke(new Func<string>(() => oOkno.Text)) == sTytul)
                    {
                        return (IntPtr)oOkno.Invoke(new Func<IntPtr>(() => oOkno.Handle));
                    }
                }
            }
            catch (Exception)
            {
            }
            return IntPtr.Zero;
        }

        public static bool ForceWindowToForeground(IntPtr hWindow)
        {
            Form oOkno = Control.FromHandle(hWindow) as Form;
            if (oOkno == null)
            {
                return false;
            }
            oOkno.BeginInvoke(new Action(() => { oOkno.Activate(); oOkno.BringToFront(); }));
            return true;
        }
    }
}
