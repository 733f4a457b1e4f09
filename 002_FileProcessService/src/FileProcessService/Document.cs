/*
 * Maps one row of the dbo.Documents table to an object that LINQ to SQL can track and change. Each
 * column property raises change events so the data context can record edits before writing them
 * back. The row key has two parts, doc_id and SIMSDBFriendlyName. The two child collections join
 * on that same pair, and their attach and detach callbacks keep each child's Document reference in
 * step with the collection it sits in.
 */
namespace FileProcessService
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Documents")]
	public partial class Document : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One instance is shared for every PropertyChanging event, so a change does not allocate.
		/// It carries an empty property name, which means listeners learn that something is about
		/// to change but not which column.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// First half of the composite primary key. The second half is _SIMSDBFriendlyName, and
		/// both must match for two objects to be the same row.
		/// </summary>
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
    /// <summary>
    /// Partial hooks that each property setter calls before and after a change. If no other part of
    /// the class supplies a body, the compiler removes the calls.
    /// </summary>
    partial void OnDoc_idChanging(long value);
    partial void OnDoc_idChanged();
    partial void Ondoc_noteChanging(string value);
    partial void Ondoc_noteChanged();
    partial void Ondoc_summaryChanging(string value);
    partial void Ondoc_summaryChanged();
    partial void Ondoc_personTypeChanging(string value);
    partial void Ondoc_personTypeChanged();
    partial void OnDocumentTypeChanging(string value);
    partial void OnDocumentTypeChanged();
    partial void OnDocumentStatusChanging(string value);
    partial void OnDocumentStatusChanged();
    partial void OnCreatedByIDChanging(int value);
    partial void OnCreatedByIDChanged();
    partial void OnLastModifiedDateChanging(System.Nullable<System.DateTime> value);
    partial void OnLastModifiedDateChanged();
    partial void OnAttachmentNameChanging(string value);
    partial void OnAttachmentNameChanged();
    partial void OnSIMSDBFriendlyNameChanging(string value);
    partial void OnSIMSDBFriendlyNameChanged();
    #endregion

        public Document()
        {
            // Passes the attach and detach methods as callbacks, so adding a LinkedDocument or
            // LinkedWord to a collection sets its Document back-reference and removing it clears
            // that reference.
            this._LinkedDocuments = new EntitySet<LinkedDocument>(new Action<LinkedDocument>(this.attach_LinkedDocuments), new Action<LinkedDocument>(this.detach_LinkedDocuments));
            this._LinkedWords = new EntitySet<LinkedWord>(new Action<LinkedWord>(this.attach_LinkedWords), new Action<LinkedWord>(this.detach_LinkedWords));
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
				// Assigning the current value raises no events and calls no hooks. For strings, !=
				// compares content, so a new string with equal text also counts as no change.
				if ((this._doc_id != value))
				{
					// The order is fixed: hook, PropertyChanging, store, PropertyChanged, hook.
					// PropertyChanging must come before the field is written so a tracking context
					// can keep the original value first.
					this.OnDoc_idChanging(value);
					this.SendPropertyChanging();
					this._doc_id = value;
					this.SendPropertyChanged("doc_id");
					this.OnDoc_idChanged();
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
					this.Ondoc_noteChanging(value);
					this.SendPropertyChanging();
					this._doc_note = value;
					this.SendPropertyChanged("doc_note");
					this.Ondoc_noteChanged();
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
                    this.Ondoc_summaryChanging(value);
                    this.SendPropertyChanging();
                    this._doc_summary = value;
                    this.SendPropertyChanged("doc_summary");
                    this.Ondoc_summaryChanged();
                }
            }
        }

		/// <summary>
		/// NChar(10) is a fixed-width SQL type, so a value read back is padded with trailing spaces
		/// to 10 characters. Assigning the unpadded text therefore counts as a change under the
		/// inequality test.
		/// </summary>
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
					this.Ondoc_personTypeChanging(value);
					this.SendPropertyChanging();
					this._doc_personType = value;
					this.SendPropertyChanged("doc_personType");
					this.Ondoc_personTypeChanged();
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
					this.OnDocumentTypeChanging(value);
					this.SendPropertyChanging();
					this._DocumentType = value;
					this.SendPropertyChanged("DocumentType");
					this.OnDocumentTypeChanged();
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
					this.OnDocumentStatusChanging(value);
					this.SendPropertyChanging();
					this._DocumentStatus = value;
					this.SendPropertyChanged("DocumentStatus");
					this.OnDocumentStatusChanged();
				}
			}
		}
		
		/// <summary>
		/// The CLR type is a non-nullable int, so a new object holds 0 here until a value is set.
		/// </summary>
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
					this.OnCreatedByIDChanging(value);
					this.SendPropertyChanging();
					this._CreatedByID = value;
					this.SendPropertyChanged("CreatedByID");
					this.OnCreatedByIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable inequality is true when only one side has a value or when both have different
		/// values, so setting null over a date raises the events.
		/// </summary>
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
					this.OnLastModifiedDateChanging(value);
					this.SendPropertyChanging();
					this._LastModifiedDate = value;
					this.SendPropertyChanged("LastModifiedDate");
					this.OnLastModifiedDateChanged();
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
					this.OnAttachmentNameChanging(value);
					this.SendPropertyChanging();
					this._AttachmentName = value;
					this.SendPropertyChanged("AttachmentName");
					this.OnAttachmentNameChanged();
				}
			}
		}

        /// <summary>
        /// Second half of the composite key. It is also half of ThisKey in both associations below,
        /// so changing it on a tracked object also changes which child rows match.
        /// </summary>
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
                    this.OnSIMSDBFriendlyNameChanging(value);
                    this.SendPropertyChanging();
                    this._SIMSDBFriendlyName = value;
                    this.SendPropertyChanged("SIMSDBFriendlyName");
                    this.OnSIMSDBFriendlyNameChanged();
                }
            }
        }

        /// <summary>
        /// Children are matched on doc_id and SIMSDBFriendlyName.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_LinkedDocument", Storage="_LinkedDocuments", ThisKey="doc_id,SIMSDBFriendlyName", OtherKey="doc_id,SIMSDBFriendlyName")]
        public EntitySet<LinkedDocument> LinkedDocuments
        {
            get
            {
                return this._LinkedDocuments;
            }
            set
            {
                // Assign replaces the whole contents of the collection. Removed items go through
                // the detach callback and added items through the attach callback, so their
                // back-references are updated as well.
                this._LinkedDocuments.Assign(value);
            }
        }

        /// <summary>
        /// Joins on the same two-column key as LinkedDocuments, so LinkedWord rows must carry both
        /// doc_id and SIMSDBFriendlyName to be found.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_LinkedWord", Storage="_LinkedWords", ThisKey="doc_id,SIMSDBFriendlyName", OtherKey="doc_id,SIMSDBFriendlyName")]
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
		
		/// <summary>
		/// Copies nothing and builds no new args; it only fires if at least one listener has
		/// subscribed.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing event, this builds a new args object for each call so that it can
		/// carry the property name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

        private void attach_LinkedDocuments(LinkedDocument entity)
        {
            // Raises PropertyChanging on the parent before linking, so a tracking context records
            // the parent as modified, then points the child at this Document.
            this.SendPropertyChanging();
            entity.Document = this;
        }

        private void detach_LinkedDocuments(LinkedDocument entity)
        {
            // Clearing the child's Document here is what makes a child removed from the collection
            // stop referring to this parent.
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
}
#pragma warning restore 1591
