// Stand-in for Telerik UI for WinForms: RadMessageBox, a real modal dialog.
// The dialog is a RadForm with the given caption, the text in a Label named "lblTekst" and buttons named
// btnOK ("OK") or btnYes ("Tak") and btnNo ("Nie"), the buttons the callers ask for; clicking one closes
// the dialog and Show returns its DialogResult.
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace Telerik.WinControls;

public enum RadMessageIcon { None, Info, Question, Exclamation, Error }

public static class RadMessageBox
{
    public static DialogResult Show(string text, string caption)
    {
        return Show(text, caption, MessageBoxButtons.OK, RadMessageIcon.None);
    }

    public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
    {
        return Show(text, caption, buttons, RadMessageIcon.None);
    }

    public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon)
    {
        using (RadForm oOkno = new RadForm())
        {
            oOkno.Text = caption ?? "";
            oOkno.FormBorderStyle = FormBorderStyle.FixedDialog;
            oOkno.MinimizeBox = false;
            oOkno.MaximizeBox = false;
            oOkno.ShowInTaskbar = false;
            oOkno.StartPosition = FormStartPosition.CenterScreen;

            int iLewa = 12;
            Icon oIkona = icon == RadMessageIcon.Info ? SystemIcons.Information : icon == RadMessageIcon.Question ? SystemIcons.Question
                : icon == RadMessageIcon.Exclamation ? SystemIcons.Exclamation : icon == RadMessageIcon.Error ? SystemIcons.Error : null;
            if (oIkona != null)
            {
                oOkno.Controls.Add(new PictureBox { Image = oIkona.ToBitmap(), Bounds = new Rectangle(12, 12, 32, 32), SizeMode = PictureBoxSizeMode.StretchImage });
                iLewa = 56;
            }
            Label lblTekst = new Label { Name = "lblTekst", Text = text ?? "", AutoSize = true, MaximumSize = new Size(460, 0), Location = new Point(iLewa, 16) };
            oOkno.Controls.Add(lblTekst);
            Size oRozmiar = lblTekst.PreferredSize;

            // Any buttons value other than YesNo gives a lone OK button in this stub, unlike
            // Telerik, which shows the set asked for (OK and Cancel for OKCancel, for example).
            // The Yes and No captions are also fixed here as "Tak" and "Nie" rather than coming
            // from Telerik's localization provider.
            string[][] tPrzyciski = buttons == MessageBoxButtons.YesNo ? new[] { P("btnYes", "Tak"), P("btnNo", "Nie") } : new[] { P("btnOK", "OK") };
            int iSzerokosc = Math.Max(Math.Max(iLewa + oRozmiar.Width + 16, tPrzyciski.Length * 88 + 16), 260);
            int iGora = Math.Max(16 + oRozmiar.Height, oIkona != null ? 44 : 0) + 16;
            int x = iSzerokosc - tPrzyciski.Length * 88 - 4;
            foreach (string[] t in tPrzyciski)
            {
                RadButton oPrzycisk = new RadButton { Name = t[0], Text = t[1], Bounds = new Rectangle(x, iGora, 80, 26) };
                oPrzycisk.DialogResult = (DialogResult)Enum.Parse(typeof(DialogResult), t[0].Substring(3), true);
                oOkno.Controls.Add(oPrzycisk);
                if (oOkno.AcceptButton == null)
                {
                    oOkno.AcceptButton = oPrzycisk;
                }
                if (oPrzycisk.DialogResult == DialogResult.No || tPrzyciski.Length == 1)
                {
                    oOkno.CancelButton = oPrzycisk;
                }
                x += 88;
            }
            oOkno.ClientSize = new Size(iSzerokosc, iGora + 38);

            Form oWlasciciel = Form.ActiveForm;
            return oWlasciciel != null && oWlasciciel.Visible ? oOkno.ShowDialog(oWlasciciel) : oOkno.ShowDialog();
        }
    }

    private static string[] P(string sNazwa, string sTekst) { return new[] { sNazwa, sTekst }; }
}
