/*
 * Exposes captions for the project explorer and the project, read from GeneralResource each time
 * the property is read.
 */
using VALDEZO.ViewModel.Resources;

namespace VALDEZO.ViewModel
{
    public class ClientViewModel : ViewModelBase
    {
        public ClientViewModel()
        {

        }

        public string ProjectExplorer_Description
        {
            get { return GeneralResource.ProjectExplorer; }
        }

        public string Project_Description
        {
            get { return GeneralResource.Project; }
        }
    }
}
