// Stand-in for Telerik UI for WinForms: RadGridView with columns, rows, a new-row line, cell editors,
// events and layout loading, drawn by an inner DataGridView in virtual mode.
//
// Editing by code (the path UI tests use):
//   grid.CurrentRow = grid.MasterView.TableAddNewRow;   // or grid.Rows[i]
//   grid.CurrentColumn = grid.Columns["Material"];
//   grid.BeginEdit();              // on the new-row line DefaultValuesNeeded comes first (CurrentRow is that line),
//                                  // then EditorRequired, the editor gets the cell value, CellEditorInitialized
//   grid.ActiveEditor.Value = "Pompa;";   // the editor from EditorRequired, else a RadTextBoxEditor (text)
//   grid.EndEdit();                // value converted to the column type, CellValidating (Cancel keeps editing),
//                                  // cell set, CellValueChanged (e.ActiveEditor = that editor) if the value changed
//   grid.MasterView.TableAddNewRow.EndAddNewRow();      // RowValidating (RowIndex -1, Cancel keeps the line),
//                                  // UserAddingRow (Cancel keeps the line), row appended, UserAddedRow, RowsChanged(Add)
// Moving CurrentRow off a started new-row line commits it the same way; TableAddNewRow.CancelAddNewRow()
// drops it. Leaving an edited row raises RowValidating (Cancel keeps it current). Values set by code
// (Cells[..].Value) raise only RowsChanged. RowsChanged: Add (AddNew, Add, a committed new row), Remove (RemoveAt,
// Remove, Delete key), Reset (Clear), Batch (DataSource), ItemChanged (a cell of a row in Rows changed, by code or edit).
// By the user: click a current cell, type, F2 or double-click to edit (a click on a check-box cell toggles it);
// Enter commits the cell and a new row, Esc cancels, Tab moves right; leaving a started new-row line or the
// grid commits that row.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Xml;
using System.Windows.Forms;
using Telerik.WinControls.Data;

namespace Telerik.WinControls.UI;

/// <summary>
/// Columns, rows and cell values live in plain model objects: each row keeps its values in a
/// dictionary keyed by column object, and each column converts editor text to its own type. The
/// grid holds the current row, current column and open editor, and mirrors the model onto an inner
/// DataGridView in virtual mode. Cells are drawn through CellValueNeeded, and columns and rows are
/// rebuilt by OdbudujKolumny and Odswiez. While those run, bSync is set so that the DataGridView's
/// own current-cell moves are not fed back into ZmienBiezacy. Events are kept by name in the
/// template's EventHandlerList and raised through Wywolaj, which rethrows a handler's exception
/// unwrapped.
/// </summary>
public class GridViewDataColumn
{
    private string sNazwa, sNaglowek, sFormat;
    private int iSzerokosc = 100;
    private bool bWidoczna = true;
    internal RadGridView Siatka;

    public GridViewDataColumn() : this("") { }
    public GridViewDataColumn(string name) { sNazwa = FieldName = sNaglowek = name; }

    public string Name { get => sNazwa; set { sNazwa = value; Siatka?.OdbudujKolumny(); } }
    public string FieldName { get; set; }
    public string HeaderText { get => sNaglowek; set { sNaglowek = value; Siatka?.OdbudujKolumny(); } }
    public int Width { get => iSzerokosc; set { iSzerokosc = value; Siatka?.OdbudujKolumny(); } }
    public bool IsVisible { get => bWidoczna; set { bWidoczna = value; Siatka?.OdbudujKolumny(); } }
    public bool ReadOnly { get; set; }
    public string FormatString { get => sFormat; set { sFormat = value; Siatka?.Przerysuj(); } }
    internal void UstawSzerokosc(int i) { iSzerokosc = i; }

    // Turns an editor's value into the column's type (text stays as it is; "" is null for other types).
    internal virtual object Konwertuj(object v) => v;
    internal static bool Pusty(object v) => v == null || (v is string s && s.Trim().Length == 0);

    internal string Formatuj(object v)
    {
        if (v == null) return "";
        if (!String.IsNullOrEmpty(sFormat)) try { return String.Format(sFormat, v); } catch (FormatException) { }
        return Convert.ToString(v);
    }
}

public class GridViewTextBoxColumn : GridViewDataColumn { public GridViewTextBoxColumn() { } public GridViewTextBoxColumn(string name) : base(name) { } }

public class GridViewDecimalColumn : GridViewDataColumn
{
    public GridViewDecimalColumn() { }  public GridViewDecimalColumn(string name) : base(name) { }
    internal override object Konwertuj(object v)
    {
        if (Pusty(v)) return null;
        if (!(v is string s)) return Convert.ToDecimal(v);
        if (decimal.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture, out decimal d) || decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d)) return d;
        throw new FormatException(s);
    }
}

public class GridViewCheckBoxColumn : GridViewDataColumn
{
    public GridViewCheckBoxColumn() { }  public GridViewCheckBoxColumn(string name) : base(name) { }
    internal override object Konwertuj(object v) => Pusty(v) ? (object)null : Convert.ToBoolean(v);
}

public class GridViewDateTimeColumn : GridViewDataColumn
{
    public GridViewDateTimeColumn() { }  public GridViewDateTimeColumn(string name) : base(name) { }
    internal override object Konwertuj(object v) => Pusty(v) ? (object)null : Convert.ToDateTime(v);
}

public class GridViewColumnCollection : Collection<GridViewDataColumn>
{
    private readonly RadGridView g;
    internal GridViewColumnCollection(RadGridView g) { this.g = g; }

