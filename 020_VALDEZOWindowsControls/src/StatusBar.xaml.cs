/*
 * Builds a status-bar context menu for picking a design code and applies the choice. On
 * construction it fills cmsCurrentDesginCode with one item per enabled design code from the
 * design-code service, headed by the factory's display string. In report mode the menu is disabled
 * and left empty. When the menu opens, each item is checked if its header equals the view model's
 * DesignCode. A click maps the clicked header back to a design code by comparing display strings,
 * then writes that code's ID to the current position through the view controller's model.
 */
using SellaVia.Common;
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Interaktionslogik für StatusBar.xaml
    /// </summary>
    public partial class StatusBar : InputControlBase<StatusBarViewModel>
    {
        /// <summary>
        /// Statusbar Konstruktor!
        /// </summary>
        public StatusBar()
        {
            InitializeComponent();
            this.InitDesignCodeContextMenu();
        }

        /// <summary>
        /// Initialises the design code context menu
        /// </summary>
        private void InitDesignCodeContextMenu()
        {
            IDesignCodeService designCodeService = ApplicationServices.getService<IDesignCodeService>();

            // Without the service the menu keeps its default enabled state and gets no items.
            if (designCodeService == null)
            {
                return;
            }

            // In report mode the menu is disabled and none of the loop below runs.
            this.cmsCurrentDesginCode.IsEnabled = ProgramProperties.ProgramMode != EProgramMode.Report;
            if (this.cmsCurrentDesginCode.IsEnabled)
            {
                foreach (IDesignCode item in designCodeService)
                {
                    if (item.Enabled)
                    {
                        MenuItem menuItem = new MenuItem();
                        menuItem.Header = ImageTextObjectProviderFactory.getDesignCodeString(item);

                        // Items with ID ETAD go to index 0, ahead of the others, which keep the
                        // service's enumeration order.
                        if (item.ID == EDesignCode.ETAD)
                        {
                            this.cmsCurrentDesginCode.Items.Insert(0, menuItem);
                        }
                        else
                        {
                            this.cmsCurrentDesginCode.Items.Add(menuItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the ContextMenuOpening event of the sbiCurrentDesginCode control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.ContextMenuEventArgs"/> instance containing the event data.</param>
        private void sbiCurrentDesginCode_ContextMenuOpening(object sender, System.Windows.Controls.ContextMenuEventArgs e)
        {
            StatusBarViewModel model = this.DataContext as StatusBarViewModel;

            if (model == null)
            {
                return;
            }

            for (int index = 0; index < this.cmsCurrentDesginCode.Items.Count; index++)
            {
                MenuItem item = this.cmsCurrentDesginCode.Items[index] as MenuItem;
                // A header is the string from getDesignCodeString, so an item is checked only when
                // model.DesignCode holds that same display string.
                item.IsChecked = item.Header.Equals(model.DesignCode);
            }
        }

        /// <summary>
        /// Handles the Click event of the cmsCurrentDesginCode control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void cmsCurrentDesginCode_Click(object sender, RoutedEventArgs e)
        {
            IDesignCodeService designCodeService = VALDEZO.Services.ApplicationServices.getService<IDesignCodeService>();
            VALDEZO.Contracts.IViewController viewController = VALDEZO.Services.ApplicationServices.getService<VALDEZO.Contracts.IViewController>();
            MenuItem itemMenue = e.Source as MenuItem;

            foreach (IDesignCode design in designCodeService)
            {
                // Matching is by display string, so if two design codes share one, the first in
                // enumeration order wins.
                if (ImageTextObjectProviderFactory.getDesignCodeString(design).Equals(itemMenue.Header.ToString()))
                {
                    (((IController)viewController).Model as IPosition).Common.DesignCode = design.ID;
                    // The first match ends the search, so only one design code is set per click.
                    return;
                }
            }
        }
    }
}
