/*
 * Runs the test methods by reflection as a console program and reports the run through its exit
 * code: 0 when all passed, 1 when any failed, 2 when the 40-minute watchdog fires first. Before
 * each test the settings are reset and Dialogi is started. Dialogi.Koniec runs only after a test
 * returns normally, while Dialogi.Sprzatnij runs after every test that was not filtered out.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using NUnit.Framework;

namespace i_Serwis.Tests
{
    /// <summary>
    /// Runs every [Test] of this assembly on the main (UI) thread, one after another, and ends
    /// with the line "N passed, N failed". An argument runs only the tests whose name contains it.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            // Watchdog: as a background thread it never keeps the process alive, and once the run
            // passes 40 minutes it ends the process with code 2, even while a test hangs in a
            // window.
            new Thread(() => { Thread.Sleep(TimeSpan.FromMinutes(40)); Console.WriteLine("Przekroczono czas testów"); Environment.Exit(2); }) { IsBackground = true }.Start();
            int iOk = 0, iBlad = 0;
            foreach (MethodInfo oTest in typeof(Program).Assembly.GetTypes().OrderBy(t => t.Name)
                .SelectMany(t => t.GetMethods()).Where(m => m.GetCustomAttributes(typeof(TestAttribute), false).Length > 0))
            {
                string sNazwa = oTest.DeclaringType.Name + "." + oTest.Name;
                // The filter is a case-sensitive substring of "Type.Method", so the argument
                // "StartTesty.Lista" picks only ListaPokazujeZakresDatZUstawien.
                if (args.Length > 0 && !sNazwa.Contains(args[0]))
                {
                    continue;
                }
                try
                {
                    Ustawienia.Domyslne();
                    Dialogi.Start();
                    // A new instance for each test, so instance fields such as a stored exception
                    // start empty every time.
                    oTest.Invoke(Activator.CreateInstance(oTest.DeclaringType), null);
                    Dialogi.Koniec();
                    iOk++;
                    Console.WriteLine("ok   " + sNazwa);
                }
                catch (Exception ex)
                {
                    // Invoke wraps an exception thrown by the test in TargetInvocationException,
                    // and the inner exception carries the assertion's message and stack.
                    Exception oPowod = ex is TargetInvocationException ? ex.InnerException : ex;
                    iBlad++;
                    Console.WriteLine("FAIL " + sNazwa + ": " + oPowod.Message + "\n" + oPowod.StackTrace);
                }
                finally
                {
                    Dialogi.Sprzatnij();
                }
            }
            Console.WriteLine("{0} passed, {1} failed", iOk, iBlad);
            return iBlad == 0 ? 0 : 1;
        }
    }
}
