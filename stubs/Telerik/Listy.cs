// Stand-in for Telerik UI for WinForms: drop-down list, text-box element and the autocomplete token box.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.UI;

public class RadListDataItem
{
    public RadListDataItem() { }
    public RadListDataItem(string text) { Text = text; }
    public RadListDataItem(string text, object value) { Text = text; Value = value; }
    public string Text { get; set; }
    public object Value { get; set; }
    public override string ToString() => Text ?? "";
}

public class RadListDataItemCollection : Collection<RadListDataItem>
{
    private readonly RadDropDownList l;
    internal RadListDataItemCollection(RadDropDownList l) { this.l = l; }
    public RadListDataItem Add(string text) { RadListDataItem o = new RadListDataItem(text); Add(o); return o; }
    protected override void InsertItem(int index, RadListDataItem item) { base.InsertItem(index, item); l.PoZmianieListy(); }
    protected override void SetItem(int index, RadListDataItem item) { base.SetItem(index, item); l.PoZmianieListy(); }
    protected override void RemoveItem(int index) { base.RemoveItem(index); l.PoZmianieListy(); }
    protected override void ClearItems() { base.ClearItems(); l.PoZmianieListy(); }
}

// A drop-down list of RadListDataItem, filled by code or from a DataTable/DataView (DataSource,
// ValueMember, DisplayMember; binding selects the first item). SelectedValue = x selects the
// item whose Value equals x (directly, after conversion to the item's value type, or as text),
// else the item whose Text equals x (the form falls back to a stored name); Text = s selects the
// item with that text, and in DropDown style the text is typed too; no match selects nothing (-1).
// SelectedText is the highlighted part of the typed text, none in DropDownList style, where it starts.
public class RadDropDownList : Control
{
    private readonly ComboBox cbLista = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
    private int iWybrany = -1;
    private bool bKod, bWstrzymaj;
    private object oZrodlo;
    private string sWartosc = "", sWyswietl = "";

    public RadDropDownList()
    {
        Items = new RadListDataItemCollection(this);
        Controls.Add(cbLista);
        Size = new Size(125, 21);
        cbLista.SelectedIndexChanged += (s, e) => { if (bKod) return; if (ReadOnly) Pokaz(); else iWybrany = cbLista.SelectedIndex; };
        cbLista.KeyDown += (s, e) => { if (ReadOnly) e.SuppressKeyPress = true; };
    }

    /// <summary>
    /// This is only stored; no theme is applied, unlike Telerik, which styles the control by its
    /// theme name.
    /// </summary>
    public string ThemeName { get; set; }
    public bool ReadOnly { get; set; }
    public RadDropDownStyle DropDownStyle
    {
        get => cbLista.DropDownStyle == ComboBoxStyle.DropDown ? RadDropDownStyle.DropDown : RadDropDownStyle.DropDownList;
        set => cbLista.DropDownStyle = value == RadDropDownStyle.DropDown ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
    }
    public RadListDataItemCollection Items { get; }
    public int SelectedIndex { get => iWybrany; set { iWybrany = value >= 0 && value < Items.Count ? value : -1; Pokaz(); } }
    public RadListDataItem SelectedItem { get => iWybrany >= 0 ? Items[iWybrany] : null; set => SelectedIndex = value == null ? -1 : Items.IndexOf(value); }
    public object SelectedValue { get => SelectedItem?.Value; set => SelectedIndex = Znajdz(value); }
    public string SelectedText { get => cbLista.SelectedText; set => cbLista.SelectedText = value; }
    public override string Text
    {
        get => cbLista == null ? "" : DropDownStyle == RadDropDownStyle.DropDown ? cbLista.Text : SelectedItem?.Text ?? "";
        set
        {
            if (cbLista == null) return;
            SelectedIndex = Items.IndexOf(Items.FirstOrDefault(o => o.Text == value));
            if (DropDownStyle == RadDropDownStyle.DropDown) cbLista.Text = value;
        }
    }
    public object DataSource { get => oZrodlo; set { oZrodlo = value; Powiaz(); } }
    public string ValueMember { get => sWartosc; set { sWartosc = value ?? ""; Powiaz(); } }
    public string DisplayMember { get => sWyswietl; set { sWyswietl = value ?? ""; Powiaz(); } }

