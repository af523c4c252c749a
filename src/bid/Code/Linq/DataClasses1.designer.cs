namespace bid.Code.Linq
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="bid")]
	public partial class DataClasses1DataContext : System.Data.Linq.DataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    #endregion
		
		public DataClasses1DataContext() : 
				base(global::System.Configuration.ConfigurationManager.ConnectionStrings["bidConnectionString"].ConnectionString, mappingSource)
		{
			OnCreated();
		}
		
		public DataClasses1DataContext(string connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public DataClasses1DataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public DataClasses1DataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public DataClasses1DataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public System.Data.Linq.Table<bid_list> bid_lists
		{
			get
			{
				return this.GetTable<bid_list>();
			}
		}
		
		public System.Data.Linq.Table<sln_pay> sln_pays
		{
			get
			{
				return this.GetTable<sln_pay>();
			}
		}
		
		public System.Data.Linq.Table<sln_contract> sln_contract
		{
			get
			{
				return this.GetTable<sln_contract>();
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.bid_lists")]
	public partial class bid_list : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _id;
		
		private string _projcode;
		
		private string _projname;
		
		private System.Nullable<decimal> _budget;
		
		private System.Nullable<decimal> _bzjmoney;

        private System.Nullable<decimal> _days;

        private System.Nullable<decimal> _km;

        private string _projtypes;
		
		private string _bidmethod;
		
		private string _bidarealimit;
		
		private string _stepname;
		
		private string _city;

        private System.Nullable<System.DateTime> _startdate;

        private System.Nullable<System.DateTime> _enddate;

        private string _address;
		
		private string _bidcompany;
		
		private string _pcontactname;
		
		private string _pcontacttel;

        private string _pcontactemail;

        private System.Nullable<System.DateTime> _biddate;

        private string _bidplace;
		
		private string _companycer;
		
		private string _projmgrcer;
		
		private System.Nullable<int> _is_bzj_give;
		
		private System.Nullable<decimal> _givenmoney;
		
		private System.Nullable<int> _is_bzj_return;
		
		private System.Nullable<decimal> _returnmoney;
		
		private string _mycompany;
		
		private string _projmgr;
		
		private string _projmgrtitle;
		
		private string _area;

        private string _note;

        private string _fm;

        private System.Nullable<int> _opuid;
		
		private string _opname;

        private System.Nullable<System.DateTime> _opdate;
		
		private string _bidstatus;
		
		private System.Nullable<System.Guid> _guid;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnidChanging(int value);
    partial void OnidChanged();
    partial void OnprojcodeChanging(string value);
    partial void OnprojcodeChanged();
    partial void OnprojnameChanging(string value);
    partial void OnprojnameChanged();
    partial void OnbudgetChanging(System.Nullable<decimal> value);
    partial void OnbudgetChanged();
    partial void OnbzjmoneyChanging(System.Nullable<decimal> value);
    partial void OnbzjmoneyChanged();
    partial void OndaysChanging(System.Nullable<decimal> value);
    partial void OndaysChanged();
    partial void OnkmChanging(System.Nullable<decimal> value);
    partial void OnkmChanged();
    partial void OnprojtypesChanging(string value);
    partial void OnprojtypesChanged();
    partial void OnbidmethodChanging(string value);
    partial void OnbidmethodChanged();
    partial void OnbidarealimitChanging(string value);
    partial void OnbidarealimitChanged();
    partial void OnstepnameChanging(string value);
    partial void OnstepnameChanged();
    partial void OncityChanging(string value);
    partial void OncityChanged();
    partial void OnstartdateChanging(System.Nullable<System.DateTime> value);
    partial void OnstartdateChanged();
    partial void OnenddateChanging(System.Nullable<System.DateTime> value);
    partial void OnenddateChanged();
    partial void OnaddressChanging(string value);
    partial void OnaddressChanged();
    partial void OnbidcompanyChanging(string value);
    partial void OnbidcompanyChanged();
    partial void OnpcontactnameChanging(string value);
    partial void OnpcontactnameChanged();
    partial void OnpcontacttelChanging(string value);
    partial void OnpcontacttelChanged();
    partial void OnpcontactemailChanging(string value);
    partial void OnpcontactemailChanged();
    partial void OnbiddateChanging(System.Nullable<System.DateTime> value);
    partial void OnbiddateChanged();
    partial void OnbidplaceChanging(string value);
    partial void OnbidplaceChanged();
    partial void OncompanycerChanging(string value);
    partial void OncompanycerChanged();
    partial void OnprojmgrcerChanging(string value);
    partial void OnprojmgrcerChanged();
    partial void Onis_bzj_giveChanging(System.Nullable<int> value);
    partial void Onis_bzj_giveChanged();
    partial void OngivenmoneyChanging(System.Nullable<decimal> value);
    partial void OngivenmoneyChanged();
    partial void Onis_bzj_returnChanging(System.Nullable<int> value);
    partial void Onis_bzj_returnChanged();
    partial void OnreturnmoneyChanging(System.Nullable<decimal> value);
    partial void OnreturnmoneyChanged();
    partial void OnmycompanyChanging(string value);
    partial void OnmycompanyChanged();
    partial void OnprojmgrChanging(string value);
    partial void OnprojmgrChanged();
    partial void OnprojmgrtitleChanging(string value);
    partial void OnprojmgrtitleChanged();
    partial void OnareaChanging(string value);
    partial void OnareaChanged();
    partial void OnnoteChanging(string value);
    partial void OnnoteChanged();
    partial void OnfmChanging(string value);
    partial void OnfmChanged();
    partial void OnopuidChanging(System.Nullable<int> value);
    partial void OnopuidChanged();
    partial void OnopnameChanging(string value);
    partial void OnopnameChanged();
    partial void OnopdateChanging(System.Nullable<System.DateTime> value);
    partial void OnopdateChanged();
    partial void OnbidstatusChanging(string value);
    partial void OnbidstatusChanged();
    partial void OnguidChanging(System.Nullable<System.Guid> value);
    partial void OnguidChanged();
    #endregion
		
		public bid_list()
		{
			OnCreated();
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_id", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int id
        {
            get
            {
                return this._id;
            }
            set
            {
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_projcode", DbType="NVarChar(50)")]
		public string projcode
		{
			get
			{
				return this._projcode;
			}
			set
			{
				if ((this._projcode != value))
				{
					this.OnprojcodeChanging(value);
					this.SendPropertyChanging();
					this._projcode = value;
					this.SendPropertyChanged("projcode");
					this.OnprojcodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_projname", DbType="NVarChar(300)")]
		public string projname
		{
			get
			{
				return this._projname;
			}
			set
			{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_budget", DbType="Decimal(10,0)")]
		public System.Nullable<decimal> budget
		{
			get
			{
				return this._budget;
			}
			set
			{
				if ((this._budget != value))
				{
					this.OnbudgetChanging(value);
					this.SendPropertyChanging();
					this._budget = value;
					this.SendPropertyChanged("budget");
					this.OnbudgetChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bzjmoney", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> bzjmoney
		{
			get
			{
				return this._bzjmoney;
			}
			set
			{
				if ((this._bzjmoney != value))
				{
					this.OnbzjmoneyChanging(value);
					this.SendPropertyChanging();
					this._bzjmoney = value;
					this.SendPropertyChanged("bzjmoney");
					this.OnbzjmoneyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_days", DbType = "Decimal(18,0)")]
        public System.Nullable<decimal> days
        {
            get
            {
                return this._days;
            }
            set
            {
                if ((this._days != value))
                {
                    this.OndaysChanging(value);
                    this.SendPropertyChanging();
                    this._days = value;
                    this.SendPropertyChanged("days");
                    this.OndaysChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_km", DbType = "Decimal(18,2)")]
        public System.Nullable<decimal> km
        {
            get
            {
                return this._km;
            }
            set
            {
                if ((this._km != value))
                {
                    this.OnkmChanging(value);
                    this.SendPropertyChanging();
                    this._km = value;
                    this.SendPropertyChanged("km");
                    this.OnkmChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_projtypes", DbType="NVarChar(50)")]
		public string projtypes
		{
			get
			{
				return this._projtypes;
			}
			set
			{
				if ((this._projtypes != value))
				{
					this.OnprojtypesChanging(value);
					this.SendPropertyChanging();
					this._projtypes = value;
					this.SendPropertyChanged("projtypes");
					this.OnprojtypesChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bidmethod", DbType="NVarChar(50)")]
		public string bidmethod
		{
			get
			{
				return this._bidmethod;
			}
			set
			{
				if ((this._bidmethod != value))
				{
					this.OnbidmethodChanging(value);
					this.SendPropertyChanging();
					this._bidmethod = value;
					this.SendPropertyChanged("bidmethod");
					this.OnbidmethodChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bidarealimit", DbType="NVarChar(50)")]
		public string bidarealimit
		{
			get
			{
				return this._bidarealimit;
			}
			set
			{
				if ((this._bidarealimit != value))
				{
					this.OnbidarealimitChanging(value);
					this.SendPropertyChanging();
					this._bidarealimit = value;
					this.SendPropertyChanged("bidarealimit");
					this.OnbidarealimitChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_stepname", DbType="NVarChar(50)")]
		public string stepname
		{
			get
			{
				return this._stepname;
			}
			set
			{
				if ((this._stepname != value))
				{
					this.OnstepnameChanging(value);
					this.SendPropertyChanging();
					this._stepname = value;
					this.SendPropertyChanged("stepname");
					this.OnstepnameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_city", DbType="NVarChar(50)")]
		public string city
		{
			get
			{
				return this._city;
			}
			set
			{
				if ((this._city != value))
				{
					this.OncityChanging(value);
					this.SendPropertyChanging();
					this._city = value;
					this.SendPropertyChanged("city");
					this.OncityChanged();
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_startdate", DbType = "DateTime")]
        public System.Nullable<System.DateTime> startdate
        {
            get
            {
                return this._startdate;
            }
            set
            {
                if ((this._startdate != value))
                {
                    this.OnstartdateChanging(value);
                    this.SendPropertyChanging();
                    this._startdate = value;
                    this.SendPropertyChanged("startdate");
                    this.OnstartdateChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_enddate", DbType = "DateTime")]
        public System.Nullable<System.DateTime> enddate
        {
            get
            {
                return this._enddate;
            }
            set
            {
                if ((this._enddate != value))
                {
                    this.OnenddateChanging(value);
                    this.SendPropertyChanging();
                    this._enddate = value;
                    this.SendPropertyChanged("enddate");
                    this.OnenddateChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_address", DbType="NVarChar(200)")]
		public string address
		{
			get
			{
				return this._address;
			}
			set
			{
				if ((this._address != value))
				{
					this.OnaddressChanging(value);
					this.SendPropertyChanging();
					this._address = value;
					this.SendPropertyChanged("address");
					this.OnaddressChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bidcompany", DbType="NVarChar(50)")]
		public string bidcompany
		{
			get
			{
				return this._bidcompany;
			}
			set
			{
				if ((this._bidcompany != value))
				{
					this.OnbidcompanyChanging(value);
					this.SendPropertyChanging();
					this._bidcompany = value;
					this.SendPropertyChanged("bidcompany");
					this.OnbidcompanyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_pcontactname", DbType="NVarChar(50)")]
		public string pcontactname
		{
			get
			{
				return this._pcontactname;
			}
			set
			{
				if ((this._pcontactname != value))
				{
					this.OnpcontactnameChanging(value);
					this.SendPropertyChanging();
					this._pcontactname = value;
					this.SendPropertyChanged("pcontactname");
					this.OnpcontactnameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_pcontacttel", DbType="NVarChar(50)")]
		public string pcontacttel
		{
			get
			{
				return this._pcontacttel;
			}
			set
			{
				if ((this._pcontacttel != value))
				{
					this.OnpcontacttelChanging(value);
					this.SendPropertyChanging();
					this._pcontacttel = value;
					this.SendPropertyChanged("pcontacttel");
					this.OnpcontacttelChanged();
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_pcontactemail", DbType = "NVarChar(200)")]
        public string pcontactemail
        {
            get
            {
                return this._pcontactemail;
            }
            set
            {
                if ((this._pcontactemail != value))
                {
                    this.OnpcontactemailChanging(value);
                    this.SendPropertyChanging();
                    this._pcontactemail = value;
                    this.SendPropertyChanged("pcontactemail");
                    this.OnpcontactemailChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_biddate", DbType = "DateTime")]
        public System.Nullable<System.DateTime> biddate
        {
            get
            {
                return this._biddate;
            }
            set
            {
                if ((this._biddate != value))
                {
                    this.OnbiddateChanging(value);
                    this.SendPropertyChanging();
                    this._biddate = value;
                    this.SendPropertyChanged("biddate");
                    this.OnbiddateChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bidplace", DbType="NVarChar(100)")]
		public string bidplace
		{
			get
			{
				return this._bidplace;
			}
			set
			{
				if ((this._bidplace != value))
				{
					this.OnbidplaceChanging(value);
					this.SendPropertyChanging();
					this._bidplace = value;
					this.SendPropertyChanged("bidplace");
					this.OnbidplaceChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_companycer", DbType="NVarChar(300)")]
		public string companycer
		{
			get
			{
				return this._companycer;
			}
			set
			{
				if ((this._companycer != value))
				{
					this.OncompanycerChanging(value);
					this.SendPropertyChanging();
					this._companycer = value;
					this.SendPropertyChanged("companycer");
					this.OncompanycerChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_projmgrcer", DbType="NVarChar(200)")]
		public string projmgrcer
		{
			get
			{
				return this._projmgrcer;
			}
			set
			{
				if ((this._projmgrcer != value))
				{
					this.OnprojmgrcerChanging(value);
					this.SendPropertyChanging();
					this._projmgrcer = value;
					this.SendPropertyChanged("projmgrcer");
					this.OnprojmgrcerChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_is_bzj_give", DbType="Int")]
		public System.Nullable<int> is_bzj_give
		{
			get
			{
				return this._is_bzj_give;
			}
			set
			{
				if ((this._is_bzj_give != value))
				{
					this.Onis_bzj_giveChanging(value);
					this.SendPropertyChanging();
					this._is_bzj_give = value;
					this.SendPropertyChanged("is_bzj_give");
					this.Onis_bzj_giveChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_givenmoney", DbType="Decimal(10,2)")]
		public System.Nullable<decimal> givenmoney
		{
			get
			{
				return this._givenmoney;
			}
			set
			{
				if ((this._givenmoney != value))
				{
					this.OngivenmoneyChanging(value);
					this.SendPropertyChanging();
					this._givenmoney = value;
					this.SendPropertyChanged("givenmoney");
					this.OngivenmoneyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_is_bzj_return", DbType="Int")]
		public System.Nullable<int> is_bzj_return
		{
			get
			{
				return this._is_bzj_return;
			}
			set
			{
				if ((this._is_bzj_return != value))
				{
					this.Onis_bzj_returnChanging(value);
					this.SendPropertyChanging();
					this._is_bzj_return = value;
					this.SendPropertyChanged("is_bzj_return");
					this.Onis_bzj_returnChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_returnmoney", DbType="Decimal(10,2)")]
		public System.Nullable<decimal> returnmoney
		{
			get
			{
				return this._returnmoney;
			}
			set
			{
				if ((this._returnmoney != value))
				{
					this.OnreturnmoneyChanging(value);
					this.SendPropertyChanging();
					this._returnmoney = value;
					this.SendPropertyChanged("returnmoney");
					this.OnreturnmoneyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mycompany", DbType="NVarChar(200)")]
		public string mycompany
		{
			get
			{
				return this._mycompany;
			}
			set
			{
				if ((this._mycompany != value))
				{
					this.OnmycompanyChanging(value);
					this.SendPropertyChanging();
					this._mycompany = value;
					this.SendPropertyChanged("mycompany");
					this.OnmycompanyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_projmgr", DbType="NVarChar(100)")]
		public string projmgr
		{
			get
			{
				return this._projmgr;
			}
			set
			{
				if ((this._projmgr != value))
				{
					this.OnprojmgrChanging(value);
					this.SendPropertyChanging();
					this._projmgr = value;
					this.SendPropertyChanged("projmgr");
					this.OnprojmgrChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_projmgrtitle", DbType="NVarChar(100)")]
		public string projmgrtitle
		{
			get
			{
				return this._projmgrtitle;
			}
			set
			{
				if ((this._projmgrtitle != value))
				{
					this.OnprojmgrtitleChanging(value);
					this.SendPropertyChanging();
					this._projmgrtitle = value;
					this.SendPropertyChanged("projmgrtitle");
					this.OnprojmgrtitleChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_area", DbType="NVarChar(100)")]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_note", DbType="NVarChar(MAX)")]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fm", DbType="NVarChar(150)")]
		public string fm
		{
			get
			{
				return this._fm;
			}
			set
			{
				if ((this._fm != value))
				{
					this.OnfmChanging(value);
					this.SendPropertyChanging();
					this._fm = value;
					this.SendPropertyChanged("fm");
					this.OnfmChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bidstatus", DbType="NVarChar(50)")]
		public string bidstatus
		{
			get
			{
				return this._bidstatus;
			}
			set
			{
				if ((this._bidstatus != value))
				{
					this.OnbidstatusChanging(value);
					this.SendPropertyChanging();
					this._bidstatus = value;
					this.SendPropertyChanged("bidstatus");
					this.OnbidstatusChanged();
				}
			}
		}
		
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
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.sln_pay")]
    public partial class sln_pay : INotifyPropertyChanging, INotifyPropertyChanged
    {

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _id;

        private System.Nullable<int> _pid;

        private string _projname;

        private string _accountinfo;

        private System.Nullable<decimal> _invoicemoney;

        private System.Nullable<decimal> _realmoney;

        private System.Nullable<System.DateTime> _paydate;

        private string _opname;

        private System.Nullable<System.DateTime> _opdate;

        private System.Nullable<int> _opuid;

        private string _per3;

        private string _paypurpose;

        private System.Nullable<System.Guid> _guid;

        private string _note;

        private string _area;

        #region Extensibility Method Definitions
        partial void OnCreated();
        partial void OnidChanging(int value);
        partial void OnidChanged();
        partial void OnpidChanging(System.Nullable<int> value);
        partial void OnpidChanged();
        partial void OnprojnameChanging(string value);
        partial void OnprojnameChanged();
        partial void OnaccountinfoChanging(string value);
        partial void OnaccountinfoChanged();
        partial void OninvoicemoneyChanging(System.Nullable<decimal> value);
        partial void OninvoicemoneyChanged();
        partial void OnrealmoneyChanging(System.Nullable<decimal> value);
        partial void OnrealmoneyChanged();
        partial void OnpaydateChanging(System.Nullable<System.DateTime> value);
        partial void OnpaydateChanged();
        partial void OnopnameChanging(string value);
        partial void OnopnameChanged();
        partial void OnopdateChanging(System.Nullable<System.DateTime> value);
        partial void OnopdateChanged();
        partial void OnopuidChanging(System.Nullable<int> value);
        partial void OnopuidChanged();
        partial void Onper3Changing(string value);
        partial void Onper3Changed();
        partial void OnpaypurposeChanging(string value);
        partial void OnpaypurposeChanged();
        partial void OnguidChanging(System.Nullable<System.Guid> value);
        partial void OnguidChanged();
        partial void OnnoteChanging(string value);
        partial void OnnoteChanged();
        partial void OnareaChanging(string value);
        partial void OnareaChanged();
        #endregion

        public sln_pay()
        {
            OnCreated();
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_id", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int id
        {
            get
            {
                return this._id;
            }
            set
            {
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_pid", DbType = "Int")]
        public System.Nullable<int> pid
        {
            get
            {
                return this._pid;
            }
            set
            {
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_projname", DbType = "NVarChar(300)")]
        public string projname
        {
            get
            {
                return this._projname;
            }
            set
            {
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_accountinfo", DbType = "NVarChar(300)")]
        public string accountinfo
        {
            get
            {
                return this._accountinfo;
            }
            set
            {
                if ((this._accountinfo != value))
                {
                    this.OnaccountinfoChanging(value);
                    this.SendPropertyChanging();
                    this._accountinfo = value;
                    this.SendPropertyChanged("accountinfo");
                    this.OnaccountinfoChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_invoicemoney", DbType = "Decimal(10,2)")]
        public System.Nullable<decimal> invoicemoney
        {
            get
            {
                return this._invoicemoney;
            }
            set
            {
                if ((this._invoicemoney != value))
                {
                    this.OninvoicemoneyChanging(value);
                    this.SendPropertyChanging();
                    this._invoicemoney = value;
                    this.SendPropertyChanged("invoicemoney");
                    this.OninvoicemoneyChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_realmoney", DbType = "Decimal(10,2)")]
        public System.Nullable<decimal> realmoney
        {
            get
            {
                return this._realmoney;
            }
            set
            {
                if ((this._realmoney != value))
                {
                    this.OnrealmoneyChanging(value);
                    this.SendPropertyChanging();
                    this._realmoney = value;
                    this.SendPropertyChanged("realmoney");
                    this.OnrealmoneyChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_paydate", DbType = "DateTime")]
        public System.Nullable<System.DateTime> paydate
        {
            get
            {
                return this._paydate;
            }
            set
            {
                if ((this._paydate != value))
                {
                    this.OnpaydateChanging(value);
                    this.SendPropertyChanging();
                    this._paydate = value;
                    this.SendPropertyChanged("paydate");
                    this.OnpaydateChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_opname", DbType = "NVarChar(50)")]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_opdate", DbType = "DateTime")]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_opuid", DbType = "Int")]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_per3", DbType = "NVarChar(50)")]
        public string per3
        {
            get
            {
                return this._per3;
            }
            set
            {
                if ((this._per3 != value))
                {
                    this.Onper3Changing(value);
                    this.SendPropertyChanging();
                    this._per3 = value;
                    this.SendPropertyChanged("per3");
                    this.Onper3Changed();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_paypurpose", DbType = "NVarChar(50)")]
        public string paypurpose
        {
            get
            {
                return this._paypurpose;
            }
            set
            {
                if ((this._paypurpose != value))
                {
                    this.OnpaypurposeChanging(value);
                    this.SendPropertyChanging();
                    this._paypurpose = value;
                    this.SendPropertyChanged("paypurpose");
                    this.OnpaypurposeChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_guid", DbType = "UniqueIdentifier")]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_note", DbType = "NVarChar(500)")]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_area", DbType = "NVarChar(50)")]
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
