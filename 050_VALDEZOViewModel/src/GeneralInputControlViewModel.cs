/*
 * Backs the general input panel for a position. Name, remark, count, design code, inspection
 * interval and the loading, performance-category, anchor-load and intended-use choices are exposed
 * as bindable properties that read and write straight through to Position. Each radio group is a
 * set of boolean properties whose setters act only on true, write one enum value into the model
 * and then notify their sibling buttons. ModelPropertyChanged handles changes on the model side:
 * replacing the whole model rebinds and re-announces everything, while a single property path
 * re-announces only what depends on it. The design-code list is a collection view whose current
 * item is written back into the model, and the Plus service state controls the intended-use
 * options.
 */
using FentaVan.Extensions;
using VALDEZO.ViewModel.Resources;
using SellaVia.Common;
using SellaVia.WPF.Controlls;
using VALDEZO.BusinessModel;
using VALDEZO.Contracts;
using VALDEZO.Contracts.Enum;
using VALDEZO.Windows.Commands;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Data;
using FentaVan.Bindings;
using FentaVan.Bindings.Storage;
using SellaVia.Data;

namespace VALDEZO.ViewModel
{
    /// <summary>
    /// Part of the loading group's radio state is kept in two cached flags instead of being read
    /// from the model, so that the static or accidental sub-choice survives a switch to Seismic;
    /// RefreshRadioButtons is the only code that assigns them.
    /// </summary>
    public class GeneralInputControlViewModel : ViewModelBase, IView
    {
        /// <summary>
        /// Subscribes to the culture-change command so labels can be re-localised, and looks up the
        /// Plus service through the PlusService setter so its PropertyChanged handler is wired. The
        /// header models are created with their texts in the current culture.
        /// </summary>
        public GeneralInputControlViewModel()
        {
            CommandProvider.cmdCultureChange.Executed += (s, nC, oC) => OnCultureChanged();
            PlusService = getService<IPlusService>();
            m_designCodeDescription = new HeaderViewModel()
            {
                Description = GeneralResource.Designcode
            };

            m_positionDescription = new HeaderViewModel()
            {
                Description = GeneralResource.Position
            };

            m_remarkDescription = new HeaderViewModel()
            {
                Description = GeneralResource.Remark
            };

            m_countDescription = new HeaderViewModel()
            {
                Description = GeneralResource.Number
            };

            m_inspectionIntervalDescription = new HeaderViewModel()
            {
                Description = GeneralResource.InspectionInterval
            };

            // The combo box gets its label for each EInspectionInterval from Convert and starts on
            // Periodic; rebind later keeps its selection in sync with the model.
            InspectionInterval_Value = ViewModelFactory.CreateComboBox(Convert,null, EInspectionInterval.Periodic);
            // Created empty here and filled only by rebind, so nothing is bound until OnLoaded
            // runs or the model is replaced.
            m_bindings = new BindingCollection();
        }

        public String General_Header => GeneralResource.GeneralHeader;
        // IDesignCode

        public HeaderViewModel DesignCode_Description { get { return m_designCodeDescription; } }

        /// <summary>
        /// Swapping the view moves the CurrentChanged handler from the old view to the new one, so
        /// only the view currently exposed writes selections back into the model.
        /// </summary>
        public ICollectionView DesignCodeView
        {
            get { return m_designCodeView; }
            protected set
            {
                if (m_designCodeView != value)
                {
                    if(m_designCodeView != null)
                        m_designCodeView.CurrentChanged -= OnDesignCodeChanged;
                    m_designCodeView = value;
                    if (m_designCodeView != null)
                        m_designCodeView.CurrentChanged += OnDesignCodeChanged;
                    firePropertyChangedEvent(nameof(DesignCodeView));
                }
            }
        }

        public bool FireProtection_Visibility => false;

        // IGENERAL

        public HeaderViewModel Position_Description
        {
            get { return m_positionDescription; }
        }

        /// <summary>
        /// Neither accessor raises a notification itself; the view is refreshed when
        /// ModelPropertyChanged receives "Name".
        /// </summary>
        public String Position_Value
        {
            get { return Position.Name; }
            set { Position.Name = value; }
        }

