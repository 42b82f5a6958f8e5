/*
 * Builds the concrete section of the geometry input: component thickness, back concrete cover and
 * the edge-distance group, each wrapped with a localised description, plus an image button that
 * sets the thickness to infinity. The edge-distance wrapper gets its
 * ConcreteEdgeDistancesViewModel at construction, so EdgeDistances.Input is never null afterwards.
 * Measurement and FocusProvider are assigned later by GeometryFactory.
 */
using VALDEZO.Contracts;
using FentaVan.WPF.Controls;
using FentaVan.Windows.ViewModels;

namespace VALDEZO.ViewModel.Geometry
{
    public class ConcreteViewModel : FentaVan.Windows.ViewModels.AbstractControlViewModel
    {
        private readonly DescribableContentViewModel<double> m_componentThickness;
        private readonly DescribableContentViewModel<ConcreteEdgeDistancesViewModel> m_edgeDistances;
        private readonly DescribableContentViewModel<double> m_concreteCoverBack;
        private ButtonViewModel m_infinityButton;
        private const string INFINITY_IMAGE = "pack://application:,,,/VALDEZO.Windows.Commands;component/Images/Infinity.png";

        public ConcreteViewModel()
        {
            m_componentThickness = new DescribableContentViewModel<double>();
            m_edgeDistances = new DescribableContentViewModel<ConcreteEdgeDistancesViewModel>
            {
                Input = new ConcreteEdgeDistancesViewModel(),
            };
            m_concreteCoverBack = new DescribableContentViewModel<double>();

            // The button shows a 16 by 16 image from the application's resources and runs
            // InfinityExecute when pressed.
            m_infinityButton = new ButtonViewModel()
            {
                Content = new ImageSourcePathViewModel()
                {
                    Source = INFINITY_IMAGE,
                    Width = 16,
                    Height = 16,
                },
                Command = new DelegateCommand(InfinityExecute)
            };

            // Called here so the descriptions are filled before the first binding;
            // GeometryViewModel.RefreshLanguage calls it again when the culture changes.
            RefreshLanguage();
        }

        public DescribableContentViewModel<double> ComponentThickness => m_componentThickness;

        public DescribableContentViewModel<ConcreteEdgeDistancesViewModel> EdgeDistances => m_edgeDistances;

        public DescribableContentViewModel<double> ConcreteCoverBack => m_concreteCoverBack;

        public MeasurementModel Measurement { get; set; }

        public FocusProvider FocusProvider { get; set; }

        public ButtonViewModel InfinityButton => m_infinityButton;

        private void InfinityExecute(object parameter)
        {
            // double.PositiveInfinity is stored as the thickness value itself; the command
            // parameter is ignored.
            m_componentThickness.Input = double.PositiveInfinity;
        }

        public void RefreshLanguage()
        {
            m_componentThickness.Description = Resources.GeometryResource.ComponentThickness;
            m_edgeDistances.Description = Resources.GeometryResource.EdgeDistance;
            m_concreteCoverBack.Description = Resources.GeometryResource.ConcreteCoverBack;
        }
    }
}
