// Stand-in for Telerik UI for WinForms: form, button, label, group box, page view, text boxes, spin and masked editors.
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    // Style of RadDropDownList: DropDown lets the user type the text, DropDownList only picks an item.
    public enum RadDropDownStyle { DropDown, DropDownList }
}

namespace Telerik.WinControls.Enumerations
{
    public enum ToggleState { Off, On, Indeterminate }
}

namespace Telerik.WinControls.Data
{
    public enum NotifyCollectionChangedAction { Add, Remove, Replace, Move, Reset, Batch, ItemChanged }
}

namespace Telerik.WinControls.UI.Data
{
    // Only there so that the namespace exists for the callers' using directives.
    public sealed class DataNamespaceMarker { }
}

namespace Telerik.WinControls.UI.Export
{
    // Only there so that the namespace exists for the callers' using directives.
    public sealed class ExportNamespaceMarker { }
}

namespace Telerik.WinControls.UI
{
    public class RadForm : Form
    {
        public string ThemeName { get; set; }
    }

    public class RadButton : Button
    {
        public string ThemeName { get; set; }
    }

    public class RadLabel : Label
    {
        public RadLabel() { AutoSize = true; }
        public string ThemeName { get; set; }
    }

    public class RadGroupBox : GroupBox
    {
        public string ThemeName { get; set; }
        public string HeaderText { get => Text; set => Text = value; }
    }

    // Tabs: a TabControl whose pages are RadPageViewPage.
    public class RadPageView : TabControl
    {
        public RadPageView() { Pages = new RadPageViewPageCollection(this); }
        public string ThemeName { get; set; }
        public RadPageViewPageCollection Pages { get; }
        public RadPageViewPage SelectedPage
        {
            get { return SelectedTab as RadPageViewPage; }
            set { SelectedTab = value; }
        }
    }

    public class RadPageViewPage : TabPage
    {
    }

    public class RadPageViewPageCollection : IEnumerable
    {
        private readonly RadPageView oWidok;
        internal RadPageViewPageCollection(RadPageView oWidok) { this.oWidok = oWidok; }
        public int Count => oWidok.TabPages.Count;
        public RadPageViewPage this[int i] => (RadPageViewPage)oWidok.TabPages[i];
        public void Add(RadPageViewPage oStrona) { oWidok.TabPages.Add(oStrona); }
        public void Remove(RadPageViewPage oStrona) { oWidok.TabPages.Remove(oStrona); }
        public bool Contains(RadPageViewPage oStrona) { return oWidok.TabPages.Contains(oStrona); }
        public IEnumerator GetEnumerator() { return oWidok.TabPages.GetEnumerator(); }
    }

    public class RadTextBox : TextBox
    {
        public string ThemeName { get; set; }
    }

    public class RadTextBoxControl : TextBox
    {
        public string ThemeName { get; set; }
        public bool IsReadOnly { get => ReadOnly; set => ReadOnly = value; }
    }

    // A NumericUpDown whose Value is clamped to Minimum..Maximum instead of throwing, and takes the
    // typed text first, even while the box has focus (Mono's NumericUpDown leaves it until Leave).
    public class RadSpinEditor : NumericUpDown
    {
        public string ThemeName { get; set; }
        public new decimal Value
        {
            get { ValidateEditText(); return base.Value; }
            set { base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }
    }

    public enum MaskType { None, Standard, Numeric, DateTime, Regex }
    // Numeric edit box. Value keeps the object it was given (decimal, double...) and reads 0 when
    // empty; typed text that parses as a number becomes a decimal Value at once. The text shows
    // Value formatted with Mask (a .NET numeric format, "N2" when empty) except while typing.
    // ValueChanged fires whenever the numeric value changes, by code or by the user.
    public class RadMaskedEditBox : TextBox
    {
        private object oWartosc = 0m;
        private bool bKod;
        private string sMaska = "";

        public RadMaskedEditBox() { Pokaz(); }

        public string ThemeName { get; set; }
        public MaskType MaskType { get; set; } = MaskType.Numeric;
        public string Mask { get { return sMaska; } set { sMaska = value ?? ""; Pokaz(); } }
        public event EventHandler ValueChanged;

        public object Value
        {
            get { return oWartosc; }
            set { Ustaw(value ?? 0m, true); }
        }

        private void Ustaw(object oNowa, bool bPokaz)
        {
            bool bZmiana;
            try { bZmiana = Convert.ToDecimal(oWartosc) != Convert.ToDecimal(oNowa); }
            catch (Exception) { bZmiana = !Equals(oWartosc, oNowa); }
            oWartosc = oNowa;
            if (bPokaz)
            {
                Pokaz();
            }
            if (bZmiana)
            {
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Pokaz()
        {
            string sTekst;
            try { sTekst = Convert.ToDecimal(oWartosc).ToString(sMaska.Length == 0 ? "N2" : sMaska); }
            catch (Exception) { sTekst = Convert.ToString(oWartosc); }
            bKod = true;
            try { Text = sTekst; }
            finally { bKod = false; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (bKod)
            {
                return;
            }
            decimal dec;
            if (Text.Trim().Length == 0)
            {
                Ustaw(0m, false);
            }
            else if (decimal.TryParse(Text, NumberStyles.Any, CultureInfo.CurrentCulture, out dec)
                || decimal.TryParse(Text, NumberStyles.Any, CultureInfo.InvariantCulture, out dec))
            {
                Ustaw(dec, false);
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            Pokaz();
            base.OnLeave(e);
        }
    }
}
