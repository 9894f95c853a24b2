/*
 * Defines the business layer's own exception type, offering the usual constructors that hand a
 * message and an optional inner exception to System.Exception.
 */
namespace MELMELIA.SchematicViewer.BusinessLayer
{
    [System.Serializable]
    public class SchematicViewerException : System.Exception
    {
        public SchematicViewerException() {}

        public SchematicViewerException(string message)
            : base(message)
        {
            
        }

        public SchematicViewerException( string message, System.Exception innerException)
            : base( message, innerException)
        {
           
        }   

    }
}
