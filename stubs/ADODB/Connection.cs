// Stand-in for the ADO (ADODB) COM interop assembly: a connection holding its connection string.
namespace ADODB
{
    public class Connection
    {
        public string ConnectionString { get; set; } = string.Empty;
    }
}
