/*
 * A dialog listing an auth module's licences in a grid: the constructor wires the grid's
 * dependencies, forces single selection and sizes the cells before assigning the module.
 */
using System.Windows.Forms;
using MELMELIA.DI;

namespace MELMELIA.Controls
{
	partial class CheckedOutLicencesDialog : Form
	{
		public CheckedOutLicencesDialog(MELMELIA.Hwif.AuthModule module, IAutowirer autowirer)
		{
			InitializeComponent();

			autowirer.Wire(m_grid);
			m_grid.Selection.EnableMultiSelection = false;
			m_grid.AutoSizeCells();
			m_grid.Module = module;
		}

		public delegate CheckedOutLicencesDialog Factory(MELMELIA.Hwif.AuthModule module);
	}
}
