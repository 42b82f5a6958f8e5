/*
 * Holds the wizard's pages in a list and shows the one at the current index. Next and Back only
 * change Index. Its setter accepts values inside the list and reports the dependent button
 * properties; one step past the last page raises Finished and leaves the index unchanged. Values
 * below zero are ignored.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using VALDEZO.PARTcommunity.Resources;

namespace VALDEZO.PartsList
{
    /// <summary>
    /// Steps through the tree page (choice of positions) and the summary page; stepping past the
    /// last page raises Finished.
    /// </summary>
    internal class PartsListWizardViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public event EventHandler Finished;
        /// <summary>
        /// Starts at 0, the tree page.
        /// </summary>
        private int index;
        private List<UIElement> contentElements = new List<UIElement>();

        public PartsListWizardViewModel(object parameter)
        {
            // The list order is the page order; only the tree page receives the wizard's
            // parameter.
            this.contentElements.Add(new TreeViewPage(parameter));
            this.contentElements.Add(new SummaryPage());
        }

        private int Index
        {
            get { return this.index; }
            set
            {
                // Back on the first page gives -1, which is ignored, so the index stays at 0.
                if (value > -1 && value < this.contentElements.Count)
                {
                    // The index changes only here, so it always stays within the page list.
                    this.index = value;
                    this.firePropertyChangedEvent("Next_Description");
                    this.firePropertyChangedEvent("Back_IsEnabled");
                }
                else if (value == this.contentElements.Count)
                    this.fireFinished();
            }
        }

        public string Title
        {
            get { return WizardResource.PartsList; }
        }

        public string Next_Description
        {
            // With two pages, index 1 is the last, so the button then reads Finish and the next
            // click raises Finished.
            get { return this.index >= this.contentElements.Count - 1 ? WizardResource.Finish : WizardResource.Next; }
        }

        public bool Next_IsEnabled
        {
            get { return this.index < this.contentElements.Count; }
        }

        public string Back_Description
        {
            get { return WizardResource.Back; }
        }

        public bool Back_IsEnabled
        {
            get { return this.index > 0; }
        }

        public string Cancel_Description
        {
            get { return WizardResource.Cancel; }
        }

        public UIElement ContentElement
        {
            get { return this.contentElements[this.index]; }
        }

        public void Next()
        {
            this.Index++;
        }

        public void Back()
        {
            this.Index--;
        }

        protected void firePropertyChangedEvent(string propertyName)
        {
            // Raises the event only when there are subscribers.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        protected void fireFinished()
        {
            if (this.Finished != null)
                this.Finished(this, EventArgs.Empty);
        }
    }
}