    private int Znajdz(object oSzukana)
    {
        if (oSzukana == null || oSzukana is DBNull) return -1;
        for (int i = 0; i < Items.Count; i++)
        {
            object v = Items[i].Value;
            if (v == null) continue;
            if (v.Equals(oSzukana)) return i;
            try { if (v.Equals(Convert.ChangeType(oSzukana, v.GetType(), CultureInfo.InvariantCulture))) return i; } catch (Exception) { }
            if (Convert.ToString(v, CultureInfo.InvariantCulture) == Convert.ToString(oSzukana, CultureInfo.InvariantCulture)) return i;
        }
        return Items.IndexOf(Items.FirstOrDefault(o => o.Text == Convert.ToString(oSzukana, CultureInfo.InvariantCulture)));
    }

    private void Powiaz()
    {
        DataView dv = oZrodlo as DataView ?? (oZrodlo as DataTable)?.DefaultView;
        // Only a DataTable or DataView is bound; any other source, such as a list or
        // BindingSource, leaves the items unchanged, whereas Telerik binds any list source.
        if (dv == null) return;
        bWstrzymaj = true;
        try
        {
            Items.Clear();
            DataColumn kTekst = Kolumna(dv.Table, sWyswietl), kWartosc = Kolumna(dv.Table, sWartosc);
            // The items are a copy of the rows at binding time, so later changes to the table do
            // not reach the list as they would through Telerik's binding.
            foreach (DataRowView r in dv) Items.Add(new RadListDataItem(Convert.ToString(kTekst == null ? null : r.Row[kTekst]), Pole(r, kWartosc)));
        }
        finally { bWstrzymaj = false; }
        iWybrany = Items.Count > 0 ? 0 : -1;
        PoZmianieListy();
    }

    // The column of that name ignoring case; the first column when the name is empty.
    internal static DataColumn Kolumna(DataTable t, string sNazwa) => String.IsNullOrEmpty(sNazwa) ? t.Columns.Cast<DataColumn>().FirstOrDefault()
        : t.Columns.Cast<DataColumn>().FirstOrDefault(c => String.Equals(c.ColumnName, sNazwa, StringComparison.OrdinalIgnoreCase));
    internal static object Pole(DataRowView r, DataColumn k) => k == null || r.Row[k] is DBNull ? null : r.Row[k];

    internal void PoZmianieListy()
    {
        if (bWstrzymaj) return;
        bKod = true;
        try { cbLista.Items.Clear(); cbLista.Items.AddRange(Items.ToArray<object>()); }
        finally { bKod = false; }
        if (iWybrany >= Items.Count) iWybrany = -1;
        Pokaz();
    }

    private void Pokaz()
    {
        bKod = true;
        try { cbLista.SelectedIndex = iWybrany; }
        finally { bKod = false; }
    }
}

// Base of the editing elements that grid editors host in a cell; here a real control.
public class RadElement : Control
{
    public string ThemeName { get; set; }
    internal virtual void UstawFokus() => Focus();
    internal virtual void Wpisz(char c) { }
}

// An element holding one TextBox; Text and IsReadOnly are the box's.
public class RadTextBoxControlElement : RadElement
{
    internal readonly PoleTekstowe tbPole;
    internal bool bKod, bCichy;

    public RadTextBoxControlElement()
    {
        tbPole = new PoleTekstowe(this) { Dock = DockStyle.Fill };
        Controls.Add(tbPole);
        Size = new Size(120, 22);
        tbPole.TextChanged += (s, e) => { if (bCichy) return; PoZmianieTekstu(bKod); OnTextChanged(e); };
    }

