/*
 * Abstract base for validation kernels that check an IPosition and keep a dictionary of validation
 * messages keyed by message ID. Assigning Position subscribes the kernel to that position's
 * PropertyChanged, then runs every action from getAllCheckings and raises MessageListChanged. The
 * checks fill or clear Messages through Add and Remove, and a change of the plus service's
 * IsActive property reruns them through Refresh.
 */
using VALDEZO.Contracts;
using SellaVia;
using SellaVia.Measurement;
using SellaVia.Log;
using System.Collections.Generic;
using System.Windows;
using System;
using System.ComponentModel;
using FentaVan.Extensions;
using SellaVia.Data;

namespace VALDEZO.Validation
{
    internal abstract class AValidationKernelBase : AHTAObject
    {
        public static readonly DependencyProperty PositionProperty = Register<IPosition, AValidationKernelBase>(nameof(Position), default(IPosition), OnPropertyChanged);
        public static readonly DependencyProperty MessagesProperty = Register<Dictionary<EValidationMessageID, IValidationMessage>, AValidationKernelBase>(nameof(Messages), default(Dictionary<EValidationMessageID, IValidationMessage>), OnPropertyChanged);
        protected IApplicationService applicationService = null;
        public bool Enabled { get; set; } = true;

        public AValidationKernelBase(IApplicationService applicationService, EDesignCode id)
        {
            this.applicationService = applicationService;
            // The plus service is looked up once here, so the kernel subscribes only if that
            // service can be resolved at construction.
            if (PlusService != null)
                PlusService.PropertyChanged += OnPlusServiceChanged;
            this.DesignCode = id;
            // Each instance gets its own dictionary, because the registered default for Messages
            // is null.
            Messages = new Dictionary<EValidationMessageID, IValidationMessage>();
        }

        internal EDesignCode DesignCode { get; private set; }

        /// <summary>
        /// Counts message edits since the last notification; it resets only when MessageListChanged
        /// actually had subscribers.
        /// </summary>
        private int Changed { get; set; }

        public IPosition Position
        {
            get { return (IPosition)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        public Dictionary<EValidationMessageID, IValidationMessage> Messages
        {
            get { return (Dictionary<EValidationMessageID, IValidationMessage>)GetValue(MessagesProperty); }
            set { SetValue(MessagesProperty, value); }
        }

        protected IMeasurementService MeasurementService
        {
            get { return applicationService.GetService<IMeasurementService>(); }
        }

        protected IPlusService PlusService
        {
            get { return applicationService.GetService<IPlusService>(); }
        }

        /// <summary>
        /// The old position is unsubscribed before the new one is subscribed, so a replaced
        /// position no longer drives this kernel. Setting Position to null only unsubscribes: no
        /// checks run and Messages keeps its entries.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs args)
        {
            try
            {
                if (Object.ReferenceEquals(args.Property, PositionProperty))
                {
                    if (args.OldValue != null)
                        ((IPosition)args.OldValue).PropertyChanged -= OnPropertyChanged;

                    if (args.NewValue != null)
                    {
                        ((IPosition)args.NewValue).PropertyChanged += OnPropertyChanged;
                        OnPositionChanged();
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception from the subscription or the checks is logged at DEBUG level with
                // the position's data XML and not rethrown.
                LogWriter.Write(ELogType.DEBUG, exception, applicationService.GetService<IDataElementService>().Root.GetDataXML(Position));
            }
        }
        protected abstract void OnPropertyChanged(Object sender, PropertyChangedEventArgs args);

        /// <summary>
        /// Looks up the design code for id, returns it through designCode and reports whether it is
        /// enabled.
        /// </summary>
        protected bool checkKernelActiveState(EDesignCode id, out IDesignCode designCode)
        {
            var service = applicationService.GetService<IDesignCodeService>();
            designCode = service[id];
            return designCode.Enabled;
        }

        protected void Add(EValidationMessageType type, EValidationMessageID id, string messageString)
        {
            if(this.PlusService != null)
            {
                // For example, a Note added while the plus service reports Enabled is stored as a
                // Warning.
                if(this.PlusService.Enabled && type == EValidationMessageType.Note)
                {
                    type = EValidationMessageType.Warning;
                }
            }
            var message = new ValidationMessage(id, type, messageString);

            if (Messages.ContainsKey(id))
            {
                // If an equal message is already stored under this id, nothing is replaced and
                // Changed is not incremented.
                if (Equals(Messages[id], message))
                    return;
                Messages[id] = message;
                Changed++;
            }
            else
            {
                Messages.Add(id, message);
                Changed++;
            }
        }

        protected void Remove(EValidationMessageID id)
        {
            if (Messages.ContainsKey(id))
            {
                Messages.Remove(id);
                Changed++;
            }
        }
        protected abstract IEnumerable<Action> getAllCheckings();
        /// <summary>
        /// Runs the checks in the order getAllCheckings yields them. Changed is incremented even
        /// when no message changed, so listeners are notified after every run.
        /// </summary>
        protected void OnPositionChanged()
        {
            foreach (var action in getAllCheckings())
                action.Invoke();
            Changed++;
            fireMessageListChanged();
        }

        public event EventHandler MessageListChanged;
        protected void fireMessageListChanged()
        {
            // With no subscribers the event is skipped, and Changed keeps growing until a later
            // call finds a handler.
            if(this.MessageListChanged != null)
            {    
               this.MessageListChanged.Invoke(this, EventArgs.Empty);
               Changed = 0;
            }
        }
        
        public void Refresh()
        {
            OnPositionChanged();
        }

        protected virtual void OnPlusServiceChanged(Object sender, PropertyChangedEventArgs e)
        {
            // Only a change to IsActive triggers a rerun, and only while a position is set.
            if(string.Equals(e.PropertyName, "IsActive"))
            {
                if (this.Position != null)
                {
                    Refresh();
                }
            }
        }
    }
}