    // The column with that Name (else Name or FieldName ignoring case); null when none.
    public GridViewDataColumn this[string name]
    {
        get
        {
            foreach (GridViewDataColumn k in this) if (k.Name == name) return k;
            foreach (GridViewDataColumn k in this)
                if (String.Equals(k.Name, name, StringComparison.OrdinalIgnoreCase) || String.Equals(k.FieldName, name, StringComparison.OrdinalIgnoreCase)) return k;
            return null;
        }
    }

    public bool Contains(string name) => this[name] != null;

    public void AddRange(params GridViewDataColumn[] columns)
    {
        g.bWstrzymaj = true;
        try { foreach (GridViewDataColumn k in columns) Add(k); }
        finally { g.bWstrzymaj = false; }
        g.OdbudujKolumny();
    }

    protected override void InsertItem(int index, GridViewDataColumn item) { item.Siatka = g; base.InsertItem(index, item); g.OdbudujKolumny(); }
    protected override void SetItem(int index, GridViewDataColumn item) { item.Siatka = g; base.SetItem(index, item); g.OdbudujKolumny(); }
    protected override void RemoveItem(int index) { this[index].Siatka = null; base.RemoveItem(index); g.OdbudujKolumny(); }
    protected override void ClearItems() { foreach (GridViewDataColumn k in this) k.Siatka = null; base.ClearItems(); g.OdbudujKolumny(); }
}

public class GridViewCellInfo
{
    internal GridViewCellInfo(GridViewRowInfo w, GridViewDataColumn k) { RowInfo = w; ColumnInfo = k; }
    public GridViewRowInfo RowInfo { get; }
    public GridViewDataColumn ColumnInfo { get; }
    public object Value { get => RowInfo.Pobierz(ColumnInfo); set => RowInfo.Ustaw(ColumnInfo, value); }
}

public class GridViewCellInfoCollection : IEnumerable<GridViewCellInfo>
{
    private readonly GridViewRowInfo w;
    internal GridViewCellInfoCollection(GridViewRowInfo w) { this.w = w; }
    public int Count => w.Siatka.Columns.Count;
    public GridViewCellInfo this[int index] => new GridViewCellInfo(w, w.Siatka.Columns[index]);
    // The cell of the named column; an unknown name throws ArgumentException.
    public GridViewCellInfo this[string name] => new GridViewCellInfo(w, w.Siatka.Columns[name] ?? throw new ArgumentException("Brak kolumny '" + name + "'.", nameof(name)));
    public IEnumerator<GridViewCellInfo> GetEnumerator() { for (int i = 0; i < Count; i++) yield return this[i]; }
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

public class GridViewRowInfo
{
    internal readonly RadGridView Siatka;
    internal readonly Dictionary<GridViewDataColumn, object> Wartosci = new Dictionary<GridViewDataColumn, object>();
    internal string sBlad = "";
    internal bool bZmieniony;

    internal GridViewRowInfo(RadGridView g) { Siatka = g; Cells = new GridViewCellInfoCollection(this); }
    public GridViewCellInfoCollection Cells { get; }
    // Position in Rows; -1 for the new-row line.
    public virtual int Index => Siatka.Rows.IndexOf(this);
    public bool IsCurrent => Siatka.CurrentRow == this;
    public string ErrorText { get => sBlad; set { sBlad = value ?? ""; Siatka.Odswiez(); } }

    internal object Pobierz(GridViewDataColumn k) => k != null && Wartosci.TryGetValue(k, out object v) ? v : null;
    internal void Ustaw(GridViewDataColumn k, object v)
    {
        object oStara = Pobierz(k);
        Wartosci[k] = v is DBNull ? null : v;
        Siatka.Przerysuj();
        if (!Equals(oStara, Pobierz(k))) Siatka.PoZmianieKomorki(this);
    }
}

// The grid's new-row line (MasterView.TableAddNewRow).
public class GridViewNewRowInfo : GridViewRowInfo
{
    internal GridViewNewRowInfo(RadGridView g) : base(g) { }
    public override int Index => -1;
    // Drops what was typed into the new-row line (also from a RowValidating handler).
    public void CancelAddNewRow() => Siatka.AnulujNowy();
    // Commits the new-row line as a row; false when validation kept it.
    public bool EndAddNewRow() => Siatka.ZatwierdzNowy();
}

public class GridViewRowCollection : IEnumerable<GridViewRowInfo>
{
    private readonly RadGridView g;
    internal readonly List<GridViewRowInfo> Lista = new List<GridViewRowInfo>();
    internal GridViewRowCollection(RadGridView g) { this.g = g; }

    public int Count => Lista.Count;
    public GridViewRowInfo this[int index] => Lista[index];
    public int IndexOf(GridViewRowInfo row) => Lista.IndexOf(row);
    // Appends an empty row and returns it.
    public GridViewRowInfo AddNew() => Add();

    // Appends a row with the values in column order.
    public GridViewRowInfo Add(params object[] values)
    {
        GridViewRowInfo w = new GridViewRowInfo(g);
        for (int i = 0; values != null && i < values.Length && i < g.Columns.Count; i++) w.Wartosci[g.Columns[i]] = values[i];
        Lista.Add(w);
        g.PoZmianieWierszy(NotifyCollectionChangedAction.Add, w, -1);
        return w;
    }

    public void RemoveAt(int index)
    {
        GridViewRowInfo w = Lista[index];
        Lista.RemoveAt(index);
        g.PoZmianieWierszy(NotifyCollectionChangedAction.Remove, w, index);
    }