    public bool IsReadOnly { get => tbPole.ReadOnly; set => tbPole.ReadOnly = value; }

    public override string Text
    {
        get => tbPole == null ? "" : tbPole.Text;
        set
        {
            if (tbPole == null) return;
            bKod = true;
            try { tbPole.Text = value ?? ""; tbPole.SelectionStart = tbPole.Text.Length; }
            finally { bKod = false; }
        }
    }

    internal virtual void PoZmianieTekstu(bool bZKodu) { }
    internal virtual bool Klawisz(Keys k) => false;
    internal virtual bool Znak(char c) => false;
    internal override void UstawFokus() { tbPole.Focus(); tbPole.SelectAll(); }
    internal override void Wpisz(char c) { tbPole.Text = c.ToString(); tbPole.SelectionStart = 1; }
}

internal class PoleTekstowe : TextBox
{
    private readonly RadTextBoxControlElement el;
    internal PoleTekstowe(RadTextBoxControlElement el) { this.el = el; }
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData) => el.Klawisz(keyData) || base.ProcessCmdKey(ref msg, keyData);
    protected override void OnKeyPress(KeyPressEventArgs e) { if (el.Znak(e.KeyChar)) e.Handled = true; else base.OnKeyPress(e); }
}

public class RadTokenizedTextItem
{
    internal RadTokenizedTextItem(string text, object value) { Text = text; Value = value; }
    public string Text { get; }
    public object Value { get; }
    public override string ToString() => Text;
}

public class RadTokenizedTextItemCollection : ReadOnlyCollection<RadTokenizedTextItem>
{
    internal RadTokenizedTextItemCollection(IList<RadTokenizedTextItem> l) : base(l) { }
}

// Token box. Text is the whole text ("Pompa;" or free text); Items are its delimiter-terminated
// parts, each with Text (trimmed, without the delimiter) and Value (the value member of the
// source row whose display member equals the text, null for free text). Typing suggests the
// source's display values that start with the text after the last delimiter: Suggest lists them
// below the box (Up/Down, Enter/Tab or a click picks), Append completes the text in the box
// (Enter, Tab or the delimiter accepts). Picking or Insert("Name;") adds a token.
public class RadAutoCompleteBoxElement : RadTextBoxControlElement
{
    private ListaPodpowiedzi oLista;
    private string sDopelnienie;
    private bool bKasowanie, bWlasne;

    public char Delimiter { get; set; } = ';';
    public object AutoCompleteDataSource { get; set; }
    public string AutoCompleteValueMember { get; set; }
    public string AutoCompleteDisplayMember { get; set; }
    public AutoCompleteMode AutoCompleteMode { get; set; } = AutoCompleteMode.Suggest;

    public RadTokenizedTextItemCollection Items
    {
        get
        {
            List<RadTokenizedTextItem> l = new List<RadTokenizedTextItem>();
            string[] t = Text.Split(Delimiter);
            for (int i = 0; i < t.Length - 1; i++)
            {
                string s = t[i].Trim();
                if (s.Length > 0) l.Add(new RadTokenizedTextItem(s, Pozycje().FirstOrDefault(k => k.Key == s).Value));
            }
            return new RadTokenizedTextItemCollection(l);
        }
    }

    // Adds the text (e.g. "Name;") at the end, as a token when it ends with the delimiter; empty
    // tokens are dropped, so Insert("Name;;") gives the same "Name;" (the form inserts a stored Text + ";").
    public void Insert(string text)
    {
        string s = Text + text, d = Delimiter.ToString();
        while (s.Contains(d + d)) s = s.Replace(d + d, d);
        Text = s.StartsWith(d) ? s.Substring(1) : s;
    }

