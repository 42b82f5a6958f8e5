/*
 * Shows trace messages from a TraceToListBox listener in a two-column list, split into category
 * and message at the first colon. On Load the listener's whole list is rebuilt and colored by
 * category; after that, each NewTraceItem event posts only the newest entry to the UI thread. When
 * a switch is passed, a combo box shows and sets its level. Clipboard copies join columns with
 * tabs and rows with CRLF.
 */
using SellaVia.Common;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace SellaVia.Debug
{
	public partial class TraceList : DebugBase
	{
		public TraceList(TraceToListBox listener, ITraceSwitch traceSwitch) : base()
		{
			Load += this.TraceList_Load;
			_traceSwitch = null;

			//This call is required by the Windows Form Designer.
			InitializeComponent();

			//Add any initialization after the InitializeComponent() call
			_traceListener = listener;
			// Subscribing after InitializeComponent means the handler always finds TraceListBox
			// created.
			_traceListener.NewTraceItem += this.TraceList_NewTraceItem;
			if (traceSwitch != null)
				_traceSwitch = (TraceSwitch)traceSwitch;
		}

		protected delegate void CreateNewItemDelegate(string s);

		private TraceToListBox _traceListener;
		private TraceSwitch _traceSwitch;

		/// <summary>
		/// A line without a colon gets a blank category. Split with a count of 2 cuts only at the
		/// first colon, so "Error:disk: full" becomes "Error" and "disk: full".
		/// </summary>
		private void CreateNewItem(string s)
		{
			// The Item part SellaVia added for __Control__
			if (s.IndexOf(":") < 0)
				s = " :" + s;

			// Add new item to list box
			string[] LvEntries = s.Split(new char[] { Conversions.ToChar(":") }, 2);
			var LvItem = new ListViewItem(LvEntries[0]);
			LvItem.SubItems.Add(LvEntries[1]);
			TraceListBox.Items.Add(LvItem);
			// Scrolls so the newly added last row is visible.
			TraceListBox.EnsureVisible(checked(TraceListBox.Items.Count - 1));
		}

		/// <summary>
		/// Rebuilds the view from the full list, then colors the rows. Rows added later through
		/// CreateNewItem alone stay uncolored until this runs again.
		/// </summary>
		internal void UpdateMessageList(List<string> list)
		{
			TraceListBox.SuspendLayout();

			TraceListBox.Items.Clear();
			foreach (var s in list)
				CreateNewItem(s);

			TraceListBox.ResumeLayout(true);

			// colorize list items by level
			foreach (ListViewItem item in TraceListBox.Items)
			{
				string l = item.SubItems[0].Text;
				// Matching is exact and case-sensitive; the blank category and any other text keep
				// the default colors.
				switch (l)
				{
					case "Critical":
					case "Error":
						{
							item.UseItemStyleForSubItems = true;
							item.ForeColor = Color.Red;
							item.BackColor = Color.LightGray;
							break;
						}
					case "Warning":
						{
							item.UseItemStyleForSubItems = true;
							item.BackColor = Color.LightGray;
							break;
						}
					case "Verbose":
					case "Debug":
						{
							item.UseItemStyleForSubItems = true;
							item.ForeColor = Color.Gray;
							break;
						}
				}
			}


		}

		private void TraceList_Load(object sender, EventArgs e)
		{
			// This sets the trace level combobox to the current trace level
			if (_traceSwitch != null)
			{
				TraceLevelLabel.Visible = true;
				TraceLevelComboBox.Visible = true;
				string[] items = Enum.GetNames(typeof(TraceLevel));
				int i;
				var lastIndex = checked(items.Length - 1);
				for (i = 0; i <= lastIndex; i++)
					// Add Trace Level Text
					TraceLevelComboBox.Items.Add(items[i]);
				// Names come in declaration order, so the index equals the numeric level, from Off
				// 0 to Verbose 4. Setting it raises SelectedIndexChanged, which writes the same
				// level back.
				TraceLevelComboBox.SelectedIndex = (int)_traceSwitch.Level;
			}

			// Shows the lines that were written before the window existed.
			UpdateMessageList(_traceListener.TraceList);
		}

		private void TraceList_NewTraceItem(object sender, EventArgs e)
		{
			// The Count check avoids reading index -1 on an empty list; IsDisposed stops posting
			// to a closed window. Lines written before the handle exists are shown by Load.
			if (_traceListener.TraceList.Count > 0 & !IsDisposed & IsHandleCreated)
			{
				TraceListBox.SuspendLayout();

				// Posts only the newest entry. BeginInvoke runs CreateNewItem on the UI thread
				// because Write may be called from any thread.
				BeginInvoke(new CreateNewItemDelegate(CreateNewItem), new object[] { _traceListener.TraceList[checked(_traceListener.TraceList.Count - 1)] });

				TraceListBox.ResumeLayout(true);
			}
		}

		private void clearButton_Click(object sender, EventArgs e)
		{
			TraceListBox.SuspendLayout();
			TraceListBox.Items.Clear();
			// Clearing the listener's list too keeps a later Load from showing the old lines
			// again.
			_traceListener.TraceList.Clear();
			TraceListBox.ResumeLayout(true);
		}

		private void TraceLevelComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Turns the chosen name back into the enum value, so "Warning" gives 2.
			_traceSwitch.Level = (TraceLevel)Conversions.ToInteger(Enum.Parse(typeof(TraceLevel), TraceLevelComboBox.Text));
		}

		private void CopyToClipboardButton_Click(object sender, EventArgs e)
		{
			CopyAllItemsToClipboard();
		}

		private void TraceListBox_KeyDown(object sender, KeyEventArgs e)
		{
			Keys keyCode = e.KeyData;
			// KeyData includes the modifiers, so only plain Ctrl+C matches and Ctrl+Shift+C does
			// not.
			if (keyCode == (Keys.C | Keys.Control))
			{
				CopySelectedItemsToClipboard();
			}
		}

		private void CopySelectedItemsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CopySelectedItemsToClipboard();
		}

		private void CopyAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CopyAllItemsToClipboard();
		}

		/// <summary>
		/// Builds one line per row, for example "Error\tdisk full\r\n"; an empty list yields an
		/// empty string.
		/// </summary>
		private void CopyAllItemsToClipboard()
		{
			string SelectedItems = string.Empty;
			int item;
			var lastItem = checked(TraceListBox.Items.Count - 1);
			for (item = 0; item <= lastItem; item++)
			{
				int subItem;
				var lastSubItem = checked(TraceListBox.Items[item].SubItems.Count - 1);
				for (subItem = 0; subItem <= lastSubItem; subItem++)
				{
					SelectedItems += TraceListBox.Items[item].SubItems[subItem].Text;
					if (subItem < checked(TraceListBox.Items[item].SubItems.Count - 1))
					{
						SelectedItems += "\t";      // Not the last because it does not contain a LF
					}
				}
				SelectedItems += "\r\n";
			}
			Clipboard.SetDataObject(SelectedItems);
		}

		/// <summary>
		/// Same format as CopyAllItemsToClipboard, but only over the selected rows.
		/// </summary>
		private void CopySelectedItemsToClipboard()
		{
			ListView.SelectedListViewItemCollection selItems = TraceListBox.SelectedItems;
			string SelectedItems = string.Empty;

			int item;
			var lastItem = checked(selItems.Count - 1);
			for (item = 0; item <= lastItem; item++)
			{
				int subItem;
				var lastSubItem = checked(selItems[item].SubItems.Count - 1);
				for (subItem = 0; subItem <= lastSubItem; subItem++)
				{
					SelectedItems += selItems[item].SubItems[subItem].Text;
					if (subItem < checked(selItems[item].SubItems.Count - 1))
					{
						SelectedItems += "\t";      // Not the last because it does not contain a LF
					}
				}
				SelectedItems += "\r\n";
			}
			Clipboard.SetDataObject(SelectedItems);
		}

		private void ContextMenuStrip1_Opening(object sender, CancelEventArgs e)
		{
			// Disables the menu entries that would copy nothing.
			CopySelectedItemsToolStripMenuItem.Enabled = TraceListBox.SelectedItems.Count > 0;
			CopyAllToolStripMenuItem.Enabled = TraceListBox.Items.Count > 0;
		}
	}
}
