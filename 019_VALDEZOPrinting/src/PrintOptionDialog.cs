/*
 * A modal form that loads a PrintOptions object and an IPrintSideNotation into its controls on
 * Load. When OK is clicked it copies the control states back into both and saves the chosen
 * country code under "Culture"/"Address". Both objects must be assigned before the form is shown,
 * because Load and the OK handler use them directly. With a PrintDocument attached, OK renders it
 * into the embedded preview control, and the form closes with OK only when that document's
 * EndPrint fires. Without a document, OK closes the form at once.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using SellaVia;
using VALDEZO.Printing.Resources;
using VALDEZO.Services;
using VALDEZO.Contracts;
using Setting = SellaVia.Setting;
using SellaVia.Contact;
using SellaVia.Globalization;

#endregion

namespace VALDEZO.Printing
{
    internal class PrintOptionDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the caller's own object, so the OK handler writes straight into it.
        /// </summary>
        private PrintOptions m_printOptions;
        internal System.Windows.Forms.PrintPreviewControl printPreviewControl;
        internal System.Windows.Forms.Button btnCancel;
        internal System.Windows.Forms.Button btnOk;
        internal System.Windows.Forms.GroupBox GroupBox1;
        internal System.Windows.Forms.RadioButton rbShortPrinting;
        internal System.Windows.Forms.RadioButton rbLongPrinting;
        internal System.Windows.Forms.CheckBox chkbxColorBlackWhite;
        internal System.Windows.Forms.CheckBox chkbxOptimizedForFax;
        internal System.Windows.Forms.CheckBox SideEnabledCheckBox;
        internal System.Windows.Forms.TextBox IndexTextBox;
        internal System.Windows.Forms.NumericUpDown SideNumericUpDown;
        internal System.Windows.Forms.TextBox ChapterTextBox;
        internal System.Windows.Forms.Label IndexLabel;
        internal System.Windows.Forms.Label SideLabel;
        internal System.Windows.Forms.Label ChapterLabel;
        internal System.Windows.Forms.Label AddressLabel;
        internal System.Windows.Forms.ImageCombo LanguageImageComboBox;

        private System.Drawing.Printing.PrintDocument m_printDocument;
        /// <summary>
        /// Must be assigned through PrintSideNotation before the form loads, because Load reads its
        /// members directly.
        /// </summary>
        private IPrintSideNotation m_printSideNotation = null;

        internal PrintOptionDialog()
        {
            InitializeComponent();
        }
        internal PrintOptionDialog(bool isPreView)
            : this()
        {
            if (isPreView)
            {
                // Only the title changes for preview. Whether OK previews depends on PrintDocument
                // being set, not on this flag.
                this.Text = GeneralResource.Preview;
               

            }
        }

        public IPrintSideNotation PrintSideNotation
        {
            get { return m_printSideNotation; }
            set { m_printSideNotation = value; }
        }

        internal PrintOptions PrintOptions
        {
            get
            {
                return m_printOptions;
            }
            set
            {
                // Null is rejected here, so m_printOptions is null only while the property has
                // never been set.
                if (value == null)
                {
                    throw new System.ArgumentNullException();
                }
                this.setPrintOption(value);
            }
        }

        internal System.Drawing.Printing.PrintDocument PrintDocument
        {
            get
            {
                return m_printDocument;
            }
            set
            {
                // The handler moves from the old document to the new one. Only the current
                // document's EndPrint closes the form, and setting the same document twice still
                // leaves one subscription.
                if (PrintDocument != null)
                {
                    PrintDocument.EndPrint -= new System.Drawing.Printing.PrintEventHandler(this.OnEndPrint);
                }

                m_printDocument = value;
                if (PrintDocument != null)
                {
                    PrintDocument.EndPrint += new System.Drawing.Printing.PrintEventHandler(this.OnEndPrint);
                }
            }
        }

        private void setPrintOption(PrintOptions value)
        {
            m_printOptions = value;
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // Values go into the caller's objects before any preview starts, so the preview
            // renders with the settings just chosen.
            m_printOptions.LongPrinting = rbLongPrinting.Checked;
            m_printOptions.OptimizedForFax = chkbxOptimizedForFax.Checked;
            m_printOptions.ColorBlackWhite = chkbxColorBlackWhite.Checked;
            m_printSideNotation.Enabled = SideEnabledCheckBox.Checked;
            m_printSideNotation.SidePreFix = ChapterTextBox.Text;
            m_printSideNotation.SideStartNumber = (int)SideNumericUpDown.Value;
            m_printSideNotation.SideSuffix = IndexTextBox.Text;
            // This cast needs an item to be selected. FillLanguageComboBox selects the first item
            // whenever the list is not empty, and the Tag holds the country ID.
            m_printOptions.Address = ((ImageComboItem)LanguageImageComboBox.SelectedItem).Tag.ToString();
            // Saved under the key FillLanguageComboBox reads, so the next dialog preselects this
            // country.
            Setting.SetValue("Culture", "Address", m_printOptions.Address);

            if (PrintDocument != null)
            {
                // The wait cursor is reset in OnEndPrint once rendering ends.
                Cursor.Current = Cursors.WaitCursor;
                // Assigning the document and invalidating makes the preview control run the
                // document's print cycle. Its EndPrint then reaches OnEndPrint, which closes the
                // form with OK.
                printPreviewControl.Document = PrintDocument;
                printPreviewControl.Visible = true;
                printPreviewControl.InvalidatePreview();
            }
            else
            {
                // With no document to preview, the form closes immediately with OK.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult on a modally shown form closes it. The designer also gives
            // btnCancel the Cancel result.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Runs for every EndPrint of the attached document while it is subscribed, not only for
        /// the preview started by OK.
        /// </summary>
        private void OnEndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            Cursor.Current = Cursors.Default;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void PrintOptionDialog_Load(object sender, System.EventArgs e)
        {
            rbLongPrinting.Checked = m_printOptions.LongPrinting;
            chkbxOptimizedForFax.Checked = m_printOptions.OptimizedForFax;
            chkbxColorBlackWhite.Checked = m_printOptions.ColorBlackWhite;
            SideEnabledCheckBox.Checked = m_printSideNotation.Enabled;
            ChapterTextBox.Text = m_printSideNotation.SidePreFix;
            SideNumericUpDown.Value = m_printSideNotation.SideStartNumber;
            IndexTextBox.Text = m_printSideNotation.SideSuffix;

            this.FillLanguageComboBox();
        }

        #region Code for selecting the whole number when TextBox is entered

        /// <summary>
        /// One Enter handler is shared by both text boxes and the numeric field, so typing replaces
        /// the whole value. Any sender that is not a TextBox is treated as a NumericUpDown.
        /// </summary>
        private void TextBox1_Enter(object sender, System.EventArgs e)
        {
            if (sender is TextBox)
            {
                ((TextBox)sender).SelectAll();
            }
            else
            {
                NumericUpDown numUpDown = (NumericUpDown)sender;
                // Selects as many characters as the value's text has. For example, a value of 12
                // selects the first 2 characters.
                numUpDown.Select(0, numUpDown.Value.ToString().Length);
            }
        }
        #endregion
        #region Code for filtering input

        /// <summary>
        /// Digits and backspace (char 8) pass. Every other key is marked handled and dropped, so
        /// minus signs, separators and letters cannot be typed: keys 1, a, 2 enter 12.
        /// </summary>
        private void SideNumericUpDown_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case '0':
                    break;
                case '1':
                    break;
                case '2':
                    break;
                case '3':
                    break;
                case '4':
                    break;
                case '5':
                    break;
                case '6':
                    break;
                case '7':
                    break;
                case '8':
                    break;
                case '9':
                    break;
                default:
                    if (e.KeyChar != 8)
                        e.Handled = true;
                    break;
            }
          
        }
        #endregion

        private void FillLanguageComboBox()
        {
            var country = DalnonoContact.CountryContacts.Countries;
            var languages = new SellaVia.Globalization.LanguageCollector();
            
            // Flags are added in the same order as the items, so the index i given to each
            // ImageComboItem is the position of that country's flag.
            var imageList = new System.Windows.Forms.ImageList();
            LanguageImageComboBox.ImageList = imageList;
            // Falls back to the culture name from index 3 on, e.g. "de-CH" gives "CH". Culture
            // names of 3 characters or fewer give an empty string.
            string cultureName = Thread.CurrentThread.CurrentCulture.Name;
            // A stored country code wins. The culture-based fallback is used only while nothing is
            // stored.
            string languagePath = Setting.GetValue<String>("Culture", "Address", cultureName.Length > 3 ? cultureName.Substring(3) : string.Empty);
            int selectionIndex = -1;
            // The loop does not stop at a match, so with duplicate country IDs the last matching
            // entry is selected.
            for (int i = 0; i <= country.Count - 1; i++)
            {
                imageList.Images.Add(country[i].Flag);
                LanguageImageComboBox.Items.Add(new ImageComboItem(country[i].CountryID, i, country[i].CountryID));
                if (languagePath == country[i].CountryID)
                {
                    selectionIndex = i;
                }

            }
            if (selectionIndex > -1)
            {
                LanguageImageComboBox.SelectedIndex = selectionIndex;

            }
            else
            {
                // With no match the first country is selected. An empty country list leaves
                // nothing selected.
                if (LanguageImageComboBox.Items.Count > 0)
                {
                    LanguageImageComboBox.SelectedIndex = 0;
                }
            }

        }
        #region Windows Forms Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not on the finalizer
            // path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintOptionDialog));
            this.printPreviewControl = new System.Windows.Forms.PrintPreviewControl();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.GroupBox1 = new System.Windows.Forms.GroupBox();
            this.LanguageImageComboBox = new System.Windows.Forms.ImageCombo();
            this.AddressLabel = new System.Windows.Forms.Label();
            this.SideEnabledCheckBox = new System.Windows.Forms.CheckBox();
            this.IndexTextBox = new System.Windows.Forms.TextBox();
            this.SideNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.ChapterTextBox = new System.Windows.Forms.TextBox();
            this.IndexLabel = new System.Windows.Forms.Label();
            this.SideLabel = new System.Windows.Forms.Label();
            this.ChapterLabel = new System.Windows.Forms.Label();
            this.rbShortPrinting = new System.Windows.Forms.RadioButton();
            this.rbLongPrinting = new System.Windows.Forms.RadioButton();
            this.chkbxColorBlackWhite = new System.Windows.Forms.CheckBox();
            this.chkbxOptimizedForFax = new System.Windows.Forms.CheckBox();
            this.GroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SideNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // printPreviewControl
            // 
            resources.ApplyResources(this.printPreviewControl, "printPreviewControl");
            this.printPreviewControl.AutoZoom = false;
            this.printPreviewControl.BackColor = System.Drawing.SystemColors.Control;
            this.printPreviewControl.Name = "printPreviewControl";
            this.printPreviewControl.Zoom = 0.3F;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // GroupBox1
            // 
            this.GroupBox1.Controls.Add(this.LanguageImageComboBox);
            this.GroupBox1.Controls.Add(this.AddressLabel);
            this.GroupBox1.Controls.Add(this.SideEnabledCheckBox);
            this.GroupBox1.Controls.Add(this.IndexTextBox);
            this.GroupBox1.Controls.Add(this.SideNumericUpDown);
            this.GroupBox1.Controls.Add(this.ChapterTextBox);
            this.GroupBox1.Controls.Add(this.IndexLabel);
            this.GroupBox1.Controls.Add(this.SideLabel);
            this.GroupBox1.Controls.Add(this.ChapterLabel);
            this.GroupBox1.Controls.Add(this.rbShortPrinting);
            this.GroupBox1.Controls.Add(this.rbLongPrinting);
            this.GroupBox1.Controls.Add(this.chkbxColorBlackWhite);
            this.GroupBox1.Controls.Add(this.chkbxOptimizedForFax);
            resources.ApplyResources(this.GroupBox1, "GroupBox1");
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.TabStop = false;
            // 
            // LanguageImageComboBox
            // 
            resources.ApplyResources(this.LanguageImageComboBox, "LanguageImageComboBox");
            this.LanguageImageComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.LanguageImageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LanguageImageComboBox.Name = "LanguageImageComboBox";
            // 
            // AddressLabel
            // 
            resources.ApplyResources(this.AddressLabel, "AddressLabel");
            this.AddressLabel.Name = "AddressLabel";
            // 
            // SideEnabledCheckBox
            // 
            resources.ApplyResources(this.SideEnabledCheckBox, "SideEnabledCheckBox");
            this.SideEnabledCheckBox.Name = "SideEnabledCheckBox";
            // 
            // IndexTextBox
            // 
            resources.ApplyResources(this.IndexTextBox, "IndexTextBox");
            this.IndexTextBox.Name = "IndexTextBox";
            this.IndexTextBox.Enter += new System.EventHandler(this.TextBox1_Enter);
            // 
            // SideNumericUpDown
            // 
            resources.ApplyResources(this.SideNumericUpDown, "SideNumericUpDown");
            this.SideNumericUpDown.Name = "SideNumericUpDown";
            this.SideNumericUpDown.Enter += new System.EventHandler(this.TextBox1_Enter);
            this.SideNumericUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SideNumericUpDown_KeyPress);
            // 
            // ChapterTextBox
            // 
            resources.ApplyResources(this.ChapterTextBox, "ChapterTextBox");
            this.ChapterTextBox.Name = "ChapterTextBox";
            this.ChapterTextBox.Enter += new System.EventHandler(this.TextBox1_Enter);
            // 
            // IndexLabel
            // 
            resources.ApplyResources(this.IndexLabel, "IndexLabel");
            this.IndexLabel.Name = "IndexLabel";
            // 
            // SideLabel
            // 
            resources.ApplyResources(this.SideLabel, "SideLabel");
            this.SideLabel.Name = "SideLabel";
            // 
            // ChapterLabel
            // 
            resources.ApplyResources(this.ChapterLabel, "ChapterLabel");
            this.ChapterLabel.Name = "ChapterLabel";
            // 
            // rbShortPrinting
            // 
            resources.ApplyResources(this.rbShortPrinting, "rbShortPrinting");
            this.rbShortPrinting.Name = "rbShortPrinting";
            this.rbShortPrinting.TabStop = true;
            this.rbShortPrinting.UseVisualStyleBackColor = true;
            // 
            // rbLongPrinting
            // 
            resources.ApplyResources(this.rbLongPrinting, "rbLongPrinting");
            this.rbLongPrinting.Name = "rbLongPrinting";
            this.rbLongPrinting.TabStop = true;
            this.rbLongPrinting.UseVisualStyleBackColor = true;
            // 
            // chkbxColorBlackWhite
            // 
            resources.ApplyResources(this.chkbxColorBlackWhite, "chkbxColorBlackWhite");
            this.chkbxColorBlackWhite.Name = "chkbxColorBlackWhite";
            // 
            // chkbxOptimizedForFax
            // 
            resources.ApplyResources(this.chkbxOptimizedForFax, "chkbxOptimizedForFax");
            this.chkbxOptimizedForFax.Name = "chkbxOptimizedForFax";
            // 
            // PrintOptionDialog
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.printPreviewControl);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.GroupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintOptionDialog";
            this.Load += new System.EventHandler(this.PrintOptionDialog_Load);
            this.GroupBox1.ResumeLayout(false);
            this.GroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SideNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
