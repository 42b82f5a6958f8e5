/*
 * Base for the rail validation rules. It holds the service provider that concrete rules pull
 * services from and shares the ContainsRails check their Applies methods build on.
 */
using System;
using System.Linq;
using FentaVan.Extensions;
using VALDEZO.Contracts;

namespace VALDEZO.Validation.Rail.Rules
{
    public abstract class AbstractRailProviderValidationRule : IRailProviderValidationRule
    {
        #region Protected fields

        protected readonly IServiceProvider m_serviceProvider;

        #endregion Protected fields

        #region Ctor

        public AbstractRailProviderValidationRule(IServiceProvider serviceProvider)
        {
            // Fails at construction on a null service provider, so subclasses use
            // m_serviceProvider without null checks.
            m_serviceProvider = serviceProvider.ThrowIfNull(nameof(serviceProvider));
        }

        #endregion Ctor

        #region Public Methods

        public abstract bool Applies(IRailProvider provider, IPosition position);

        public abstract IValidationMessage Validate(IRailProvider provider, IPosition position);

        #endregion Public Methods

        #region Protected Methods

        protected bool ContainsRails(IRailProvider provider)
        {
            // False for a null provider, for null Rails or for an empty sequence. Count()
            // enumerates Rails fully.
            return provider != null && provider.Rails != null && provider.Rails.Count() != 0;
        }

        #endregion Protected Methods
    }
}
