/*
 * Keeps the value kernels built by the factory service and hands them out by type.
 * OnApplicationServiceLoadFinished must run first: it asks IFactoryService for the kernels and
 * builds a ValidationValueProvider over a ServiceContainer that holds only this service. Before
 * that, m_kernels is null and GetKernel throws.
 */
using FentaVan.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;

namespace VALDEZO.Services
{
	internal class ValueService : IValueService
	{
		#region Fields
		private IEnumerable<IValueKernel> m_kernels;
		private IValidationValueProvider m_validationValueProvider;
		#endregion

		#region Properties

		public string Name
		{
			get { return this.GetType().FullName; }
		}

		public IValidationValueProvider ValidationValueProvider
		{
			get { return m_validationValueProvider; }
			set { if (m_validationValueProvider != value) { m_validationValueProvider = value; } }
		}

		#endregion

		#region Methods
		public override bool Equals(object obj)
		{
			IService service = obj as IService;
			return service != null && String.Equals(this.Name, service.Name);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public void Dispose()
		{
		}

		public void OnApplicationServiceLoadFinished(IApplicationService sender)
		{
			//Create ValidationValueProvider
			ServiceContainer services = new ServiceContainer();
			m_kernels = sender.GetService<IFactoryService>().createKernels(sender);
			services.AddService<IValueService>(this);
			this.ValidationValueProvider = new ValidationValueProvider(services);
		}

		public KernelType GetKernel<KernelType>() where KernelType : IValueKernel
		{
			// Returns the first kernel that is a KernelType, or the type's default when none
			// matches.
			return m_kernels.OfType<KernelType>().FirstOrDefault();
		}

		#endregion
	}
}
