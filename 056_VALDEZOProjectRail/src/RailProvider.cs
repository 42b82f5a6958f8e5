/*
 * Exposes the project's rails as a change-notifying Rails property. Rails stays null until the
 * application service reports that loading has finished. After that it holds a buffering
 * repository over a repository built from the factory service.
 */
using System.ComponentModel;
using System.Collections.Generic;
using VALDEZO.Contracts;
using VALDEZO.Project.Rail.Repositories;

namespace VALDEZO.Project.Rail
{
  // Knows rails from current Project
  internal class RailProvider : NotifyPropertyChanged, IRailProvider
  {
    private static readonly PropertyChangedEventArgs m_railsArgs = new PropertyChangedEventArgs(nameof(Rails));

    private IEnumerable<IRail> m_rails;

    public RailProvider()
    {
    }

    public string Name => GetType().FullName;

    public IEnumerable<IRail> Rails
    {
      get => m_rails;
      protected set
      {
        // A change is raised only for a new reference. Listeners such as the selection source
        // controller see one event per replaced collection.
        if (!ReferenceEquals(m_rails, value))
        {
          m_rails = value;

          firePropertyChanged(m_railsArgs);
        }
      }
    }

    public void Dispose() { }

    public void OnApplicationServiceLoadFinished(IApplicationService sender)
    {
      FactoryServiceRailRepository railRepository = new FactoryServiceRailRepository(sender.GetService<IFactoryService>());

      Rails = new RailPufferRepository() {
        Source = railRepository,
      };
    }
  }
}
