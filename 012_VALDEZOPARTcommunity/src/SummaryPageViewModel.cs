/*
 * Backs the summary page. It supplies localized captions and column headers, and exposes the row
 * lists of the parts list held by the export service. Loading the page and changing the view combo
 * box both rebuild that parts list from the service's current positions. Both then notify the
 * bindings, so the tables reflect the last chosen view.
 */
using SellaVia.Data;
using VALDEZO.Contracts;
using VALDEZO.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace VALDEZO.PARTcommunity
{
  internal class SummaryPageViewModel : System.ComponentModel.INotifyPropertyChanged
  {
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    private PARTcommunityExportService _partsListService;

    public SummaryPageViewModel()
    {
      // The service is fetched through its interface and cast to this class, because the parts
      // list and position list read here are members of the concrete service.
      _partsListService = VALDEZO.Services.ApplicationServices.getService<IPARTcommunityExportService>() as PARTcommunityExportService;
    }

    public string View_Description
    {
      get
      {
        return Resources.SummaryResource.View + @":";
      }
    }

    /// <summary>
    /// Returns a new list on each read. Its order must match the view enum's values, because
    /// OnViewChanged casts the selected index straight to that enum.
    /// </summary>
    public List<string> Views
    {
      get
      {
        return new List<string>()
        {
          Resources.SummaryResource.ChannelScrews,
          Resources.SummaryResource.Channel,
          Resources.SummaryResource.Screws
        };
      }
    }

    public string Positions_Description
    {
      get
      {
        return Resources.SummaryResource.Positions;
      }
    }

    public string Summary_Description
    {
      get
      {
        return Resources.SummaryResource.Summary;
      }
    }

    public string Number_Header
    {
      get
      {
        return Resources.SummaryResource.No;
      }
    }

    public string Pos_Header
    {
      get
      {
        return Resources.SummaryResource.Position;
      }
    }

    public string PositionCount_Header
    {
      get
      {
        return VALDEZO.PARTcommunity.Resources.SummaryResource.PositionCount;
      }
    }

    public string ElementsCount_Header
    {
      get
      {
        return VALDEZO.PARTcommunity.Resources.SummaryResource.ElementsPerPosition;
      }
    }

    public string Description_Header
    {
      get
      {
        return Resources.SummaryResource.Description;
      }
    }

    public string TotalCount_Header
    {
      get
      {
        return Resources.SummaryResource.Total;
      }
    }

    public string Status_Header
    {
      get
      {
        return Resources.SummaryResource.Status;
      }
    }

    /// <summary>
    /// Reads the parts list stored on the service. That list exists only after RefreshPartsList has
    /// run, first from OnLoaded.
    /// </summary>
    public List<IPartsListSinglePositionElement> PartsListSinglePostions
    {
      get
      {
        return _partsListService.PartsListy.PartsListSinglePositionElements;
      }
    }

    public List<IPartsListSummaryElement> PartsListSummary
    {
      get
      {
        return _partsListService.PartsListy.PartsListSummaryElements;
      }
    }

    public string Export_Header
    {
      get
      {
        return @"Export";
      }
    }

    internal void OnLoaded(object sender, RoutedEventArgs e)
    {
      // The page starts with rails and bolts shown together.
      RefreshPartsList(EPartsListView.RailAndBolts);
    }

    internal void OnViewChanged(object sender, RoutedEventArgs e)
    {
      // Only a combo box sender is handled; other senders leave the list unchanged.
      if (sender.GetType().Equals(typeof(ComboBox)))
      {
        EPartsListView view = (EPartsListView)((ComboBox)sender).SelectedIndex;
        RefreshPartsList(view);
      }
    }

    private void RefreshPartsList(EPartsListView view)
    {
      // A fresh parts list is built each time, so positions checked or unchecked since the last
      // refresh are included.
      PartsList partsList = new PartsList(this._partsListService.Positions, view);
      this._partsListService.PartsListy = partsList;
      firePropertyChangedEvent(@"PartsListSinglePostions");
      firePropertyChangedEvent(@"PartsListSummary");
    }

    private void firePropertyChangedEvent(string propertyName)
    {
      if (this.PropertyChanged != null)
      {
        this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
      }
    }
  }
}