        // IGENERAL2

        public HeaderViewModel Remark_Description { get { return m_remarkDescription; } }

        /// <summary>
        /// Reads and writes Position.Common.Remark directly; the view is refreshed by the
        /// "Common.Remark" model notification.
        /// </summary>
        public String Remark_Value
        {
            get { return Position.Common.Remark; }
            set { Position.Common.Remark = value; }
        }

        public HeaderViewModel Count_Description { get { return m_countDescription; } }

        /// <summary>
        /// The count is exposed as text for a text box. Input that int.TryParse rejects, such as
        /// "12a" or an empty string, is dropped without changing the model or notifying. Input such
        /// as "007" stores 7, and the re-raised Count_Value makes the view show "7".
        /// </summary>
        public String Count_Value
        {
            get { return Position.Common.Count.ToString(); }
            set
            {
                int count;
                if (int.TryParse(value, out count))
                {
                    Position.Common.Count = count;
                    firePropertyChangedEvent(nameof(Count_Value));
                }
            }
        }

        public HeaderViewModel InspectionInterval_Description { get { return m_inspectionIntervalDescription; } }

        /// <summary>
        /// The setter raises its notification through the cached static event args instead of a
        /// name string.
        /// </summary>
        public ComboBoxViewModelV2<EInspectionInterval> InspectionInterval_Value
        {
            get { return m_inspectionInterval; }
            set
            {
                if (m_inspectionInterval != value)
                {
                    m_inspectionInterval = value;
                    firePropertyChangedEvent(m_inspectionIntervalArgs);
                }
            }
        }

        // Loading
        public string Loading_Header => GeneralResource.LoadingHeader;

        /// <summary>
        /// The loading section is shown only for the EOTA design code; IsIntendedUseVisible also
        /// requires an unlocked and enabled Plus service.
        /// </summary>
        public Boolean IsLoadingVisible => Position.Common.DesignCode == EDesignCode.EOTA;

        public Boolean IsIntendedUseVisible => 
            Position.Common.DesignCode == EDesignCode.EOTA && 
            IsPlusVersionEnabled();

        // LoadingStatic
        public String Loading_Static => GeneralResource.LoadingStatic;

        /// <summary>
        /// Static and Accidential both count as the static branch, because accidental loading is a
        /// sub-choice beneath it. Setting false is ignored, since a radio button acts only when it
        /// is checked. Setting true restores the cached sub-choice: after Accidential, then
        /// Seismic, then static again, m_IsLoadingAccidential is still true and Accidential is
        /// written back.
        /// </summary>
        public Boolean IsLoadingStatic
        {
            get
            {
                return Position.Common.Loading.Loading == ELoading.Static
                       || Position.Common.Loading.Loading == ELoading.Accidential;
            }
            set
            {
                if (value)
                {
                    if (m_IsLoadingAccidential)
                        Position.Common.Loading.Loading = ELoading.Accidential;
                    else Position.Common.Loading.Loading = ELoading.Static;
                    // RefreshRadioButtons runs after the write so that the cached flags and the C1
                    // rule match the new loading before the notifications make the view re-read
                    // them.
                    RefreshRadioButtons();
                    firePropertyChangedEvent(nameof(IsLoadingStatic));
                    firePropertyChangedEvent(nameof(IsLoadingSeismic));
                    firePropertyChangedEvent(nameof(IsLoadingSeismicC2));
                }
            }
        }

        public String PermanentAndTransientDesignSituations_Description => GeneralResource.PermanentAndTransientDesignSituations;

