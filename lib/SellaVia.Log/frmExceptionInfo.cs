/*
 * Builds the error dialog entirely in code: a message label at the top, the full exception text in
 * a read-only box, and a right-to-left bar of controls at the bottom. The report link, restart
 * check box and debug button start hidden, and the caller switches them on through the Show
 * properties before showing the dialog. Closing the dialog by any route runs the restart check,
 * which ends the process when UnhandledException is set.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace SellaVia.ExceptionHandling
{
    /// <summary>
    /// Error dialog: shows the exception details, optionally offers to restart the program, to
    /// save an error report and to start the debugger.
    /// </summary>
    public class frmExceptionInfo : Form
    {
        /// <summary>
        /// Kept so the report link can save it later; its ToString fills the details box.
        /// </summary>
        private readonly ExceptionInfo m_ExceptionInfo;
        private readonly Label m_Message;
        private readonly TextBox m_Details;
        private readonly CheckBox m_Restart;
        private readonly LinkLabel m_Report;
        private readonly Button m_Debug;
        private readonly Button m_Close;
        private bool m_UnhandledException;

        public frmExceptionInfo(ExceptionInfo exceptionInfo)
        {
            m_ExceptionInfo = exceptionInfo;

            Text = "Error";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(600, 400);
            MinimizeBox = false;
            MaximizeBox = false;

            // Falls back to an empty message when the info carries no exception.
            m_Message = new Label { Dock = DockStyle.Top, Height = 40, Padding = new Padding(8), Text = exceptionInfo.Exception != null ? exceptionInfo.Exception.Message : string.Empty };
            m_Details = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Text = exceptionInfo.ToString() };

            // With right-to-left flow the first control added sits at the right edge, so the bar
            // reads Report, Restart, Debug, Close from left to right.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
            m_Close = new Button { Text = "Close", DialogResult = DialogResult.OK };
            m_Debug = new Button { Text = "Debug", Visible = false };
            m_Restart = new CheckBox { Text = "Restart the program", AutoSize = true, Visible = false };
            m_Report = new LinkLabel { Text = "Save error report", AutoSize = true, Visible = false };
            buttons.Controls.AddRange(new Control[] { m_Close, m_Debug, m_Restart, m_Report });

            // Docked controls are laid out from the last added to the first, so the bar takes the
            // bottom, the label takes the top, and the fill box, added first, gets what is left.
            Controls.Add(m_Details);
            Controls.Add(m_Message);
            Controls.Add(buttons);
            AcceptButton = m_Close;

            m_Debug.Click += (s, e) => Debugger.Launch();
            m_Report.LinkClicked += (s, e) => SaveReport();
            // FormClosed fires for every way of closing, including the title bar, not only the
            // Close button.
            FormClosed += (s, e) => RestartIfChecked();
        }

        /// <summary>The exception was not handled: the program ends after the dialog.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UnhandledException
        {
            get { return m_UnhandledException; }
            set
            {
                m_UnhandledException = value;
                Text = value ? "Unhandled error - the program will be closed" : "Error";
            }
        }

        /// <summary>Shows the check box to restart the program.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowAppRestartCheckBox
        {
            get { return m_Restart.Visible; }
            set { m_Restart.Visible = value; }
        }

        /// <summary>Shows the link to save an error report.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowReportErrorLabel
        {
            get { return m_Report.Visible; }
            set { m_Report.Visible = value; }
        }

        /// <summary>Shows the button that starts the debugger.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowDebugButton
        {
            get { return m_Debug.Visible; }
            set { m_Debug.Visible = value; }
        }

        private void SaveReport()
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "XML (*.xml)|*.xml", FileName = "ExceptionInfo.xml" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    m_ExceptionInfo.Save(dialog.FileName);
                }
            }
        }

        private void RestartIfChecked()
        {
            // The box must be visible as well as ticked, so a tick on a hidden box has no effect;
            // without a known process path nothing restarts.
            if (m_Restart.Visible && m_Restart.Checked && Environment.ProcessPath != null)
            {
                // Element 0 of the command line is the program itself, so only the rest is passed
                // on: for app.exe /a /b the new process gets "/a /b".
                Process.Start(Environment.ProcessPath, string.Join(" ", Environment.GetCommandLineArgs(), 1, Environment.GetCommandLineArgs().Length - 1));
                if (m_UnhandledException)
                {
                    // Only for an unhandled error does the process end here, with exit code 1;
                    // otherwise the old instance is not ended by this method.
                    Environment.Exit(1);
                }
            }
        }
    }
}
