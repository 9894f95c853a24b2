/*
 * Holds the manufacturer and part-number column names for one part choice, taken at construction
 * from a library migrator mapping. Each actual change to either column is reported to the owning
 * table mapper with the old and new names.
 */
namespace ComponentSync.Server.Mapping
{
	public class ComponentPartChoiceMapping
	{
	    private string manufacturerColumn;
	    private string partNumberColumn;

		public ComponentPartChoiceMapping(DataSourceTableMapper dataSourceTableMapper, LibraryMigrator.Contracts.PartChoiceMapping libraryMigratorParameterMapping)
		{
			// Must be set before the two assignments below, because their setters call into
			// TableMapper and pass a null previous value here.
			TableMapper = dataSourceTableMapper;
			ManufacturerColumn = libraryMigratorParameterMapping.NameFieldName;
			PartNumberColumn = libraryMigratorParameterMapping.PartNumberFieldName;
		}

		public DataSourceTableMapper TableMapper { get; }

		public string ManufacturerColumn
		{
			get
			{
			    return manufacturerColumn;
			}
			set
			{
			    // An unchanged value, including null to null, returns early so the mapper is told
			    // only of real changes.
			    if (manufacturerColumn == value)
			    {
			        return;
			    }
			    string previousValue = manufacturerColumn;
			    manufacturerColumn = value;
			    TableMapper.SetPartChoiceManufacturerColumn(this, previousValue, value);
			}
		}

	    public string PartNumberColumn
	    {
	        get
	        {
	            return partNumberColumn;
	        }
	        set
	        {
	            if (partNumberColumn == value)
	            {
	                return;
	            }
	            string previousValue = partNumberColumn;
	            partNumberColumn = value;
	            TableMapper.SetPartChoicePartNumberColumn(this, previousValue, value);
	        }
	    }
	}
}