        /// <summary>
        /// Read from the cached flag rather than the model. It therefore stays checked while
        /// Seismic is selected if Static was the last sub-choice, and it is false when Accidential
        /// was.
        /// </summary>
        public Boolean IsPermanentAndTransientDesignSituations
        {
            get => m_IsPermanentAndTransientDesignSituations;
            set
            {
                if (value)
                {
                    // Always writes Static, which drops an accidental sub-choice, and then
                    // notifies the other loading buttons.
                    Position.Common.Loading.Loading = ELoading.Static;
                    RefreshRadioButtons();
                    firePropertyChangedEvent(nameof(IsLoadingStatic));
                    firePropertyChangedEvent(nameof(IsLoadingAccidential));
                    firePropertyChangedEvent(nameof(IsLoadingSeismic));
                    firePropertyChangedEvent(nameof(IsLoadingSeismicC2));
                }
            }
        }

        // LoadingSeismic
        public String Loading_Seismic => IsIntendedUseVisible
            ? GeneralResource.LoadingSeismic
            : GeneralResource.LoadingSeismicC1;

        /// <summary>
        /// Writing Seismic leaves the cached sub-choice flags untouched, because
        /// RefreshRadioButtons skips them while the loading is Seismic.
        /// </summary>
        public Boolean IsLoadingSeismic
        {
            get { return Position.Common.Loading.Loading == ELoading.Seismic; }
            set
            {
                if (value)
                {
                    Position.Common.Loading.Loading = ELoading.Seismic;
                    RefreshRadioButtons();
                    firePropertyChangedEvent(nameof(IsLoadingSeismic));
                    firePropertyChangedEvent(nameof(IsLoadingSeismicC2));
                }
            }
        }

        /// <summary>
        /// True only for seismic loading combined with an intended use other than ETA, which is why
        /// the intended-use setters re-notify it. The setter writes the same Seismic value as
        /// IsLoadingSeismic and does not change the intended use.
        /// </summary>
        public bool IsLoadingSeismicC2
        {
            get
            {
                return Position.Common.Loading.Loading == ELoading.Seismic
                    && Position.Common.Loading.IntendedUse != EIntendedUse.ETA;
            }
            set
            {
                if (value)
                {
                    Position.Common.Loading.Loading = ELoading.Seismic;
                    RefreshRadioButtons();
                    firePropertyChangedEvent(nameof(IsLoadingSeismic));
                    firePropertyChangedEvent(nameof(IsLoadingSeismicC2));
                }
            }
        }

        /// <summary>
        /// This, IsLoadingAccidentialEnabled and IsLoadingLoadsOnAnchorsEnabled share the EOTA test
        /// and are re-announced together on each design-code change.
        /// </summary>
        public bool IsLoadingSeismicEnabled => Position.Common.DesignCode.Equals(EDesignCode.EOTA);

        // LoadingSpecialCaseFire
        public String Loading_Accidential => GeneralResource.LoadingAccidential;

        /// <summary>
        /// Like IsPermanentAndTransientDesignSituations, this reads the cached flag, so the button
        /// keeps its state while Seismic is selected. The setter notifies
        /// IsPermanentAndTransientDesignSituations because the two are mutually exclusive
        /// sub-choices.
        /// </summary>
        public Boolean IsLoadingAccidential
        {
            get { return m_IsLoadingAccidential; }
            set
            {
                if (value)
                {
                    Position.Common.Loading.Loading = ELoading.Accidential;
                    RefreshRadioButtons();
                    firePropertyChangedEvent(nameof(IsLoadingStatic));
                    firePropertyChangedEvent(nameof(IsLoadingAccidential));
                    firePropertyChangedEvent(nameof(IsPermanentAndTransientDesignSituations));
                    firePropertyChangedEvent(nameof(IsLoadingSeismic));
                    firePropertyChangedEvent(nameof(IsLoadingSeismicC2));
                }
            }
        }
        public bool IsLoadingAccidentialEnabled => Position.Common.DesignCode.Equals(EDesignCode.EOTA);

        public String Loading_Category => GeneralResource.LoadingCategory;

        /// <summary>
        /// Each category setter notifies only its own property. When the intended use is ETA,
        /// RefreshRadioButtons forces C1, so a C2 choice made then is reverted by the next loading
        /// or intended-use refresh.
        /// </summary>
        public Boolean IsLoading_CategoryC1
        {
            get { return Position.Common.Loading.PerformanceCategory == EPerformanceCategory.C1; }
            set
            {
                if (value)
                {
                    Position.Common.Loading.PerformanceCategory = EPerformanceCategory.C1;
                    firePropertyChangedEvent(nameof(IsLoading_CategoryC1));
                }
            }
        }

