/*
 * Exposes the export wizard as an application service: the factory hands out a new service, and
 * Show empties the shared position list before opening the wizard modally, so the tree page
 * refills it with the positions it checks.
 */
using SellaVia.Common;
using VALDEZO.Contracts;
using VALDEZO.Services;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace VALDEZO.PARTcommunity
{
  public class PARTcommunityExportServiceFactory : IServiceFactory
  {
    public SellaVia.Common.IService CreateService()
    {
      return new PARTcommunityExportService();
    }
  }

  internal class PARTcommunityExportService : IPARTcommunityExportService
  {
    public List<IPosition> Positions { get; private set; } = new List<IPosition>();

    public string Name
    {
      get
      {
        return GetType().Name;
      }
    }

    public IPartsList PartsListy { get; internal set; }

    public void Dispose()
    {
    }

    public void OnApplicationServiceLoadFinished(IApplicationService sender)
    {
    }

    public void Show(object parameter)
    {
      this.Positions.Clear();

      ExportWizard wizard = new ExportWizard(parameter);
      wizard.ShowDialog();
    }
  }
}
