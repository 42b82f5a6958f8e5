namespace VALDEZO.Project
{
    using FentaVan.DataModel;
    using SellaVia.Common;
    using SellaVia.Data;
    using SellaVia.UndoRedo;
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;
    using System.Text.RegularExpressions;
    using System.Linq;
    using VALDEZO.Contracts;
    using System.Windows.Forms;
    using System.Diagnostics;
    using System.Threading;
    using System.Reflection;
    using System.Globalization;
    using System.IO;
    using SellaVia.UserInfo;

    /// <summary>
    /// <para> This class is the view controller. </para>
    /// <para> Handles the version undo, redo and between the view and the model. </para>
    /// </summary>
    internal class ViewController : VALDEZO.Contracts.IViewController, ICalculationCalculatedListener, ICalculationServiceListener, IDataElementService
    {

        #region Fields
        /// <summary>
        /// Views attached through Attach; the list stops the same view from being subscribed to
        /// PropertyChanged twice.
        /// </summary>
        private List<IView> m_listener = new List<IView>();

        /// <summary>
        /// This field represents the modle of the application.
        /// </summary>
        private IModel m_model;

        /// <summary>
        /// This field contains the design code templates.
        /// </summary>
        private Dictionary<EDesignCode, string> m_templates = new Dictionary<EDesignCode, string>()
        {
            {EDesignCode.ICC, @"Template.ICC"}, // ICC 템플릿
            {EDesignCode.EOTA, @"Template.EOTA"}, // EOTA 템플릿
            { EDesignCode.EOTAAUS, @"Template.EOTAAUS" }, // EOTAAUS 템플릿
            {EDesignCode.ETAD, @"Template.CEN"}   // CEN 템플릿
        };

        /// <summary>
        /// This field represents the root data.
        /// </summary>
        private StructureData m_dataControler;

        /// <summary>
        /// This field represents the ICalculationService of the application.
        /// </summary>
        private ICalculationService calculationService;

        /// <summary>
        /// This field represents the IOptionService of the application.
        /// </summary>
        private IOptionService optionService;

        /// <summary>
        /// This field represents the IPlusService of the application.
        /// </summary>
        private IPlusService plusService;

        /// <summary>
        /// This filed represents the current work place. 
        /// </summary>
        private string m_workPlace = string.Empty;


        /// <summary>
        /// This field represents the simple flag when the current data is written back.
        /// </summary>
        private bool isDataWritingBack;

        /// <summary>
        /// This field represents the factory that creates the user information.
        /// </summary>
        private UserFactory m_UserFactory = new UserFactory();
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>This event occurs when a workplace is changed. </summary>
        public event IWorkPlace.WorkPlaceChangedEventHandler WorkPlaceChanged;

        /// <summary>This event occurs when the position change dialog is requested. </summary>
        public event EventHandler<PositionChangeEventArgs> PositionChangeDialogRequested;


        #region Implement IViewController
        /// <summary>
        /// This event occurs when the redoing actions are not available.
        /// </summary>
        public event EventHandler CanRedoChanged
        {
            // These accessors cast the provider on every add or remove, so it must implement
            // INotifyCanUndoRedoChanged and must already be set when a handler is added.
            add { m_undoRedoProvider.CanRedoChanged += value; }
            remove { m_undoRedoProvider.CanRedoChanged -= value; }
        }

        /// <summary>
        /// This event occurs when the undoing actions are not available.
        /// </summary>
        public event EventHandler CanUndoChanged
        {
            add { m_undoRedoProvider.CanUndoChanged += value; }
            remove { m_undoRedoProvider.CanUndoChanged -= value; }
        }

        public string Name { get { return GetType().FullName; } }

        public bool Enabled { get; set; }

        /// <summary>
        /// This gets the model of the application.
        /// </summary>
        public IModel Model
        {
            get
            {
                return m_model;
            }
            set
            {
                // Assigning the same instance again does nothing, so handlers are not attached
                // twice and no refresh fires.
                if (!Object.ReferenceEquals(value, Model))
                {
                    var oldModel = Model;
                    var newModel = value;

                    // Handlers move from the old model to the new one so edits on a replaced model
                    // no longer reach the views or the undo history.
                    if (oldModel != null)
                    {
                        oldModel.PropertyChanged -= ModelPropertyChanged;
                        if (oldModel is INotifyPropertyChanging)
                            ((INotifyPropertyChanging)oldModel).PropertyChanging -= ModelPropertyChanging;
                    }
                    if (newModel != null)
                    {
                        newModel.PropertyChanged += ModelPropertyChanged;
                        if (newModel is INotifyPropertyChanging)
                            ((INotifyPropertyChanging)newModel).PropertyChanging += ModelPropertyChanging;
                    }

                    m_model = newModel;
                    // The observer follows the new model, and recording is paused while views
                    // refresh so that the refresh itself adds no undo step.
                    m_undoRedoObserver.Object = newModel;
                    m_undoRedoObserver.IsEnabled = false;
                    firePropertyChanged(this, new PropertyChangedEventArgs("IModel"));
                    m_undoRedoObserver.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// This gets and sets the current work place. 
        /// </summary>
        public string WorkPlace
        {
            get
            {
                return m_workPlace;
            }
            set
            {
                // Only a real change raises WorkPlaceChanged, so selecting another element of the
                // same kind raises no event.
                if (!string.Equals(m_workPlace, value))
                {
                    m_workPlace = value;
                    fireWorkPlaceChanged();
                }
            }
        }

        /// <summary>
        /// This gets the simple flag when the current data is written back.
        /// </summary>
        public bool IsDataWritingBack
        {
            get { return isDataWritingBack; }
        }

        public IEnumerable MemoryRedo
        {
            get { return UndoRedoProvider.MemoryRedo; }
        }

        public IEnumerable MemoryUndo
        {
            get { return UndoRedoProvider.MemoryUndo; }
        }

        public bool IsDialogRequestEnabled { get; set; }

        public void Dispose()
        {
            // Attach and detach are both skipped when there is no entry assembly, so the
            // controller stays symmetric whether or not the service was attached.
            if (calculationService != null && Assembly.GetEntryAssembly() != null)
            {
                calculationService.detach(this);
            }
        }

        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            calculationService = sender.GetService<ICalculationService>();
            optionService = sender.GetService<IOptionService>();
            plusService = sender.GetService<IPlusService>();

            if (calculationService != null && Assembly.GetEntryAssembly() != null)
            {
                calculationService.attach(this);
            }
        }

        /// <summary>
        /// This associates the specified view with its model.
        /// </summary>
        /// <param name="view">The specified view.</param>
        public void Attach(IView view)
        {
            // A null view or one already attached is ignored, so each view's handler is subscribed
            // at most once.
            if (view != null && !m_listener.Contains(view))
            {
                PropertyChanged += view.ModelPropertyChanged;
                m_listener.Add(view);
            }
        }

        /// <summary>
        /// This dissociates the specified view from its model.
        /// </summary>
        /// <param name="view">The specified view.</param>
        public void Detach(IView view)
        {
            if (view != null && m_listener.Contains(view))
            {
                PropertyChanged -= view.ModelPropertyChanged;
                m_listener.Remove(view);
            }
        }

        /// <summary>
        /// This occurs when the model will change the value of current Model property.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The information of the event.</param>
        public void ModelPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            // The state is captured before the property changes, so it can be paired with the
            // change completed in ModelPropertyChanged.
            if (Enabled)
                this.m_undoRedoObserver.OnNext(e.PropertyName);
        }

        /// <summary>
        /// This occurs when the model has changed the value of current Model property.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The information of the event.</param>
        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Views are notified first; the undo step is closed only afterwards and only while the
            // controller is enabled.
            firePropertyChanged(sender, e);

            if (Enabled)
                m_undoRedoObserver.OnCompleted(e.PropertyName);
        }

        /// <summary>
        /// This allows the view calls to refresh.
        /// </summary>
        public void Refresh()
        {
            // Recording is off while views redraw, so a refresh never adds an undo entry.
            m_undoRedoObserver.IsEnabled = false;
            firePropertyChanged(this, new PropertyChangedEventArgs("IModel"));
            m_undoRedoObserver.IsEnabled = true;

            // StartUpRefreshed unsubscribes its own handler, so the startup clear of the history
            // runs only on the first refresh.
            if (StartUpRefreshed != null)
            {
                StartUpRefreshed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// This will clear the current data.
        /// </summary>
        public void Clear()
        {
            LoadTemplate(true);
        }

        /// <summary>
        /// This start the calculation.
        /// </summary>
        public void StartCalculation()
        {
            // A running calculation is never restarted; IsDataWritingBack stays true only while
            // Start runs, so writes made during it can be told apart.
            if (Enabled && calculationService != null && !calculationService.IsBusy)
            {
                isDataWritingBack = true;
                calculationService.Start();
                isDataWritingBack = false;
            }
        }

        /// <summary>
        /// This allows the undo action to occur.
        /// </summary>
        /// <returns>True if the undo action is able to occur.</returns>
        public bool CanUndo()
        {
            // False when no provider is set instead of throwing.
            return m_undoRedoProvider != null && m_undoRedoProvider.CanUndo();
        }

        /// <summary>
        /// This allows the redo action to occur.
        /// </summary>
        /// <returns>True if the redo action is able to occur.</returns>
        public bool CanRedo()
        {
            return m_undoRedoProvider != null && m_undoRedoProvider.CanRedo();
        }

        /// <summary>
        /// This occurs when the redo action.
        /// </summary>
        /// <param name="parameter">The specified selected undo information.</param>
        public void Redo(object parameter)
        {
            // Steps one at a time until the model matches the chosen stored state. The loop has no
            // other exit, so the target must be reachable through redo steps.
            var store = parameter as IStoreObject<byte[]>;
            if (store != null)
            {
                bool wasEnabled = Enabled;

                // Disabled while stepping so the intermediate models neither notify views nor
                // record new undo entries; one Refresh afterwards shows the end state.
                Enabled = false;
                while (!m_undoRedoObserver.IsMatch(Model, store.Store))
                {
                    Redo();
                }
                Enabled = wasEnabled;
                if (wasEnabled)
                {
                    Refresh();
                }
            }
        }

        /// <summary>
        /// This occurs when the redo action.
        /// </summary>
        public void Redo()
        {
            // The observer returns a restored model; assigning it through Model moves the change
            // handlers to that model.
            Model = m_undoRedoObserver.Redo(m_model);
        }

        /// <summary>
        /// This occurs when the undo action.
        /// </summary>
        /// <param name="parameter">The specified selected undo information.</param>
        public void Undo(object parameter)
        {
            var store = parameter as IStoreObject<byte[]>;

            if (store != null)
            {
                bool wasEnabled = Enabled;

                Enabled = false;

                // Like Redo(object), this loop ends only when a matching state is reached.
                while (!m_undoRedoObserver.IsMatch(Model, store.Store))
                {
                    Undo();
                }

                Enabled = wasEnabled;
                if (wasEnabled)
                {
                    Refresh();
                }
            }
        }

        /// <summary>
        /// This occurs when the undo action.
        /// </summary>
        public void Undo()
        {
            Model = this.m_undoRedoObserver.Undo(this.m_model);
        }

        /// <summary>
        /// This checks wheter orginal data is changed.
        /// </summary>
        /// <returns>True if model is changed.</returns>
        public bool HasPositionChanged()
        {
            // With no saved original, for example while a component is selected, nothing counts as
            // changed.
            if (m_orginalPositionBuffer == null)
                return false;
            return !Object.Equals(m_orginalPositionBuffer, Model);
        }

        /// <summary>
        /// This add an element to tree root.
        /// </summary>
        /// <param name="element">The StructureElement node.</param>
        public void Add(StructureElement element)
        {
            Add(element, true);
        }

        /// <summary>
        /// This add an element to tree root.
        /// </summary>
        /// <param name="element">The StructureElement node.</param>
        /// <param name="doSelect">Wheter select the element.</param>
        public void Add(StructureElement element, bool doSelect)
        {
            // The added element becomes the new baseline for change detection; it is null when the
            // result is not an IPosition.
            this.m_orginalPositionBuffer = this.Root.AddElement(element, doSelect) as IPosition;
        }

        /// <summary>
        /// This query whether current component has the specified node.
        /// </summary>
        /// <param name="element">The specified DataElement element.</param>
        /// <returns>True if has the same node.</returns>
        public bool Constains(DataElement element)
        {
            return GetCurrentComponentElement(element) != null;
        }

        /// <summary>
        /// This gets the same element from the current component.
        /// </summary>
        /// <param name="element">The DataElement.</param>
        /// <returns>The same element exsits, else return null.</returns>
        public StructureElement GetCurrentComponentElement(DataElement element)
        {
            if (element != null)
            {
                // Elements are matched by their Text, not by reference.
                return Root.CurrentComponentContains(element.Text);
            }
            return null;
        }

        /// <summary>
        /// This replaces an old node to a new one.
        /// </summary>
        /// <param name="oldElement">The specified old node.</param>
        /// <param name="newElement">The specified new node.</param>
        public void ReplaceDataElement(StructureElement oldElement, StructureElement newElement)
        {
            // The replacement becomes the saved baseline, so it counts as unchanged until it is
            // edited.
            m_orginalPositionBuffer = Root.ReplaceElement(oldElement, newElement, true) as IPosition;
        }

        /// <summary>
        /// This gets the StructureData of the application.
        /// </summary>
        public StructureData Root
        {
            get { return m_dataControler; }
        }
        #endregion

        #region Implement IDataElementService
        /// <summary>
        /// This occurs when the selected element have changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The information of the event.</param>
        public void DataSelectedElementChanged(object sender, EventArgs e)
        {
            // The flag stays set for the whole handler, including any calculation started here.
            this.isDataWritingBack = true;
            StructureData structureData = sender as StructureData;
            if (structureData != null)
            {
                if (structureData.SelectedElement is StructureComponent)
                {
                    this.firePropertyChanged(this, new PropertyChangedEventArgs("StructureComponent"));
                    // A component has no editable position, so change detection is switched off.
                    this.m_orginalPositionBuffer = null;
                }
                else if (structureData.SelectedElement is IPosition)
                {
                    // The controller edits a clone, and a second clone is kept as the baseline, so
                    // edits touch neither the tree element nor the saved original until written
                    // back.
                    IPosition position = structureData.SelectedElement.Clone() as IPosition;
                    this.Model = position;
                    this.m_orginalPositionBuffer = position.Clone();
                    // The history is cleared so that undo cannot step back into a position that
                    // was previously selected.
                    this.UndoRedoProvider.Clear();
                    StructureComponent.SpecificationForNewPosition = position as StructurePosition;
                    // A running calculation is cancelled, and the message loop keeps running until
                    // it stops, so it cannot write its results into the newly selected position.
                    if (this.calculationService != null && this.calculationService.IsBusy)
                    {
                        this.calculationService.Cancel();
                        while (this.calculationService.IsBusy)
                        {
                            Application.DoEvents();
                        }
                    }
                    // Automatic recalculation runs only when the option is on and every needed
                    // service is present.
                    if (this.Enabled && this.calculationService != null && this.optionService != null && this.optionService.OptionsCalculation.CalculateAutomaticallyAfterPositionChange.Value )
                    {
                        this.StartCalculation();
                    }
                }
            }
            this.isDataWritingBack = false;
        }

        /// <summary>
        /// This occurs when the selected element is changing.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The information of the event.</param>
        public void DataSelectedElementChanging(object sender, EventArgs e)
        {
            SellaVia.Data.HandledEventArgs handledEventArgs = e as SellaVia.Data.HandledEventArgs;
            if (handledEventArgs != null && Model != null)
            {
                // No baseline, or an unchanged model, lets the selection go ahead without asking.
                bool allowChange = m_orginalPositionBuffer == null || m_orginalPositionBuffer.Equals(Model as IPosition);
                if (!allowChange)
                {
                    // The handlers are unsubscribed while the dialog is shown, so selection events
                    // raised during it do not re-enter this handler; they are always subscribed
                    // again afterwards.
                    m_dataControler.SelectedElementChanging -= this.DataSelectedElementChanging;
                    m_dataControler.SelectedElementChanged -= this.DataSelectedElementChanged;
                    allowChange = this.doPositionChange(m_orginalPositionBuffer, Model as IPosition);
                    m_dataControler.SelectedElementChanging += this.DataSelectedElementChanging;
                    m_dataControler.SelectedElementChanged += this.DataSelectedElementChanged;
                }
                // Setting Handled to true cancels the selection change, which happens when the
                // user chose Cancel.
                handledEventArgs.Handled = !allowChange;
            }
        }

        /// <summary>
        /// This occurs when the serialization happens.
        /// </summary>
        /// <param name="info">The object that stores the serialized information.</param>
        /// <param name="context">The information of the context.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }
        #endregion

        #region private region

        /// <summary>
        /// This occurs when the selected element have changed between the StructureComponent and the StructurePosition.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The information of the event.</param> 
        private void OnDataSelectedElementTypeChanged(object sender, EventArgs e)
        {
            if (m_dataControler.SelectedElement is StructureProject)
            {
                // A selection that is neither a project nor a component is treated as a position,
                // and that includes a null selection.
                WorkPlace = "Project";
            }
            else if (m_dataControler.SelectedElement is StructureComponent)
            {
                WorkPlace = "Component";
            }
            else
            {
                WorkPlace = "Position";
            }
        }

        /// <summary>
        /// This occurs when the converting from the origin element to the current element is on.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The information of the event.</param>
        private void OnStartUpRefreshed(object sender, EventArgs e)
        {
            // Runs once after the first refresh: it drops history built up during startup and
            // takes a baseline if there is none yet.
            UndoRedoProvider.Clear();

            if (m_orginalPositionBuffer == null && Model is IPosition)
            {
                m_orginalPositionBuffer = ((IPosition)Model).Clone();
            }

            StartUpRefreshed -= new EventHandler(this.OnStartUpRefreshed);
        }

        /// <summary>
        /// This fires the properyChanged event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The information of the event.</param>
        private void firePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Nothing is raised while the controller is disabled, which is how batched undo, redo
            // and template loads keep views quiet.
            if (PropertyChanged != null && Enabled)
            {
                PropertyChanged(sender, e);
            }
        }

        /// <summary>
        /// This fires the workPlaceChanged event.
        /// </summary>
        private void fireWorkPlaceChanged()
        {
            if (WorkPlaceChanged != null)
            {
                WorkPlaceChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// This check whether position change
        /// </summary>
        /// <param name="orginal">The orginal position.</param>
        /// <param name="current">The current position.</param>
        /// <returns>True if position change.</returns>
        public bool doPositionChange(IPosition orginal, IPosition current)
        {
            // A null current position counts as declined. With no dialog handler, or with the
            // dialog turned off, the default result is used, and this allows the change unless
            // that default is Cancel.
            return current != null && getPositionChangeResult(current.Name).Result != EPositionChangeEventResult.Cancel;
        }

        /// <summary>
        /// This gets the position change result.
        /// </summary>
        /// <param name="positionName">The specified position name.</param>
        /// <returns>The position change result.</returns>
        private PositionChangeEventArgs getPositionChangeResult(string positionName)
        {
            PositionChangeEventArgs e = new PositionChangeEventArgs();
            EventHandler<PositionChangeEventArgs> eventHandler = PositionChangeDialogRequested;
            if (eventHandler != null && IsDialogRequestEnabled)
            {
                eventHandler.Invoke(this, e);
            }
            return e;
        }

        /// <summary>
        /// This loads the template according with the design code.
        /// </summary>
        /// <param name="allowRefresh">True if the data in converted II enabled.</param>
        private void LoadTemplate(bool allowRefresh)
        {
            bool wasEnabled = Enabled;
            Enabled = allowRefresh;

            Position iPosition = new Position();

            // The design code comes from the current model, so Model must already be an IPosition.
            // With no template file or no matching code, a blank position with that design code is
            // used.
            if (m_templates.ContainsKey((Model as IPosition).Common.DesignCode))
            {
                // The template is resolved next to this assembly's location, not the working
                // directory.
                string templatePath = Path.Combine(new FileInfo(new Uri(typeof(ViewController).Assembly.CodeBase).LocalPath).DirectoryName, m_templates[(Model as IPosition).Common.DesignCode]);
                if (File.Exists(templatePath))
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.Load(templatePath);

                    CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
                    // The XML holds culture-invariant numbers, so parsing is forced to the
                    // invariant culture. The culture is not restored if SetXMLValues throws.
                    Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                    iPosition.SetXMLValues(xmlDocument.DocumentElement.SelectSingleNode("CALCULATION_LIST").SelectSingleNode("VALDEZO_CALCULATION"));
                    Thread.CurrentThread.CurrentCulture = currentCulture;
                }
            }
            iPosition.Text = "1";

            iPosition.Common.DesignCode = (Model as IPosition).Common.DesignCode;

            StructureComponent.SpecificationForNewPosition = iPosition;

            // The template becomes the model and a copy of it the baseline, so a freshly cleared position
            // does not report unsaved changes.
            m_orginalPositionBuffer = ((IPosition)iPosition).Clone();

            Model = iPosition;
            // The project tree is marked unchanged after a template load.
            m_dataControler.Changed = false;
            Enabled = wasEnabled;
        }

        /// <summary>
        /// This applys the model with the current changes.
        /// </summary>
        /// <param name="model">The specified model.</param>
        public void SetModelWithIsDataWritingBack(SellaVia.Common.IModel model)
        {
            isDataWritingBack = true;
            Model = model;
            isDataWritingBack = false;
        }

        public void CopyDataElement()
        {
            IPosition currentPosition = (IPosition)Model;
            if (this.Root.CurrentComponent != null)
            {
                // A trailing "(n)" is removed from the name, so copying "A (2)" looks for other
                // copies of "A".
                string positionName = Regex.Replace(currentPosition.Name, @"(\((?<num>\d*)\))?", "");
                positionName = positionName.Trim();

                // Returns -1 when no name matches, 0 when only the bare name exists, or else the
                // highest suffix. Example: with "A" and "A (3)", the copy becomes "A (4)"; with no
                // match, the copy is "A (0)".
                int number = GetMaxCopyNumber(positionName);
                ++number;
                if (number > 0)
                {
                    currentPosition.Name = string.Format("{0} ({1})", positionName, number);
                }
            }

            Add(currentPosition as StructureElement);
        }

        /// <summary>
        /// Regex metacharacters, escaped so a position name is matched literally.
        /// </summary>
        List<char> m_RegExMetaChar = new List<char>() { '[', ']', '(', ')', '{', '}', '|', '?', '+', '-', '*', '^', '$', '\\', '.' };
        private int GetMaxCopyNumber(string text)
        {
            Match itemMatch;
            string textForRegex = string.Empty;
            foreach (char ch in text)
            {
                if (m_RegExMetaChar.Contains(ch))
                {
                    textForRegex += @"\";
                }
                textForRegex += ch;
            }
            text = textForRegex;

            // Matches the base name followed by an optional "(n)" at the end of the name. The
            // pattern is not anchored at the start, so names that merely end with the text also
            // match.
            string pattern = string.Format(@"{0} *(\((?<num>\d*)\))? *\z", text);

            int max = -1;
            // Count() is called only to run the lambda, which updates max as a side effect.
            Root.CurrentComponent.List.OfType<IPosition>().Where(item =>
            {
                itemMatch = Regex.Match(item.Name, pattern);
                if (itemMatch.Success)
                {
                    max = Math.Max(max, 0);
                    int copyNumber;
                    if (int.TryParse(itemMatch.Groups["num"].Value, out copyNumber))
                    {
                        max = Math.Max(max, copyNumber);
                    }
                }
                return itemMatch.Success;
            }).Count();

            return max;
        }
        #endregion

        /// <summary>
        /// This occurs when the calculation has finished.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="result">The calculation results.</param>
        public void OnCalculated(object sender, IResults result)
        {
            StructurePosition position = Model as StructurePosition;
            if (position == null || ProgramProperties.ProgramMode != EProgramMode.Normal)
            {
                return;
            }

            // Results are stamped with a new user, and only in normal program mode.
            position.User = m_UserFactory.CreateNewUser();
            if (plusService != null)
            {
                position.User.HasPlusTools = plusService.Enabled;
            }
        }

        #region Field
        /// <summary>
        /// This field represents the undoRedo provider of the application.
        /// </summary>
        private IUndoRedoProvider<byte[]> m_undoRedoProvider;

        /// <summary>
        /// This field represents the undoRedo observer of the pplication.
        /// </summary>
        private UndoRedoSerializationObserver<IModel> m_undoRedoObserver;

        /// <summary>
        /// This field represents the origin position of the application.
        /// </summary>
        private IPosition m_orginalPositionBuffer;
        #endregion

        public ViewController()
        {
            // The undo history holds up to 25 steps of serialized model states. Setting it also
            // subscribes the one-time startup handler.
            UndoRedoProvider = new UndoRedoProviderBase<byte[]>(25);

            m_undoRedoObserver = new UndoRedoSerializationObserver<IModel>(UndoRedoProvider);

            m_listener = new List<IView>();
            Position iPosition = new Position
            {
                Text = "1"
            };
            // A plain position is set before LoadTemplate, because LoadTemplate reads the design
            // code from Model.
            Model = iPosition;
            m_dataControler = new VALDEZOData();
            m_dataControler.Changed = false;
            IsDialogRequestEnabled = true;
            // Loads with the controller disabled, so no views are notified while it is being
            // constructed.
            LoadTemplate(false);
            StructureComponent.SpecificationForNewPosition = Model as StructurePosition;
            m_dataControler.SelectedElementChanging += this.DataSelectedElementChanging;
            m_dataControler.SelectedElementChanged += this.DataSelectedElementChanged;
            m_dataControler.SelectedElementTypeChanged += OnDataSelectedElementTypeChanged;
        }

        private IUndoRedoProvider<byte[]> UndoRedoProvider
        {
            [DebuggerStepThrough]
            get
            {
                return m_undoRedoProvider;
            }
            set
            {
                if (m_undoRedoProvider != value)
                {
                    m_undoRedoProvider = value;
                    if (m_undoRedoProvider != null)
                    {
                        StartUpRefreshed += OnStartUpRefreshed;
                    }
                }
            }
        }

        private event EventHandler StartUpRefreshed;
    }
}
