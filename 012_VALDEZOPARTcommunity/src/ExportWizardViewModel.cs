/*
 * Drives a two-page wizard: first a tree page built from the caller's parameter, then a summary
 * page. Next and Back move a page index that stays inside the page list. Stepping past the last
 * page leaves the index where it is and raises Finished instead. Property-change notices tell the
 * bound buttons to refresh their captions and enabled state.
 */
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using FentaVan.WPF.Controls;
using SellaVia.Data;
using VALDEZO.Services;

namespace VALDEZO.PARTcommunity
{
  internal class ExportWizardViewModel : System.ComponentModel.INotifyPropertyChanged
  {
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    public event EventHandler Finished;
    private int index;
    /// <summary>
    /// Pages in display order; the index selects one of them, and ContentElement reads this list
    /// directly.
    /// </summary>
    private List<UIElement> contentElements = new List<UIElement>();
    protected bool m_isExcelExportVisible;

    public ExportWizardViewModel(object parameter)
    {
      this.contentElements.Add(new TreeViewPage(parameter));

      SummaryPage summaryPage = new SummaryPage();
      this.contentElements.Add(summaryPage);
    }

    private int Index
    {
      get
      {
        return this.index;
      }
      set
      {
        // Only indices of real pages are stored. With two pages, Next from page 1 passes 2, which
        // equals the count and raises Finished; Back from page 0 passes -1 and is ignored.
        if (value > -1 && value < this.contentElements.Count)
        {
          this.index = value;
          this.firePropertyChangedEvent("Next_Description");
          this.firePropertyChangedEvent("Back_IsEnabled");
        }
        else
          if (value == this.contentElements.Count)
          this.fireFinished();
      }
    }

    public string Title
    {
      get
      {
        return Resources.WizardResource.PARTcommunityExport;
      }
    }

    public string Next_Description
    {
      get
      {
        // Shows Finish on the last page, because the next Next ends the wizard rather than moving
        // on.
        if (this.index >= this.contentElements.Count - 1)
        {
          return Resources.WizardResource.Finish;
        }
        else
        {
          return Resources.WizardResource.Next;
        }
      }
    }

    public bool Next_IsEnabled
    {
      get
      {
        return this.index < this.contentElements.Count;
      }
    }

    public string Back_Description
    {
      get
      {
        return Resources.WizardResource.Back;
      }
    }

    public bool Back_IsEnabled
    {
      get
      {
        return this.index > 0;
      }
    }

    public string Cancel_Description
    {
      get
      {
        return Resources.WizardResource.Cancel;
      }
    }

    public UIElement ContentElement
    {
      get
      {
        return this.contentElements[this.index];
      }
    }

    public void Next()
    {
      this.Index++;
    }

    public void Back()
    {
      this.Index--;
    }

    protected void firePropertyChangedEvent(string propertyName)
    {
      if (this.PropertyChanged != null)
      {
        this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
      }
    }

    protected void fireFinished()
    {
      if (this.Finished != null)
      {
        this.Finished(this, EventArgs.Empty);
      }
    }
  }
}