    public bool Remove(GridViewRowInfo row) { int i = Lista.IndexOf(row); if (i >= 0) RemoveAt(i); return i >= 0; }
    public void Clear() { Lista.Clear(); g.PoZmianieWierszy(NotifyCollectionChangedAction.Reset, null, 0); }
    public IEnumerator<GridViewRowInfo> GetEnumerator() => Lista.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

public class GridViewInfo
{
    private readonly RadGridView g;
    internal GridViewInfo(RadGridView g) { this.g = g; TableAddNewRow = new GridViewNewRowInfo(g); }
    public GridViewNewRowInfo TableAddNewRow { get; }
    public GridViewRowCollection Rows => g.Rows;
}

// The grid's master template: the same columns, rows, settings and events as the grid.
public class GridViewTemplate
{
    private readonly RadGridView g;
    internal readonly EventHandlerList Z = new EventHandlerList();
    internal GridViewTemplate(RadGridView g) { this.g = g; Columns = new GridViewColumnCollection(g); }

    public GridViewColumnCollection Columns { get; }
    public GridViewRowCollection Rows => g.Rows;
    public bool AllowAddNewRow { get => g.AllowAddNewRow; set => g.AllowAddNewRow = value; }
    public bool AllowDeleteRow { get => g.AllowDeleteRow; set => g.AllowDeleteRow = value; }
    public bool ReadOnly { get => g.ReadOnly; set => g.ReadOnly = value; }
    public bool AutoGenerateColumns { get => g.AutoGenerateColumns; set => g.AutoGenerateColumns = value; }
    public bool ShowRowHeaderColumn { get => g.ShowRowHeaderColumn; set => g.ShowRowHeaderColumn = value; }

    public event EditorRequiredEventHandler EditorRequired { add => Z.AddHandler(nameof(EditorRequired), value); remove => Z.RemoveHandler(nameof(EditorRequired), value); }
    public event GridViewCellEventHandler CellEditorInitialized { add => Z.AddHandler(nameof(CellEditorInitialized), value); remove => Z.RemoveHandler(nameof(CellEditorInitialized), value); }
    public event GridViewCellEventHandler CellValueChanged { add => Z.AddHandler(nameof(CellValueChanged), value); remove => Z.RemoveHandler(nameof(CellValueChanged), value); }
    public event CellValidatingEventHandler CellValidating { add => Z.AddHandler(nameof(CellValidating), value); remove => Z.RemoveHandler(nameof(CellValidating), value); }
    public event RowValidatingEventHandler RowValidating { add => Z.AddHandler(nameof(RowValidating), value); remove => Z.RemoveHandler(nameof(RowValidating), value); }
    public event GridViewRowEventHandler DefaultValuesNeeded { add => Z.AddHandler(nameof(DefaultValuesNeeded), value); remove => Z.RemoveHandler(nameof(DefaultValuesNeeded), value); }
    public event GridViewRowCancelEventHandler UserAddingRow { add => Z.AddHandler(nameof(UserAddingRow), value); remove => Z.RemoveHandler(nameof(UserAddingRow), value); }
    public event GridViewRowEventHandler UserAddedRow { add => Z.AddHandler(nameof(UserAddedRow), value); remove => Z.RemoveHandler(nameof(UserAddedRow), value); }
    public event GridViewCollectionChangedEventHandler RowsChanged { add => Z.AddHandler(nameof(RowsChanged), value); remove => Z.RemoveHandler(nameof(RowsChanged), value); }
    public event GridViewCellEventHandler CellDoubleClick { add => Z.AddHandler(nameof(CellDoubleClick), value); remove => Z.RemoveHandler(nameof(CellDoubleClick), value); }
}

public delegate void GridViewCellEventHandler(object sender, GridViewCellEventArgs e);
public delegate void EditorRequiredEventHandler(object sender, EditorRequiredEventArgs e);
public delegate void CellValidatingEventHandler(object sender, CellValidatingEventArgs e);
public delegate void RowValidatingEventHandler(object sender, RowValidatingEventArgs e);
public delegate void GridViewRowEventHandler(object sender, GridViewRowEventArgs e);
public delegate void GridViewRowCancelEventHandler(object sender, GridViewRowCancelEventArgs e);
public delegate void GridViewCollectionChangedEventHandler(object sender, GridViewCollectionChangedEventArgs e);

public class GridViewCellEventArgs : EventArgs
{
    public GridViewCellEventArgs(GridViewRowInfo row, GridViewDataColumn column, BaseGridEditor editor) { Row = row; Column = column; ActiveEditor = editor; Value = row?.Pobierz(column); }
    public GridViewRowInfo Row { get; }
    public GridViewDataColumn Column { get; }
    public BaseGridEditor ActiveEditor { get; }
    // The cell's value (after a commit: the new value).
    public object Value { get; }
    public int RowIndex => Row == null ? -1 : Row.Index;
    public int ColumnIndex => Column?.Siatka == null ? -1 : Column.Siatka.Columns.IndexOf(Column);
}

public class EditorRequiredEventArgs : EventArgs { public BaseGridEditor Editor { get; set; } } // starts as the default editor

public class CellValidatingEventArgs : CancelEventArgs
{
    public CellValidatingEventArgs(GridViewRowInfo row, GridViewDataColumn column, object value, object oldValue, BaseGridEditor editor) { Row = row; Column = column; Value = value; OldValue = oldValue; ActiveEditor = editor; }
    public GridViewRowInfo Row { get; }
    public GridViewDataColumn Column { get; }
    public object Value { get; }
    public object OldValue { get; }
    public BaseGridEditor ActiveEditor { get; }
    public int RowIndex => Row.Index;
}

public class RowValidatingEventArgs : CancelEventArgs
{
    public RowValidatingEventArgs(GridViewRowInfo row) { Row = row; }
    public GridViewRowInfo Row { get; }
    public int RowIndex => Row.Index; // -1 on the new-row line
}

public class GridViewRowEventArgs : EventArgs { public GridViewRowEventArgs(GridViewRowInfo row) { Row = row; } public GridViewRowInfo Row { get; } }
public class GridViewRowCancelEventArgs : CancelEventArgs { public GridViewRowCancelEventArgs(GridViewRowInfo row) { Row = row; } public GridViewRowInfo Row { get; } }

public class GridViewCollectionChangedEventArgs : EventArgs
{
    public GridViewCollectionChangedEventArgs(NotifyCollectionChangedAction action, IList newItems, IList oldItems) { Action = action; NewItems = newItems; OldItems = oldItems; }
    public NotifyCollectionChangedAction Action { get; }
    public IList NewItems { get; }
    public IList OldItems { get; }
}
// Base of cell editors: EditorElement (made by CreateEditorElement) is the control the grid puts
// over the cell; Value is what the grid stores on commit (converted to the column type).
public abstract class BaseGridEditor
{
    private RadElement oElement;
    public RadElement EditorElement => oElement == null || oElement.IsDisposed ? (oElement = CreateEditorElement()) : oElement;
    protected virtual RadElement CreateEditorElement() => new RadTextBoxControlElement();
    public virtual object Value { get => EditorElement.Text; set => EditorElement.Text = Convert.ToString(value); }
    public virtual void BeginEdit() { }
    public virtual bool EndEdit() => true; // false keeps the editor open
}

// The default editor: a text box; the grid converts its text to the column type.
public class RadTextBoxEditor : BaseGridEditor { }

public class RadGridView : Control
{
    private readonly WidokSiatki dgv;
    private GridViewRowInfo oBiezacy;
    private GridViewDataColumn oKolumna;
    private BaseGridEditor oEdytor, oAktywny;
    private bool bNowyRozpoczety, bTylkoOdczyt, bDodawanie = true, bKoniec;
    private object oZrodlo;
    internal bool bWstrzymaj, bSync;

