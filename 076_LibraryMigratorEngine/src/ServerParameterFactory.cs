/*
 * Creates ServerParameter objects that all share the one ParameterValueConvertor given at
 * construction. Create passes that convertor first, then forwards its own arguments in the same
 * order.
 */
namespace LibraryMigrator.Engine
{
    public class ServerParameterFactory
    {
        private readonly ParameterValueConvertor parameterValueConvertor;

        public ServerParameterFactory(ParameterValueConvertor parameterValueConvertor)
        {
            this.parameterValueConvertor = parameterValueConvertor;
        }

        public ServerParameter Create(string name, string sourceName, string value, string typeGuid, bool isVisible, bool isRequired)
        {
            return new ServerParameter(parameterValueConvertor, name, sourceName, value, typeGuid, isVisible, isRequired);
        }
    }
}
