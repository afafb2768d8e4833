// Stand-in for InsERT Sfera: login (GT), the Subiekt/Navireo session, its database, COM wrapping and print settings.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

namespace InsERT
{
    /// <summary>Login object: Operator (default "Szef"); each start gives a session RCW.</summary>
    public class GT
    {
        public string Operator { get; set; }
        public Subiekt UruchomSubiekt() { return (Subiekt)Com.Owin(new Sesja(Operator)); }
        public Navireo UruchomNavireo() { return (Navireo)Com.Owin(new Sesja(Operator)); }
    }

    /// <summary>Print settings for SuDokument.DrukujWgUstawien.</summary>
    public class UstawieniaWydruku
    {
        public int WzorzecWydruku { get; set; }
        public int IloscKopii { get; set; }
        public string Drukarka { get; set; }
        public bool DrukarkaDomyslSysOp { get; set; }
    }

    public static class Rozszerzenia
    {
        /// <summary>Adds a catalog item; a blocked one throws "Towar jest zablokowany". Runs in managed code so the text
        /// reaches the caller (exception text does not cross a COM vtable under Mono).</summary>
        public static object Dodaj(this SuPozycje oPozycje, object towarId)
        {
            return Com.Owin(Com.Impl<Pozycje>(oPozycje).Dodaj(towarId));
        }
    }

    /// <summary>Custom marshaler: hands a returned impl over as an RCW.</summary>
    public class Rcw : ICustomMarshaler
    {
        static readonly Rcw oJeden = new Rcw();
        public static ICustomMarshaler GetInstance(string cookie) { return oJeden; }
        public object MarshalNativeToManaged(IntPtr p) { return Marshal.GetTypedObjectForIUnknown(p, typeof(SferaObiekt)); }
        public IntPtr MarshalManagedToNative(object o) { return Marshal.GetIUnknownForObject(o); }
        public void CleanUpNativeData(IntPtr p) { }
        public void CleanUpManagedData(object o) { }
        public int GetNativeDataSize() { return -1; }
    }

    [ComImport, Guid("0f290370-d4c3-4946-a242-bee1acf937f8")]
    class SferaObiekt { }

    static class Com
    {
        internal static object Owin(object oImpl)
        {
            IntPtr p = Marshal.GetIUnknownForObject(oImpl);
            try { return Marshal.GetTypedObjectForIUnknown(p, typeof(SferaObiekt)); }
            finally { Marshal.Release(p); }
        }

        internal static T Impl<T>(object o) where T : class
        {
            if (o is T) return (T)o;
            IntPtr p = Marshal.GetIUnknownForObject(o);
            try { return (T)Marshal.GetObjectForIUnknown(p); }
            finally { Marshal.Release(p); }
        }
    }

    static class Db
    {
        static string Polaczenie
        {
            get
            {
                // The connection string comes from SFERA_POLACZENIE or a fixed local default, not
                // from the server and database chosen at login as in Sfera.
                return Environment.GetEnvironmentVariable("SFERA_POLACZENIE")
                    ?? "Data Source=127.0.0.1,14330;Initial Catalog=iserwis;User ID=sa;Password=sa;Encrypt=false;Pooling=false";
            }
        }

        internal static SqlConnection Polacz() { var c = new SqlConnection(Polaczenie); c.Open(); return c; }

        /// <summary>A parameter; a null value is sent typed as t.</summary>
        internal static SqlParameter P(string sNazwa, object o, SqlDbType t = SqlDbType.NVarChar)
        {
            return o == null || o is DBNull ? new SqlParameter(sNazwa, t) { Value = DBNull.Value } : new SqlParameter(sNazwa, o);
        }

        static T Wykonaj<T>(string sql, SqlParameter[] p, Func<SqlCommand, T> f)
        {
            using (var c = Polacz())
            using (var cmd = new SqlCommand(sql, c))
            {
                cmd.Parameters.AddRange(p);
                return f(cmd);
            }
        }

        internal static DataTable Tabela(string sql, params SqlParameter[] p)
        {
            return Wykonaj(sql, p, cmd => { var t = new DataTable(); using (var r = cmd.ExecuteReader()) t.Load(r); return t; });
        }

        internal static object Skalar(string sql, params SqlParameter[] p) { return Wykonaj(sql, p, cmd => cmd.ExecuteScalar()); }
        internal static int Polecenie(string sql, params SqlParameter[] p) { return Wykonaj(sql, p, cmd => cmd.ExecuteNonQuery()); }

        internal static string Tekst(object o) { return o == null || o is DBNull ? "" : Convert.ToString(o); }
        internal static decimal Liczba(object o) { return o == null || o is DBNull || "".Equals(o) ? 0m : Convert.ToDecimal(o); }
        internal static int? Id(object o)
        {
            int i;
            return o == null || o is DBNull || !int.TryParse(Convert.ToString(o), out i) || i <= 0 ? (int?)null : i;
        }
    }

    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    class Sesja : Subiekt, Navireo
    {
        internal Sesja(string sOperator) { OperatorNazwa = string.IsNullOrEmpty(sOperator) ? "Szef" : sOperator; }
        public object Baza { get { return new BazaSfery(); } }
        public object KontrahenciManager { get { return new MenedzerKontrahentow(); } }
        public object SuDokumentyManager { get { return new MenedzerDokumentow(this); } }
        public object TowaryManager { get { return new MenedzerTowarow(); } }
        public string OperatorNazwa { get; private set; }
        /// <summary>
        /// This is always 1, whichever operator logged in, while Sfera reports the id of the
        /// logged-in operator.
        /// </summary>
        public object OperatorId { get { return 1; } }
        public int MagazynId { get; set; } = 1;
        public bool KontrolaUprawnien { get; set; } = true;
    }

    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    class BazaSfery : Baza
    {
        public object PolaczenieAdoNet { get { return Db.Polacz(); } }
    }

    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    class MenedzerTowarow : TowaryManager
    {
        public bool Istnieje(object id)
        {
            int? i = Db.Id(id);
            return i != null && Convert.ToInt32(Db.Skalar("SELECT COUNT(*) FROM tw__Towar WHERE tw_Id=@id", Db.P("@id", i.Value))) > 0;
        }
    }
}