        public Boolean IsLoading_CategoryC2
        {
            get { return Position.Common.Loading.PerformanceCategory == EPerformanceCategory.C2; }
            set
            {
                if (value)
                {
                    Position.Common.Loading.PerformanceCategory = EPerformanceCategory.C2;
                    firePropertyChangedEvent(nameof(IsLoading_CategoryC2));
                }
            }
        }

        public String Loading_ImpactOfAnnularGap => GeneralResource.LoadingImpactOfAnnularGap;

        /// <summary>
        /// Unlike the radio properties this is a plain check box, so false is written through as
        /// well.
        /// </summary>
        public Boolean IsLoading_ImpactOfAnnularGap
        {
            get { return Position.Common.Loading.ImpactOfAnnularGap; }
            set
            {
                Position.Common.Loading.ImpactOfAnnularGap = value;
                firePropertyChangedEvent(nameof(IsLoading_ImpactOfAnnularGap));
            }
        }

        public String Loading_LoadsOnAnchors => GeneralResource.LoadingLoadsOnAnchors;

        public String Loading_AccordingCENTTR => GeneralResource.LoadingAccordingCENTR;

        /// <summary>
        /// This and IsLoading_AccordingFibBulletin form one radio pair over LoadsOnAnchors; when
        /// the design code changes to anything other than EOTA, ModelPropertyChanged selects the
        /// fib bulletin option.
        /// </summary>
        public Boolean IsLoading_AccordingCENTTR
        {
            get { return Position.Common.Loading.LoadsOnAnchors == ELoadsOnAnchors.acc_CENTR17080; }
            set
            {
                if (value)
                {
                    Position.Common.Loading.LoadsOnAnchors = ELoadsOnAnchors.acc_CENTR17080;
                    firePropertyChangedEvent(nameof(IsLoading_AccordingCENTTR));
                }
            }
        }

        public String Loading_AccordingFibBulletin => GeneralResource.LoadingAccordingFibBulletin;

        public Boolean IsLoading_AccordingFibBulletin
        {
            get { return Position.Common.Loading.LoadsOnAnchors == ELoadsOnAnchors.acc_fibBulletin58; }
            set
            {
                if (value)
                {
                    Position.Common.Loading.LoadsOnAnchors = ELoadsOnAnchors.acc_fibBulletin58;
                    firePropertyChangedEvent(nameof(IsLoading_AccordingFibBulletin));
                }
            }
        }

        public Boolean IsLoadingLoadsOnAnchorsEnabled => Position.Common.DesignCode.Equals(EDesignCode.EOTA);

        //Intended Use: C1, Acc.ETA, C2
        public string IntendedUse_Header => GeneralResource.IntendedUse;

        public string Acc_ETA_Description => GeneralResource.AccETA;

        /// <summary>
        /// Each intended-use setter writes one EIntendedUse value and notifies the other two
        /// options plus IsLoadingSeismicC2, whose result depends on whether the value is ETA. The
        /// setters do not apply the C1 rule themselves; RefreshRadioButtons does that when
        /// ModelPropertyChanged receives "Common.IntendedUse".
        /// </summary>
        public bool IsAcc_ETA
        {
            get { return Position.Common.Loading.IntendedUse == EIntendedUse.ETA; }
            set
            {
                if (value)
                {
                    Position.Common.Loading.IntendedUse = EIntendedUse.ETA;
                    firePropertyChangedEvent(nameof(IsAcc_ETA_AdditionallySeismicPerformanceCategoryC2));
                    firePropertyChangedEvent(nameof(GermanyProjectRelatedKonrad2_Description));
                    firePropertyChangedEvent(nameof(IsLoadingSeismicC2));
                }
            }
        }

        public string Acc_ETA_AdditionallySeismicPerformanceCategoryC2_Description => 
            $"{GeneralResource.AccETA}, {GeneralResource.AdditionallySeismicPerformanceCategoryC2}";

