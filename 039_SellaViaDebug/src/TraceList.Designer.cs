using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace SellaVia.Debug
{
	[DesignerGenerated()]
	public partial class TraceList : DebugBase
	{
		//Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(TraceList));
			TraceListBox = new ListView();
			colLevel = new ColumnHeader();
			colMessage = new ColumnHeader();
			ContextMenuStrip1 = new ContextMenuStrip(this.components);
			CopySelectedItemsToolStripMenuItem = new ToolStripMenuItem();
			CopyAllToolStripMenuItem = new ToolStripMenuItem();
			clearButton = new Button();
			TraceLevelLabel = new Label();
			TraceLevelComboBox = new ComboBox();
			CopyToClipboardButton = new Button();
			ContextMenuStrip1.SuspendLayout();
			SuspendLayout();
			// 
			// TraceListBox
			// 
			TraceListBox.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			TraceListBox.Columns.AddRange(new ColumnHeader[] { colLevel, colMessage });
			TraceListBox.ContextMenuStrip = ContextMenuStrip1;
			TraceListBox.FullRowSelect = true;
			TraceListBox.HideSelection = false;
			TraceListBox.Location = new System.Drawing.Point(16, 15);
			TraceListBox.Margin = new Padding(4, 4, 4, 4);
			TraceListBox.Name = "TraceListBox";
			TraceListBox.ShowItemToolTips = true;
			TraceListBox.Size = new System.Drawing.Size(676, 250);
			TraceListBox.TabIndex = 1;
			TraceListBox.UseCompatibleStateImageBehavior = false;
			TraceListBox.View = View.Details;
			// 
			// colLevel
			// 
			colLevel.Text = "Category";
			colLevel.TextAlign = HorizontalAlignment.Center;
			colLevel.Width = 80;
			// 
			// colMessage
			// 
			colMessage.Text = "Message";
			colMessage.Width = 560;
			// 
			// ContextMenuStrip1
			// 
			ContextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
			ContextMenuStrip1.Items.AddRange(new ToolStripItem[] { CopySelectedItemsToolStripMenuItem, CopyAllToolStripMenuItem });
			ContextMenuStrip1.Name = "ContextMenuStrip1";
			ContextMenuStrip1.Size = new System.Drawing.Size(216, 56);
			// 
			// CopySelectedItemsToolStripMenuItem
			// 
			CopySelectedItemsToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("CopySelectedItemsToolStripMenuItem.Image");
			CopySelectedItemsToolStripMenuItem.Name = "CopySelectedItemsToolStripMenuItem";
			CopySelectedItemsToolStripMenuItem.Size = new System.Drawing.Size(215, 26);
			CopySelectedItemsToolStripMenuItem.Text = "Copy selected items";
			// 
			// CopyAllToolStripMenuItem
			// 
			CopyAllToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("CopyAllToolStripMenuItem.Image");
			CopyAllToolStripMenuItem.Name = "CopyAllToolStripMenuItem";
			CopyAllToolStripMenuItem.Size = new System.Drawing.Size(215, 26);
			CopyAllToolStripMenuItem.Text = "Copy all";
			// 
			// clearButton
			// 
			clearButton.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
			clearButton.Location = new System.Drawing.Point(535, 284);
			clearButton.Margin = new Padding(4, 4, 4, 4);
			clearButton.Name = "clearButton";
			clearButton.Size = new System.Drawing.Size(159, 28);
			clearButton.TabIndex = 2;
			clearButton.Text = "clear";
			clearButton.UseVisualStyleBackColor = true;
			// 
			// TraceLevelLabel
			// 
			TraceLevelLabel.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left);
			TraceLevelLabel.AutoSize = true;
			TraceLevelLabel.Location = new System.Drawing.Point(16, 290);
			TraceLevelLabel.Margin = new Padding(4, 0, 4, 0);
			TraceLevelLabel.Name = "TraceLevelLabel";
			TraceLevelLabel.Size = new System.Drawing.Size(79, 16);
			TraceLevelLabel.TabIndex = 3;
			TraceLevelLabel.Text = "Trace Level";
			TraceLevelLabel.Visible = false;
			// 
			// TraceLevelComboBox
			// 
			TraceLevelComboBox.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left);
			TraceLevelComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			TraceLevelComboBox.FormattingEnabled = true;
			TraceLevelComboBox.Location = new System.Drawing.Point(133, 287);
			TraceLevelComboBox.Margin = new Padding(4, 4, 4, 4);
			TraceLevelComboBox.Name = "TraceLevelComboBox";
			TraceLevelComboBox.Size = new System.Drawing.Size(160, 24);
			TraceLevelComboBox.TabIndex = 4;
			TraceLevelComboBox.Visible = false;
			// 
			// CopyToClipboardButton
			// 
			CopyToClipboardButton.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
			CopyToClipboardButton.Location = new System.Drawing.Point(368, 284);
			CopyToClipboardButton.Margin = new Padding(4, 4, 4, 4);
			CopyToClipboardButton.Name = "CopyToClipboardButton";
			CopyToClipboardButton.Size = new System.Drawing.Size(159, 28);
			CopyToClipboardButton.TabIndex = 5;
			CopyToClipboardButton.Text = "copy to clipboard";
			CopyToClipboardButton.UseVisualStyleBackColor = true;
			// 
			// TraceList
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(8.0f, 16.0f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(709, 327);
			Controls.Add(CopyToClipboardButton);
			Controls.Add(TraceLevelComboBox);
			Controls.Add(TraceLevelLabel);
			Controls.Add(clearButton);
			Controls.Add(TraceListBox);
			Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			Margin = new Padding(5, 5, 5, 5);
			Name = "TraceList";
			Text = "TraceList";
			TopMost = true;
			ContextMenuStrip1.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}

		internal virtual ListView TraceListBox
		{
			get
			{
				return _TraceListBox;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				KeyEventHandler value_KeyDown = this.TraceListBox_KeyDown;
				if (_TraceListBox != null)
				{
					_TraceListBox.KeyDown -= value_KeyDown;
				}

				_TraceListBox = value;
				if (_TraceListBox != null)
				{
					_TraceListBox.KeyDown += value_KeyDown;
				}
			}
		}
		private ListView _TraceListBox;

		internal virtual ColumnHeader colLevel
		{
			get
			{
				return _colLevel;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_colLevel = value;
			}
		}
		private ColumnHeader _colLevel;

		internal virtual ColumnHeader colMessage
		{
			get
			{
				return _colMessage;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_colMessage = value;
			}
		}
		private ColumnHeader _colMessage;

		internal virtual Button clearButton
		{
			get
			{
				return _clearButton;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value_Click = this.clearButton_Click;
				if (_clearButton != null)
				{
					_clearButton.Click -= value_Click;
				}

				_clearButton = value;
				if (_clearButton != null)
				{
					_clearButton.Click += value_Click;
				}
			}
		}
		private Button _clearButton;

		internal virtual Label TraceLevelLabel
		{
			get
			{
				return _TraceLevelLabel;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_TraceLevelLabel = value;
			}
		}
		private Label _TraceLevelLabel;

		internal virtual ComboBox TraceLevelComboBox
		{
			get
			{
				return _TraceLevelComboBox;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value_SelectedIndexChanged = this.TraceLevelComboBox_SelectedIndexChanged;
				if (_TraceLevelComboBox != null)
				{
					_TraceLevelComboBox.SelectedIndexChanged -= value_SelectedIndexChanged;
				}

				_TraceLevelComboBox = value;
				if (_TraceLevelComboBox != null)
				{
					_TraceLevelComboBox.SelectedIndexChanged += value_SelectedIndexChanged;
				}
			}
		}
		private ComboBox _TraceLevelComboBox;

		internal virtual Button CopyToClipboardButton
		{
			get
			{
				return _CopyToClipboardButton;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value_Click = this.CopyToClipboardButton_Click;
				if (_CopyToClipboardButton != null)
				{
					_CopyToClipboardButton.Click -= value_Click;
				}

				_CopyToClipboardButton = value;
				if (_CopyToClipboardButton != null)
				{
					_CopyToClipboardButton.Click += value_Click;
				}
			}
		}
		private Button _CopyToClipboardButton;

		internal virtual ContextMenuStrip ContextMenuStrip1
		{
			get
			{
				return _ContextMenuStrip1;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				CancelEventHandler value_Opening = this.ContextMenuStrip1_Opening;
				if (_ContextMenuStrip1 != null)
				{
					_ContextMenuStrip1.Opening -= value_Opening;
				}

				_ContextMenuStrip1 = value;
				if (_ContextMenuStrip1 != null)
				{
					_ContextMenuStrip1.Opening += value_Opening;
				}
			}
		}
		private ContextMenuStrip _ContextMenuStrip1;

		internal virtual ToolStripMenuItem CopySelectedItemsToolStripMenuItem
		{
			get
			{
				return _CopySelectedItemsToolStripMenuItem;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value_Click = this.CopySelectedItemsToolStripMenuItem_Click;
				if (_CopySelectedItemsToolStripMenuItem != null)
				{
					_CopySelectedItemsToolStripMenuItem.Click -= value_Click;
				}

				_CopySelectedItemsToolStripMenuItem = value;
				if (_CopySelectedItemsToolStripMenuItem != null)
				{
					_CopySelectedItemsToolStripMenuItem.Click += value_Click;
				}
			}
		}
		private ToolStripMenuItem _CopySelectedItemsToolStripMenuItem;

		internal virtual ToolStripMenuItem CopyAllToolStripMenuItem
		{
			get
			{
				return _CopyAllToolStripMenuItem;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value_Click = this.CopyAllToolStripMenuItem_Click;
				if (_CopyAllToolStripMenuItem != null)
				{
					_CopyAllToolStripMenuItem.Click -= value_Click;
				}

				_CopyAllToolStripMenuItem = value;
				if (_CopyAllToolStripMenuItem != null)
				{
					_CopyAllToolStripMenuItem.Click += value_Click;
				}
			}
		}
		private ToolStripMenuItem _CopyAllToolStripMenuItem;
	}
}
