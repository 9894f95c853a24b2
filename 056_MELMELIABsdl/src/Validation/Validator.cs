/*
 * Runs a fixed sequence of validation steps over one shared State, so each step reads the same
 * parsed data and adds to the same error collection. The cell-type builder is shared with the
 * boundary register step, and CellTypes calls Build on each access.
 */
using MELMELIA.Bsdl.Parser;

namespace MELMELIA.Bsdl.Validation
{
	class Validator
	{
		private readonly State m_state;
		private readonly CellTypeCollectionBuilder m_cellTypesBuilder;

		public CellTypeCollection CellTypes {  get { return m_cellTypesBuilder.Build(); } }

		public Validator(ParsedData data, ErrorCollection errors, bool strict, string footprint)
		{
			m_state = new State(data, errors, strict, footprint);
			m_cellTypesBuilder = new CellTypeCollectionBuilder(m_state);
		}

		public void Validate()
		{
			// Steps run one after another in array order over shared state, so a step sees
			// whatever earlier steps recorded, such as the ScanPort usage set by TapPortValidator.
			ValidationStep[] steps = {
				new UseStatementValidator(m_state),
				new OpcodeValidator(m_state),
				new RegisterValidator(m_state),
				new PortSpecValidator(m_state),
				new PinmapValidator(m_state),
				new PortGroupValidator(m_state),
				new BoundaryRegisterValidator(m_state, m_cellTypesBuilder),
				new TapPortValidator(m_state),
				new ComplianceValidator(m_state),
				new SysClockRequirementsValidator(m_state),
				new RegisterMnemonicsValidator(m_state),
				new RegisterFieldsValidator(m_state),
				new RegisterAssemblyValidator(m_state),
				new RegisterAssociationValidator(m_state),
				new Dot6Validator(m_state),
				new Dot7Validator(m_state),
				new PortValidator(m_state),
				new PortUsageValidator(m_state),
			};

			foreach (ValidationStep step in steps) {
				step.Validate();
			}
		}
	}
}