    public RadGridView()
    {
        MasterTemplate = new GridViewTemplate(this);
        Rows = new GridViewRowCollection(this);
        MasterView = new GridViewInfo(this);
        dgv = new WidokSiatki(this)
        {
            Dock = DockStyle.Fill, VirtualMode = true, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            AllowUserToResizeRows = false, MultiSelect = false, SelectionMode = DataGridViewSelectionMode.CellSelect,
            EditMode = DataGridViewEditMode.EditProgrammatically, RowHeadersWidth = 24, BackgroundColor = SystemColors.Window
        };
        dgv.CellValueNeeded += Siatka_CellValueNeeded;
        dgv.KeyPress += Siatka_KeyPress;
        dgv.CellDoubleClick += (s, e) =>
        {
            if (e.RowIndex < 0 || Kolumna(e.ColumnIndex) == null || e.RowIndex > Rows.Count) return;
            Wywolaj(nameof(CellDoubleClick), new GridViewCellEventArgs(Wiersz(e.RowIndex), Kolumna(e.ColumnIndex), null));
            if (oEdytor == null && !(oKolumna is GridViewCheckBoxColumn)) BeginEdit();
        };
        dgv.Scroll += (s, e) => UlozEdytor();
        dgv.ColumnWidthChanged += (s, e) => { if (!bSync) ((GridViewDataColumn)e.Column.Tag)?.UstawSzerokosc(e.Column.Width); UlozEdytor(); };
        Controls.Add(dgv);
        Size = new Size(240, 150);
    }

    /// <summary>
    /// Only stored: no theme is applied, whereas setting ThemeName on a Telerik control changes how
    /// it is drawn.
    /// </summary>
    public string ThemeName { get; set; }
    public GridViewTemplate MasterTemplate { get; }
    private GridViewTemplate T => MasterTemplate;
    public GridViewInfo MasterView { get; }
    public GridViewColumnCollection Columns => MasterTemplate.Columns;
    public GridViewRowCollection Rows { get; }
    // Rows without the new-row line.
    public int RowCount => Rows.Count;
    public BaseGridEditor ActiveEditor => oAktywny;
    public bool IsInEditMode => oEdytor != null;
    public bool AutoGenerateColumns { get; set; } = true;
    public bool AllowDeleteRow { get; set; } = true;
    public bool ShowRowHeaderColumn { get => dgv.RowHeadersVisible; set => dgv.RowHeadersVisible = value; }
    public bool AllowAddNewRow { get => bDodawanie; set { bDodawanie = value; PoZmianieNowego(); } }

    public bool ReadOnly
    {
        get => bTylkoOdczyt;
        set
        {
            bTylkoOdczyt = value;
            CancelEdit();
            dgv.SelectionMode = value ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect;
            PoZmianieNowego();
        }
    }

    public GridViewRowInfo CurrentRow
    {
        get => oBiezacy;
        set
        {
            if (value != null && (value.Siatka != this || (value == Nowy && !PokazNowy) || (value != Nowy && value.Index < 0))) return;
            if (ZmienBiezacy(value, oKolumna)) Odswiez();
        }
    }

    public GridViewDataColumn CurrentColumn
    {
        get => oKolumna;
        set { if ((value == null || Columns.Contains(value)) && ZmienBiezacy(oBiezacy, value)) Odswiez(); }
    }
    // A DataTable or DataView: replaces the rows (RowsChanged Batch). Columns already defined bind
    // by FieldName or Name, ignoring case; others are generated when AutoGenerateColumns.
    public object DataSource { get => oZrodlo; set { oZrodlo = value; Zaladuj(); } }

