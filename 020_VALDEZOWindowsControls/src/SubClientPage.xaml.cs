/*
 * Switches the page's input area in response to the view controller's WorkPlaceChanged event. The
 * constructor remembers the area's initial content, finds the controller service and subscribes to
 * the event. On each change, the handler shows the project view by command, shows a component page
 * that is created once and reused, or restores the initial input control.
 */
using System;

using VALDEZO.ViewModel;
using VALDEZO.Windows.Commands;
using VALDEZO.Contracts;

using System.Windows;
using System.Windows.Controls;

using SellaVia.Measurement;

using FentaVan.Bindings;
using SellaVia.Common;
using VALDEZO.Services;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// SubClientPage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SubClientPage : UserControl
    {
        IWorkPlace workPlaceManager;
        InputControl tabInputControl;
        ComponentPage componentPage;
        
        public SubClientPage()
        {
            InitializeComponent();

            // Keeps the initial content so "Position" can restore it. This is null if that content
            // is not an InputControl.
            tabInputControl = this.InptArea.Content as InputControl;

            workPlaceManager = ApplicationServices.getService<VALDEZO.Contracts.IViewController>();
            if (workPlaceManager != null)
            {
                // Without a registered controller, no event is subscribed and the input area stays
                // as loaded.
                workPlaceManager.WorkPlaceChanged += new IWorkPlace.WorkPlaceChangedEventHandler(workPlaceManager_WorkPlaceChanged);
            }
        }

        private void workPlaceManager_WorkPlaceChanged(object sender, EventArgs e)
        {
            String workPlace = workPlaceManager.WorkPlace;
            switch (workPlace)
            {
                case "Project":
                    CommandProvider.cmdShowProject.Execute(null, null);
                    break;

                case "Component":
                    // The page is created on the first "Component" switch and reused afterwards,
                    // so its state survives switching away and back.
                    if (this.componentPage == null)
                        this.componentPage = new ComponentPage();
                    InptArea.Content = this.componentPage;

                    break;

                case "Position":
                    InptArea.Content = this.tabInputControl;
                    // Names other than these three fall through and leave the input area
                    // unchanged.
                    break;

            }
        }
    }
}
