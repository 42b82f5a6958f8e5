/*
 * Sets an EntryHeader's icon from the state of a validation context. It listens weakly to IsActive
 * and Message on each validation in the context. The icon is recomputed on any such change and
 * whenever the context itself is replaced.
 */
using FentaVan.Extensions;
using VALDEZO.Contracts;
using System;
using System.Linq;
using System.Windows;
using static VALDEZO.Contracts.IValidation;

namespace VALDEZO.Project.Rail.Selection.ViewModel.Entry
{
  internal sealed class EntryHeaderIconController: IWeakEventListener
  {
    private readonly EntryHeader m_header;
    private IValidationContext m_validationContext;

    public EntryHeaderIconController(EntryHeader header)
    {
      m_header = header.ThrowIfNull(nameof(header));
    }

    public IValidationContext ValidationContext
    {
      get => m_validationContext;
      set
      {
        if (!ReferenceEquals(m_validationContext, value))
        {
          if (!ReferenceEquals(m_validationContext, null))
          {
            // Listeners are removed from the old context's validations first, so those validations
            // stop refreshing this header.
            m_validationContext.ToList().ForEach(validation =>
            {
              System.ComponentModel.PropertyChangedEventManager.RemoveListener(validation, this, nameof(IValidation.IsActive));
              System.ComponentModel.PropertyChangedEventManager.RemoveListener(validation, this, nameof(IValidation.Message));
            });
          }

          m_validationContext = value;

          if (!(m_validationContext is null))
          {
            // Only the validations present at assignment are watched, because ToList takes a
            // snapshot.
            m_validationContext.ToList().ForEach(validation =>
            {
              System.ComponentModel.PropertyChangedEventManager.AddListener(validation, this, nameof(IValidation.IsActive));
              System.ComponentModel.PropertyChangedEventManager.AddListener(validation, this, nameof(IValidation.Message));
            });
          }

          refreshIcon();
        }
      }
    }

    bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
    {
      // The event is not inspected; every notification leads to a full recomputation.
      refreshIcon();
      return true;
    }

    private void refreshIcon()
    {
      if (!(m_validationContext is null))
      {
        // Severity picks the icon, highest first: an active error gives the error image, otherwise
        // a warning gives the alert image, otherwise a note gives the note image. Inactive
        // validations and null Messages are ignored. Example: one active warning plus one inactive
        // error yields the alert image.
        var list = m_validationContext.Where(v => v.IsActive);
        if(list.Where(a => a.Message?.Type== EValidationMessageType.Error).Count() > 0)
        {
          m_header.IconSource = @"pack://application:,,,/VALDEZO.Windows.Commands;component/Images/Validation/error.png";
          return;
        }
        if (list.Where(a => a.Message?.Type == EValidationMessageType.Warning).Count() > 0)
        {
          m_header.IconSource = @"pack://application:,,,/VALDEZO.Windows.Commands;component/Images/Validation/alert.png";
          return;
        }
        if (list.Where(a => a.Message?.Type == EValidationMessageType.Note).Count() > 0)
        {
          m_header.IconSource = @"pack://application:,,,/VALDEZO.Windows.Commands;component/Images/Validation/note.png";
          return;
        }
      }
      // This is reached with no context, or with no active error, warning or note, and it shows
      // the check image.
      m_header.IconSource = @"pack://application:,,,/VALDEZO.Windows.Commands;component/Images/Validation/check.png";
    }
  }
}
