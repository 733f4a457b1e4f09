/*
 * Exposes the five mapped index tables through a LINQ to SQL DataContext, each property calling
 * GetTable for its entity class. Warning 1591, about public members without XML comments, is
 * silenced for this file.
 */
#pragma warning disable 1591

namespace FileProcessService.AppCode
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Linq.Expressions;

	public partial class IndexingClassesDataContext : System.Data.Linq.DataContext
	{
		/// <summary>
		/// IndexingThreadClass queries these tables and queues inserts on them; nothing is written
		/// until SubmitChanges.
		/// </summary>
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
