/*
 * Builds the bracket input panel. It creates the manage, geometry, loads, seismic and
 * stand-off-fixing child view models and wires them through one LocalizationBindingManager. That
 * manager connects them to the position model, the measurement service and the focus service,
 * which are all assigned after construction. The bracket chosen in the selector drives what the
 * distance, geometry, load and type editors show. A nested behaviour keeps that selection in step
 * with the bracket collection. A culture-change controller passes the UI culture on to the same
 * manager, so every text, unit and link below shares this single binding state.
 */
using FentaVan.Bindings.Managers;
using FentaVan.Extensions;
using FentaVan.Formula;
using FentaVan.Windows.ViewModels;
using SellaVia.Data.WPF;
using SellaVia.Measurement;
using SellaVia.WPF.Controlls;
using VALDEZO.BusinessModel;
using VALDEZO.BusinessModel.Synchronisation;
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.ViewModel.Resources;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace VALDEZO.ViewModel.Input
{
  public class BracketViewModel : AbstractControlViewModel
  {
    /// <summary>
    /// Specific fixtures offered per common bracket type: a TOS common type offers both TOS
    /// fixtures, FOS offers only FOS. GetSpecificBracketTypes returns these arrays directly.
    /// </summary>
    private readonly EFixture[] m_tosFixtures = new EFixture[] { EFixture.TOS_Top, EFixture.TOS_Bottom };
    private readonly EFixture[] m_fosFixtures = new EFixture[] { EFixture.FOS, };

    /// <summary>
    /// Holds every culture, one-way and two-way binding the constructor adds, and the culture they
    /// are evaluated in.
    /// </summary>
    private readonly LocalizationBindingManager m_bindings;
    private readonly CultureChangeController m_cultureChangeController;
    /// <summary>
    /// Fed with the selector's items and tied two-way to the selector's SelectedItem, so it can
    /// move the selection when the item list changes.
    /// </summary>
    private readonly SelectFirstAfterAddBehavior<BracketComboBoxItem> m_bracketBehavior;

    /// <summary>
    /// PositionProvider, MeasurementService and FocusService are set after construction, so every
    /// part reaches them through bindings that follow their change.
    /// </summary>
    public BracketViewModel()
    {
      m_bindings = new LocalizationBindingManager();
      m_bracketBehavior = new SelectFirstAfterAddBehavior<BracketComboBoxItem>();

      // The child view models are created before any binding is added, because every binding path
      // below starts at one of them.
      Manage = new BracketManageViewModel();
      Geometry = new BracketGeometryViewModel();
      Loads = new BracketLoadsViewModel();
      Seismic = new SeismicIccViewModel();
      StandOffFixing = new StandOffFixingViewModel();

      // Texts follow the UI culture; UpdateCulture hands a culture change on to these bindings.
      m_bindings.AddCultureBinding(() => Header, () => BracketResource.Bracket);
      m_bindings.AddCultureBinding(() => Loads.Header, GetLoadsHeader);
      m_bindings.AddCultureBinding(() => Manage.ButtonDescription, () => BracketResource.Bracket);
      m_bindings.AddCultureBinding(() => Manage.CurrentBracketDescription, () => BracketResource.CurrentBracket);
      m_bindings.AddCultureBinding(() => Manage.BracketType.Header.Description, () => BracketResource.TypeOfBracket);
      m_bindings.AddCultureBinding(() => Manage.Distance.Header.Description, () => BracketResource.Distance);
      m_bindings.AddCultureBinding(() => Geometry.Header, () => BracketResource.Geometry);
      m_bindings.AddCultureBinding(() => StandOffFixing.IsStandOffFixing.Content, () => BoltResource.ShearloadWithLevelArm);
      m_bindings.AddCultureBinding(() => StandOffFixing.LeverArm.Header.Description, () => BoltResource.LeverArm);
      m_bindings.AddCultureBinding(() => StandOffFixing.DegreeOfRestraint.Header.Description, () => BoltResource.DegreeOfRestraint);

      // The position's brackets fill the selector. The behaviour selects the last bracket of a new
      // list and each bracket added later; a selection made by the user goes back to it.
      m_bindings.AddOneWay(() => PositionProvider.Model.Brackets, () => Manage.BracketCollection);
      // Each bracket model in the collection becomes one combo box item, and the selector shows
      // that converted list.
      m_bindings.AddOneWay(() => Manage.BracketCollection, () => Manage.BracketSelector.Items,
        c => (IEnumerable<BracketComboBoxItem>)Manage.ConvertBracketCollectionToBracketViewModelCollection(c));
      // The items reach the behaviour only as INotifyCollectionChanged. If the list does not
      // implement it, the cast gives null and the behaviour stops listening.
      m_bindings.AddOneWay(() => Manage.BracketSelector.Items, () => m_bracketBehavior.Source, items => items as INotifyCollectionChanged);
      m_bindings.AddTwoWay(() => m_bracketBehavior.Bracket, () => Manage.BracketSelector.SelectedItem);

      // The selected bracket is the one whose distance, geometry and load are edited.
      m_bindings.AddOneWay(() => Manage.BracketSelector.SelectedItem.Model.Distance, () => Manage.Distance.Content.Model);
      m_bindings.AddOneWay(() => Manage.BracketSelector.SelectedItem.Model.Geometry, () => Geometry.Geometry);
      // The loads editor takes a sequence of loads, so the selected bracket's single load is
      // wrapped in a one-element array.
      m_bindings.AddOneWay(() => Manage.BracketSelector.SelectedItem.Model.Load, () => Loads.Content.LoadsSource, load => new[] { load });

      // A new bracket takes the common bracket type, as the ribbon's first one does; the specific
      // types of the common type are offered for the selected bracket.
      m_bindings.AddOneWay(() => PositionProvider.Model.Common.BracketType, () => Manage.NewBracketType);
      // The common type also limits the type list. With TOS it offers TOS_Top and TOS_Bottom, with
      // FOS only FOS, and with None nothing.
      m_bindings.AddOneWay(() => PositionProvider.Model.Common.BracketType, () => Manage.BracketType.Content.Items, GetSpecificBracketTypes);
      m_bindings.AddTwoWay(() => Manage.BracketSelector.SelectedItem.Model.Type, () => Manage.BracketType.Content.SelectedItem);
      // Enabled and visible use the same rule. Both are recomputed whenever the selected item
      // changes.
      m_bindings.AddOneWay(() => Manage.BracketSelector.SelectedItem, () => Manage.BracketType.IsEnabled, CanEditBracketType);
      m_bindings.AddOneWay(() => Manage.BracketSelector.SelectedItem, () => Manage.BracketType.IsVisible, CanShowBracketType);

      // The seismic option and the Icc loads header belong to the Icc design code.
      m_bindings.AddOneWay(() => PositionProvider.Model.Common.DesignCode, () => Loads.Header, c => GetLoadsHeader(), LoadResource.LoadsHeader);
      // Only ICC shows the seismic option.
      m_bindings.AddOneWay(() => PositionProvider.Model.Common.DesignCode, () => Seismic.IsVisible, c => c == EDesignCode.ICC, false);
      // The Fx load input is disabled for ETAD, ICC and EOTAAUS, and left enabled for every other
      // design code.
      m_bindings.AddOneWay(() => PositionProvider.Model.Common.DesignCode, () => Loads.Content.DisableFx, c => c == EDesignCode.ETAD || c == EDesignCode.ICC || c == EDesignCode.EOTAAUS, false);
      // Two-way, so ticking the seismic choice writes straight into the position's ICC design code
      // options.
      m_bindings.AddTwoWay(() => PositionProvider.Model.DesignCodeOptions.Icc.IsSeismicDesign, () => Seismic.IsSeismic);
      m_bindings.AddOneWay(() => PositionProvider.Model, () => StandOffFixing.Position);

      // Units and number formats come from the measurement service.
      m_bindings.AddOneWay(() => MeasurementService.MainLinearUnit, () => Manage.Distance.Unit);
      // The number format is derived from the same unit by FormatDistance, so the format follows
      // any unit switch.
      m_bindings.AddOneWay(() => MeasurementService.MainLinearUnit, () => Manage.Distance.Content.NumberFormat, FormatDistance);
      m_bindings.AddOneWay(() => MeasurementService.MainLinearUnit, () => Geometry.LinearUnit);
      m_bindings.AddOneWay(() => MeasurementService.MainLinearUnit, () => Geometry.LinearFormat, FormatLinear);
      m_bindings.AddOneWay(() => MeasurementService.BoltLinearUnit, () => StandOffFixing.LeverArm.Unit);
      m_bindings.AddOneWay(() => MeasurementService.BoltLinearUnit, () => StandOffFixing.LeverArm.Content.NumberFormat, FormatLength);
      m_bindings.AddOneWay(() => MeasurementService.MainPointloadUnit, () => Loads.Content.PointLoadUnit);
      m_bindings.AddOneWay(() => MeasurementService.MainPointloadUnit, () => Loads.Content.PointLoadFormat, FormatPointload);
      m_bindings.AddOneWay(() => MeasurementService.MainPointMomentUnit, () => Loads.Content.PointMomentUnit);
      m_bindings.AddOneWay(() => MeasurementService.MainPointMomentUnit, () => Loads.Content.PointMomentFormat, FormatPointMoment);

      // Each child's focus command provider gets the same focus service instance.
      m_bindings.AddOneWay(() => FocusService, () => Manage.FocusCommandProvider.FocusService);
      m_bindings.AddOneWay(() => FocusService, () => Geometry.FocusCommandProvider.FocusService);
      m_bindings.AddOneWay(() => FocusService, () => Loads.Content.FocusCommandProvider.FocusService);

      // Started last, so a culture change only reaches parts that are already built.
      m_cultureChangeController = new CultureChangeController(UpdateCulture);
      m_cultureChangeController.Start();
    }

    private string m_header;
    /// <summary>
    /// Built once per class and reused on every change notification. The setter fires only when the
    /// text actually differs.
    /// </summary>
    private static readonly PropertyChangedEventArgs m_headerArgs = EventExtensions.CreatePropertyChangedArgs<BracketViewModel>(o => o.Header);
    public string Header
    {
      get => m_header; 
      set
      {
        if (!string.Equals(m_header, value))
        {
          m_header = value;
          firePropertyChangedEvent(m_headerArgs);
        }
      }
    }

    private IMeasurementService m_measurementService;
    private static readonly PropertyChangedEventArgs m_measurementServiceArgs = EventExtensions.CreatePropertyChangedArgs<BracketViewModel>(o => o.MeasurementService);
    public IMeasurementService MeasurementService
    {
      get => m_measurementService; 
      set
      {
        if (m_measurementService != value)
        {
          m_measurementService = value;
          firePropertyChangedEvent(m_measurementServiceArgs);
        }
      }
    }

    private BracketManageViewModel m_manage;
    private static readonly PropertyChangedEventArgs m_manageArgs = EventExtensions.CreatePropertyChangedArgs<BracketViewModel>(o => o.Manage);
    public BracketManageViewModel Manage
    {
      get => m_manage; 
      set
      {
        if (m_manage != value)
        {
          m_manage = value;
          firePropertyChangedEvent(m_manageArgs);
        }
      }
    }

    private BracketGeometryViewModel m_geometry;
    private static readonly PropertyChangedEventArgs m_geometryArgs = EventExtensions.CreatePropertyChangedArgs<BracketViewModel>(o => o.Geometry);
    public BracketGeometryViewModel Geometry
    {
      get => m_geometry; 
      set
      {
        if (m_geometry != value)
        {
          m_geometry = value;
          firePropertyChangedEvent(m_geometryArgs);
        }
      }
    }

    private SeismicIccViewModel m_seismic;
    private static readonly PropertyChangedEventArgs m_seismicArgs = EventExtensions.CreatePropertyChangedArgs<BracketViewModel>(o => o.Seismic);
    public SeismicIccViewModel Seismic 
    {
      get => m_seismic;
      set 
      {
        if (m_seismic != value)
        {
          m_seismic = value;
          firePropertyChangedEvent(m_seismicArgs);
        }
      }
    }

    private BracketLoadsViewModel m_loads;
    private static readonly PropertyChangedEventArgs m_loadsArgs = EventExtensions.CreatePropertyChangedArgs<BracketViewModel>(o => o.Loads);
    public BracketLoadsViewModel Loads
    {
      get => m_loads; 
      set
      {
        if (m_loads != value)
        {
          m_loads = value;
          firePropertyChangedEvent(m_loadsArgs);
        }
      }
    }

    private StandOffFixingViewModel m_standOffFixing;
    private static readonly PropertyChangedEventArgs m_standOffFixingArgs = EventExtensions.CreatePropertyChangedArgs<BracketViewModel>(o => o.StandOffFixing);
    public StandOffFixingViewModel  StandOffFixing
    {
      get => m_standOffFixing; 
      set
      {
        if (m_standOffFixing != value)
        {
          m_standOffFixing = value;
          firePropertyChangedEvent(m_standOffFixingArgs);
        }
      }
    }

    private PositionProvider m_positionProvider;
    private static readonly PropertyChangedEventArgs m_positionProviderArgs = EventExtensions.CreatePropertyChangedArgs<BracketViewModel>(o => o.PositionProvider);
    /// <summary>
    /// Most bindings above start at this property. Replacing the provider moves them all to the new
    /// position's model.
    /// </summary>
    public PositionProvider PositionProvider
    {
      get => m_positionProvider;
      set
      {
        if (m_positionProvider != value)
        {
          m_positionProvider = value;
          firePropertyChangedEvent(m_positionProviderArgs);
        }
      }
    }

    private IFocusService m_focusService;
    private static readonly PropertyChangedEventArgs m_focusServiceArgs = EventExtensions.CreatePropertyChangedArgs<BracketViewModel>(o => o.FocusService);
    public IFocusService FocusService
    {
      get => m_focusService;
      set
      {
        if (m_focusService != value)
        {
          m_focusService = value;
          firePropertyChangedEvent(m_focusServiceArgs);
        }
      }
    }

    /// <summary>
    /// Maps a common bracket type to the specific fixtures that can be chosen for it. TOS_Top,
    /// TOS_Bottom and TOS all yield the same two-element TOS array, FOS yields a one-element array,
    /// and None yields an empty sequence.
    /// </summary>
    private IEnumerable<EFixture> GetSpecificBracketTypes(EFixture bracketTypeCommon)
    {
      switch (bracketTypeCommon)
      {
        case EFixture.None:
        {
          return Enumerable.Empty<EFixture>();
        }
        case EFixture.FOS:
        {
          return m_fosFixtures;
        }
        case EFixture.TOS_Top:
        case EFixture.TOS_Bottom:
        case EFixture.TOS:
        {
          return m_tosFixtures;
        }
      }
      // Any value not covered above ends here with an ArgumentException.
      throw new ArgumentException("Unbekannter Enumwert");
    }
     private void UpdateCulture()
    {
      // Hands the thread's current UI culture to the binding manager, which owns the culture
      // bindings added in the constructor.
      m_bindings.CurrentCulture = Thread.CurrentThread.CurrentUICulture;
    }
     /// <summary>
     /// Signed vertical offset taken from the selected bracket's geometry height in SI units. With
     /// a height of 0.2, TOS_Top gives 0.2, TOS_Bottom gives -0.2, and any other type gives 0.0. A
     /// selected item is required, or the property chain throws a NullReferenceException.
     /// </summary>
     private double GetLoadOffset(EFixture type)
    {
      switch (type)
      {
        case EFixture.TOS_Top:
          {
            return Manage.BracketSelector.SelectedItem.Model.Geometry.Height.ValueSI;
          }
        case EFixture.TOS_Bottom:
          {
            return -Manage.BracketSelector.SelectedItem.Model.Geometry.Height.ValueSI;
          }
        default:
          {
            return 0.0;
          }
      }
    }
     /// <summary>
     /// Same rule and results as GetLoadOffset.
     /// </summary>
     private double GetLoadPointOffset(EFixture type)
    {
      switch (type)
      {
        case EFixture.TOS_Top:
          {
            return Manage.BracketSelector.SelectedItem.Model.Geometry.Height.ValueSI;
          }
        case EFixture.TOS_Bottom:
          {
            return -Manage.BracketSelector.SelectedItem.Model.Geometry.Height.ValueSI;
          }
        default:
          {
            return 0.0;
          }
      }
    }
     /// <summary>
     /// Needs a non-null item, and the current common bracket type must map to more than one
     /// specific fixture.
     /// </summary>
     private bool CanEditBracketType(BracketComboBoxItem i)
    {
      return i != null && 1 < GetSpecificBracketTypes(PositionProvider.Model.Common.BracketType).Count();
    }
     /// <summary>
     /// Uses the same test as CanEditBracketType. For example, FOS yields a single fixture, so a
     /// count of 1 hides the type choice, while TOS yields 2 and shows it.
     /// </summary>
     private bool CanShowBracketType(BracketComboBoxItem i)
    {
      return i != null && 1 < GetSpecificBracketTypes(PositionProvider.Model.Common.BracketType).Count();
    }
    /// <summary>
    /// Keeps Bracket pointed at a sensible item of an observable list. Assigning a new Source moves
    /// the event handler from the old list to the new one.
    /// </summary>
    private class SelectFirstAfterAddBehavior<T> : AbstractBindableViewModel
    {
      private INotifyCollectionChanged m_source;
      private static readonly PropertyChangedEventArgs m_sourceArgs = EventExtensions.CreatePropertyChangedArgs<SelectFirstAfterAddBehavior<T>>(o => o.Source);
      public INotifyCollectionChanged Source
      {
        get => m_source;
        set
        {
          if (m_source != value)
          {
            if (m_source != null)
            {
              m_source.CollectionChanged -= OnSourceCollectionChanged;
            }
            m_source = value;
            if (m_source != null)
            {
              m_source.CollectionChanged += OnSourceCollectionChanged;

              // The initial pick needs the source to enumerate T as well. For a list of three
              // brackets the third is chosen. An empty list, or one that does not enumerate T,
              // leaves the previous Bracket unchanged.
              if (typeof(IEnumerable<T>).IsAssignableFrom(m_source.GetType()))
              {
                var items = m_source as IEnumerable<T>;
                if (items.Count() > 0)
                {
                  Bracket = items.Last();
                }
              }
            }
            firePropertyChangedEvent(m_sourceArgs);
          }
        }
      }

      private T m_bracket;
      private static readonly PropertyChangedEventArgs m_bracketArgs = EventExtensions.CreatePropertyChangedArgs<SelectFirstAfterAddBehavior<T>>(o => o.Bracket);
      public T Bracket
      {
        get => m_bracket;
        set
        {
          // Compared by reference, so assigning the same instance again fires no notification.
          if (!ReferenceEquals(m_bracket, value))
          {
            m_bracket = value;
            firePropertyChangedEvent(m_bracketArgs);
          }
        }
      }

      private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
      {
        // Only Add moves the selection, and it goes to the first of the newly added items. Remove,
        // Replace, Move and Reset leave Bracket as it was.
        if (e.Action == NotifyCollectionChangedAction.Add)
        {
          Bracket = e.NewItems.Cast<T>().First();
        }
      }
    }

    /// <summary>
    /// The formatters hand the generic unit, cast to its non-generic base, to the measurement
    /// service. They therefore need MeasurementService to be set when a unit binding fires.
    /// </summary>
    private string FormatPointload(MeasurementUnit<Pointload> unit)
    {
      return MeasurementService.Format((MeasurementUnit)unit);
    }
    private string FormatPointMoment(MeasurementUnit<PointMoment> unit)
    {
      return MeasurementService.Format((MeasurementUnit)unit);
    }
    private string FormatLength(MeasurementUnit<Linear> unit)
    {
      return MeasurementService.Format((MeasurementUnit)unit);
    }
    private string FormatDistance(MeasurementUnit<Linear> unit)
    {
      return MeasurementService.Format((MeasurementUnit)unit);
    }
    private string FormatLinear(MeasurementUnit<Linear> unit)
    {
      return MeasurementService.Format((MeasurementUnit)unit);
    }
    private string GetLoadsHeader()
    {
      // The null-conditional chain yields null while no position, model or common data exists, so
      // the plain loads header is used until a position with the ICC design code is present.
      return (PositionProvider?.Model?.Common?.DesignCode == EDesignCode.ICC)
        ? LoadResource.LoadsHeaderIcc
        : LoadResource.LoadsHeader;
    }
  }
}
