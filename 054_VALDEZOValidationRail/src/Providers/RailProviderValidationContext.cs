/*
 * Builds a private service container for one rail provider and fills it with the rail provider,
 * services copied from the application, a PositionProvider, a list of eight validations and, last,
 * a BackgroundValidationInvoker. Callers enumerate the context to read each validation's IsActive
 * and Message, and call Validate to hand the work to the invoker. Disposing detaches the invoker
 * from its PositionProvider and removes it, then disposes and removes the PositionProvider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using FentaVan.Extensions;
using VALDEZO.BusinessModel;
using VALDEZO.BusinessModel.Synchronisation;
using VALDEZO.Contracts;
using VALDEZO.Validation.Rail.Controllers;
using VALDEZO.Validation.Rail.Rules;
using VALDEZO.Validation.Rail.Validations;

namespace VALDEZO.Validation.Rail.Providers
{
  internal class RailProviderValidationContext : IValidationContext
	{
    private bool m_isDisposed;
    /// <summary>
    /// Every validation, its rule and the invoker are built with this container, so their service
    /// lookups resolve against it and not against the application container.
    /// </summary>
    private readonly IServiceContainer m_serviceContainer;
    private readonly IEnumerable<AbstractValidationRuleProvider> m_validations;

    internal RailProviderValidationContext(IRailProvider railProvider, IApplicationService serviceContainer) {
      serviceContainer.ThrowIfNull("serviceContainer");

      // A new container is created rather than using serviceContainer directly; the application
      // services the rules need are copied into it below.
      m_serviceContainer = new DefaultServiceContainerFactory().CreateContainer();
      m_serviceContainer.AddService(railProvider);

      // Dienste aus dem Application-Container herein übernehmen
      // ----------------------------
      m_serviceContainer.AddService(serviceContainer.GetService<IViewController>());
      m_serviceContainer.AddService(serviceContainer.GetService<IValueService>());
      m_serviceContainer.AddService(serviceContainer.GetService<IMeasurementService>());
      // Unlike the copied services, the PositionProvider is created here, and Dispose disposes it.
      m_serviceContainer.AddService(new PositionProvider(serviceContainer));

      // Safe Valdation.Rules
      // ----------------------------
      m_validations = new List<AbstractValidationRuleProvider>()
			{
        new AnchorStartDistanceValidation(m_serviceContainer),
        new AnchorIntermediateDistanceValidation(m_serviceContainer),
        new AnchorEndDistanceValidation(m_serviceContainer),

        new MinComponentThicknessValidation(m_serviceContainer),

        new SupportsBoltsValidation(m_serviceContainer),
        new RailPairMarginValidation(m_serviceContainer),

        new EdgeDistanceInLoadDirectionTopValidation(m_serviceContainer),
        new EdgeDistanceInLoadDirectionBottomValidation(m_serviceContainer)

      };
      // List order is the order callers see when enumerating; registering the list lets it be
      // resolved from the container.
      m_serviceContainer.AddService(m_validations);

      // Hintergrund-Job aktivieren
      // ----------------------------
      m_serviceContainer.AddService(new BackgroundValidationInvoker(m_serviceContainer));
    }

    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// After the first call, m_isDisposed turns later calls into no-ops; it is set even when
    /// disposing is false.
    /// </summary>
    protected virtual void Dispose(bool disposing) {
      if (!m_isDisposed) {
        if (disposing) {
          // Hintergrund-Job abkippen
          // ----------------------------
          var invoker = m_serviceContainer.GetService<BackgroundValidationInvoker>();
          if (invoker != null) {
            // The invoker is detached before the PositionProvider is disposed below, so it keeps
            // no reference to a disposed object.
            invoker.PositionProvider = null;
          }
          m_serviceContainer.RemoveService<BackgroundValidationInvoker>();

          // Positionsprovider zerlegen
          // ----------------------------
          var positionProvider = m_serviceContainer.GetService<PositionProvider>();
          positionProvider?.Dispose();
          m_serviceContainer.RemoveService<PositionProvider>();
        }
      }

      m_isDisposed = true;
    }

    IEnumerator IEnumerable.GetEnumerator() { return m_validations.GetEnumerator(); }

    /// <summary>
    /// IEnumerator&lt;T&gt; covariance lets the list's AbstractValidationRuleProvider items be
    /// returned as IValidation.
    /// </summary>
    public IEnumerator<IValidation> GetEnumerator() { return m_validations.GetEnumerator(); }

    /// <summary>
    /// Delegates to the invoker registered in the constructor; no rule runs directly here.
    /// </summary>
    public void Validate() {
      var invoker = m_serviceContainer.GetService<BackgroundValidationInvoker>();
      invoker.Validate();
    }
  }
}
