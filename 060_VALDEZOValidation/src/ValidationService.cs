/*
 * Keeps one validation kernel per design code and forwards the messages of the kernel that matches
 * the current position's design code. Assigning ViewController, DesignCodeService, Position or
 * ActiveKernel runs the dependency-property handler, which moves event subscriptions from the old
 * value to the new one and picks the active kernel. When that kernel's messages change, they are
 * copied, sorted and published as MessageList, which raises MessageListChanged. Messages added
 * from a calculation are tracked separately so that OnCleared can remove them and ask the kernel
 * to refresh. OnApplicationServiceLoadFinished must run first, because it stores the application
 * service that kernels, Dispose and error logging rely on.
 */
namespace VALDEZO.Validation
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using SellaVia.Common;
    using SellaVia.Log;
    using VALDEZO.Contracts;
    using IViewController = VALDEZO.Contracts.IViewController;
    using VALDEZO.Validation.DiBt;
    using VALDEZO.Validation.EOTA;
    using VALDEZO.Validation.ETAD;
    using VALDEZO.Validation.ICC;

    class ValidationService : AHTAObject, IValidationService, IView, ICalculationClearedListener
    {
        #region DependencyProperties
        /// <summary>
        /// Each registration passes OnPropertyChanged, so setting any of these properties goes
        /// through the dependency-property overload below, which branches on args.Property.
        /// </summary>
        public static readonly DependencyProperty ViewControllerProperty = Register<IViewController, ValidationService>("ViewController", null, OnPropertyChanged);
        public static readonly DependencyProperty DesignCodeServiceProperty = Register<IDesignCodeService, ValidationService>("DesignCodeService", null, OnPropertyChanged);
        public static readonly DependencyProperty PositionProperty = Register<IPosition, ValidationService>("Position", null, OnPropertyChanged);
        public static readonly DependencyProperty KernelsProperty = Register<Dictionary<EDesignCode, AValidationKernelBase>, ValidationService>("Kernels", null, OnPropertyChanged);
        public static readonly DependencyProperty ActiveKernelProperty = Register<AValidationKernelBase, ValidationService>("ActiveKernel", null, OnPropertyChanged);
        public static readonly DependencyProperty MessageListProperty = Register<IList<IValidationMessage>, ValidationService>("MessageList", null, OnPropertyChanged);
        #endregion DependencyProperties

        /// <summary>
        /// Set only in OnApplicationServiceLoadFinished. Until then it is null, so kernels are
        /// created without it, and Dispose and the catch blocks would fail.
        /// </summary>
        private IApplicationService applicationService;

        #region Construction
        public ValidationService()
        {
        }



        #endregion Construction

        #region Properties
        public string Name
        {
            get
            {
                // Returns the full type name, for example "VALDEZO.Validation.ValidationService".
                return GetType().FullName;
            }
        }

        public IList<IValidationMessage> MessageList
        {
            get
            {
                return GetValue<IList<IValidationMessage>>(MessageListProperty);
            }
            set
            {
                SetValue(MessageListProperty, value);
            }
        }

        public event EventHandler MessageListChanged
        {
            add
            {
                // A handler that is already in the list is not subscribed again, so adding the
                // same delegate twice still raises it only once.
                if (!m_messageListHandlerList.Contains(value))
                {
                    m_messageListChanged += value;
                    m_messageListHandlerList.Add(value);
                }
            }
            remove
            {
                // A handler is unsubscribed only if it was added through this accessor; removing
                // an unknown one does nothing.
                if (m_messageListHandlerList.Contains(value))
                {
                    m_messageListChanged -= value;
                    m_messageListHandlerList.Remove(value);
                }
            }
        }
        private event EventHandler m_messageListChanged;

        private MessageListComparer messageListComparer = new MessageListComparer();

        /// <summary>
        /// Mirrors the handlers attached to m_messageListChanged so that the add and remove
        /// accessors can check for duplicates.
        /// </summary>
        private List<EventHandler> m_messageListHandlerList = new List<EventHandler>();

        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                // Assigning the current value again does nothing: the kernels are not touched and
                // no event is raised.
                if (enabled != value)
                {
                    enabled = value;
                    // Iterates Kernels without a null check, so it expects the dictionary to
                    // exist. The dictionary is created when a design-code service is assigned.
                    foreach (AValidationKernelBase kernel in Kernels.Values)
                        kernel.Enabled = enabled;

                    // Listeners are notified even though MessageList itself has not been replaced,
                    // so they can re-read it under the new enabled state.
                    fireMessageListChanged();
                }
            }
        }
        private bool enabled = true;

        public bool IsSuccess
        {
            get
            {
                // A null or empty list counts as success. Only a non-null message of type Error
                // makes the result false.
                if (this.MessageList != null)
                {
                    foreach (var msg in this.MessageList)
                    {
                        if (msg == null)
                            continue;

                        if (msg.Type == EValidationMessageType.Error)
                            return false;
                    }
                }

                return true;
            }
        }

        #region Common Member
        public IPosition Position
        {
            get
            {
                return GetValue<IPosition>(PositionProperty);
            }
            set
            {
                SetValue(PositionProperty, value);
            }
        }

        public IViewController ViewController
        {
            get
            {
                return GetValue<IViewController>(ViewControllerProperty);
            }
            set
            {
                SetValue(ViewControllerProperty, value);
            }
        }

        public IDesignCodeService DesignCodeService
        {
            get
            {
                return GetValue<IDesignCodeService>(DesignCodeServiceProperty);
            }
            set
            {
                SetValue(DesignCodeServiceProperty, value);
            }
        }

        public Dictionary<EDesignCode, AValidationKernelBase> Kernels
        {
            get
            {
                return GetValue<Dictionary<EDesignCode, AValidationKernelBase>>(KernelsProperty);
            }
            set
            {
                SetValue(KernelsProperty, value);
            }
        }

        public AValidationKernelBase ActiveKernel
        {
            get
            {
                return GetValue<AValidationKernelBase>(ActiveKernelProperty);
            }
            set
            {
                SetValue(ActiveKernelProperty, value);
            }
        }
        #endregion Common Member

        #endregion Properties

        #region Methods

        /// <summary>
        /// Detaches the service from the calculation service.
        /// </summary>
        public void Dispose()
        {
            IApplicationService applicationService = this.applicationService;
            // Depends on applicationService having been stored by
            // OnApplicationServiceLoadFinished; it undoes the attach made there.
            ICalculationService calculationService = applicationService.GetService<ICalculationService>();

            calculationService.detach(this);
        }

        /// <summary>
        /// Is called by the ViewController's Model changes
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.</param>
        public void ModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only two property names matter here. "IModel" swaps the tracked position, and
            // "Common.DesignCode" reselects the kernel. Every other name is ignored.
            switch (e.PropertyName)
            {
                case "IModel":
                    // The "as" cast yields null when the model is not an IPosition. That clears
                    // Position, and the position handler then detaches the active kernel.
                    this.Position = ViewController.Model as IPosition;

                    return;

                case "Common.DesignCode":
                    break;

                default:
                    return;
            }

            // Forwards to the PropertyChangedEventArgs overload, which switches ActiveKernel to
            // the kernel for the new design code.
            OnPropertyChanged(sender, e);
        }

        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            // Stored before anything else, because assigning DesignCodeService below builds
            // kernels that receive this field.
            this.applicationService = sender;
            // Setting ViewController attaches this view to the controller through the
            // dependency-property handler.
            ViewController = sender.GetService<IViewController>();
            IDesignCodeService appDesignCodeService = sender.GetService<IDesignCodeService>();
            if (appDesignCodeService != null)
            {
                // The design-code service is finished loading before it is assigned, so the
                // kernels are built from its fully loaded list of design codes.
                appDesignCodeService.OnApplicationServiceLoadFinished(sender);
            }
            DesignCodeService = sender.GetService<IDesignCodeService>();
            ICalculationService calculationService = sender.GetService<ICalculationService>();
            // Registers this object as an ICalculationClearedListener, so OnCleared is called when
            // calculation results are cleared.
            calculationService.attach(this);

        }

        #region PropertyChanged

        /// <summary>
        /// Event-Handler DPPropertyChanged
        /// DepencenyProperty PropertyValueChange
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs args)
        {
            try
            {
                if (args.Property == ViewControllerProperty)
                {
                    if (args.OldValue != null)
                    {
                        ((IViewController)args.OldValue).Detach(this);
                    }
                    if (args.NewValue != null)
                    {
                        ((IViewController)args.NewValue).Attach(this);
                    }
                }

                else if (args.Property == DesignCodeServiceProperty)
                {
                    // Switching to another design-code service discards every existing kernel and
                    // detaches the active one from its position first.
                    if (args.OldValue != null)
                    {
                        if (ActiveKernel != null)
                            ActiveKernel.Position = null;
                        ActiveKernel = null;
                        if (Kernels != null)
                            Kernels.Clear();
                    }

                    if (args.NewValue != null)
                    {

                        if (Kernels == null)
                            Kernels = new Dictionary<EDesignCode, AValidationKernelBase>();

                        // Builds one kernel per design code in the service. Dictionary.Add throws
                        // on a repeated ID, and the catch below logs the exception.
                        foreach (IDesignCode designCode in (IDesignCodeService)args.NewValue)
                            Kernels.Add(designCode.ID, createKernel(designCode.ID));

                        // When a position already exists, its design code selects the active
                        // kernel right away. A code with no entry throws KeyNotFoundException,
                        // which is also logged.
                        if (Position != null)
                            ActiveKernel = Kernels[Position.Common.DesignCode];
                    }
                }

                else if (args.Property == PositionProperty)
                {
                    if (args.OldValue != null)
                    {
                        IPosition oldPosition = (IPosition)args.OldValue;
                        // Unsubscribes from the old position, so its design-code changes no longer
                        // reselect the kernel.
                        oldPosition.PropertyChanged -= OnPropertyChanged;

                        // The kernel is detached only when the position is cleared. When it is
                        // replaced, the branch below hands the kernel the new position.
                        if (ActiveKernel != null && args.NewValue == null)
                            ActiveKernel.Position = null;
                    }
                    if (args.NewValue != null)
                    {
                        IPosition newPosition = (IPosition)args.NewValue;
                        newPosition.PropertyChanged += OnPropertyChanged;

                        // If no kernel exists for the new position's design code, the previous
                        // ActiveKernel stays in place.
                        if (Kernels != null)
                            if (newPosition != null && Kernels.ContainsKey(newPosition.Common.DesignCode))
                            {
                                ActiveKernel = Kernels[Position.Common.DesignCode];

                                ActiveKernel.Position = newPosition;
                            }

                    }
                }

                else if (args.Property == ActiveKernelProperty)
                {
                    // Moves the message subscription and the position from the old kernel to the
                    // new one, so only one kernel reports at a time.
                    if (args.OldValue != null)
                    {
                        AValidationKernelBase kernel = (AValidationKernelBase)args.OldValue;
                        kernel.MessageListChanged -= OnMessageListChanged;
                        kernel.Position = null;
                    }

                    if (args.NewValue != null)
                    {
                        AValidationKernelBase kernel = (AValidationKernelBase)args.NewValue;
                        kernel.MessageListChanged += OnMessageListChanged;
                        kernel.Position = Position;
                    }
                }

                else if (args.Property == MessageListProperty)
                {
                    // Replacing MessageList is the only path that raises MessageListChanged apart
                    // from Enabled. Code that edits the list in place must reassign it to notify
                    // listeners.
                    fireMessageListChanged();
                }

            }

            catch (Exception e)
            {
                // Logs the exception together with the data XML of the current position. This
                // again needs applicationService to be set.
                LogWriter.Write(ELogType.Error, e, applicationService.GetService<IDataElementService>().Root.GetDataXML(Position));
            }
        }

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.</param>
        protected void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            try
            {
                // Position changes other than the design code are ignored. An unknown design code
                // leaves the active kernel unchanged.
                if (string.Equals(args.PropertyName, "Common.DesignCode"))
                {
                    if (Kernels != null)
                        if (Position != null && Kernels.ContainsKey(Position.Common.DesignCode))
                            ActiveKernel = Kernels[Position.Common.DesignCode];
                }
            }

            catch (Exception e)
            {
                LogWriter.Write(ELogType.Error, e, applicationService.GetService<IDataElementService>().Root.GetDataXML(Position));
            }
        }
        #endregion PropertyChanged

        private void OnMessageListChanged(object sender, EventArgs e)
        {
            // Takes a sorted copy of the kernel's messages and assigns it as a new list, so the
            // MessageList handler fires. Calculation messages already in the list are not carried
            // over.
            List<IValidationMessage> temp = new List<IValidationMessage>(ActiveKernel.Messages.Values);
            temp.Sort(messageListComparer);
            MessageList = temp;
        }




        private void fireMessageListChanged()
        {
            if (m_messageListChanged != null)
                m_messageListChanged(this, EventArgs.Empty);
        }

        #region Methods
        /// <summary>
        /// Creates a new Kernel.
        /// </summary>
        /// <param name="designCode">The design code.</param>
        /// <returns>An instance of the AValidationKernelBase class</returns>
        private AValidationKernelBase createKernel(EDesignCode designCode)
        {
            // Maps each design code to a kernel class. ETAD, ETACN and ETAAUS share one kernel
            // type, and EOTA and EOTAAUS share another. Any other code returns null.
            switch (designCode)
            {
                case EDesignCode.DiBt:
                    return new VALDEZO.Validation.DiBt.ValidationKernel(applicationService);

                case EDesignCode.ICC:
                    return new VALDEZO.Validation.ICC.ValidationKernel(applicationService);

                case EDesignCode.ETAD:
                case EDesignCode.ETACN:
                case EDesignCode.ETAAUS:
                    return new VALDEZO.Validation.ETAD.ValidationKernel(applicationService);

                case EDesignCode.EOTA:
                case EDesignCode.EOTAAUS:
                    return new VALDEZO.Validation.EOTA.ValidationKernel(applicationService);
            }

            return null;
        }

        #endregion Methods

        public void AddCalculationMessage(IValidationMessage validationMessage)
        {
            // Recorded separately so that OnCleared can later remove exactly these messages from
            // the list.
            m_calculationMessageList.Add(validationMessage);
            // Copies the current list and assigns the copy, so the change raises
            // MessageListChanged. The copy requires MessageList to be non-null.
            List<IValidationMessage> temp = new List<IValidationMessage>(MessageList);
            temp.Add(validationMessage);
            MessageList = temp;
        }

        private IList<IValidationMessage> m_calculationMessageList = new List<IValidationMessage>();
        public void OnCleared(object sender, EventArgs e)
        {
            // Does nothing when no calculation message has been added, so kernel refresh is
            // skipped in that case.
            if (m_calculationMessageList.Count > 0)
            {
                foreach (IValidationMessage message in m_calculationMessageList)
                {
                    // Removes entries from the current list in place. This raises no change event
                    // by itself; Refresh then asks the active kernel to recompute its messages.
                    MessageList.Remove(message);
                }
                m_calculationMessageList.Clear();
                Refresh();
            }
        }

        public void Refresh()
        {
            // Does nothing when no kernel is active.
            ActiveKernel?.Refresh();
        }
        #endregion Methods


        class MessageListComparer : IComparer<IValidationMessage>
        {
            #region IComparer<IValidationMessage> Members

            public int Compare(IValidationMessage x, IValidationMessage y)
            {
                // The Type comparison is negated, so larger EValidationMessageType values come
                // first. Messages of equal type are ordered by ascending ID, so IDs 7 and 3 sort
                // as 3 then 7.
                int result = -x.Type.CompareTo(y.Type);

                if (result == 0)
                    result = x.ID.CompareTo(y.ID);

                return result;
            }

            #endregion IComparer<IValidationMessage> Members
        }
    }
}