    private IEnumerable<KeyValuePair<string, object>> Pozycje()
    {
        DataView dv = AutoCompleteDataSource as DataView ?? (AutoCompleteDataSource as DataTable)?.DefaultView;
        DataColumn kTekst = dv == null ? null : RadDropDownList.Kolumna(dv.Table, AutoCompleteDisplayMember);
        if (kTekst == null) yield break;
        DataColumn kWartosc = RadDropDownList.Kolumna(dv.Table, AutoCompleteValueMember);
        foreach (DataRowView r in dv) yield return new KeyValuePair<string, object>(Convert.ToString(r.Row[kTekst]), RadDropDownList.Pole(r, kWartosc));
    }

    internal override void PoZmianieTekstu(bool bZKodu)
    {
        if (bWlasne) return;
        bool bKas = bKasowanie;
        bKasowanie = false;
        sDopelnienie = null;
        string sFragment = Text.Substring(Text.LastIndexOf(Delimiter) + 1).TrimStart();
        List<string> oPasujace = bZKodu || IsReadOnly || sFragment.Length == 0 ? new List<string>()
            : Pozycje().Select(k => k.Key).Where(s => s.StartsWith(sFragment, StringComparison.OrdinalIgnoreCase)).Distinct().Take(12).ToList();
        bool bDopisz = AutoCompleteMode == AutoCompleteMode.Append || AutoCompleteMode == AutoCompleteMode.SuggestAppend;
        if (bDopisz && !bKas && oPasujace.Count > 0 && tbPole.SelectionStart == Text.Length)
        {
            sDopelnienie = oPasujace[0];
            string sReszta = sDopelnienie.Substring(sFragment.Length);
            int p = Text.Length;
            bCichy = true;
            try { tbPole.Text = Text + sReszta; tbPole.Select(p, sReszta.Length); }
            finally { bCichy = false; }
        }
        if ((AutoCompleteMode == AutoCompleteMode.Suggest || AutoCompleteMode == AutoCompleteMode.SuggestAppend) && oPasujace.Count > 0) Pokaz(oPasujace); else Ukryj();
    }

    private void Wybierz(string s)
    {
        Ukryj();
        string sNowy = Text.Substring(0, Text.LastIndexOf(Delimiter) + 1) + s + Delimiter;
        sDopelnienie = null;
        bWlasne = true;
        try { tbPole.Text = sNowy; tbPole.SelectionStart = sNowy.Length; }
        finally { bWlasne = false; }
    }

    internal override bool Klawisz(Keys k)
    {
        if (k == Keys.Back || k == Keys.Delete) bKasowanie = true;
        bool bWybor = k == Keys.Enter || k == Keys.Tab;
        if (oLista != null && oLista.Visible)
        {
            if (k == Keys.Down || k == Keys.Up) { oLista.Przesun(k == Keys.Down ? 1 : -1); return true; }
            if (k == Keys.Escape) { Ukryj(); return true; }
            if (bWybor && oLista.Wybrany != null) { Wybierz(oLista.Wybrany); return true; }
        }
        return bWybor && Znak(Delimiter);
    }

    internal override bool Znak(char c)
    {
        if (c != Delimiter || sDopelnienie == null || tbPole.SelectionStart + tbPole.SelectionLength != Text.Length) return false;
        Wybierz(sDopelnienie);
        return true;
    }

    private void Pokaz(List<string> oPasujace)
    {
        Form oOkno = FindForm();
        // The suggestions are a control added to the form, so they appear only when the box sits
        // on a form and are clipped by its bounds, where Telerik shows them in a separate popup
        // window.
        if (oOkno == null) return;
        if (oLista == null || oLista.IsDisposed) oLista = new ListaPodpowiedzi(Wybierz);
        if (oLista.Parent != oOkno) oOkno.Controls.Add(oLista);
        oLista.Pozycje = oPasujace;
        oLista.Indeks = 0;
        oLista.Font = Font;
        Point p = oOkno.PointToClient(PointToScreen(new Point(0, Height)));
        oLista.Bounds = new Rectangle(p.X, p.Y, Math.Max(Width, 200), oPasujace.Count * oLista.Wysokosc + 2);
        oLista.Visible = true;
        oLista.BringToFront();
        oLista.Invalidate();
    }

