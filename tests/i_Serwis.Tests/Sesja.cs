/*
 * Helpers shared by the tests. Every call of Subiekt starts a new session with MagazynId 1. Otworz
 * shows an order form on such a session, Zapytaj and Wartosc run SQL against that session's
 * database, and Wyjdz fires a control's Leave handlers.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace i_Serwis.Tests
{
    /// <summary>Sessions of the Sfera stand-in and the order form opened on them, as the list window opens it.</summary>
    public static class Sesja
    {
        public static InsERT.Subiekt Subiekt()
        {
            InsERT.Subiekt oSubiekt = new InsERT.GT().UruchomSubiekt();
            oSubiekt.MagazynId = 1;
            return oSubiekt;
        }

        /// <summary>
        /// The defaults -1 and false are passed as they stand to the form's constructor, and
        /// Dialogi.Czekaj(100) runs after Show and before the form is returned.
        /// </summary>
        public static ZlecenieSerwisowe Otworz(int id_zlecenia = -1, bool bCzyOdczyt = false)
        {
            InsERT.Subiekt oSubiekt = Subiekt();
            ZlecenieSerwisowe oForma = new ZlecenieSerwisowe(ref oSubiekt, id_zlecenia, bCzyOdczyt);
            oForma.Show();
            Dialogi.Czekaj(100);
            return oForma;
        }

        /// <summary>The form's id of the stored order, as ZapiszDane keeps it.</summary>
        public static int IdZlecenia(ZlecenieSerwisowe oForma)
        {
            return Dialogi.Pole<int>(oForma, "id_zlecenia_serwisowego");
        }

        public static DataTable Zapytaj(string sSql, params object[] aWartosci)
        {
            InsERT.Baza oBaza = Subiekt().Baza;
            using (SqlConnection connection = (SqlConnection)oBaza.PolaczenieAdoNet)
            using (SqlCommand command = new SqlCommand(sSql, connection))
            {
                for (int i = 0; i < aWartosci.Length; i++)
                {
                    command.Parameters.AddWithValue("@p" + i, aWartosci[i]);
                }
                DataTable dt = new DataTable();
                new SqlDataAdapter(command).Fill(dt);
                return dt;
            }
        }

        /// <summary>
        /// Gives the first column of the first row, or null when no row comes back. A SQL NULL in
        /// that cell comes back as DBNull.Value.
        /// </summary>
        public static object Wartosc(string sSql, params object[] aWartosci)
        {
            DataTable dt = Zapytaj(sSql, aWartosci);
            return dt.Rows.Count > 0 ? dt.Rows[0][0] : null;
        }

        /// <summary>The user leaves a control: its Leave handlers run.</summary>
        public static void Wyjdz(Control oKontrolka)
        {
            // OnLeave is protected, so it is reached by reflection. Calling it raises Leave
            // without moving focus.
            typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oKontrolka, new object[] { EventArgs.Empty });
        }
    }
}
