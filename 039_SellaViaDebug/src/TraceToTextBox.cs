using Microsoft.VisualBasic;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace SellaVia.Debug
{
	// TraceToTextBox implements a TraceListener which can write to a TextBox
	public class TraceToTextBox : TraceListener
	{
		/// <summary>
		/// The TextBox control to which the trace listener will write.
		/// </summary>
		protected TextBox TraceTextBox;

		/// <summary>
		/// Construct a new TraceListener to write to a text box.
		/// </summary>
		/// <param name="traceTextBox">the text box to use for writing</param>
		public TraceToTextBox(TextBox traceTextBox)
		{
			TraceTextBox = traceTextBox;
			// The box starts empty when the listener is created.
			traceTextBox.Text = "";
		}

		// Write - use the TextBox's text property to accumulate TraceListener output
		// The new text will immediately appear in TraceTextBox
		// Since this is a public routine, the call may be coming from another thread.
		public override void Write(string message)
		{
			if (TraceTextBox.InvokeRequired)
			{
				TraceTextBox.BeginInvoke(new Action<string>(Write), message);
				return;
			}
			TraceTextBox.Text += message;
			// Moving the caret to the end and scrolling keeps the newest text visible.
			TraceTextBox.Select(TraceTextBox.Text.Length, 0);   // Select end of text
			TraceTextBox.ScrollToCaret();
		}

		public override void WriteLine(string message)
		{
			if (TraceTextBox.InvokeRequired)
			{
				TraceTextBox.BeginInvoke(new Action<string>(WriteLine), message);
				return;
			}
			// With IndentLevel 2 and IndentSize 4 each line gets 8 leading spaces; Write adds no
			// indent. Checked throws on overflow instead of wrapping.
			string i_indentString = new string(' ', checked(IndentLevel * IndentSize));

			// Write indented message - note IndentLevel and IndentSize
			// come from the TraceListener base class
			TraceTextBox.Text += i_indentString + message + Environment.NewLine;
			TraceTextBox.Select(TraceTextBox.Text.Length, 0);   // Select end of text
			TraceTextBox.ScrollToCaret();
		}

	}

}
