/*
 * Exposes localized tooltip texts for the graphic toolbar so that other code, such as the WPF view
 * model, can bind to them. Most getters look up a string in the resources of the base form class
 * SellaVia.ViewGraphic.frmViewEdit2D on every call, so the text follows whatever UI culture is
 * current when it is read. The Plan and Section getters return fixed strings instead.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;


namespace VALDEZO.Windows.Controls.Graphic2D.Forms
{
    public partial class frmVALDEZOViewEdit2D : SellaVia.ViewGraphic.frmViewEdit2D
    {
        /// <summary>
        /// Reads the base form type's resources, not this subclass's, so every key below must name
        /// one of the base form's toolbar buttons.
        /// </summary>
        System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(SellaVia.ViewGraphic.frmViewEdit2D));
        public frmVALDEZOViewEdit2D()
        {
            // Applies the designer sizes and hooks the Load handler.
            InitializeComponent();
        }

        /// <summary>
        /// Wired to Load in InitializeComponent; it does nothing.
        /// </summary>
        private void frmVALDEZOViewEdit2D_Load(object sender, EventArgs e)
        {
            
        }
        
        /// <summary>
        /// Uses the button's ToolTipText resource unchanged.
        /// </summary>
        public string ZoomAll_ToolTip {
            get {
                return resources.GetString("ZoomAllToolStripButton.ToolTipText");
            }
        }
        
        public string ZoomPlus_ToolTip {
            get {
                return resources.GetString("ZoomPlusToolStripButton.ToolTipText");
            }
        }
        
        public string ZoomMinus_ToolTip {
            get {
                return resources.GetString("ZoomMinusToolStripButton.ToolTipText");
            }
        }
        
        public string Zoom_ToolTip {
            get {
                return resources.GetString("ZoomToolStripButton.ToolTipText");
            }
        }
        
        public string MeasureDistance_ToolTip {
            get {
                return resources.GetString("MeasureDistanceToolStripButton.ToolTipText");
            }
        }
        
        /// <summary>
        /// Button Text values can carry a '&amp;' mnemonic marker; removing every '&amp;' turns a
        /// value such as "&amp;Copy" into "Copy" for display as a tooltip.
        /// </summary>
        public string Copy_ToolTip {
            get {
                return resources.GetString("CopyToolStripButton.Text").Replace("&","");
            }
        }
        
        public string Preview_ToolTip {
            get {
                return resources.GetString("PreViewToolStripButton.Text").Replace("&","");
            }
        }
        
        public string Print_ToolTip {
            get {
                return resources.GetString("PrintToolStripButton.Text").Replace("&","");
            }
        }
        
        public string DXF_ToolTip {
            get {
                return resources.GetString("DXFToolStripButton.Text").Replace("&", "");
            }
        }
        
        public string Font_ToolTip {
            get {
                return resources.GetString("FontToolStripButton.Text").Replace("&", "");
            }
        }
        
        public string FontBiggerSize_ToolTip {
            get {
                return resources.GetString("FontSizeUpToolStripButton.Text").Replace("&", "");
            }
        }
        
        public string FontDefaultSize_ToolTip {
            get {
                return resources.GetString("FontSizeDefaultToolStripButton.Text").Replace("&", "");
            }
        }
        
        public string FontLesserSize_ToolTip {
            get {
                return resources.GetString("FontSizeDownToolStripButton.Text").Replace("&", "");
            }
        }
        
        /// <summary>
        /// Not looked up in resources, so the same string is returned in every culture.
        /// </summary>
        public string Plan_ToolTip {
            get {
                return "DisplayOfGroundPlanOnOff";
            }
        }
        
        public string Section_ToolTip {
            get {
                return "DisplayOfSectionOnOff";
            }
        }
    }
}
