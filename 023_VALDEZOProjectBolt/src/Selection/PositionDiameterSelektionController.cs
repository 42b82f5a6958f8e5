/*
 * Picks, from the bolts of the selected rail, the first bolt whose diameter in millimetres equals
 * the bolt diameter of the position being shown, and writes it into a SelectionProviderModel. It
 * recomputes when the rail selection callback supplies a new rail, when the rail's bolt list
 * reports a change, when the view controller's model changes to a position, and when the position
 * raises a change under the subscribed name. An empty or absent bolt list clears the selection;
 * with no position, the selection is left as it was.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using FentaVan.Extensions;
using VALDEZO.Contracts;
using SellaVia.Common;
using SellaVia.Measurement;

namespace VALDEZO.Project.Bolt.Selection
{

    /// <summary>
    /// The PositionDiameterSelektionController is used to connect a SelectionProviderModel
    /// with a ViewController and a Rail, so that the model selects the first bolt of the rail
    /// that matches the diameter of the bolt of the selected position.
    /// </summary>
    internal class PositionDiameterSelektionController : IWeakEventListener
    {
        private readonly SelectionProviderModel m_model;
        /// <summary>
        /// Weak reference, so this controller does not keep the view controller alive.
        /// </summary>
        private readonly WeakReference m_viewController;
        private IPosition m_position;
        private IEnumerable<IBolt> m_bolts;

        public PositionDiameterSelektionController(SelectionProviderModel model, IRailSelection railSelection, VALDEZO.Contracts.IViewController viewController)
        {
            m_model = model.ThrowIfNull(nameof(model));
            // Each rail selection calls setRail, which replaces Bolts with that rail's bolts.
            railSelection.ThrowIfNull(nameof(railSelection)).RegisterSelectionCallback(setRail);
            m_viewController = new WeakReference(viewController.ThrowIfNull(nameof(viewController)));
            // The model is not read here, so Position stays null until the first IModel
            // notification.
            PropertyChangedEventManager.AddListener(viewController, this, "IModel");
        }

        public IEnumerable<IBolt> Bolts
        {
            get => m_bolts;
            set
            {
                if (m_bolts != value)
                {
                    // Checks the runtime type, so a bolt list typed as IEnumerable still has its
                    // changes tracked when it is observable.
                    if (m_bolts != null && typeof(INotifyCollectionChanged).IsAssignableFrom(m_bolts.GetType()))
                    {
                        CollectionChangedEventManager.RemoveListener((INotifyCollectionChanged)m_bolts, this);
                    }

                    m_bolts = value;

                    if (m_bolts != null && typeof(INotifyCollectionChanged).IsAssignableFrom(m_bolts.GetType()))
                    {
                        CollectionChangedEventManager.AddListener((INotifyCollectionChanged)m_bolts, this);
                    }

                    // Selects from the new value, so clearing the rail also clears the model's
                    // selection.
                    selectItem(value);
                }
            }
        }

        public IPosition Position
        {
            get => m_position;
            set
            {
                if (m_position != value)
                {
                    // The position is watched whether or not there is a bolt list yet.
                    if (m_position != null)
                    {
                        PropertyChangedEventManager.RemoveListener(m_position, this,"Bolt.Diameter");
                    }

                    m_position = value;

                    if (m_position != null)
                    {
                        PropertyChangedEventManager.AddListener(m_position, this,"Bolt.Diameter");
                    }

                    // Selects again from the current bolts so that the new position's diameter
                    // takes effect.
                    selectItem(Bolts);
                }
            }
        }

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (typeof(CollectionChangedEventManager).IsAssignableFrom(managerType))
            {
                // The sender is the observed bolt list, and it is passed on instead of reading
                // Bolts.
                selectItem((IEnumerable<IBolt>)sender);
                return true;
            }
            else if (typeof(PropertyChangedEventManager).IsAssignableFrom(managerType))
            {
                Type senderType = sender == null ? typeof(object) : sender.GetType();
                if (typeof(VALDEZO.Contracts.IViewController).IsAssignableFrom(senderType))
                {
                    IModel model = ((VALDEZO.Contracts.IViewController)sender).Model;
                    // A model that is not a position leaves Position unchanged, so the previous
                    // position stays in use.
                    if (model != null && typeof(IPosition).IsAssignableFrom(model.GetType()))
                    {
                        Position = (IPosition)model;
                    }

                    return true;
                }
                else if (typeof(IPosition).IsAssignableFrom(senderType))
                {
                    selectItem(Bolts);
                    return true;
                }
            }

            return false;
        }

        private void setRail(IRail rail)
        {
            if (rail == null)
            {
                Bolts = null;
            }
            else
            {
                Bolts = rail.Bolts;
            }
        }

        private void selectItem(IEnumerable<IBolt> bolts)
        {
            if (bolts == null || bolts.Count() == 0)
            {
                m_model.SelectedItem = null;
            }
            else
            {
                // When there are bolts but no position, the model keeps its previous selection.
                if (m_position != null)
                {
                    IEnumerable<IBolt> sameDiameterBolts =
                        bolts.Where(bolt => Equals(bolt.Geometry.Diameter.get_Value(Linear.mm), m_position.Bolt.Diameter[Linear.mm]));
                    m_model.SelectedItem = sameDiameterBolts.FirstOrDefault();
                }
            }
        }
    }
}
