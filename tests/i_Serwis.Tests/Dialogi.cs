/*
 * Plays the user for modal dialogs in WinForms tests. Start creates all shared state and a 100 ms
 * UI timer, so it must run before Gdy or Odpowiedz. A test queues the captions it expects, then
 * clicks a control whose handler opens them. While that dialog's modal loop pumps messages, Tik
 * takes a visible, not yet handled form whose caption matches the head of the queue and runs its
 * action later through BeginInvoke; a modal form nobody expects is noted and closed. Koniec turns
 * the notes and the leftover expectations into failures, and Sprzatnij stops the timer and
 * disposes every open form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace i_Serwis.Tests
{
    /// <summary>
    /// Answers the modal dialogs that a test expects, in the order it expects them, from a timer on
    /// the UI thread, as a user would. A dialog that nobody expects is closed and fails the test.
    /// </summary>
    public static class Dialogi
    {
        /// <summary>
        /// Expected dialogs by caption, in order. Only the head is ever matched, so a modal dialog
        /// that arrives ahead of its turn counts as unexpected.
        /// </summary>
        private static Queue<KeyValuePair<string, Action<Form>>> kolejka;
        private static List<string> nieoczekiwane;
        /// <summary>
        /// Forms already answered or closed. This keeps a form that is still on screen while its
        /// BeginInvoke is pending from being taken again on the next tick.
        /// </summary>
        private static HashSet<Form> obsluzone;
        private static Timer oTimer;
        /// <summary>Message texts of the dialogs answered so far, in order.</summary>
        public static List<string> Teksty;

        public static void Start()
        {
            kolejka = new Queue<KeyValuePair<string, Action<Form>>>();
            nieoczekiwane = new List<string>();
            obsluzone = new HashSet<Form>();
            Teksty = new List<string>();
            oTimer = new Timer();
            oTimer.Interval = 100;
            oTimer.Tick += Tik;
            oTimer.Start();
        }

        /// <summary>
        /// Queues the action for the next dialog with exactly this caption. The queue exists only
        /// after Start.
        /// </summary>
        public static void Gdy(string sTytul, Action<Form> oAkcja)
        {
            kolejka.Enqueue(new KeyValuePair<string, Action<Form>>(sTytul, oAkcja));
        }

        public static void Odpowiedz(string sTytul, string sPrzycisk)
        {
            Gdy(sTytul, f => Kliknij(f, sPrzycisk));
        }

        private static void Tik(object sender, EventArgs e)
        {
            // LastOrDefault below searches from the end of OpenForms, so of two forms with the
            // same caption the one opened last is chosen.
            Form[] aOkna = Application.OpenForms.Cast<Form>().Where(f => f.Visible && !obsluzone.Contains(f)).ToArray();
            Form oOkno = kolejka.Count > 0 ? aOkna.LastOrDefault(f => f.Text == kolejka.Peek().Key) : null;
            if (oOkno != null)
            {
                obsluzone.Add(oOkno);
                Teksty.Add(Tekst(oOkno));
                Action<Form> oAkcja = kolejka.Dequeue().Value;
                // BeginInvoke lets the tick return before the action runs, so the action can click
                // buttons that close this form or open further dialogs.
                oOkno.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        oAkcja(oOkno);
                    }
                    catch (Exception ex)
                    {
                        // A failing action would leave the dialog open and the test stuck in its
                        // modal loop. It is recorded as unexpected and the form is closed instead.
                        nieoczekiwane.Add(oOkno.Text + ": " + ex.Message);
                        oOkno.Close();
                    }
                }));
                return;
            }
            // Forms opened with Show are left alone; only a modal form counts as unexpected.
            oOkno = aOkna.LastOrDefault(f => f.Modal);
            if (oOkno != null)
            {
                obsluzone.Add(oOkno);
                nieoczekiwane.Add(oOkno.Text + ": " + Tekst(oOkno));
                oOkno.BeginInvoke(new Action(oOkno.Close));
            }
        }

        private static string Tekst(Form oOkno)
        {
            // A dialog with a lblTekst control is recorded by that control's text, and any other
            // dialog by its caption.
            Control[] aTekst = oOkno.Controls.Find("lblTekst", true);
            return aTekst.Length > 0 ? aTekst[0].Text : oOkno.Text;
        }

        public static void Koniec()
        {
            Assert.IsEmpty(nieoczekiwane, "nieoczekiwane okna");
            // Anything still queued is an expected dialog that never appeared.
            Assert.IsEmpty(kolejka.Select(k => k.Key), "okna, które się nie pokazały");
        }

        public static void Sprzatnij()
        {
            oTimer.Stop();
            // Copied to an array first, because disposing a form removes it from OpenForms during
            // the loop.
            foreach (Form oOkno in Application.OpenForms.Cast<Form>().ToArray())
            {
                oOkno.Dispose();
            }
        }

        public static T Znajdz<T>(Control oRodzic, string sNazwa) where T : Control
        {
            // Searches the whole control tree and takes the first match. A wrong T throws
            // InvalidCastException instead of failing the assertion.
            Control[] aZnalezione = oRodzic.Controls.Find(sNazwa, true);
            Assert.IsNotEmpty(aZnalezione, sNazwa);
            return (T)aZnalezione[0];
        }

        public static void Kliknij(Control oRodzic, string sNazwa)
        {
            Control oPrzycisk = Znajdz<Control>(oRodzic, sNazwa);
            if (oPrzycisk is LinkLabel)
            {
                KliknijLink((LinkLabel)oPrzycisk);
            }
            else
            {
                // OnClick is protected, so it is reached through reflection. The call dispatches
                // virtually, so an override on the control's own class, a Button's for example,
                // also runs, with no mouse involved.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oPrzycisk, new object[] { EventArgs.Empty });
            }
        }

        public static void KliknijLink(LinkLabel oLink)
        {
            // Raises LinkClicked for the first link, or for a new empty link when the label has
            // none.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(oLink, new object[] { new LinkLabelLinkClickedEventArgs(oLink.Links.Count > 0 ? oLink.Links[0] : new LinkLabel.Link()) });
        }

        /// <summary>A private field of a form, such as one of its controls.</summary>
        public static T Pole<T>(object oObiekt, string sNazwa)
        {
            // GetField looks only at the runtime type's own fields, so a private field declared in
            // a base class is not found, and GetValue then fails on null.
            return (T)oObiekt.GetType().GetField(sNazwa, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(oObiekt);
        }

        /// <summary>
        /// Pumps the message loop for iMs milliseconds, 300 by default, so that timer ticks,
        /// pending BeginInvoke actions and painting can run.
        /// </summary>
        public static void Czekaj(int iMs = 300)
        {
            DateTime dKoniec = DateTime.Now.AddMilliseconds(iMs);
            while (DateTime.Now < dKoniec)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
    }
}
