/*
 * Scans a step header file with StructuredTextParser only to detect a STEP-REPEAT block, which
 * sets the step's ContainsNestedSteps; every other expression is ignored.
 */
using MELMELIA.Odb.Archive;

namespace MELMELIA.Odb
{
    internal class StepHdrParser
    {
        private readonly StructuredTextParser m_parser;
        private readonly Step m_step;

        public StepHdrParser(FileContents data, string filename, Step step)
        {
            m_step = step;
            m_parser = new StructuredTextParser(data, filename);
            m_parser.OnNextExpression = NextExpression;
            m_parser.OnStartBlock = StartBlock;
            m_parser.OnEndBlock = EndBlock;
        }

        public void Parse()
        {
            m_parser.Parse();
        }

        bool StartBlock(string name)
        {
            if (name == "STEP-REPEAT")
            {
                m_step.ContainsNestedSteps = true;
            }
            // Returning false makes the parser skip the block's contents and not call EndBlock for
            // it.
            return false;
        }

        private void EndBlock()
        {
        }

        void NextExpression(string variable)
        {
        }
    }
}
