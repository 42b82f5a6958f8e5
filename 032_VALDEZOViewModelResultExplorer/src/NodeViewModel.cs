/*
 * Holds one node of a results tree: its display text, the detail view to open, an optional
 * parameter, a rail location index and a nullable status that picks the status icon. Every
 * constructor funnels into the five-argument one taking eStatus?. The bool? overloads first map
 * true, false and null to OK, Error and no status. Omitted indices default to -1 and omitted
 * parameters to null. Selection changes are published through PropertyChanged so a bound tree can
 * follow them, while the other setters are internal and raise no notification.
 */
using System.ComponentModel;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public partial class NodeViewModel : Composite, INode, INotifyPropertyChanged
    {
        /// <summary>
        /// -1 marks a node not tied to any rail location; constructors without an index pass this
        /// value.
        /// </summary>
        private int railLocationIndex = -1;
        private string text = null;
        private DetailViewIDType detailViewID;
        private object parameter = null;
        private bool isSelected = false;
        /// <summary>
        /// Protected so derived nodes can expose and change it; null means no status and shows the
        /// blank icon.
        /// </summary>
        protected eStatus? status = null;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Leaves text, detail view and parameter at their defaults, so callers fill them through
        /// the internal setters.
        /// </summary>
        public NodeViewModel()
            : base()
        {
            railLocationIndex = -1;
        }

        public NodeViewModel(string name, DetailViewIDType detailViewID, eStatus? status)
            : this(-1, name, detailViewID, status, null)
        {
        }

        public NodeViewModel(string name, DetailViewIDType detailViewID, bool? status)
            : this(-1, name, detailViewID, status, null)
        {
        }

        public NodeViewModel(string text, DetailViewIDType detailViewID, eStatus? status, object parameter)
            : this(-1, text, detailViewID, status, parameter)
        {
        }

        public NodeViewModel(int railLocationIndex, string name, DetailViewIDType detailViewID, eStatus? status)
            : this(railLocationIndex, name, detailViewID, status, null)
        {
        }

        public NodeViewModel(int railLocationIndex, string name, DetailViewIDType detailViewID, bool? status)
            : this(railLocationIndex, name, detailViewID, status, null)
        {
        }

        public NodeViewModel(string text, DetailViewIDType detailViewID, bool? status, object parameter)
            : this(-1, text, detailViewID, status, parameter)
        {
        }

        /// <summary>
        /// A successful proof shows OK, a failed one Error, an unknown one no status.
        /// </summary>
        public NodeViewModel(int railLocationIndex, string text, DetailViewIDType detailViewID, bool? status, object parameter)
            : this(railLocationIndex, text, detailViewID, status.HasValue ? (status.Value ? eStatus.OK : eStatus.Error) : (eStatus?)null, parameter)
        {
        }

        public NodeViewModel(int railLocationIndex, string text, DetailViewIDType detailViewID, eStatus? status, object parameter)
        {
            this.railLocationIndex = railLocationIndex;
            this.text = text;
            this.detailViewID = detailViewID;
            this.parameter = parameter;
            this.status = status;
        }
        /// <summary>
        /// Set internally only; bindings see the value read at the time, as the setter raises no
        /// change event.
        /// </summary>
        public int RailLocationIndex
        {
            get { return railLocationIndex; }
            internal set { railLocationIndex = value; }
        }

        /// <summary>
        /// The display text of the node.
        /// </summary>
        public string Text
        {
            get { return text; }
            internal set { text = value; }
        }

        /// <summary>
        /// The detail ID descibes the <see cref="DetailViewID"/> which will be showed at the mainview onetime this node is three selected.
        /// </summary>
        public DetailViewIDType DetailViewID
        {
            get { return detailViewID; }
            internal set { detailViewID = value; }
        }

        /// <summary>
        /// Individual parameters of the result node to be transfer to the self bound detail view.
        /// </summary>
        public object Parameter
        {
            get { return parameter; }
            internal set { parameter = value; }
        }

        /// <summary>
        /// The IsSelected indicates the node is three selected.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // Skips the event when the value is unchanged, so re-selecting a selected node
                // notifies nobody.
                if (isSelected != value)
                {
                    isSelected = value;
                    firePropertyChangedEvent("IsSelected");
                }
            }
        }

        private bool isMax = false;

        /// <summary>
        /// Plain flag with no change notification, so a view bound to it will not see later
        /// updates.
        /// </summary>
        public bool IsMax
        {
            get { return isMax; }
            set { isMax = value; }
        }

        /// <summary>
        /// The image source to be shown at the tree.
        /// </summary>
        public string StatusImageSource
        {
            get
            {
                // Maps the status to a pack URI in the controls assembly; a null status, or any
                // value other than Error, OK and Warning, falls through to the blank icon.
                if (status.HasValue)
                {
                    switch (status.Value)
                    {
                        case eStatus.Error: return "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Error.ico";
                        case eStatus.OK: return "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico";
                        case eStatus.Warning: return "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Warning.ico"; 
                    }
                }
                return "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Blank.ico";
            }
        }

        protected void firePropertyChangedEvent(string propertyName)
        {
            // Checks for subscribers first, since invoking an event with no handlers attached
            // would throw a null reference.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