        public bool IsAcc_ETA_AdditionallySeismicPerformanceCategoryC2
        {
            get { return Position.Common.Loading.IntendedUse == EIntendedUse.EvaluationReport; }
            set
            {
                if (value)
                {
                    Position.Common.Loading.IntendedUse = EIntendedUse.EvaluationReport;
                    firePropertyChangedEvent(nameof(IsAcc_ETA));
                    firePropertyChangedEvent(nameof(GermanyProjectRelatedKonrad2_Description));
                    firePropertyChangedEvent(nameof(IsLoadingSeismicC2));
                }
            }
        }

        public string GermanyProjectRelatedKonrad2_Description => GeneralResource.GermanyProjectRelatedKonrad2;

        public bool IsGermanyProjectRelatedKonrad2
        {
            get { return Position.Common.Loading.IntendedUse == EIntendedUse.ZiE; }
            set
            {
                if (value)
                {
                    Position.Common.Loading.IntendedUse = EIntendedUse.ZiE;
                    firePropertyChangedEvent(nameof(IsAcc_ETA));
                    firePropertyChangedEvent(nameof(IsAcc_ETA_AdditionallySeismicPerformanceCategoryC2));
                    firePropertyChangedEvent(nameof(IsLoadingSeismicC2));
                }
            }
        }

        /// <summary>
        /// Moves the PropertyChanged subscription to the new service, so any Plus state change
        /// re-evaluates visibility and may reset the intended use; assigning the same instance does
        /// nothing.
        /// </summary>
        public IPlusService PlusService
        {
            get => m_plusService;
            set
            {
                if (m_plusService != value)
                {
                    if(m_plusService!=null)
                        m_plusService.PropertyChanged -= OnPlusServiceChanged;
                    m_plusService = value;
                    if (m_plusService != null)
                        m_plusService.PropertyChanged += OnPlusServiceChanged;
                }
            }
        }

        /// <summary>
        /// Dispatches model change notifications by property path; names that are not listed are
        /// ignored.
        /// </summary>
        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // The whole model was replaced. The bindings are rebuilt first so they follow the
                // new Position, and the design-code selection moves to the new model's code. The
                // cached radio flags and Plus defaults are recomputed, and only then is every
                // dependent property announced, so the view reads consistent values.
                case nameof(IModel):
                {
                    rebind();
                    MoveDesignCodeToCurrentOrFirst(DesignCodeView);
                    RefreshRadioButtons();
                    RefreshIntendedUseVisibilty();
                    firePropertyChangedEvent(nameof(Position_Value));
                    firePropertyChangedEvent(nameof(Remark_Value));
                    firePropertyChangedEvent(nameof(Count_Value));
                    firePropertyChangedEvent(nameof(FireProtection_Visibility));
                    firePropertyChangedEvent(nameof(IsLoadingSeismicEnabled));
                    firePropertyChangedEvent(nameof(IsLoadingVisible));
                    firePropertyChangedEvent(nameof(IsIntendedUseVisible));
                    firePropertyChangedEvent(nameof(Loading_Seismic));
                    firePropertyChangedEvent(nameof(IsLoadingLoadsOnAnchorsEnabled));
                    firePropertyChangedEvent(nameof(IsLoadingAccidentialEnabled));
                    firePropertyChangedEvent(nameof(IsLoadingSeismic));
                    firePropertyChangedEvent(nameof(IsLoadingSeismicC2));
                    firePropertyChangedEvent(nameof(IsLoadingStatic));
                    firePropertyChangedEvent(nameof(IsLoadingAccidential));
                    firePropertyChangedEvent(nameof(IsLoading_CategoryC1));
                    firePropertyChangedEvent(nameof(IsLoading_CategoryC2));
                    firePropertyChangedEvent(nameof(IsLoading_ImpactOfAnnularGap));
                    firePropertyChangedEvent(nameof(IsLoading_AccordingCENTTR));
                    firePropertyChangedEvent(nameof(IsLoading_AccordingFibBulletin));
                    firePropertyChangedEvent(nameof(IsAcc_ETA));
                    firePropertyChangedEvent(nameof(IsAcc_ETA_AdditionallySeismicPerformanceCategoryC2));
                    firePropertyChangedEvent(nameof(IsGermanyProjectRelatedKonrad2));
                    firePropertyChangedEvent(nameof(IsPermanentAndTransientDesignSituations));
                    break;
                }
                // The design code changed, either from the combo box or from the model; the view
                // is re-positioned so both agree, then the EOTA-dependent flags are announced.
                case "Common.DesignCode":
                {
                    MoveDesignCodeToCurrentOrFirst(DesignCodeView);
                    firePropertyChangedEvent(nameof(FireProtection_Visibility));
                    firePropertyChangedEvent(nameof(IsLoadingSeismicEnabled));
                    firePropertyChangedEvent(nameof(IsLoadingVisible));
                    firePropertyChangedEvent(nameof(IsIntendedUseVisible));
                    firePropertyChangedEvent(nameof(IsLoadingLoadsOnAnchorsEnabled));
                    firePropertyChangedEvent(nameof(IsLoadingAccidentialEnabled));
                    // Both setters act only on true, so for EOTA these two lines change nothing.
                    // Any other design code forces the static branch (or Accidential if that
                    // sub-choice was cached) and the fib bulletin option, and the setters raise
                    // their own notifications.
                    IsLoadingStatic = !Position.Common.DesignCode.Equals(EDesignCode.EOTA);
                    IsLoading_AccordingFibBulletin = !Position.Common.DesignCode.Equals(EDesignCode.EOTA);
                    break;
                }
                case "Name":
                {
                    firePropertyChangedEvent(nameof(Position_Value));
                    break;
                }
                case "Common.Remark":
                {
                    firePropertyChangedEvent(nameof(Remark_Value));
                    break;
                }
                case "Common.Count":
                {
                    firePropertyChangedEvent(nameof(Count_Value));
                    break;
                }

