/*
 * Exposes the text and comment of the currently selected structure component for editing, plus the
 * resource labels shown beside them. The constructor and OnLoaded both re-read the selection from
 * the data element service, and ModelPropertyChanged does so too when the model reports
 * "StructureComponent". OnLoaded attaches this instance to the view controller and OnUnLoaded
 * detaches it. The value setters write straight into the shared component object and raise
 * PropertyChanged only when the value actually changes.
 */
using System.ComponentModel;
using System.Windows;

using SellaVia.Data;

using VALDEZO.Contracts;
using VALDEZO.Services;
using SellaVia.Common;

namespace VALDEZO.ViewModel
{
    public class ComponentViewModel : ViewModelBase, IView
    {
        /// <summary>
        /// Backs both value properties, so edits land directly on the data model object;
        /// RefreshStructureComponent replaces it whole.
        /// </summary>
        private SellaVia.Data.StructureComponent m_structureComponent;
        public ComponentViewModel()
            :base()
        {
            // Reads the selection at construction so the value getters have a component before any
            // view binds.
            this.RefreshStructureComponent();
        }

        public string Component_Header
        {
            get { return Resources.ComponentResource.Component; }
        }

        public string Designation_Description
        {
            get { return Resources.ComponentResource.Name; }
        }

        public string Description_Description
        {
            get { return Resources.ComponentResource.Description; }
        }

        public string Designation_Value
        {
            get { return this.m_structureComponent.Text; }
            set 
            {
                // Comparing first means setting the same text again raises no PropertyChanged.
                if(this.m_structureComponent.Text != value)
                {
                    this.m_structureComponent.Text = value;
                    this.firePropertyChangedEvent("Designation_Value");
                }
            }
        }

        public string Description_Value
        {
            get { return this.m_structureComponent.Comment; }
            set 
            {
                if(this.m_structureComponent.Comment != value)
                {
                    this.m_structureComponent.Comment = value;
                    this.firePropertyChangedEvent("Description_Value");
                }
            }
        }
        
        /// <summary>
        /// Other model property names are ignored; both values are raised because both now come
        /// from the newly selected component.
        /// </summary>
        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName == "StructureComponent")
            {
                this.RefreshStructureComponent();
                this.firePropertyChangedEvent("Designation_Value");
                this.firePropertyChangedEvent("Description_Value");
            }
        }

        protected internal override void OnLoaded()
        {
            // Re-reads on load because the selection may have changed since construction.
            this.RefreshStructureComponent();

            if(this.ViewController != null)
                this.ViewController.Attach(this);
        }

        /// <summary>
        /// Overrides the base version without calling it, so unloading only detaches and does not
        /// Dispose this instance, as the base OnUnLoaded would.
        /// </summary>
        protected internal override void OnUnLoaded()
        {
            if(this.ViewController != null)
                this.ViewController.Detach(this);
        }

        /// <summary>
        /// If the service is not registered, the field keeps its previous component; the `as` cast
        /// gives null when the selected element is not a StructureComponent.
        /// </summary>
        private void RefreshStructureComponent()
        {
            var service = ApplicationServices.getService<IDataElementService>();
            if(service != null)
            {
                this.m_structureComponent = service.Root.SelectedElement as StructureComponent;
            }
        }
    }
}
