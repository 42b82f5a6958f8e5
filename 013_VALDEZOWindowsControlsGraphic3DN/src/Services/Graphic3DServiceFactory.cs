/*
 * Each call returns a new, separate Graphic3DService instance.
 */
using SellaVia.Common;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Services
{
	public class Graphic3DServiceFactory : IServiceFactory
	{
        public IService CreateService()
		{
			return new Graphic3DService();
		}
	}
}