    public event EditorRequiredEventHandler EditorRequired { add => T.EditorRequired += value; remove => T.EditorRequired -= value; }
    public event GridViewCellEventHandler CellEditorInitialized { add => T.CellEditorInitialized += value; remove => T.CellEditorInitialized -= value; }
    public event GridViewCellEventHandler CellValueChanged { add => T.CellValueChanged += value; remove => T.CellValueChanged -= value; }
    public event CellValidatingEventHandler CellValidating { add => T.CellValidating += value; remove => T.CellValidating -= value; }
    public event RowValidatingEventHandler RowValidating { add => T.RowValidating += value; remove => T.RowValidating -= value; }
    public event GridViewRowEventHandler DefaultValuesNeeded { add => T.DefaultValuesNeeded += value; remove => T.DefaultValuesNeeded -= value; }
    public event GridViewRowCancelEventHandler UserAddingRow { add => T.UserAddingRow += value; remove => T.UserAddingRow -= value; }
    public event GridViewRowEventHandler UserAddedRow { add => T.UserAddedRow += value; remove => T.UserAddedRow -= value; }
    public event GridViewCollectionChangedEventHandler RowsChanged { add => T.RowsChanged += value; remove => T.RowsChanged -= value; }
    public event GridViewCellEventHandler CellDoubleClick { add => T.CellDoubleClick += value; remove => T.CellDoubleClick -= value; }

    private GridViewNewRowInfo Nowy => MasterView.TableAddNewRow;
    private bool PokazNowy => bDodawanie && !bTylkoOdczyt && Columns.Count > 0;
    private bool NowyZaczety => bNowyRozpoczety || Nowy.Wartosci.Count > 0;
    internal GridViewRowInfo Wiersz(int i) => i < Rows.Count ? Rows[i] : Nowy;

    private void Wywolaj(string sZdarzenie, EventArgs e)
    {
        try { MasterTemplate.Z[sZdarzenie]?.DynamicInvoke(this, e); }
        catch (System.Reflection.TargetInvocationException ex) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); }
    }

    // Starts editing the current cell; false when the grid, column or line cannot be edited.
    public bool BeginEdit()
    {
        if (oEdytor != null) return true;
        GridViewRowInfo w = oBiezacy;
        GridViewDataColumn k = oKolumna ?? PierwszaWidoczna();
        if (w == null || k == null || bTylkoOdczyt || k.ReadOnly || (w == Nowy && !PokazNowy)) return false;
        oKolumna = k;
        if (w == Nowy && !bNowyRozpoczety) { bNowyRozpoczety = true; Wywolaj(nameof(DefaultValuesNeeded), new GridViewRowEventArgs(w)); Przerysuj(); }
        EditorRequiredEventArgs a = new EditorRequiredEventArgs { Editor = new RadTextBoxEditor() };
        Wywolaj(nameof(EditorRequired), a);
        oEdytor = oAktywny = a.Editor ?? new RadTextBoxEditor();
        RadElement el = oEdytor.EditorElement;
        Controls.Add(el);
        el.BringToFront();
        UlozEdytor();
        oEdytor.Value = w.Pobierz(k);
        oEdytor.BeginEdit();
        Wywolaj(nameof(CellEditorInitialized), new GridViewCellEventArgs(w, k, oEdytor));
        el.UstawFokus();
        return true;
    }

    // Commits the open editor; false when the value does not convert or CellValidating cancels.
    public bool EndEdit()
    {
        if (oEdytor == null || bKoniec) return true;
        GridViewRowInfo w = oBiezacy;
        GridViewDataColumn k = oKolumna;
        BaseGridEditor ed = oEdytor;
        object v, oStara = w.Pobierz(k);
        bKoniec = true;
        try
        {
            if (!ed.EndEdit()) return false;
            try { v = k.Konwertuj(ed.Value); }
            catch (Exception) { return false; }
            CellValidatingEventArgs a = new CellValidatingEventArgs(w, k, v, oStara, ed);
            Wywolaj(nameof(CellValidating), a);
            if (a.Cancel || oEdytor != ed) return false;
            oEdytor = null;
            w.Wartosci[k] = v;
            if (!Equals(oStara, v))
            {
                w.bZmieniony = true;
                Przerysuj();
                Wywolaj(nameof(CellValueChanged), new GridViewCellEventArgs(w, k, ed));
                PoZmianieKomorki(w);
            }
        }
        finally { bKoniec = false; }
        oAktywny = null;
        ZamknijElement(ed);
        return true;
    }

    // Closes the open editor without storing its value.
    public void CancelEdit() { BaseGridEditor ed = oEdytor; oEdytor = oAktywny = null; if (ed != null) ZamknijElement(ed); }

    private void ZamknijElement(BaseGridEditor ed)
    {
        RadElement el = ed.EditorElement;
        bool bFokus = el.ContainsFocus;
        Controls.Remove(el);
        el.Dispose();
        if (bFokus) dgv.Focus();
    }

    internal void AnulujNowy()
    {
        if (oBiezacy == Nowy) CancelEdit();
        WyczyscNowy();
        Odswiez();
    }

    private void WyczyscNowy() { Nowy.Wartosci.Clear(); Nowy.sBlad = ""; bNowyRozpoczety = false; }

