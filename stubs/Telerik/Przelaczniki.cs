// Stand-in for Telerik UI for WinForms: check box, radio button and date picker with their toggle-state events.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI;

public class StateChangedEventArgs : EventArgs
{
    public StateChangedEventArgs(ToggleState toggleState) { ToggleState = toggleState; }
    public ToggleState ToggleState { get; }
}

public class StateChangingEventArgs : CancelEventArgs
{
    public StateChangingEventArgs(ToggleState oldValue, ToggleState newValue, bool cancel) : base(cancel) { OldValue = oldValue; NewValue = newValue; }
    public ToggleState OldValue { get; }
    public ToggleState NewValue { get; }
}

public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs args);
public delegate void StateChangingEventHandler(object sender, StateChangingEventArgs args);

// ReadOnly stops the user (clicks, space), not code.
public class RadCheckBox : CheckBox
{
    public string ThemeName { get; set; }
    public bool IsChecked { get => Checked; set => Checked = value; }
    public bool ReadOnly { get => !AutoCheck; set => AutoCheck = !value; }
    /// <summary>
    /// Only ToggleStateChanged is raised in this stub, unlike Telerik's RadCheckBox, which also
    /// raises ToggleStateChanging before the change so that a handler can cancel it.
    /// </summary>
    public event StateChangedEventHandler ToggleStateChanged;

    public ToggleState ToggleState
    {
        get => CheckState == CheckState.Checked ? ToggleState.On : CheckState == CheckState.Indeterminate ? ToggleState.Indeterminate : ToggleState.Off;
        set => CheckState = value == ToggleState.On ? CheckState.Checked : value == ToggleState.Indeterminate ? CheckState.Indeterminate : CheckState.Unchecked;
    }

    // Mono raises only CheckedChanged when Checked is set by code, only CheckStateChanged for some
    // CheckState changes: both report here, once per change of state.
    private ToggleState oZgloszony;
    protected override void OnCheckedChanged(EventArgs e) { base.OnCheckedChanged(e); Zglos(); }
    protected override void OnCheckStateChanged(EventArgs e) { base.OnCheckStateChanged(e); Zglos(); }
    private void Zglos()
    {
        if (ToggleState == oZgloszony) return;
        oZgloszony = ToggleState;
        ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(ToggleState));
    }
}

// Radio buttons of one parent exclude each other, also when checked by code. ReadOnly stops the
// user, not code.
public class RadRadioButton : RadioButton
{
    public string ThemeName { get; set; }
    public bool ReadOnly { get; set; }
    public bool IsChecked { get => Checked; set => Checked = value; }
    public CheckState CheckState { get => Checked ? CheckState.Checked : CheckState.Unchecked; set => Checked = value == CheckState.Checked; }
    public ToggleState ToggleState { get => Checked ? ToggleState.On : ToggleState.Off; set => Checked = value == ToggleState.On; }
    public event StateChangedEventHandler ToggleStateChanged;

    protected override void OnClick(EventArgs e) { if (!ReadOnly) base.OnClick(e); }
    protected override void OnEnter(EventArgs e) { if (!ReadOnly) base.OnEnter(e); }

    protected override void OnCheckedChanged(EventArgs e)
    {
        if (Checked && Parent != null)
            foreach (Control o in Parent.Controls) if (o != this && o is RadRadioButton r) r.Checked = false;
        base.OnCheckedChanged(e);
        ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(ToggleState));
    }
}

// Date picker with an optional check box. Value keeps any DateTime and starts at DateTime.MinValue,
// "no date" (shown blank). Text is empty while there is no date: box unchecked, or Value is MinValue.
// Changing Checked, by a click or by code, raises ToggleStateChanging (Cancel keeps the old
// state) and then ToggleStateChanged. ReadOnly stops the user, not code.
public class RadDateTimePicker : Control
{
    private readonly CheckBox cbPole = new CheckBox { AutoCheck = false, Dock = DockStyle.Left, Width = 18, Visible = false };
    private readonly DateTimePicker dtpData = new DateTimePicker { Dock = DockStyle.Fill };
    private DateTime dWartosc = DateTime.MinValue;
    private bool bZaznaczony, bPokazPole, bTylkoOdczyt, bKod;
    private DateTimePickerFormat oFormat = DateTimePickerFormat.Short;
    private string sFormat;

    public RadDateTimePicker()
    {
        Controls.Add(dtpData);
        Controls.Add(cbPole);
        Size = new Size(160, 22);
        cbPole.Click += (s, e) => { if (!bTylkoOdczyt) Checked = !Checked; };
        dtpData.ValueChanged += (s, e) => { if (!bKod && !bTylkoOdczyt) { dWartosc = dtpData.Value; Pokaz(); ValueChanged?.Invoke(this, EventArgs.Empty); } };
        Pokaz();
    }

    public string ThemeName { get; set; }
    public event StateChangingEventHandler ToggleStateChanging;
    public event StateChangedEventHandler ToggleStateChanged;
    public event EventHandler ValueChanged;

    public bool ShowCheckBox { get => bPokazPole; set { bPokazPole = value; cbPole.Visible = value; Pokaz(); } }
    public bool ReadOnly { get => bTylkoOdczyt; set { bTylkoOdczyt = value; Pokaz(); } }
    public DateTimePickerFormat Format { get => oFormat; set { oFormat = value; Pokaz(); } }
    public string CustomFormat { get => sFormat; set { sFormat = value; Pokaz(); } }

    public bool Checked
    {
        get => bZaznaczony;
        set
        {
            if (value == bZaznaczony) return;
            StateChangingEventArgs oZmiana = new StateChangingEventArgs(Stan(bZaznaczony), Stan(value), false);
            ToggleStateChanging?.Invoke(this, oZmiana);
            if (oZmiana.Cancel) { Pokaz(); return; }
            bZaznaczony = value;
            Pokaz();
            ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(Stan(value)));
        }
    }

    public DateTime Value
    {
        get => dWartosc;
        set
        {
            if (value == dWartosc) return;
            dWartosc = value;
            Pokaz();
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public override string Text
    {
        get
        {
            if (dtpData == null || (bPokazPole && !bZaznaczony) || dWartosc == DateTime.MinValue) return "";
            return dWartosc.ToString(oFormat == DateTimePickerFormat.Long ? "D" : oFormat == DateTimePickerFormat.Time ? "T"
                : oFormat == DateTimePickerFormat.Custom && !String.IsNullOrEmpty(sFormat) ? sFormat : "d");
        }
        set { if (dtpData != null && DateTime.TryParse(value, out DateTime d)) Value = d; }
    }

    private static ToggleState Stan(bool b) => b ? ToggleState.On : ToggleState.Off;

    private void Pokaz()
    {
        bKod = true;
        try
        {
            cbPole.Checked = bZaznaczony;
            if (Text.Length > 0 && dWartosc >= DateTimePicker.MinimumDateTime && dWartosc <= DateTimePicker.MaximumDateTime)
            {
                dtpData.Format = oFormat;
                dtpData.CustomFormat = sFormat;
                dtpData.Value = dWartosc;
            }
            else
            {
                dtpData.Format = DateTimePickerFormat.Custom;
                dtpData.CustomFormat = " ";
            }
            dtpData.Enabled = !bTylkoOdczyt && (bZaznaczony || !bPokazPole);
        }
        finally { bKod = false; }
    }
}
