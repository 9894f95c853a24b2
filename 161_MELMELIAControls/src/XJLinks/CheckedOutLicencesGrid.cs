/*
 * A grid of checked-out licences for one module, filled from its controller once autowiring
 * finishes and again whenever Module changes.
 */
using MELMELIA.DI;
using MELMELIA.Hwif;

namespace MELMELIA.Controls.XJLinks
{
	public class CheckedOutLicencesGrid : ModelGrid
	{
		[Autowire]
		readonly CheckedOutLicencesGridController m_controller;
		AuthModule m_module;
		
		public AuthModule Module
		{
			get => m_module;
			set
			{
				m_module = value;
				// Before autowiring the controller is null, so population waits for PostAutowire.
				if (m_controller != null) PopulateAsync();
			}
		}
		
		[PostAutowire]
		void PostAutowire()
		{
			if (m_module != AuthModule.Unknown) PopulateAsync();
		}
		
		async void PopulateAsync()
		{
			var model = await m_controller.GetModelAsync(m_module);
			// The await can end after disposal, so the model is then dropped.
			if (!IsDisposed)
			{
				this.SetModel(model);
			}
		}
	}
}
