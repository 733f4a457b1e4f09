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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.LinkedWords")]
	public class LinkedWord : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private long _word_id;
		
		private long _doc_id;
		
		private string _SIMSDBFriendlyName;
		
		private EntityRef<Document> _Document;
		
		private EntityRef<Word> _Word;
		
		public LinkedWord()
		{
			this._Document = default(EntityRef<Document>);
			this._Word = default(EntityRef<Word>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_word_id", DbType="BigInt NOT NULL", IsPrimaryKey=true)]
		public long word_id
		{
			get
			{
				return this._word_id;
			}
			set
			{
				if ((this._word_id != value))
				{
					if (this._Word.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._word_id = value;
					this.SendPropertyChanged("word_id");
				}
			}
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_LinkedWord", Storage="_Document", ThisKey="doc_id", OtherKey="doc_id", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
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
						previousValue.LinkedWords.Remove(this);
					}
					this._Document.Entity = value;
					if ((value != null))
					{
						value.LinkedWords.Add(this);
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Word_LinkedWord", Storage="_Word", ThisKey="word_id", OtherKey="word_id", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public Word Word
		{
			get
			{
				return this._Word.Entity;
			}
			set
			{
				Word previousValue = this._Word.Entity;
				if (((previousValue != value) 
							|| (this._Word.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Word.Entity = null;
						previousValue.LinkedWords.Remove(this);
					}
					this._Word.Entity = value;
					if ((value != null))
					{
						value.LinkedWords.Add(this);
						this._word_id = value.word_id;
					}
					else
					{
						this._word_id = default(long);
					}
					this.SendPropertyChanged("Word");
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.People")]
	public class People : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private long _person_id;
		
		private string _person_name;
		
		private string _student_status;
		
		private long _ApplicationID;
		
		private string _ApplicationStatus;
		
		private string _SIMSDBFriendlyName;
		
		private EntitySet<LinkedDocument> _LinkedDocuments;

		public People()
		{
			this._LinkedDocuments = new EntitySet<LinkedDocument>(new Action<LinkedDocument>(this.attach_LinkedDocuments), new Action<LinkedDocument>(this.detach_LinkedDocuments));
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_person_id", DbType="BigInt NOT NULL", IsPrimaryKey=true)]
		public long person_id
		{
			get
			{
				return this._person_id;
			}
			set
			{
				if ((this._person_id != value))
				{
					this.SendPropertyChanging();
					this._person_id = value;
					this.SendPropertyChanged("person_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_person_name", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string person_name
		{
			get
			{
				return this._person_name;
			}
			set
			{
				if ((this._person_name != value))
				{
					this.SendPropertyChanging();
					this._person_name = value;
					this.SendPropertyChanged("person_name");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_student_status", DbType="NVarChar(MAX)")]
		public string student_status
		{
			get
			{
				return this._student_status;
			}
			set
			{
				if ((this._student_status != value))
				{
					this.SendPropertyChanging();
					this._student_status = value;
					this.SendPropertyChanged("student_status");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApplicationID", DbType="BigInt NOT NULL")]
		public long ApplicationID
		{
			get
			{
				return this._ApplicationID;
			}
			set
			{
				if ((this._ApplicationID != value))
				{
					this.SendPropertyChanging();
					this._ApplicationID = value;
					this.SendPropertyChanged("ApplicationID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApplicationStatus", DbType="NVarChar(1000) NULL")]
		public string ApplicationStatus
		{
			get
			{
				return this._ApplicationStatus;
			}
			set
			{
				if ((this._ApplicationStatus != value))
				{
					this.SendPropertyChanging();
					this._ApplicationStatus = value;
					this.SendPropertyChanged("ApplicationStatus");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="People_LinkedDocument", Storage="_LinkedDocuments", ThisKey="person_id", OtherKey="student_id")]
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
			entity.People = this;
		}
		
		private void detach_LinkedDocuments(LinkedDocument entity)
		{
			this.SendPropertyChanging();
			entity.People = null;
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Words")]
	public class Word : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _word_text;
		
		private long _word_id;
		
		private EntitySet<LinkedWord> _LinkedWords;

		public Word()
		{
			this._LinkedWords = new EntitySet<LinkedWord>(new Action<LinkedWord>(this.attach_LinkedWords), new Action<LinkedWord>(this.detach_LinkedWords));
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_word_text", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string word_text
		{
			get
			{
				return this._word_text;
			}
			set
			{
				if ((this._word_text != value))
				{
					this.SendPropertyChanging();
					this._word_text = value;
					this.SendPropertyChanged("word_text");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_word_id", AutoSync=AutoSync.OnInsert, DbType="BigInt NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public long word_id
		{
			get
			{
				return this._word_id;
			}
			set
			{
				if ((this._word_id != value))
				{
					this.SendPropertyChanging();
					this._word_id = value;
					this.SendPropertyChanged("word_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Word_LinkedWord", Storage="_LinkedWords", ThisKey="word_id", OtherKey="word_id")]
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
		
		private void attach_LinkedWords(LinkedWord entity)
		{
			this.SendPropertyChanging();
			entity.Word = this;
		}
		
		private void detach_LinkedWords(LinkedWord entity)
		{
			this.SendPropertyChanging();
			entity.Word = null;
		}
	}
}
#pragma warning restore 1591
