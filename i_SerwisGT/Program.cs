using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Telerik.WinControls;

namespace i_SerwisGT
{
    static class Program
    {
        /// <summary>
        /// Logs into the Sfera session, gives it the warehouse from the settings and runs the list of
        /// orders until it is closed.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            InsERT.Subiekt oSubiekt = null;
            try
            {
                oSubiekt = new InsERT.GT().UruchomSubiekt();
                oSubiekt.MagazynId = Properties.Settings.Default.MagazynID;
                Application.Run(new ListaZlecen(oSubiekt));
            }
            catch (Exception ex)
            {
                RadMessageBox.Show(String.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace), "Start",
                                                        MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            finally
            {
                if (oSubiekt != null)
                {
                    Marshal.ReleaseComObject(oSubiekt);
                    oSubiekt = null;
                }
            }
        }
    }
}
