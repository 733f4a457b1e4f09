#pragma warning disable 1591

namespace ScanToSimsServer
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="BRAVENOR_ScanToSIMS")]
    public partial class IndexingClassesDataContext : System.Data.Linq.DataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
		#region Extensibility Method Definitions
    partial void OnCreated();
    #endregion
		
		public IndexingClassesDataContext() : 
				base(global::System.Configuration.ConfigurationManager.ConnectionStrings["BRAVENOR_ScanToSIMSConnectionString"].ConnectionString, mappingSource)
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Documents")]
	public partial class Document : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private long _doc_id;
		
		private string _doc_note;
		
		private string _doc_summary;
		
		private string _doc_personType;
		
		private string _DocumentType;
		
		private string _DocumentStatus;
		
		private int _CreatedByID;
		
		private System.Nullable<System.DateTime> _LastModifiedDate;
		
		private string _AttachmentName;
		
		private string _SIMSDBFriendlyName;
		
		private EntitySet<LinkedDocument> _LinkedDocuments;
		
		private EntitySet<LinkedWord> _LinkedWords;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OncreatedByIDChanging(int value);
    partial void OncreatedByIDChanged();
    partial void OndocidChanging(long value);
    partial void OndocidChanged();
    partial void OndocNoteChanging(string value);
    partial void OndocNoteChanged();
    #endregion
		
		public Document()
		{
			this._LinkedDocuments = new EntitySet<LinkedDocument>(new Action<LinkedDocument>(this.attach_LinkedDocuments), new Action<LinkedDocument>(this.detach_LinkedDocuments));
			this._LinkedWords = new EntitySet<LinkedWord>(new Action<LinkedWord>(attach_LinkedWords), new Action<LinkedWord>(detach_LinkedWords));
			OnCreated();
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_doc_id", DbType = "BigInt NOT NULL", IsPrimaryKey = true)]
        public long doc_id
        {
            get
            {
                return this._doc_id;
            }
            set
            {
                if ((this._doc_id != value))
                {
                    this.OndocidChanging(value);
                    this.SendPropertyChanging();
                    this._doc_id = value;
                    this.SendPropertyChanged("doc_id");
                    this.OndocidChanged();
                }
            }
        }

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_doc_note", DbType="NVarChar(MAX)")]
		public string doc_note
		{
			get
			{
				return this._doc_note;
			}
			set
			{
				if ((this._doc_note != value))
				{
					this.OndocNoteChanging(value);
					this.SendPropertyChanging();
					this._doc_note = value;
					this.SendPropertyChanged("doc_note");
					this.OndocNoteChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_doc_summary", DbType="NVarChar(MAX)")]
		public string doc_summary
		{
			get
			{
				return this._doc_summary;
			}
			set
			{
				if ((this._doc_summary != value))
				{
					this.SendPropertyChanging();
					this._doc_summary = value;
					this.SendPropertyChanged("doc_summary");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_doc_personType", DbType="NChar(10) NOT NULL", CanBeNull=false)]
		public string doc_personType
		{
			get
			{
				return this._doc_personType;
			}
			set
			{
				if ((this._doc_personType != value))
				{
					this.SendPropertyChanging();
					this._doc_personType = value;
					this.SendPropertyChanged("doc_personType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DocumentType", DbType="NChar(50)", CanBeNull=false)]
		public string DocumentType
		{
			get
			{
				return this._DocumentType;
			}
			set
			{
				if ((this._DocumentType != value))
				{
					this.SendPropertyChanging();
					this._DocumentType = value;
					this.SendPropertyChanged("DocumentType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DocumentStatus", DbType="NChar(50)", CanBeNull=false)]
		public string DocumentStatus
		{
			get
			{
				return this._DocumentStatus;
			}
			set
			{
				if ((this._DocumentStatus != value))
				{
					this.SendPropertyChanging();
					this._DocumentStatus = value;
					this.SendPropertyChanged("DocumentStatus");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedByID", DbType="int")]
		public int CreatedByID
		{
			get
			{
				return this._CreatedByID;
			}
			set
			{
				if ((this._CreatedByID != value))
				{
					this.OncreatedByIDChanging(value);
					this.SendPropertyChanging();
					this._CreatedByID = value;
					this.SendPropertyChanged("CreatedByID");
					this.OncreatedByIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastModifiedDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> LastModifiedDate
		{
			get
			{
				return this._LastModifiedDate;
			}
			set
			{
				if ((this._LastModifiedDate != value))
				{
					this.SendPropertyChanging();
					this._LastModifiedDate = value;
					this.SendPropertyChanged("LastModifiedDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AttachmentName", DbType="NVarChar(MAX)")]
		public string AttachmentName
		{
			get
			{
				return this._AttachmentName;
			}
			set
			{
				if ((this._AttachmentName != value))
				{
					this.SendPropertyChanging();
					this._AttachmentName = value;
					this.SendPropertyChanged("AttachmentName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SIMSDBFriendlyName", DbType="NVarChar(200)", CanBeNull=false, IsPrimaryKey=true)]
		public string SIMSDBFriendlyName
		{
			get
			{
				return this._SIMSDBFriendlyName;
			}
			set
			{
				if ((this._SIMSDBFriendlyName != value))
				{
					this.SendPropertyChanging();
					this._SIMSDBFriendlyName = value;
					this.SendPropertyChanged("SIMSDBFriendlyName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_LinkedDocument", Storage="_LinkedDocuments", ThisKey="doc_id", OtherKey="doc_id")]
		public EntitySet<LinkedDocument> LinkedDocuments
		{
			get
			{
				return this._LinkedDocuments;
			}
			set
			{
				this._LinkedDocuments.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_LinkedWord", Storage="_LinkedWords", ThisKey="doc_id", OtherKey="doc_id")]
		public EntitySet<LinkedWord> LinkedWords
		{
			get
			{
				return this._LinkedWords;
			}
			set
			{
				this._LinkedWords.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_LinkedDocuments(LinkedDocument entity)
		{
			this.SendPropertyChanging();
			entity.Document = this;
		}
		
		private void detach_LinkedDocuments(LinkedDocument entity)
		{
			this.SendPropertyChanging();
			entity.Document = null;
		}

        private void attach_LinkedWords(LinkedWord entity)
		{
			this.SendPropertyChanging();
			entity.Document = this;
		}
		
		private void detach_LinkedWords(LinkedWord entity)
		{
			this.SendPropertyChanging();
			entity.Document = null;
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.LinkedDocuments")]
	public partial class LinkedDocument : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private long _doc_id;
		
		private long _student_id;
		
		private string _SIMSDBFriendlyName;
		
		private EntityRef<Document> _Document;
		
		private EntityRef<People> _People;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void Onstudent_idChanging(long value);
    partial void Onstudent_idChanged();
    #endregion
		
		public LinkedDocument()
		{
			this._Document = default(EntityRef<Document>);
			this._People = default(EntityRef<People>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_doc_id", DbType="BigInt NOT NULL", IsPrimaryKey=true)]
		public long doc_id
		{
			get
			{
				return this._doc_id;
			}
			set
			{
				if ((this._doc_id != value))
				{
					if (this._Document.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._doc_id = value;
					this.SendPropertyChanged("doc_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_student_id", DbType="BigInt NOT NULL", IsPrimaryKey=true)]
		public long student_id
		{
			get
			{
				return this._student_id;
			}
			set
			{
				if ((this._student_id != value))
				{
					this.Onstudent_idChanging(value);
					if (this._People.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._student_id = value;
					this.SendPropertyChanged("student_id");
					this.Onstudent_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SIMSDBFriendlyName", DbType="NVarChar(200)", CanBeNull=false, IsPrimaryKey=true)]
		public string SIMSDBFriendlyName
		{
			get
			{
				return this._SIMSDBFriendlyName;
			}
			set
			{
				if ((this._SIMSDBFriendlyName != value))
				{
					this.SendPropertyChanging();
					this._SIMSDBFriendlyName = value;
					this.SendPropertyChanged("SIMSDBFriendlyName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_LinkedDocument", Storage="_Document", ThisKey="doc_id", OtherKey="doc_id", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
		public Document Document
		{
			get
			{
				return this._Document.Entity;
			}
			set
			{
				Document previousValue = this._Document.Entity;
				if (((previousValue != value) 
							|| (this._Document.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Document.Entity = null;
						previousValue.LinkedDocuments.Remove(this);
					}
					this._Document.Entity = value;
					if ((value != null))
					{
						value.LinkedDocuments.Add(this);
						this._doc_id = value.doc_id;
					}
					else
					{
						this._doc_id = default(long);
					}
					this.SendPropertyChanged("Document");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="People_LinkedDocument", Storage="_People", ThisKey="student_id", OtherKey="person_id", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
		public People People
		{
			get
			{
				return this._People.Entity;
			}
			set
			{
				People previousValue = this._People.Entity;
				if (((previousValue != value) 
							|| (this._People.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._People.Entity = null;
						previousValue.LinkedDocuments.Remove(this);
					}
					this._People.Entity = value;
					if ((value != null))
					{
						value.LinkedDocuments.Add(this);
						this._student_id = value.person_id;
					}
					else
					{
						this._student_id = default(long);
					}
					this.SendPropertyChanged("People");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
