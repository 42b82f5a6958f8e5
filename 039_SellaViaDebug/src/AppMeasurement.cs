/*
 * Shows a window that lists the measurement units held by a measurement service and lets the user
 * change each one from a drop-down. The constructor hooks the Load handler, builds the designer
 * layout and stores the service. On Load, SetControls uses reflection to find each property whose
 * type derives from MeasurementUnit, and adds a label and a combo box for it. Each combo keeps its
 * PropertyInfo in Tag, so the selection handler can write the chosen unit back to that same
 * property on the service.
 */
using System;
using System.Windows.Forms;
using SellaVia.Measurement;

namespace SellaVia.Debug;

[Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
public class AppMeasurement : DebugBase
{
    private System.ComponentModel.IContainer components;

    private GroupBox _MeasureGroupBox;

    private Panel _MainPanel;

    /// <summary>
    /// The service whose unit properties are shown and written back. It is assigned in the
    /// constructor and read on Load and on every selection change.
    /// </summary>
    private Common.IMeasurementBaseService Units;

    [System.Diagnostics.DebuggerNonUserCode]
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    [System.Diagnostics.DebuggerStepThrough]
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppMeasurement));
        MeasureGroupBox = new System.Windows.Forms.GroupBox();
        MainPanel = new System.Windows.Forms.Panel();
        MeasureGroupBox.SuspendLayout();
        SuspendLayout();
        MeasureGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        MeasureGroupBox.Controls.Add(MainPanel);
        MeasureGroupBox.Location = new System.Drawing.Point(16, 15);
        MeasureGroupBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
        MeasureGroupBox.Name = "MeasureGroupBox";
        MeasureGroupBox.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
        MeasureGroupBox.Size = new System.Drawing.Size(467, 213);
        MeasureGroupBox.TabIndex = 0;
        MeasureGroupBox.TabStop = false;
        MeasureGroupBox.Text = "aktuelle Maßeinheiten";
        MainPanel.AutoScroll = true;
        MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        MainPanel.Location = new System.Drawing.Point(4, 19);
        MainPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
        MainPanel.Name = "MainPanel";
        MainPanel.Size = new System.Drawing.Size(459, 190);
        MainPanel.TabIndex = 0;
        AutoScaleDimensions = new System.Drawing.SizeF(8f, 16f);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(499, 242);
        Controls.Add(MeasureGroupBox);
        Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
        Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
        Name = "AppMeasurement";
        Text = "MeasurementUnits";
        TopMost = true;
        MeasureGroupBox.ResumeLayout(false);
        ResumeLayout(false);
    }

    internal virtual GroupBox MeasureGroupBox
    {
        get
        {
            return _MeasureGroupBox;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _MeasureGroupBox = value;
        }
    }

    internal virtual Panel MainPanel
    {
        get
        {
            return _MainPanel;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _MainPanel = value;
        }
    }

    private void AppMeasurement_Load(object sender, EventArgs e)
    {
        // Load fires only after the constructor has stored Units, so this skips building only when
        // the caller passed null, and the panel then stays empty.
        if (Units != null)
        {
            SetControls();
        }
    }

    private void SetControls()
    {
        // Non-public instance properties are included, so private unit properties also get a row.
        System.Reflection.PropertyInfo[] Units_properties = Units.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
        System.Reflection.FieldInfo[] Units_fields = Units.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
        // Rows start at y 10 and move down by 15 plus the label height. For labels 13 pixels high,
        // the rows sit at 10, 38, 66 and so on.
        int LeftPosition = 20;
        int TopPosition = 10;
        int PaddingTop = 15;
        foreach (System.Reflection.PropertyInfo PInfo in Units_properties)
        {
            // IsSubclassOf leaves out properties typed exactly as MeasurementUnit, and any other
            // property type.
            if (PInfo.PropertyType.IsSubclassOf(typeof(MeasurementUnit)))
            {
                Label NewLabel = new();
                NewLabel.Location = new System.Drawing.Point(LeftPosition, TopPosition);
                NewLabel.Text = PInfo.Name;
                NewLabel.AutoSize = true;
                MainPanel.Controls.Add(NewLabel);
                ComboBox NewUnitControl = new();
                NewUnitControl.DropDownStyle = ComboBoxStyle.DropDownList;
                NewUnitControl.Size = new System.Drawing.Size(151, 21);
                // Centres the combo vertically on its label. For a combo 21 high and a label 13
                // high, y = 10 - (21 - 13) / 2 = 6.
                NewUnitControl.Location = new System.Drawing.Point(LeftPosition + 150, (int)Math.Round(TopPosition - (NewUnitControl.Height - NewLabel.Height) / 2.0));
                // The selection handler reads this back to know which property on Units to set.
                NewUnitControl.Tag = PInfo;
                // The handler is attached before items and Text are set, so the preselection below
                // can already raise SelectedIndexChanged and assign the current unit back to the
                // service.
                NewUnitControl.SelectedIndexChanged += UnitComboBox_SelectedIndexChanged;
                MainPanel.Controls.Add(NewUnitControl);
                // The property must hold a unit, because its Symbol is read once the items are
                // filled.
                MeasurementUnit UnitItem = (MeasurementUnit)PInfo.GetValue(Units, null);
                // A unit type that is not generic gets no items, so its combo stays empty.
                if (PInfo.PropertyType.IsGenericType)
                {
                    Type[] genericTypeArguments = PInfo.PropertyType.GetGenericArguments();
                    string[] UnitSymbols = null;
                    // The first generic argument chooses which MeasurementBase supplies the
                    // symbols. An argument outside these eight leaves UnitSymbols null and adds
                    // nothing.
                    if (genericTypeArguments[0] == typeof(Linear))
                    {
                        UnitSymbols = MeasurementBase<Linear, MeasurementUnit<Linear>>.GetUnitSymbols();
                    }
                    else if (genericTypeArguments[0] == typeof(Pointload))
                    {
                        UnitSymbols = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.GetUnitSymbols();
                    }
                    else if (genericTypeArguments[0] == typeof(Lineload))
                    {
                        UnitSymbols = MeasurementBase<Lineload, MeasurementUnit<Lineload>>.GetUnitSymbols();
                    }
                    else if (genericTypeArguments[0] == typeof(Distributedload))
                    {
                        UnitSymbols = MeasurementBase<Distributedload, MeasurementUnit<Distributedload>>.GetUnitSymbols();
                    }
                    else if (genericTypeArguments[0] == typeof(PointMoment))
                    {
                        UnitSymbols = MeasurementBase<PointMoment, MeasurementUnit<PointMoment>>.GetUnitSymbols();
                    }
                    else if (genericTypeArguments[0] == typeof(LineMoment))
                    {
                        UnitSymbols = MeasurementBase<LineMoment, MeasurementUnit<LineMoment>>.GetUnitSymbols();
                    }
                    else if (genericTypeArguments[0] == typeof(SpringStiffness))
                    {
                        UnitSymbols = MeasurementBase<SpringStiffness, MeasurementUnit<SpringStiffness>>.GetUnitSymbols();
                    }
                    else if (genericTypeArguments[0] == typeof(TorsionalStiffness))
                    {
                        UnitSymbols = MeasurementBase<TorsionalStiffness, MeasurementUnit<TorsionalStiffness>>.GetUnitSymbols();
                    }
                    if (UnitSymbols != null)
                    {
                        // GetUpperBound(0) is the last index and the loop includes it. An empty
                        // array gives -1, so no items are added.
                        int lastIndex = UnitSymbols.GetUpperBound(0);
                        for (int i = 0; i <= lastIndex; i++)
                        {
                            _ = NewUnitControl.Items.Add(UnitSymbols[i]);
                        }
                    }
                }
                // In DropDownList mode this selects the item whose text matches the current
                // symbol. If no item matches, no entry is selected.
                NewUnitControl.Text = UnitItem.Symbol;
                TopPosition += PaddingTop + NewLabel.Height;
            }
        }
    }

    /// <summary>
    /// Maps the property's first generic argument to the matching MeasurementBase and turns the
    /// combo's text into a unit with GetUnit. The result is then assigned to the tagged property on
    /// Units. For a non-generic or unlisted type, nothing is written.
    /// </summary>
    private void UnitComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        System.Reflection.PropertyInfo cbtag = (System.Reflection.PropertyInfo)((ComboBox)sender).Tag;
        if (cbtag.PropertyType.IsGenericType)
        {
            Type[] genericTypeArguments = cbtag.PropertyType.GetGenericArguments();
            if (genericTypeArguments[0] == typeof(Linear))
            {
                cbtag.SetValue(Units, MeasurementBase<Linear, MeasurementUnit<Linear>>.GetUnit(((ComboBox)sender).Text), null);
            }
            else if (genericTypeArguments[0] == typeof(Pointload))
            {
                cbtag.SetValue(Units, MeasurementBase<Pointload, MeasurementUnit<Pointload>>.GetUnit(((ComboBox)sender).Text), null);
            }
            else if (genericTypeArguments[0] == typeof(Lineload))
            {
                cbtag.SetValue(Units, MeasurementBase<Lineload, MeasurementUnit<Lineload>>.GetUnit(((ComboBox)sender).Text), null);
            }
            else if (genericTypeArguments[0] == typeof(Distributedload))
            {
                cbtag.SetValue(Units, MeasurementBase<Distributedload, MeasurementUnit<Distributedload>>.GetUnit(((ComboBox)sender).Text), null);
            }
            else if (genericTypeArguments[0] == typeof(PointMoment))
            {
                cbtag.SetValue(Units, MeasurementBase<PointMoment, MeasurementUnit<PointMoment>>.GetUnit(((ComboBox)sender).Text), null);
            }
            else if (genericTypeArguments[0] == typeof(LineMoment))
            {
                cbtag.SetValue(Units, MeasurementBase<LineMoment, MeasurementUnit<LineMoment>>.GetUnit(((ComboBox)sender).Text), null);
            }
            else if (genericTypeArguments[0] == typeof(SpringStiffness))
            {
                cbtag.SetValue(Units, MeasurementBase<SpringStiffness, MeasurementUnit<SpringStiffness>>.GetUnit(((ComboBox)sender).Text), null);
            }
            else if (genericTypeArguments[0] == typeof(TorsionalStiffness))
            {
                cbtag.SetValue(Units, MeasurementBase<TorsionalStiffness, MeasurementUnit<TorsionalStiffness>>.GetUnit(((ComboBox)sender).Text), null);
            }
        }
    }

    public AppMeasurement(Common.IMeasurementBaseService units) : base()
    {
        // Load is hooked before Units is assigned, but the event only fires when the form is
        // shown, and by then Units is set.
        Load += AppMeasurement_Load;
        InitializeComponent();
        Units = units;
    }
}
