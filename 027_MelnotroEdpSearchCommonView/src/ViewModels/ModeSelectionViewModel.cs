/*
 * Holds whether the panel shows in Full or Slim mode, switched by a toggle command or set from the
 * panel's size; neither command can run while the form is closed.
 */
using System.Windows;
using System.Windows.Input;
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.Search.Common.View.ViewModels
{
	public sealed class ModeSelectionViewModel : NotifyPropertyChangedBase
	{
		private PanelMode panelMode;

		public ICommand SwitchPanelModeCommand { get; }
		public ICommand SizeChangedCommand { get; }

		public PanelMode PanelMode
		{
			get => panelMode;
			set => Set(ref panelMode, value);
		}

		public ModeSelectionViewModel()
		{
			SwitchPanelModeCommand = new SimpleCommand(SwitchPanelMode, isExecutableWhenFormClosed: false);
			SizeChangedCommand = new RelayCommand<Size>(SizeChanged, isExecutableWhenFormClosed: false);
		}

		private bool IsFitForFullSize(Size size)
		{
			// Full when width exceeds 60% of height: 400×600 gives 400 > 360, Full; 300×600 gives
			// 300 > 360 false, Slim.
			return size.Width > size.Height * 0.6;   
		}


		private void SizeChanged(Size size)
		{
			PanelMode = IsFitForFullSize(size) ? PanelMode.Full : PanelMode.Slim;
		}

		private void SwitchPanelMode()
		{
			// A value other than Slim or Full is left as it is.
			switch (PanelMode)
			{
				case PanelMode.Slim:
					PanelMode = PanelMode.Full;
					break;
				case PanelMode.Full:
					PanelMode = PanelMode.Slim;
					break;
			}
		}
	}
}
