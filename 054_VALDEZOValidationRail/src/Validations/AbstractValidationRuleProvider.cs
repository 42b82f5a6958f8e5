/*
 * Base for each validation entry. It pairs a lazily created rule with the IsActive and Message
 * state that observers read. Subclasses supply only createRule; the rule is built on the first
 * read of Rule and reused afterwards.
 */
using System;
using System.ComponentModel;
using FentaVan.Extensions;
using VALDEZO.Contracts;
using VALDEZO.Validation.Rail.Rules;

namespace VALDEZO.Validation.Rail.Validations
{
  internal abstract class AbstractValidationRuleProvider : NotifyPropertyChanged, IValidation
	{
    private static readonly PropertyChangedEventArgs m_isActiveArgs = new PropertyChangedEventArgs(nameof(IsActive));
    private static readonly PropertyChangedEventArgs m_messageArgs = new PropertyChangedEventArgs(nameof(Message));

    private readonly Lazy<IRailProviderValidationRule> m_rule;
    private bool m_isActive;
    private IValidationMessage m_message;

    protected abstract IRailProviderValidationRule createRule(IServiceProvider serviceProvider);

    public AbstractValidationRuleProvider(IServiceProvider serviceProvider) {
      // The null check runs inside the factory, so a null serviceProvider throws only when Rule is
      // first read, not here.
      m_rule = new Lazy<IRailProviderValidationRule>(() => createRule(serviceProvider.ThrowIfNull("serviceProvider")));
    }

    public bool IsActive {
      get { return m_isActive; }

      internal set {
        // The setters raise PropertyChanged, with cached event args, only when the value changes.
        if (!Equals(m_isActive, value)) {
          m_isActive = value;
          firePropertyChanged(m_isActiveArgs);
        }
      }
    }
    public IValidationMessage Message {
      get { return m_message; }
      internal set {
        if (!Equals(m_message, value)) {
          m_message = value;
          firePropertyChanged(m_messageArgs);
        }
      }
    }
    internal IRailProviderValidationRule Rule {
      get { return m_rule.Value; }
    }
  }
}
