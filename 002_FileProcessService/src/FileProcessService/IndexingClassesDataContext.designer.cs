namespace FileProcessService
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="BRAVENOR_ScanToSIMS")]
	public partial class IndexingClassesDataContext : System.Data.Linq.DataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

    #region Extensibility Method Definitions
    partial void OnCreated();
    #endregion
		
    public IndexingClassesDataContext() : 
    base(global::FileProcessService.Properties.Settings.Default.BRAVENOR_ScanToSIMSConnectionString1, mappingSource)
    {
      OnCreated();
    }
		
		public IndexingClassesDataContext(string connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public IndexingClassesDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public IndexingClassesDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public IndexingClassesDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}

		public System.Data.Linq.Table<Document> Documents
		{
			get
			{
				return this.GetTable<Document>();
			}
		}

        public System.Data.Linq.Table<LinkedDocument> LinkedDocuments
        {
            get
            {
                return this.GetTable<LinkedDocument>();
            }
        }

        public System.Data.Linq.Table<LinkedWord> LinkedWords
        {
            get
            {
                return this.GetTable<LinkedWord>();
            }
        }

        public System.Data.Linq.Table<People> Peoples
        {
            get
            {
                return this.GetTable<People>();
            }
        }
		
		public System.Data.Linq.Table<Word> Words
		{
			get
			{
				return this.GetTable<Word>();
			}
		}
	}
}
#pragma warning restore 1591