    private void Ukryj() { if (oLista != null) oLista.Visible = false; }
    protected override void OnLeave(EventArgs e) { Ukryj(); base.OnLeave(e); }
    protected override void OnParentChanged(EventArgs e) { if (Parent == null) Ukryj(); base.OnParentChanged(e); }
    protected override void Dispose(bool disposing) { if (disposing) oLista?.Dispose(); base.Dispose(disposing); }
}

// Suggestion list drawn on the form; it never takes the focus from the box.
internal class ListaPodpowiedzi : Control
{
    private readonly Action<string> dWybor;
    internal List<string> Pozycje = new List<string>();
    internal int Indeks;

    internal ListaPodpowiedzi(Action<string> dWybor)
    {
        this.dWybor = dWybor;
        SetStyle(ControlStyles.Selectable, false);
        SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        TabStop = false;
        BackColor = SystemColors.Window;
    }

    internal int Wysokosc => Font.Height + 4;
    internal string Wybrany => Indeks >= 0 && Indeks < Pozycje.Count ? Pozycje[Indeks] : null;
    internal void Przesun(int d) { Indeks = Math.Max(0, Math.Min(Pozycje.Count - 1, Indeks + d)); Invalidate(); }

    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.Clear(BackColor);
        for (int i = 0; i < Pozycje.Count; i++)
        {
            Rectangle r = new Rectangle(1, 1 + i * Wysokosc, Width - 2, Wysokosc);
            if (i == Indeks) e.Graphics.FillRectangle(SystemBrushes.Highlight, r);
            TextRenderer.DrawText(e.Graphics, Pozycje[i], Font, r, i == Indeks ? SystemColors.HighlightText : SystemColors.WindowText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
        e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
    }

    protected override void OnMouseMove(MouseEventArgs e) { int i = (e.Y - 1) / Wysokosc; if (i != Indeks && i < Pozycje.Count) { Indeks = i; Invalidate(); } }
    protected override void OnMouseDown(MouseEventArgs e) { int i = (e.Y - 1) / Wysokosc; if (i >= 0 && i < Pozycje.Count) dWybor(Pozycje[i]); }
}

// A control hosting one RadAutoCompleteBoxElement and forwarding its members.
public class RadAutoCompleteBox : Control
{
    public RadAutoCompleteBox()
    {
        // The box is a plain text box showing the raw delimited text; tokens are not drawn as
        // separate blocks as in Telerik's control.
        AutoCompleteBoxElement = new RadAutoCompleteBoxElement { Dock = DockStyle.Fill };
        Controls.Add(AutoCompleteBoxElement);
        Size = new Size(200, 22);
        E.TextChanged += (s, e) => OnTextChanged(e);
    }

    public string ThemeName { get; set; }
    public RadAutoCompleteBoxElement AutoCompleteBoxElement { get; }
    private RadAutoCompleteBoxElement E => AutoCompleteBoxElement;
    public char Delimiter { get => E.Delimiter; set => E.Delimiter = value; }
    public object AutoCompleteDataSource { get => E.AutoCompleteDataSource; set => E.AutoCompleteDataSource = value; }
    public string AutoCompleteValueMember { get => E.AutoCompleteValueMember; set => E.AutoCompleteValueMember = value; }
    public string AutoCompleteDisplayMember { get => E.AutoCompleteDisplayMember; set => E.AutoCompleteDisplayMember = value; }
    public AutoCompleteMode AutoCompleteMode { get => E.AutoCompleteMode; set => E.AutoCompleteMode = value; }
    public bool IsReadOnly { get => E.IsReadOnly; set => E.IsReadOnly = value; }
    public RadTokenizedTextItemCollection Items => E.Items;
    public void Insert(string text) => E.Insert(text);
    public override string Text { get => E == null ? "" : E.Text; set { if (E != null) E.Text = value; } }
}
