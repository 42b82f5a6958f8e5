/*
 * Turns the selected positions into table rows for the summary page. Each position gives a rail
 * row, a bolt row or both, depending on the chosen view, and all rows share one running number
 * sequence. Rows of positions with a usable status are also added to per-description totals. After
 * every position has been processed, those totals become the numbered summary rows.
 */
using FentaVan.WPF.Controls;
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace VALDEZO.PARTcommunity
{
  internal class PartsList : IPartsList
  {
    private List<IPosition> _positions;
    /// <summary>
    /// Running totals keyed by result description, so equal parts from different positions collapse
    /// into one summary row.
    /// </summary>
    private Dictionary<string, int> _summaryElements;

    public PartsList(List<IPosition> positions, EPartsListView view)
    {
      _positions = positions;
      this.PartsListSinglePositionElements = new List<IPartsListSinglePositionElement>();
      this.PartsListSummaryElements = new List<IPartsListSummaryElement>();
      _summaryElements = new Dictionary<string, int>();
      this.View = view;
      CreatePartsList();
    }

    public List<IPartsListSinglePositionElement> PartsListSinglePositionElements { get; private set; }

    public List<IPartsListSummaryElement> PartsListSummaryElements { get; private set; }

    public EPartsListView View { get; internal set; }

    private void CreatePartsList()
    {
      // Shared by rail and bolt rows, so a position that shows both gets two consecutive numbers.
      int partsListItemCount = 0;

      foreach (IPosition position in _positions)
      {
        int allPositionCount;
        // channel | screw | all
        if (this.View.Equals(EPartsListView.Rail) || this.View.Equals(EPartsListView.RailAndBolts))
        {
          // A rail row counts one element per position instance, so its total equals the position
          // count.
          allPositionCount = position.Common.Count;
          this.PartsListSinglePositionElements.Add(new PartsListSinglePositionElement(++partsListItemCount, position.Name, position.Common.Count, 1, position.Results.Rail, allPositionCount, position.Status));

          // Positions with errors or not yet calculated still show as rows but are left out of the summed
          // totals.
          if (position.Status != EPositionStatus.NotErrorFree && position.Status != EPositionStatus.None)
          {
            // Summary
            AddSummaryElement(position.Results.Rail, allPositionCount);
          }
        }

        // Positions without point loads get no bolt row, whatever the view.
        if (position.Loads.Pointloads.Count > 0)
        {
          if (this.View.Equals(EPartsListView.Bolts) || this.View.Equals(EPartsListView.RailAndBolts))
          {
            // Each instance carries one bolt per point load: 4 point loads on a position counted 3
            // times give a total of 12.
            allPositionCount = position.Loads.Pointloads.Count * position.Common.Count;
            this.PartsListSinglePositionElements.Add(new PartsListSinglePositionElement(++partsListItemCount, position.Name, position.Common.Count, position.Loads.Pointloads.Count, position.Results.Bolts, allPositionCount, position.Status));

            if (position.Status != EPositionStatus.NotErrorFree && position.Status != EPositionStatus.None)
            {
              // Summary
              AddSummaryElement(position.Results.Bolts, allPositionCount);
            }
          }
        }
      }

      // complete entries for PartsListSummaryElements
      partsListItemCount = 0;
      // Numbering restarts at 1 for the summary table.
      foreach (KeyValuePair<string, int> summaryElement in _summaryElements)
        this.PartsListSummaryElements.Add(new PartsListSummaryElement(++partsListItemCount, summaryElement.Key, summaryElement.Value));
    }

    private void AddSummaryElement(string element, int totalCount)
    {
      // The first occurrence of a description starts its total and later ones add to it; for
      // example, rail counts 3 and 5 under one description sum to 8.
      if (!_summaryElements.ContainsKey(element))
      {
        _summaryElements.Add(element, totalCount);
        return;
      }

      _summaryElements[element] += totalCount;
    }
  }

  internal class PartsListSinglePositionElement : IPartsListSinglePositionElement
  {
    /// <summary>
    /// All values are fixed at construction; the rows are rebuilt rather than edited when the view
    /// changes.
    /// </summary>
    public PartsListSinglePositionElement(int no, string position, int positionCount, int elementsCount, string description, int totalCount, EPositionStatus status)
    {
      No = no;
      Position = position;
      PositionCount = positionCount;
      ElementsCount = elementsCount;
      Description = description;
      TotalCount = totalCount;
      Status = status;

      // The export button opens the row's description through the factory and is enabled only
      // while the factory reports that element as available.
      this.ExportCommand = new DelegateCommand(p =>
      {
        CadenasFactory.Open(description);
      }, p => CadenasFactory.ElementAvailable(description));
    }

    public string Description { get; private set; }
    public int ElementsCount { get; private set; }
    public int No { get; private set; }
    public string Position { get; private set; }
    public int PositionCount { get; private set; }
    public int TotalCount { get; private set; }
    public EPositionStatus Status { get; private set; }
    public string Export_Description { get { return @"Export..."; } }
    public DelegateCommand ExportCommand { get; private set; }
  }

  internal class PartsListSummaryElement : IPartsListSummaryElement
  {
    public PartsListSummaryElement(int no, string description, int totalCount)
    {
      No = no;
      Description = description;
      TotalCount = totalCount;

      // Same export behaviour as the per-position rows, keyed on the summed description.
      this.ExportCommand = new DelegateCommand(p =>
      {
        CadenasFactory.Open(description);
      }, p => CadenasFactory.ElementAvailable(description));

    }

    public string Description { get; private set; }
    public int No { get; private set; }
    public int TotalCount { get; private set; }
    public string Export_Description { get { return @"Export..."; } }
    public DelegateCommand ExportCommand { get; private set; }
  }
}