    internal bool ZatwierdzNowy()
    {
        if (oBiezacy == Nowy && !EndEdit()) return false;
        if (!NowyZaczety) return true;
        if (!Waliduj(Nowy)) return false;
        if (!NowyZaczety) return true;
        GridViewRowCancelEventArgs ua = new GridViewRowCancelEventArgs(Nowy);
        Wywolaj(nameof(UserAddingRow), ua);
        if (ua.Cancel) return false;
        GridViewRowInfo r = new GridViewRowInfo(this) { sBlad = Nowy.sBlad };
        foreach (KeyValuePair<GridViewDataColumn, object> p in Nowy.Wartosci) r.Wartosci[p.Key] = p.Value;
        WyczyscNowy();
        Rows.Lista.Add(r);
        Odswiez();
        Wywolaj(nameof(UserAddedRow), new GridViewRowEventArgs(r));
        Wywolaj(nameof(RowsChanged), new GridViewCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new[] { r }, null));
        return true;
    }

    private bool Waliduj(GridViewRowInfo w) { RowValidatingEventArgs a = new RowValidatingEventArgs(w); Wywolaj(nameof(RowValidating), a); return !a.Cancel; }

    // Moves the current cell: commits the editor, validates (and commits) the row left.
    internal bool ZmienBiezacy(GridViewRowInfo w, GridViewDataColumn k)
    {
        if (w == oBiezacy && k == oKolumna) return true;
        if (oEdytor != null && !EndEdit()) return false;
        if (w != oBiezacy && oBiezacy == Nowy && NowyZaczety && !ZatwierdzNowy()) return false;
        if (w != oBiezacy && oBiezacy != null && oBiezacy != Nowy && oBiezacy.bZmieniony && Rows.IndexOf(oBiezacy) >= 0)
        {
            if (!Waliduj(oBiezacy)) return false;
            oBiezacy.bZmieniony = false;
        }
        oBiezacy = w;
        oKolumna = k;
        return true;
    }

    internal void PoZmianieWierszy(NotifyCollectionChangedAction a, GridViewRowInfo w, int i)
    {
        if (oBiezacy != null && oBiezacy != Nowy && Rows.IndexOf(oBiezacy) < 0) { CancelEdit(); oBiezacy = Rows.Count > 0 ? Rows[Math.Max(0, Math.Min(i, Rows.Count - 1))] : null; }
        Odswiez();
        IList l = w == null ? null : new[] { w };
        Wywolaj(nameof(RowsChanged), new GridViewCollectionChangedEventArgs(a, a == NotifyCollectionChangedAction.Add ? l : null, a == NotifyCollectionChangedAction.Remove ? l : null));
    }

    internal void PoZmianieKomorki(GridViewRowInfo w)
    {
        if (Rows.IndexOf(w) >= 0) Wywolaj(nameof(RowsChanged), new GridViewCollectionChangedEventArgs(NotifyCollectionChangedAction.ItemChanged, new[] { w }, null));
    }

    private void PoZmianieNowego()
    {
        if (!PokazNowy && oBiezacy == Nowy) { CancelEdit(); oBiezacy = Rows.Count > 0 ? Rows[0] : null; }
        Odswiez();
    }

    private GridViewDataColumn PierwszaWidoczna()
    {
        foreach (GridViewDataColumn k in Columns) if (k.IsVisible) return k;
        return Columns.Count > 0 ? Columns[0] : null;
    }

    private void Zaladuj()
    {
        CancelEdit();
        WyczyscNowy();
        Rows.Lista.Clear();
        // Any other source, such as a list or a BindingSource, leaves the grid with no rows here,
        // while Telerik's grid binds those as well.
        DataView dv = oZrodlo as DataView ?? (oZrodlo as DataTable)?.DefaultView;
        if (dv != null)
        {
            List<KeyValuePair<DataColumn, GridViewDataColumn>> oMapa = new List<KeyValuePair<DataColumn, GridViewDataColumn>>();
            List<GridViewDataColumn> oNowe = new List<GridViewDataColumn>();
            foreach (DataColumn dc in dv.Table.Columns)
            {
                GridViewDataColumn k = null;
                foreach (GridViewDataColumn c in Columns) if (k == null && String.Equals(c.FieldName, dc.ColumnName, StringComparison.OrdinalIgnoreCase)) k = c;
                k = k ?? Columns[dc.ColumnName];
                if (k == null && AutoGenerateColumns)
                {
                    Type t = dc.DataType;
                    k = t == typeof(bool) ? new GridViewCheckBoxColumn(dc.ColumnName) : t == typeof(DateTime) ? new GridViewDateTimeColumn(dc.ColumnName)
                        : t.IsPrimitive || t == typeof(decimal) ? new GridViewDecimalColumn(dc.ColumnName) : (GridViewDataColumn)new GridViewTextBoxColumn(dc.ColumnName);
                    oNowe.Add(k);
                }
                if (k != null) oMapa.Add(new KeyValuePair<DataColumn, GridViewDataColumn>(dc, k));
            }
            foreach (DataRowView r in dv)
            {
                GridViewRowInfo w = new GridViewRowInfo(this);
                // Values are copied out of the DataRow. Edits in the grid therefore do not reach
                // the DataTable, and later changes to the table do not show here, whereas
                // Telerik's bound grid writes edits back to the source and follows its changes.
                foreach (KeyValuePair<DataColumn, GridViewDataColumn> p in oMapa) w.Wartosci[p.Value] = r.Row[p.Key] is DBNull ? null : r.Row[p.Key];
                Rows.Lista.Add(w);
            }
            if (oNowe.Count > 0) Columns.AddRange(oNowe.ToArray());
        }
        oBiezacy = Rows.Count > 0 ? Rows[0] : PokazNowy ? Nowy : null;
        Odswiez();
        Wywolaj(nameof(RowsChanged), new GridViewCollectionChangedEventArgs(NotifyCollectionChangedAction.Batch, null, null));
    }

    // Loads a saved layout: the XML text itself, or the name of a file holding it.
    public void LoadLayout(string xml) { XmlDocument d = new XmlDocument(); if (xml.TrimStart().StartsWith("<")) d.LoadXml(xml); else d.Load(xml); Uklad(d); }
    public void LoadLayout(XmlReader reader) { XmlDocument d = new XmlDocument(); d.Load(reader); Uklad(d); }
    // MasterTemplate attributes set the template's properties of those names (AllowAddNewRow,
    // ReadOnly...); each Columns child makes a column of its element type with its attributes
    // (Name, FieldName, HeaderText, Width, IsVisible, FormatString, ReadOnly); other attributes are ignored.
    private void Uklad(XmlDocument d)
    {
        XmlElement mt = d.DocumentElement?["MasterTemplate"];
        if (mt == null) return;
        Atrybuty(MasterTemplate, mt);
        List<GridViewDataColumn> oKolumny = new List<GridViewDataColumn>();
        foreach (XmlNode n in (IEnumerable)mt["Columns"]?.ChildNodes ?? new XmlNode[0])
        {
            if (!(n is XmlElement e)) continue;
            string sTyp = e.LocalName.Substring(e.LocalName.LastIndexOf('.') + 1);
            GridViewDataColumn k = sTyp == "GridViewDecimalColumn" ? new GridViewDecimalColumn() : sTyp == "GridViewCheckBoxColumn" ? new GridViewCheckBoxColumn()
                : sTyp == "GridViewDateTimeColumn" ? new GridViewDateTimeColumn() : (GridViewDataColumn)new GridViewTextBoxColumn();
            Atrybuty(k, e);
            oKolumny.Add(k);
        }
        CancelEdit();
        bWstrzymaj = true;
        try { Columns.Clear(); }
        finally { bWstrzymaj = false; }
        Columns.AddRange(oKolumny.ToArray());
    }

    private static void Atrybuty(object o, XmlElement e)
    {
        foreach (XmlAttribute a in e.Attributes)
        {
            System.Reflection.PropertyInfo p = o.GetType().GetProperty(a.Name);
            if (p == null || !p.CanWrite) continue;
            try { p.SetValue(o, p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, a.Value) : Convert.ChangeType(a.Value, p.PropertyType, CultureInfo.InvariantCulture)); }
            catch (Exception) { }
        }
    }

    internal void OdbudujKolumny()
    {
        if (bWstrzymaj) return;
        if (oKolumna != null && !Columns.Contains(oKolumna)) { CancelEdit(); oKolumna = null; }
        bSync = true;
        try
        {
            dgv.CurrentCell = null;
            dgv.Rows.Clear();
            dgv.Columns.Clear();
            // Hidden columns stay out of the DataGridView: Mono's scrolling counts their widths and
            // so stops short of the last visible columns. Tag links each shown column to its model.
            foreach (GridViewDataColumn k in Columns)
            {
                if (!k.IsVisible) continue;
                DataGridViewColumn c = k is GridViewCheckBoxColumn ? new DataGridViewCheckBoxColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                c.Name = k.Name;
                c.HeaderText = k.HeaderText;
                c.Width = Math.Max(k.Width, 10);
                c.Tag = k;
                // A header click never sorts here, whereas Telerik's grid sorts by a column on a
                // header click unless sorting is turned off.
                c.SortMode = DataGridViewColumnSortMode.NotSortable;
                dgv.Columns.Add(c);
            }
        }
        finally { bSync = false; }
        Odswiez();
    }

    // The model column shown at a DataGridView column index (null when none), and back (-1 when hidden).
    internal GridViewDataColumn Kolumna(int i) => i >= 0 && i < dgv.Columns.Count ? (GridViewDataColumn)dgv.Columns[i].Tag : null;
    private int Indeks(GridViewDataColumn k) { for (int i = 0; i < dgv.Columns.Count; i++) if (dgv.Columns[i].Tag == k) return i; return -1; }

    // Brings the DataGridView's rows, error marks and current cell in line with the model.
    internal void Odswiez()
    {
        if (bWstrzymaj) return;
        bSync = true;
        try
        {
            int n = dgv.Columns.Count == 0 ? 0 : Rows.Count + (PokazNowy ? 1 : 0);
            if (dgv.RowCount != n)
            {
                dgv.CurrentCell = null;
                if (n == 0) dgv.Rows.Clear(); else dgv.RowCount = n;
            }
            for (int i = 0; i < n; i++) if (dgv.Rows[i].ErrorText != Wiersz(i).sBlad) dgv.Rows[i].ErrorText = Wiersz(i).sBlad;
            dgv.UkryjBlad();
            Point p = Adres();
            if (p.Y >= 0) { if (dgv.CurrentCellAddress != p) dgv.CurrentCell = dgv[p.X, p.Y]; }
            else if (dgv.CurrentCell != null) dgv.CurrentCell = null;
        }
        catch (Exception) { }
        finally { bSync = false; }
        Przerysuj();
        UlozEdytor();
    }

    internal void Przerysuj() => dgv.Invalidate();

    // The current cell as (column, row) of the DataGridView, (-1, -1) when none is shown.
    private Point Adres()
    {
        int r = oBiezacy == null ? -1 : oBiezacy == Nowy ? (PokazNowy ? Rows.Count : -1) : Rows.IndexOf(oBiezacy);
        GridViewDataColumn k = oKolumna != null && oKolumna.IsVisible ? oKolumna : PierwszaWidoczna();
        int c = k == null ? -1 : Indeks(k);
        return r < 0 || c < 0 || r >= dgv.RowCount ? new Point(-1, -1) : new Point(c, r);
    }

    private void UlozEdytor()
    {
        if (oEdytor == null) return;
        Point p = Adres();
        Rectangle r = p.Y >= 0 && Indeks(oKolumna) >= 0 ? dgv.GetCellDisplayRectangle(Indeks(oKolumna), p.Y, false) : Rectangle.Empty;
        if (r.Width <= 0 || r.Height <= 0) r = new Rectangle(dgv.RowHeadersWidth, dgv.ColumnHeadersHeight, 150, 22);
        r.Offset(dgv.Location);
        oEdytor.EditorElement.Bounds = r;
    }

    private void Siatka_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
    {
        GridViewDataColumn k = Kolumna(e.ColumnIndex);
        if (e.RowIndex > Rows.Count || k == null) return;
        GridViewRowInfo w = Wiersz(e.RowIndex);
        object v = w.Pobierz(k);
        if (k is GridViewCheckBoxColumn) e.Value = v is bool b && b;
        else if (w == Nowy && !NowyZaczety && k == PierwszaWidoczna()) e.Value = "Kliknij tutaj, aby dodać nowy wiersz";
        else e.Value = k.Formatuj(v);
    }

    private void Siatka_KeyPress(object sender, KeyPressEventArgs e)
    {
        if (oEdytor != null || char.IsControl(e.KeyChar)) return;
        e.Handled = true;
        if (oKolumna is GridViewCheckBoxColumn) { if (e.KeyChar == ' ') Przelacz(); }
        else if (BeginEdit()) oEdytor.EditorElement.Wpisz(e.KeyChar);
    }

    // Toggles a check-box cell through the editing path (events as for an edit).
    private void Przelacz()
    {
        if (!BeginEdit()) return;
        oEdytor.Value = !(oBiezacy.Pobierz(oKolumna) is bool b && b);
        if (!EndEdit()) CancelEdit();
    }

    private void EdytujZKlikniecia()
    {
        if (oEdytor != null || bTylkoOdczyt) return;
        if (oKolumna is GridViewCheckBoxColumn) Przelacz(); else BeginEdit();
    }

    private void NastepnaKolumna()
    {
        for (int j = (oKolumna == null ? -1 : Columns.IndexOf(oKolumna)) + 1; j < Columns.Count; j++)
            if (Columns[j].IsVisible && !Columns[j].ReadOnly) { CurrentColumn = Columns[j]; return; }
        if (oBiezacy == Nowy) ZatwierdzNowy();
        CurrentColumn = PierwszaWidoczna();
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        if (oEdytor != null)
        {
            if (keyData == Keys.Enter) { if (EndEdit() && oBiezacy == Nowy) ZatwierdzNowy(); return true; }
            if (keyData == Keys.Escape) { CancelEdit(); return true; }
            if (keyData == Keys.Tab) { if (EndEdit()) NastepnaKolumna(); return true; }
        }
        else if (dgv.Focused)
        {
            if (keyData == Keys.F2) { BeginEdit(); return true; }
            if (keyData == Keys.Enter && oBiezacy == Nowy) { if (NowyZaczety) ZatwierdzNowy(); else BeginEdit(); return true; }
            if (keyData == Keys.Escape && oBiezacy == Nowy && NowyZaczety) { AnulujNowy(); return true; }
            if (keyData == Keys.Delete && AllowDeleteRow && !bTylkoOdczyt && oBiezacy != null && oBiezacy != Nowy) { Rows.Remove(oBiezacy); return true; }
        }
        return base.ProcessCmdKey(ref msg, keyData);
    }

    protected override void OnLeave(EventArgs e)
    {
        if (oEdytor != null && !EndEdit()) CancelEdit();
        if (oBiezacy == Nowy && NowyZaczety) ZatwierdzNowy();
        base.OnLeave(e);
    }

    // The inner DataGridView; every move of its current cell goes through the grid's model.
    private class WidokSiatki : DataGridView
    {
        private readonly RadGridView g;
        internal WidokSiatki(RadGridView g) { this.g = g; }

        // Mono shows a row's ErrorText when the pointer stops on its error icon, but hides it only on
        // another icon: here it goes once the pointer leaves that row or the row has no error any more.
        private static readonly System.Reflection.BindingFlags bfPrywatne = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
        private static readonly System.Reflection.FieldInfo oPokazany = typeof(DataGridView).GetField("tooltip_currently_showing", bfPrywatne);
        private static readonly System.Reflection.MethodInfo oUkryj = typeof(DataGridView).GetMethod("MouseLeftErrorIcon", bfPrywatne);

        internal void UkryjBlad()
        {
            if (!(oPokazany?.GetValue(this) is DataGridViewCell c) || oUkryj == null) return;
            Point p = PointToClient(MousePosition);
            int w = ClientRectangle.Contains(p) ? HitTest(p.X, p.Y).RowIndex : -1;
            if (w != c.RowIndex || w >= RowCount || Rows[w].ErrorText.Length == 0) oUkryj.Invoke(this, new object[] { c });
        }

        protected override void OnMouseMove(MouseEventArgs e) { base.OnMouseMove(e); UkryjBlad(); }
        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); UkryjBlad(); }

        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            if (!g.bSync && rowIndex >= 0 && g.Kolumna(columnIndex) != null && rowIndex <= g.Rows.Count
                && (rowIndex != CurrentCellAddress.Y || columnIndex != CurrentCellAddress.X))
            {
                if (!g.ZmienBiezacy(g.Wiersz(rowIndex), g.Kolumna(columnIndex))) return false;
                if (rowIndex >= RowCount) { g.Odswiez(); return false; }
            }
            return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            HitTestInfo h = HitTest(e.X, e.Y);
            bool bBiezaca = h.Type == DataGridViewHitTestType.Cell && h.RowIndex == CurrentCellAddress.Y && h.ColumnIndex == CurrentCellAddress.X;
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left && h.Type == DataGridViewHitTestType.Cell && h.RowIndex == CurrentCellAddress.Y && h.ColumnIndex == CurrentCellAddress.X
                && (bBiezaca || g.CurrentRow == g.Nowy || g.CurrentColumn is GridViewCheckBoxColumn))
                BeginInvoke((Action)g.EdytujZKlikniecia);
        }
    }
}