                case "Common.IntendedUse":
                {
                    // RefreshRadioButtons may force C1 when the new intended use is ETA, so both
                    // category buttons are re-notified afterwards.
                    RefreshRadioButtons();
                    firePropertyChangedEvent(nameof(IsLoading_CategoryC1));
                    firePropertyChangedEvent(nameof(IsLoading_CategoryC2));
                    firePropertyChangedEvent(nameof(IsAcc_ETA));
                    firePropertyChangedEvent(nameof(IsAcc_ETA_AdditionallySeismicPerformanceCategoryC2));
                    firePropertyChangedEvent(nameof(IsGermanyProjectRelatedKonrad2));
                    break;
                }
            }
        }

        /// <summary>
        /// The design-code view is built here only when DesignCodeService is available, and rebind
        /// gives the inspection-interval combo box its first bindings.
        /// </summary>
        protected internal override void OnLoaded()
        {
            if (ViewController != null)
                ViewController.Attach(this);
            if (DesignCodeService != null)
                DesignCodeView = getDesignCodeView(DesignCodeService);
            rebind();
        }

        /// <summary>
        /// Only the design-code provider list is cleared; the bindings and the view-controller
        /// attachment remain until Dispose.
        /// </summary>
        protected override internal void OnUnLoaded()
        {
            m_designCodeList.Clear();
        }

        /// <summary>
        /// Disposes each binding that implements IDisposable, then clears the collection, then
        /// detaches from the view controller.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            foreach (var d in m_bindings.OfType<IDisposable>())
                d.Dispose();
            m_bindings.Clear();
            if (ViewController != null)
                ViewController.Detach(this);
        }

        /// <summary>
        /// A new design-code view is built so its entries are recreated under the new culture. Its
        /// current item is set before the view is exposed, so the switch writes no design code
        /// back.
        /// </summary>
        protected internal override void OnCultureChanged()
        {
            if (DesignCodeService != null)
                DesignCodeView = getDesignCodeView(DesignCodeService);

            DesignCode_Description.Description = GeneralResource.Designcode;
            Position_Description.Description = GeneralResource.Position;
            Remark_Description.Description = GeneralResource.Remark;
            Count_Description.Description = GeneralResource.Number;
            InspectionInterval_Description.Description = GeneralResource.InspectionInterval;
            InspectionInterval_Value.RefreshLanguage();

            // An empty property name tells WPF bindings that all properties changed, so every
            // localised label is re-read.
            firePropertyChangedEvent(String.Empty);
        }

        /// <summary>
        /// A Plus state change affects loading visibility and the seismic label, and when Plus
        /// becomes unavailable it also changes the stored intended use.
        /// </summary>
        private void OnPlusServiceChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChangedEvent(nameof(IsLoadingVisible));
            firePropertyChangedEvent(nameof(IsIntendedUseVisible));
            firePropertyChangedEvent(nameof(Loading_Seismic));
            RefreshIntendedUseVisibilty();
        }

        /// <summary>
        /// When Plus is not both unlocked and enabled, the intended use and performance category
        /// are reset to ETA and C1 in the model, so options hidden by IsIntendedUseVisible cannot
        /// stay selected; with Plus enabled the stored values are kept.
        /// </summary>
        private void RefreshIntendedUseVisibilty()
        {
            if (!IsPlusVersionEnabled())
            {
                Position.Common.Loading.IntendedUse = EIntendedUse.ETA;
                Position.Common.Loading.PerformanceCategory = EPerformanceCategory.C1; 
            }
        }

        /// <summary>
        /// Wraps each design code in an image-text provider, takes the default view of the new list
        /// and positions it on the model's code. The new view has no handler yet, so this
        /// positioning never writes back into the model.
        /// </summary>
        private ICollectionView getDesignCodeView(IEnumerable<IDesignCode> designCodes)
        {

            ICollectionView view = CollectionViewSource.GetDefaultView(designCodes.
                ToList().
                ConvertAll(dc => ImageTextObjectProviderFactory.create(dc)));
            
            MoveDesignCodeToCurrentOrFirst(view);
            return view;
        }

        /// <summary>
        /// Selects the entry whose ID matches the model's design code, and otherwise the first
        /// entry; SingleOrDefault throws InvalidOperationException if two entries share that ID. On
        /// the exposed view, falling back to the first entry can raise CurrentChanged, which
        /// replaces a code missing from the list with the first code.
        /// </summary>
        private void MoveDesignCodeToCurrentOrFirst(ICollectionView view)
        {
            ImageTextObjectProvider<IDesignCode> designCode =
                view.OfType<ImageTextObjectProvider<IDesignCode>>().
                    Where(dc => dc.Object.ID == Position.Common.DesignCode).
                    SingleOrDefault();

            if (designCode != null)
                view.MoveCurrentTo(designCode);
            else view.MoveCurrentToFirst();

        }

        /// <summary>
        /// Reads the current item from m_designCodeView rather than from the sender and writes its
        /// ID into the model; a null current item, as with an empty list, leaves the model
        /// unchanged.
        /// </summary>
        private void OnDesignCodeChanged(object sender, System.EventArgs e)
        {
            ImageTextObjectProvider<IDesignCode> designCode = (ImageTextObjectProvider<IDesignCode>)m_designCodeView.CurrentItem;
            if (designCode != null)
            {
                this.Position.Common.DesignCode = designCode.Object.ID;
            }
        }

        /// <summary>
        /// Supplies the labels for the inspection-interval combo box; only Periodic and Continuous
        /// have texts, and any other value throws ArgumentException.
        /// </summary>
        private string Convert(EInspectionInterval interval)
        {
            switch (interval)
            {
                case EInspectionInterval.Periodic:
                {
                    return GeneralResource.InspectionInterval_Periodic;
                }
                case EInspectionInterval.Continuous:
                {
                    return GeneralResource.InspectionInterval_Continuous;
                }
                default:
                    throw new ArgumentException("Unbekannter Enum-Wert");
            }
        }

        /// <summary>
        /// Clearing first removes the bindings made for the previous model before new ones are
        /// added.
        /// </summary>
        private void rebind()
        {
            m_bindings.Clear();

            // Keeps the model's InspectionInterval and the combo box selection in sync in both
            // directions; ForceTargetUpdate sets the combo box from the model at once.
            m_bindings.AddTwoWay(
                Expr.Property(() => Position.Common.InspectionInterval),
                Expr.Property(() => InspectionInterval_Value.SelectedItem),
                EInspectionInterval.Periodic
            ).ForceTargetUpdate();

            // The interval header and combo box are visible only for the ICC design code; for
            // example, switching from ICC to EOTA sets both IsVisible flags to false.
            m_bindings.AddOneWay(
                Expr.Property(() => Position.Common.DesignCode),
                Expr.Property(() => InspectionInterval_Description.IsVisible),
                designCode => designCode == EDesignCode.ICC
            ).ForceTargetUpdate();

            m_bindings.AddOneWay(
                Expr.Property(() => Position.Common.DesignCode),
                Expr.Property(() => InspectionInterval_Value.IsVisible),
                designCode => designCode == EDesignCode.ICC
            ).ForceTargetUpdate();
        }
        /// <summary>
        /// Updates the two cached loading flags from the model and enforces the rule that an ETA
        /// intended use implies category C1. While the loading is Seismic the flags are left alone,
        /// so they remember the last static-branch choice: Static gives permanent true and
        /// accidental false, and Accidential gives the reverse.
        /// </summary>
        private void RefreshRadioButtons()
        {
            if (Position.Common.Loading.Loading != ELoading.Seismic)
                m_IsPermanentAndTransientDesignSituations = Position.Common.Loading.Loading != ELoading.Accidential;
            if (Position.Common.Loading.Loading != ELoading.Seismic)
                m_IsLoadingAccidential = Position.Common.Loading.Loading == ELoading.Accidential;
            if (Position.Common.Loading.IntendedUse == EIntendedUse.ETA)
                Position.Common.Loading.PerformanceCategory = EPerformanceCategory.C1;
        }

        /// <summary>
        /// True when the entry assembly's description attribute contains "Beta" (case-sensitive);
        /// First throws InvalidOperationException if that attribute is absent.
        /// </summary>
        private bool IsProgramVersionBeta()
        {
            return Assembly
                .GetEntryAssembly()
                .GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)
                .OfType<AssemblyDescriptionAttribute>()
                .First()
                .Description.Contains("Beta");
        }

        /// <summary>
        /// Retries the service lookup while no service is held, going through the setter so a
        /// service found later is also subscribed. Plus counts as enabled only when a service
        /// exists and both IsUnlock and Enabled are true.
        /// </summary>
        private bool IsPlusVersionEnabled()
        {
            if (m_plusService == null)
                PlusService = getService<IPlusService>();
            return m_plusService != null && (PlusService.IsUnlock == true && PlusService.Enabled == true);
        }

        private ICollectionView m_designCodeView;
        private readonly HeaderViewModel m_designCodeDescription;
        private readonly HeaderViewModel m_positionDescription;
        private readonly HeaderViewModel m_remarkDescription;
        private readonly HeaderViewModel m_countDescription;
        private readonly HeaderViewModel m_inspectionIntervalDescription;
        private ComboBoxViewModelV2<EInspectionInterval> m_inspectionInterval;
        
        private readonly BindingCollection m_bindings;
        /// <summary>
        /// This and m_IsLoadingAccidential are written only by RefreshRadioButtons and keep their
        /// values while Seismic is selected.
        /// </summary>
        private bool m_IsPermanentAndTransientDesignSituations;
        private bool m_IsLoadingAccidential;
        ImageTextDesignCodeProviderCollection m_designCodeList = new ImageTextDesignCodeProviderCollection();
        /// <summary>
        /// Created once and shared by all instances for InspectionInterval_Value notifications.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_inspectionIntervalArgs = EventExtensions.CreatePropertyChangedArgs<GeneralInputControlViewModel>(o => o.InspectionInterval_Value);
        private IPlusService m_plusService;
    }
}
