namespace VALDEZO.Project
{
    using System;
    using System.Collections.Generic;

    using FentaVan.Extensions;

    using VALDEZO.Contracts;
    using VALDEZO.Services;

    /// <summary>
    ///     Represents a rail.
    /// </summary>
    public class Rail : IRail
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="Rail" /> class.
        /// </summary>
        /// <param name="nameProvider"> The name provider. </param>
        /// <param name="profile"> The profile. </param>
        /// <param name="railType"> The rail type. </param>
        /// <exception cref="ArgumentNullException">
        ///     <paramref name="nameProvider" />
        ///     or
        ///     <paramref name="profile" />
        ///     is
        ///     <see langword="null" />
        /// </exception>
        public Rail(DefaultRailNameProvider nameProvider, IRailProfile profile, ERailType railType)
        {
            // Both dependencies are checked before any field is set, so a null argument throws
            // before a half-built rail exists.
            NameProvider = nameProvider.ThrowIfNull(nameof(nameProvider));
            this.Profile = profile.ThrowIfNull(nameof(profile));
            this.RailType = railType;
            // Anchors and occupancy rates start as empty lists, while proof and bolts start as
            // null until assigned.
            this.Anchors = new List<IAnchor>();
            this.Proof = null;
            this.Bolts = null;

            this.OccupancyRate = new List<IRailOccupancyRate>();
        }

        /// <summary>
        ///     Gets the name of the <see cref="Rail" />.
        /// </summary>
        public string Name
        {
            // The name is read through the provider each time, so replacing NameProvider changes
            // the name; a null provider makes this getter throw.
            get { return NameProvider.Name; }
        }

        /// <summary>
        ///     Gets the <see cref="Rail" /> <see cref="AProfile" />.
        /// </summary>
        public IRailProfile Profile { get; private set; }

        /// <summary>
        ///     Gets the rail type.
        /// </summary>
        public ERailType RailType { get; internal set; }

        /// <summary>
        /// No value is set in the constructor, so this stays null until assigned.
        /// </summary>
        public IRailProperties Properties { get; set; }

        /// <summary>
        ///     Gets or sets the anchor points
        /// </summary>
        public IList<IAnchor> Anchors { get; set; }

        /// <summary>
        ///     Gets or sets the proof, may be <see langword="null" />
        /// </summary>
        public IRailProof Proof { get; set; } = null;

        /// <summary>
        ///     Gets or sets the bolts, may be <see langword="null" />
        /// </summary>
        public IList<IBolt> Bolts { get; set; } = null;


        /// <summary>
        ///     Gets the occupancy rates
        /// </summary>
        public IList<IRailOccupancyRate> OccupancyRate { get; private set; } = null;

        /// <summary>
        /// Publicly settable, so the non-null check in the constructor does not hold after
        /// construction.
        /// </summary>
        public DefaultRailNameProvider NameProvider { get; set; }

        protected AnchorAdjuster m_anchorAdjuster;
    }
}
