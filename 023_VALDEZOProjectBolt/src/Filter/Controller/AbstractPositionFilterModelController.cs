/*
 * Keeps a filter model in step with whichever position a PositionProvider currently exposes. The
 * constructor listens weakly for the provider's Position changes and then assigns Position, which
 * subscribes to that position and asks for a full refresh. After that, a provider change swaps the
 * watched position, and each change on the position is passed with its property name to
 * synchFilterModel, which subclasses implement to copy values into m_model.
 */
using System;
using System.ComponentModel;
using System.Windows;

using FentaVan.Extensions;

using VALDEZO.Contracts;
using VALDEZO.Project.Bolt.Filter.Model;
using VALDEZO.Project.Bolt.Providers;

namespace VALDEZO.Project.Bolt.Filter.Controller
{
    /// <summary>
    /// 抽象的區域過濾器模型控制器。
    /// </summary>
    /// <typeparam name="T"><see cref="Model.AbstractFilterModel"/> 的衍生類別。</typeparam>
    /// <seealso cref="System.Windows.IWeakEventListener" />
    internal abstract class AbstractPositionFilterModelController<T> : IWeakEventListener
        where T : AbstractFilterModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractPositionFilterModelController{T}"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="positionProvider">The position provider.</param>
        /// <exception cref="System.ArgumentNullException">
        /// </exception>
        public AbstractPositionFilterModelController(T model, PositionProvider positionProvider)
        {
            m_model = model.ThrowIfNull(nameof(model));
            m_positionProvider = positionProvider.ThrowIfNull(nameof(positionProvider));

            // The weak subscription lets the provider notify this controller without keeping it
            // alive.
            PropertyChangedEventManager.AddListener(positionProvider, this, nameof(VALDEZO.Project.Bolt.Providers.PositionProvider.Position));
            Position = positionProvider.Position;
        }

        private readonly PositionProvider m_positionProvider = default;
        private IPosition m_position = default;
        protected readonly T m_model;

        private IPosition Position
        {
            get => m_position;
            set
            {
                // Reassigning the same instance does nothing, so no duplicate listener is added
                // and no extra refresh runs.
                if (!object.ReferenceEquals(m_position, value))
                {
                    if (!(m_position is null))
                    {
                        // The empty name subscribes to every property of the position, so the same
                        // name is needed to remove that listener.
                        PropertyChangedEventManager.RemoveListener(m_position, this, string.Empty);
                    }

                    m_position = value;

                    if (!(m_position is null))
                    {
                        PropertyChangedEventManager.AddListener(m_position, this, string.Empty);
                    }

                    // The empty name asks the subclass for a full copy, and value is null here
                    // when the provider clears its position.
                    synchFilterModel(value, new PropertyChangedEventArgs(string.Empty));
                }
            }
        }

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (typeof(PropertyChangedEventManager).IsAssignableFrom(managerType))
            {
                var senderType = sender is null ? typeof(object) : sender.GetType();

                // Provider events are handled by re-reading its Position, which runs the setter
                // above.
                if (typeof(PositionProvider).IsAssignableFrom(senderType))
                {
                    Position = m_positionProvider.Position;
                    return true;
                }
                else if (typeof(IPosition).IsAssignableFrom(senderType))
                {
                    // The cast holds because only PropertyChangedEventManager deliveries reach
                    // this branch.
                    var args = (PropertyChangedEventArgs)e;
                    synchFilterModel(Position, args);
                    return true;
                }
            }

            return false;
        }

        protected abstract void synchFilterModel(IPosition position, PropertyChangedEventArgs args);
    }
}
