/*
 * Maps each row of the dbo.sln_contract table to an object with one property per column, for use
 * through a LINQ to SQL DataContext. Every setter runs the same sequence. It skips a value equal
 * to the current one, calls a partial Changing hook, raises PropertyChanging, stores the field,
 * raises PropertyChanged with the property name, and then calls a partial Changed hook. The two
 * events let a DataContext record the old value before a change and mark the entity modified
 * afterwards. SubmitChanges can then build an UPDATE from only the altered members.
 */
namespace bid.Code.Linq
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.sln_contract")]
	public partial class sln_contract : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared args instance is passed on every PropertyChanging raise, so setting a
		/// property allocates nothing for that event, unlike PropertyChanged, which gets a fresh
		/// args object naming the property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// The Storage names in the Column attributes point LINQ to SQL at these fields, so rows
		/// loaded from the database are written here directly, without running the setters, the
		/// partial hooks or either event.
		/// </summary>
		private int _id;
		
		/// <summary>
		/// Nullable because the pid column has no NOT NULL; a database NULL arrives here as null,
		/// and a new object starts with null rather than 0.
		/// </summary>
		private System.Nullable<int> _pid;
		
		private string _projname;
		
		private string _contract_name;
		
		private string _contract_types;
		
		private string _sign_company;
		
		private string _contract_code;
		
		private string _contract_prop;
		
		/// <summary>
		/// SQL Server DateTime columns accept only dates from 1753 onward, so DateTime.MinValue in
		/// _sign_date, _contract_expire or _opdate cannot be stored on submit; null stores NULL
		/// instead.
		/// </summary>
		private System.Nullable<System.DateTime> _sign_date;
		
		private System.Nullable<System.DateTime> _contract_expire;
		
		private string _sign_dept;
		
		private string _note;
		
		private string _area;
		
		private System.Nullable<System.Guid> _guid;
		
		private string _opname;
		
		private System.Nullable<int> _opuid;
		
		private System.Nullable<System.DateTime> _opdate;
		
		private System.Nullable<decimal> _contract_money;
		
		private string _paystatus;
		
    #region Extensibility Method Definitions
    /// <summary>
    /// Each partial method is a hook that another declaration of this partial class may implement;
    /// unimplemented ones are dropped together with their calls, so they cost nothing. Changing
    /// hooks receive the incoming value while the field still holds the old one, and Changed hooks
    /// run after both events.
    /// </summary>
    partial void OnCreated();
    partial void OnidChanging(int value);
    partial void OnidChanged();
    partial void OnpidChanging(System.Nullable<int> value);
    partial void OnpidChanged();
    partial void OnprojnameChanging(string value);
    partial void OnprojnameChanged();
    partial void Oncontract_nameChanging(string value);
    partial void Oncontract_nameChanged();
    partial void Oncontract_typesChanging(string value);
    partial void Oncontract_typesChanged();
    partial void Onsign_companyChanging(string value);
    partial void Onsign_companyChanged();
    partial void Oncontract_codeChanging(string value);
    partial void Oncontract_codeChanged();
    partial void Oncontract_propChanging(string value);
    partial void Oncontract_propChanged();
    partial void Onsign_dateChanging(System.Nullable<System.DateTime> value);
    partial void Onsign_dateChanged();
    partial void Oncontract_expireChanging(System.Nullable<System.DateTime> value);
    partial void Oncontract_expireChanged();
    partial void Onsign_deptChanging(string value);
    partial void Onsign_deptChanged();
    partial void OnnoteChanging(string value);
    partial void OnnoteChanged();
    partial void OnareaChanging(string value);
    partial void OnareaChanged();
    partial void OnguidChanging(System.Nullable<System.Guid> value);
    partial void OnguidChanged();
    partial void OnopnameChanging(string value);
    partial void OnopnameChanged();
    partial void OnopuidChanging(System.Nullable<int> value);
    partial void OnopuidChanged();
    partial void OnopdateChanging(System.Nullable<System.DateTime> value);
    partial void OnopdateChanged();
    partial void Oncontract_moneyChanging(System.Nullable<decimal> value);
    partial void Oncontract_moneyChanged();
    partial void OnpaystatusChanging(string value);
    partial void OnpaystatusChanged();
    #endregion
		
    /// <summary>
    /// OnCreated is the only construction step, and it runs after the field initializers, when _id
    /// is 0 and every other column field is null.
    /// </summary>
    public sln_contract()
		{
			OnCreated();
		}
		
		/// <summary>
		/// The database assigns id as an IDENTITY value; AutoSync.OnInsert makes LINQ to SQL read
		/// the generated key back into _id after an insert, so a new object holds 0 until
		/// SubmitChanges runs.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int id
		{
			get
			{
				return this._id;
			}
			set
			{
				// The equality guard means that assigning the current value raises no events and
				// calls no hooks, so the row is not marked changed. Inside it, PropertyChanging
				// must fire while the field still holds the old value, so a tracker can capture it
				// before the assignment.
				if ((this._id != value))
				{
					this.OnidChanging(value);
					this.SendPropertyChanging();
					this._id = value;
					this.SendPropertyChanged("id");
					this.OnidChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_pid", DbType="Int")]
		public System.Nullable<int> pid
		{
			get
			{
				return this._pid;
			}
			set
			{
				// For Nullable<int>, != is lifted: null versus null counts as equal and null
				// versus 5 as different. Setting null on an already null pid is a no-op, while 5
				// -> null fires both events.
				if ((this._pid != value))
				{
					this.OnpidChanging(value);
					this.SendPropertyChanging();
					this._pid = value;
					this.SendPropertyChanged("pid");
					this.OnpidChanged();
				}
			}
		}
		
		/// <summary>
		/// NChar(300) is fixed-length, so values read back from the database are padded with
		/// trailing spaces to 300 characters. The setter's guard therefore treats "abc" and the
		/// padded stored text as different values.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_projname", DbType="NChar(300)")]
		public string projname
		{
			get
			{
				return this._projname;
			}
			set
			{
				// String != compares contents ordinally, not references, so an equal string built
				// elsewhere is not a change, but a difference only in letter case is.
				if ((this._projname != value))
				{
					this.OnprojnameChanging(value);
					this.SendPropertyChanging();
					this._projname = value;
					this.SendPropertyChanged("projname");
					this.OnprojnameChanged();
				}
			}
		}
		
		/// <summary>
		/// The NVarChar lengths here describe the columns only; no setter checks length, so a
		/// 600-character contract_name is accepted by the object and left to the database to store
		/// or refuse on submit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_contract_name", DbType="NVarChar(500)")]
		public string contract_name
		{
			get
			{
				return this._contract_name;
			}
			set
			{
				if ((this._contract_name != value))
				{
					this.Oncontract_nameChanging(value);
					this.SendPropertyChanging();
					this._contract_name = value;
					this.SendPropertyChanged("contract_name");
					this.Oncontract_nameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_contract_types", DbType="NVarChar(100)")]
		public string contract_types
		{
			get
			{
				return this._contract_types;
			}
			set
			{
				if ((this._contract_types != value))
				{
					this.Oncontract_typesChanging(value);
					this.SendPropertyChanging();
					this._contract_types = value;
					this.SendPropertyChanged("contract_types");
					this.Oncontract_typesChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sign_company", DbType="NVarChar(200)")]
		public string sign_company
		{
			get
			{
				return this._sign_company;
			}
			set
			{
				if ((this._sign_company != value))
				{
					this.Onsign_companyChanging(value);
					this.SendPropertyChanging();
					this._sign_company = value;
					this.SendPropertyChanged("sign_company");
					this.Onsign_companyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_contract_code", DbType="NVarChar(200)")]
		public string contract_code
		{
			get
			{
				return this._contract_code;
			}
			set
			{
				if ((this._contract_code != value))
				{
					this.Oncontract_codeChanging(value);
					this.SendPropertyChanging();
					this._contract_code = value;
					this.SendPropertyChanged("contract_code");
					this.Oncontract_codeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_contract_prop", DbType="NVarChar(200)")]
		public string contract_prop
		{
			get
			{
				return this._contract_prop;
			}
			set
			{
				if ((this._contract_prop != value))
				{
					this.Oncontract_propChanging(value);
					this.SendPropertyChanging();
					this._contract_prop = value;
					this.SendPropertyChanged("contract_prop");
					this.Oncontract_propChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sign_date", DbType="DateTime")]
		public System.Nullable<System.DateTime> sign_date
		{
			get
			{
				return this._sign_date;
			}
			set
			{
				if ((this._sign_date != value))
				{
					this.Onsign_dateChanging(value);
					this.SendPropertyChanging();
					this._sign_date = value;
					this.SendPropertyChanged("sign_date");
					this.Onsign_dateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_contract_expire", DbType="DateTime")]
		public System.Nullable<System.DateTime> contract_expire
		{
			get
			{
				return this._contract_expire;
			}
			set
			{
				if ((this._contract_expire != value))
				{
					this.Oncontract_expireChanging(value);
					this.SendPropertyChanging();
					this._contract_expire = value;
					this.SendPropertyChanged("contract_expire");
					this.Oncontract_expireChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sign_dept", DbType="NVarChar(200)")]
		public string sign_dept
		{
			get
			{
				return this._sign_dept;
			}
			set
			{
				if ((this._sign_dept != value))
				{
					this.Onsign_deptChanging(value);
					this.SendPropertyChanging();
					this._sign_dept = value;
					this.SendPropertyChanged("sign_dept");
					this.Onsign_deptChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_note", DbType="NVarChar(2000)")]
		public string note
		{
			get
			{
				return this._note;
			}
			set
			{
				if ((this._note != value))
				{
					this.OnnoteChanging(value);
					this.SendPropertyChanging();
					this._note = value;
					this.SendPropertyChanged("note");
					this.OnnoteChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_area", DbType="NVarChar(200)")]
		public string area
		{
			get
			{
				return this._area;
			}
			set
			{
				if ((this._area != value))
				{
					this.OnareaChanging(value);
					this.SendPropertyChanging();
					this._area = value;
					this.SendPropertyChanged("area");
					this.OnareaChanged();
				}
			}
		}
		
		/// <summary>
		/// Nothing in this class generates a value for guid, so it stays null until a caller or a
		/// loaded row sets it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_guid", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> guid
		{
			get
			{
				return this._guid;
			}
			set
			{
				if ((this._guid != value))
				{
					this.OnguidChanging(value);
					this.SendPropertyChanging();
					this._guid = value;
					this.SendPropertyChanged("guid");
					this.OnguidChanged();
				}
			}
		}
		
		/// <summary>
		/// opname is limited to 50 characters by its column, the shortest text column in the table.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_opname", DbType="NVarChar(50)")]
		public string opname
		{
			get
			{
				return this._opname;
			}
			set
			{
				if ((this._opname != value))
				{
					this.OnopnameChanging(value);
					this.SendPropertyChanging();
					this._opname = value;
					this.SendPropertyChanged("opname");
					this.OnopnameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_opuid", DbType="Int")]
		public System.Nullable<int> opuid
		{
			get
			{
				return this._opuid;
			}
			set
			{
				if ((this._opuid != value))
				{
					this.OnopuidChanging(value);
					this.SendPropertyChanging();
					this._opuid = value;
					this.SendPropertyChanged("opuid");
					this.OnopuidChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_opdate", DbType="DateTime")]
		public System.Nullable<System.DateTime> opdate
		{
			get
			{
				return this._opdate;
			}
			set
			{
				if ((this._opdate != value))
				{
					this.OnopdateChanging(value);
					this.SendPropertyChanging();
					this._opdate = value;
					this.SendPropertyChanged("opdate");
					this.OnopdateChanged();
				}
			}
		}
		
		/// <summary>
		/// Decimal(10,2) allows 8 digits before the point and 2 after, so the largest storable
		/// amount is 99999999.99. SQL Server rounds extra fractional digits on store, so 1234.567
		/// is saved as 1234.57, while this object keeps 1234.567 until it is reloaded.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_contract_money", DbType="Decimal(10,2)")]
		public System.Nullable<decimal> contract_money
		{
			get
			{
				return this._contract_money;
			}
			set
			{
				if ((this._contract_money != value))
				{
					this.Oncontract_moneyChanging(value);
					this.SendPropertyChanging();
					this._contract_money = value;
					this.SendPropertyChanged("contract_money");
					this.Oncontract_moneyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_paystatus", DbType="NVarChar(100)")]
		public string paystatus
		{
			get
			{
				return this._paystatus;
			}
			set
			{
				if ((this._paystatus != value))
				{
					this.OnpaystatusChanging(value);
					this.SendPropertyChanging();
					this._paystatus = value;
					this.SendPropertyChanged("paystatus");
					this.OnpaystatusChanged();
				}
			}
		}
		
		/// <summary>
		/// PropertyChanging is the event a DataContext listens to for change tracking; with no
		/// subscriber, SendPropertyChanging does nothing and setters still work.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Virtual so a derived class can add behaviour around the notification; the null check
		/// skips the raise when nobody has subscribed.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// A new PropertyChangedEventArgs carrying the property name is built on each raise, so
		/// bound listeners can refresh just that member.
		/// </summary>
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
