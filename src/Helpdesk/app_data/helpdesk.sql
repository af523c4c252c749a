-- The suite's database: every table, view and function the applications use, and the seed that first use needs.
-- T-SQL; batches end with a GO line. Run by Helpdesk's DB_Tool "install" and by run.sh into an empty database.
-- Each table, view, function and seed row is created only where it is missing, so it runs again on a loaded database.

-- Users, roles and departments
IF OBJECT_ID('users_users') IS NULL
CREATE TABLE [dbo].[users_users](
    [uid] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [username] [nvarchar](100) NOT NULL,
    [password] [nvarchar](100) NULL,
    [displayname] [nvarchar](100) NULL,
    [pinyin] [nvarchar](50) NULL,
    [email] [nvarchar](200) NULL,
    [mobile] [nvarchar](50) NULL,
    [tel] [nvarchar](50) NULL,
    [fax] [nvarchar](50) NULL,
    [office] [nvarchar](100) NULL,
    [department] [nvarchar](100) NULL,
    [company] [nvarchar](100) NULL,
    [city] [nvarchar](100) NULL,
    [title] [nvarchar](100) NULL,
    [staffcode] [nvarchar](50) NULL,
    [avtor] [nvarchar](300) NULL,
    [intro] [nvarchar](max) NULL,
    [sex] [nvarchar](10) NULL,
    [issec] [nvarchar](10) NULL,
    [ismgr] [nvarchar](10) NULL,
    [isstaff] [nvarchar](10) NULL,
    [isenable] [int] NOT NULL DEFAULT (1),
    [status] [nvarchar](50) NULL,
    [resetcode] [nvarchar](50) NULL
)
GO
IF OBJECT_ID('users_roles') IS NULL
CREATE TABLE [dbo].[users_roles](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [rolename] [nvarchar](50) NOT NULL,
    [roletype] [nvarchar](50) NULL
)
GO
IF OBJECT_ID('users_usersinroles') IS NULL
CREATE TABLE [dbo].[users_usersinroles](
    [uid] [int] NOT NULL,
    [rolename] [nvarchar](50) NOT NULL
)
GO
IF OBJECT_ID('users_dept') IS NULL
CREATE TABLE [dbo].[users_dept](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [catname] [nvarchar](100) NOT NULL,
    [parentid] [int] NOT NULL DEFAULT (0),
    [orderid] [int] NOT NULL DEFAULT (0)
)
GO
INSERT INTO users_dept (catname, orderid)
SELECT catname, orderid FROM (VALUES
    (N'总经办', 1)
) AS v (catname, orderid)
WHERE NOT EXISTS (SELECT 1 FROM users_dept t WHERE t.catname = v.catname)
INSERT INTO users_users (username, password, displayname, department, email, isenable)
    SELECT 'admin', 'CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C', N'管理员', N'总经办', 'admin@example.com', 1
    WHERE NOT EXISTS (SELECT 1 FROM users_users WHERE username = 'admin')
INSERT INTO users_roles (rolename)
SELECT rolename FROM (VALUES
    ('administrators'),
    ('audit'),
    ('supporter'),
    ('xjsupporter')
) AS v (rolename)
WHERE NOT EXISTS (SELECT 1 FROM users_roles t WHERE t.rolename = v.rolename)
INSERT INTO users_usersinroles (uid, rolename) SELECT uid, 'administrators' FROM users_users WHERE username = 'admin'
    AND NOT EXISTS (SELECT 1 FROM users_usersinroles r WHERE r.uid = users_users.uid AND r.rolename = 'administrators')
GO

-- profile: images of a solution
IF OBJECT_ID('sln_images') IS NULL
CREATE TABLE [dbo].[sln_images](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [pid] [int] NULL,
    [imgurl] [nvarchar](300) NULL,
    [types] [nvarchar](50) NULL,
    [note] [nvarchar](500) NULL,
    [opusername] [nvarchar](100) NULL,
    [opuid] [int] NULL,
    [opdate] [datetime] NULL
)
GO
-- edoc documents and folders, attachments (mould), Excel templates (quote)
IF OBJECT_ID('edoc_docs') IS NULL
CREATE TABLE [dbo].[edoc_docs](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [username] [nvarchar](50) NULL,
    [uid] [int] NULL,
    [murl] [nvarchar](500) NULL,
    [docs] [varbinary](max) NULL,
    [filename] [nvarchar](300) NULL,
    [ext] [nvarchar](50) NULL,
    [length] [int] NULL DEFAULT (0),
    [contentType] [nvarchar](200) NULL,
    [size] [nvarchar](50) NULL,
    [isdelete] [int] NOT NULL DEFAULT (0),
    [treeid] [int] NULL,
    [click] [int] NOT NULL DEFAULT (0),
    [guid] [uniqueidentifier] NULL,
    [note] [nvarchar](max) NULL,
    [tag] [nvarchar](200) NULL,
    [projid] [bigint] NULL,
    [createdate] [datetime] NULL DEFAULT (getdate()),
    [isbigfile] [int] NOT NULL DEFAULT (0),
    [bigfilepath] [nvarchar](500) NULL
)
GO
IF OBJECT_ID('edoc_folder') IS NULL
CREATE TABLE [dbo].[edoc_folder](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [foldername] [nvarchar](300) NULL,
    [parentid] [int] NOT NULL DEFAULT (0),
    [path] [nvarchar](500) NULL,
    [orderid] [int] NOT NULL DEFAULT (0),
    [note] [nvarchar](max) NULL,
    [types] [nvarchar](50) NULL,
    [tabid] [nvarchar](50) NULL,
    [isdelete] [int] NOT NULL DEFAULT (0),
    [createdate] [datetime] NULL DEFAULT (getdate()),
    [projid] [bigint] NULL
)
GO
IF OBJECT_ID('GetChildCount') IS NULL EXEC('CREATE FUNCTION [dbo].[GetChildCount](@id int)
RETURNS int
AS
BEGIN
    DECLARE @c int
    SELECT @c = COUNT(*) FROM edoc_folder WHERE parentid = @id AND isdelete = 0
    RETURN @c
END')
GO
IF OBJECT_ID('attachments') IS NULL
CREATE TABLE [dbo].[attachments](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [opuid] [int] NULL,
    [opname] [nvarchar](50) NULL,
    [opdate] [datetime] NULL DEFAULT (getdate()),
    [filename] [nvarchar](300) NULL,
    [filepath] [nvarchar](500) NULL,
    [types] [nvarchar](50) NULL,
    [guid] [nvarchar](50) NULL
)
GO
IF OBJECT_ID('excelTemplate') IS NULL
CREATE TABLE [dbo].[excelTemplate](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [excelname] [nvarchar](200) NULL,
    [tblname] [nvarchar](200) NULL
)
GO
IF OBJECT_ID('excelTemplate_Detail') IS NULL
CREATE TABLE [dbo].[excelTemplate_Detail](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [excelId] [int] NULL,
    [coldbname] [nvarchar](200) NULL,
    [colexcelname] [nvarchar](200) NULL,
    [isuse] [nvarchar](10) NULL,
    [req] [nvarchar](10) NULL
)
GO
INSERT INTO edoc_folder (foldername, parentid, path, orderid)
SELECT foldername, parentid, path, orderid FROM (VALUES
    (N'公共文档', 0, '.1.', 1),
    (N'规章制度', 1, '.1.2.', 1),
    (N'表格下载', 1, '.1.3.', 2),
    (N'考勤', 2, '.1.2.4.', 1)
) AS v (foldername, parentid, path, orderid)
WHERE NOT EXISTS (SELECT 1 FROM edoc_folder t WHERE t.path = v.path)
GO

-- bid: bids and their approval chain, progress logs, parameters, solutions (plan, logs, payments, contracts)
IF OBJECT_ID('bid_lists') IS NULL
CREATE TABLE [dbo].[bid_lists](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [projcode] [nvarchar](50) NULL,
    [projname] [nvarchar](300) NULL,
    [budget] [decimal](10, 0) NULL,
    [bzjmoney] [decimal](18, 0) NULL,
    [maxmoney] [decimal](18, 2) NULL,
    [bidbzjmoney] [decimal](18, 2) NULL,
    [days] [decimal](18, 0) NULL,
    [km] [decimal](18, 2) NULL,
    [projtypes] [nvarchar](50) NULL,
    [bidmethod] [nvarchar](50) NULL,
    [bidarealimit] [nvarchar](50) NULL,
    [stepname] [nvarchar](50) NULL,
    [city] [nvarchar](50) NULL,
    [startdate] [datetime] NULL,
    [enddate] [datetime] NULL,
    [starttime] [datetime] NULL,
    [endtime] [datetime] NULL,
    [address] [nvarchar](200) NULL,
    [projarea] [nvarchar](100) NULL,
    [bidcompany] [nvarchar](50) NULL,
    [pcontactname] [nvarchar](50) NULL,
    [pcontacttel] [nvarchar](50) NULL,
    [pcontactemail] [nvarchar](200) NULL,
    [biddate] [datetime] NULL,
    [bidplace] [nvarchar](100) NULL,
    [companycer] [nvarchar](300) NULL,
    [projmgrcer] [nvarchar](200) NULL,
    [companyotherrequire] [nvarchar](max) NULL,
    [link] [nvarchar](500) NULL,
    [is_bzj_give] [int] NULL DEFAULT (0),
    [givenmoney] [decimal](10, 2) NULL,
    [is_bzj_return] [int] NULL DEFAULT (0),
    [returnmoney] [decimal](10, 2) NULL,
    [mycompany] [nvarchar](200) NULL,
    [projmgr] [nvarchar](100) NULL,
    [projmgrname] [nvarchar](100) NULL,
    [projmgrtitle] [nvarchar](100) NULL,
    [area] [nvarchar](100) NULL,
    [note] [nvarchar](max) NULL,
    [projimg] [nvarchar](max) NULL DEFAULT (''),
    [projatta] [nvarchar](max) NULL DEFAULT (''),
    [fm] [nvarchar](150) NULL,
    [opuid] [int] NULL,
    [opname] [nvarchar](50) NULL,
    [opusername] [nvarchar](50) NULL,
    [opdate] [datetime] NULL DEFAULT (getdate()),
    [bidstatus] [nvarchar](50) NULL,
    [unbidreason] [nvarchar](500) NULL,
    [unbidcompany] [nvarchar](200) NULL,
    [guid] [uniqueidentifier] NULL,
    [isdraft] [int] NOT NULL DEFAULT (0),
    [auditstatus] [int] NOT NULL DEFAULT (0),
    [isbid] [int] NOT NULL DEFAULT (0),
    [per] [int] NULL DEFAULT (0),
    [process] [int] NULL DEFAULT (0),
    [waituid] [int] NOT NULL DEFAULT (0),
    [waitname] [nvarchar](50) NULL,
    [scuid] [int] NOT NULL DEFAULT (0),
    [scname] [nvarchar](50) NULL,
    [scstatus] [int] NULL DEFAULT (0),
    [scdate] [datetime] NULL,
    [scnote] [nvarchar](max) NULL,
    [gcuid] [int] NOT NULL DEFAULT (0),
    [gcname] [nvarchar](50) NULL,
    [gcstatus] [int] NULL DEFAULT (0),
    [gcdate] [datetime] NULL,
    [gcnote] [nvarchar](max) NULL,
    [jsuid] [int] NOT NULL DEFAULT (0),
    [jsname] [nvarchar](50) NULL,
    [jsstatus] [int] NULL DEFAULT (0),
    [jsdate] [datetime] NULL,
    [jsnote] [nvarchar](max) NULL,
    [cwuid] [int] NOT NULL DEFAULT (0),
    [cwname] [nvarchar](50) NULL,
    [cwstatus] [int] NULL DEFAULT (0),
    [cwdate] [datetime] NULL,
    [cwnote] [nvarchar](max) NULL,
    [zjluid] [int] NOT NULL DEFAULT (0),
    [zjlname] [nvarchar](50) NULL,
    [zjlstatus] [int] NULL DEFAULT (0),
    [zjldate] [datetime] NULL,
    [zjlnote] [nvarchar](max) NULL,
    [dszuid] [int] NOT NULL DEFAULT (0),
    [dszname] [nvarchar](50) NULL,
    [dszstatus] [int] NULL DEFAULT (0),
    [dszdate] [datetime] NULL,
    [dsznote] [nvarchar](max) NULL
)
GO
IF OBJECT_ID('bid_process_log') IS NULL
CREATE TABLE [dbo].[bid_process_log](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [bid] [int] NOT NULL,
    [date] [datetime] NULL,
    [procstep] [nvarchar](100) NULL,
    [result] [nvarchar](500) NULL,
    [note] [nvarchar](max) NULL,
    [procusername] [nvarchar](50) NULL,
    [opname] [nvarchar](50) NULL,
    [opuid] [int] NULL,
    [opdate] [datetime] NULL DEFAULT (getdate()),
    [per] [nvarchar](50) NULL
)
GO
IF OBJECT_ID('sh_logs') IS NULL
CREATE TABLE [dbo].[sh_logs](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [shid] [int] NOT NULL,
    [uid] [int] NOT NULL,
    [myauditstatus] [int] NULL,
    [myauditnote] [nvarchar](max) NULL,
    [opdate] [datetime] NULL DEFAULT (getdate())
)
GO
IF OBJECT_ID('bid_param') IS NULL
CREATE TABLE [dbo].[bid_param](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [name] [nvarchar](100) NOT NULL,
    [types] [nvarchar](50) NOT NULL,
    [orderid] [int] NOT NULL DEFAULT (0)
)
GO
IF OBJECT_ID('sln_lists') IS NULL
CREATE TABLE [dbo].[sln_lists](
    [pid] [int] NOT NULL PRIMARY KEY,
    [slnnote] [nvarchar](max) NULL,
    [realmgr] [nvarchar](100) NULL,
    [builder] [nvarchar](100) NULL,
    [realprice] [decimal](18, 2) NULL,
    [auditprice] [decimal](18, 2) NULL,
    [bidprice] [decimal](18, 2) NULL DEFAULT (0),
    [remainprice] [decimal](18, 2) NULL DEFAULT (0),
    [sstart] [datetime] NULL,
    [send] [datetime] NULL,
    [checkdate] [datetime] NULL,
    [maintain] [decimal](18, 2) NULL,
    [sdays] [decimal](18, 2) NULL,
    [per] [decimal](18, 2) NULL DEFAULT (0),
    [per2] [decimal](18, 2) NULL DEFAULT (0),
    [status] [nvarchar](50) NULL,
    [progress] [nvarchar](100) NULL,
    [is_bid_doc_get] [int] NOT NULL DEFAULT (0),
    [is_agree_money_return] [int] NOT NULL DEFAULT (0),
    [is_bid_edoc_get] [int] NOT NULL DEFAULT (0),
    [is_contract_get] [int] NOT NULL DEFAULT (0),
    [is_jgpic_get] [int] NOT NULL DEFAULT (0),
    [is_jgdoc_get] [int] NOT NULL DEFAULT (0),
    [is_jgmoney_finished] [int] NOT NULL DEFAULT (0),
    [is_audit_doc_get] [int] NOT NULL DEFAULT (0)
)
GO
IF OBJECT_ID('sln_logs') IS NULL
CREATE TABLE [dbo].[sln_logs](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [slnid] [int] NOT NULL,
    [date] [datetime] NULL,
    [result] [nvarchar](100) NULL,
    [note] [nvarchar](max) NULL,
    [username] [nvarchar](50) NULL,
    [opname] [nvarchar](50) NULL,
    [opuid] [int] NULL,
    [opdate] [datetime] NULL
)
GO
IF OBJECT_ID('sln_pay') IS NULL
CREATE TABLE [dbo].[sln_pay](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [pid] [int] NULL,
    [projname] [nvarchar](300) NULL,
    [accountinfo] [nvarchar](300) NULL,
    [invoicemoney] [decimal](10, 2) NULL,
    [realmoney] [decimal](10, 2) NULL,
    [paymoney] [decimal](18, 2) NULL,
    [rate] [nvarchar](50) NULL,
    [reason] [nvarchar](500) NULL,
    [paydate] [datetime] NULL,
    [opname] [nvarchar](50) NULL,
    [opdate] [datetime] NULL,
    [opuid] [int] NULL,
    [per3] [nvarchar](50) NULL,
    [paypurpose] [nvarchar](50) NULL,
    [guid] [uniqueidentifier] NULL,
    [note] [nvarchar](500) NULL,
    [area] [nvarchar](50) NULL
)
GO
IF OBJECT_ID('sln_contract') IS NULL
CREATE TABLE [dbo].[sln_contract](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [pid] [int] NULL,
    [projname] [nchar](300) NULL,
    [contract_name] [nvarchar](500) NULL,
    [contract_types] [nvarchar](100) NULL,
    [sign_company] [nvarchar](200) NULL,
    [contract_code] [nvarchar](200) NULL,
    [contract_prop] [nvarchar](200) NULL,
    [sign_date] [datetime] NULL,
    [contract_expire] [datetime] NULL,
    [sign_dept] [nvarchar](200) NULL,
    [note] [nvarchar](2000) NULL,
    [area] [nvarchar](200) NULL,
    [guid] [uniqueidentifier] NULL,
    [opname] [nvarchar](50) NULL,
    [opuid] [int] NULL,
    [opdate] [datetime] NULL,
    [contract_money] [decimal](10, 2) NULL,
    [paystatus] [nvarchar](100) NULL
)
GO
IF OBJECT_ID('plan_info') IS NULL
CREATE TABLE [dbo].[plan_info](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [pid] [int] NOT NULL,
    [mid] [int] NOT NULL DEFAULT (0),
    [milestone] [nvarchar](200) NULL,
    [ismilestone] [int] NOT NULL DEFAULT (0),
    [priority] [nvarchar](50) NULL,
    [orderid] [int] NOT NULL DEFAULT (0),
    [mgrname] [nvarchar](50) NULL,
    [color] [nvarchar](50) NULL,
    [remarks] [nvarchar](500) NULL,
    [reason] [nvarchar](max) NULL,
    [per] [int] NULL DEFAULT (0),
    [planstartdate] [datetime] NULL,
    [planenddate] [datetime] NULL,
    [actualstartdate] [datetime] NULL,
    [actualenddate] [datetime] NULL,
    [islock] [int] NOT NULL DEFAULT (0),
    [isclose] [int] NULL DEFAULT (0)
)
GO
INSERT INTO bid_param (name, types, orderid)
SELECT name, types, orderid FROM (VALUES
    (N'施工', 'bidtypes', 1),
    (N'设计', 'bidtypes', 2),
    (N'监理', 'bidtypes', 3),
    (N'综合评估法', 'bidmethod', 1),
    (N'经评审的最低投标价法', 'bidmethod', 2),
    (N'上海', 'city', 1),
    (N'北京', 'city', 2),
    (N'一级建造师', 'projmgrcer', 1),
    (N'二级建造师', 'projmgrcer', 2),
    (N'报名', 'stepname', 1),
    (N'开标', 'stepname', 2),
    (N'浦东新区', 'projarea', 1),
    (N'徐汇区', 'projarea', 2),
    (N'本公司', 'bidcompany', 1),
    (N'价格偏高', 'unbidreason', 1),
    (N'资质不足', 'unbidreason', 2),
    (N'施工合同', 'contract_types', 1),
    (N'采购合同', 'contract_types', 2),
    (N'总包', 'contract_prop', 1),
    (N'分包', 'contract_prop', 2),
    (N'未付款', 'paystatus', 1),
    (N'已付清', 'paystatus', 2),
    (N'不限', 'bidarealimit', 1),
    (N'本市', 'bidarealimit', 2),
    (N'预付款', 'paytype', 1),
    (N'进度款', 'paytype', 2),
    (N'结算款', 'paytype', 3),
    (N'购买标书', 'procstep', 1),
    (N'编制标书', 'procstep', 2),
    (N'递交标书', 'procstep', 3),
    (N'完成', 'procresult', 1),
    (N'进行中', 'procresult', 2)
) AS v (name, types, orderid)
WHERE NOT EXISTS (SELECT 1 FROM bid_param t WHERE t.name = v.name AND t.types = v.types)
INSERT INTO users_roles (rolename)
SELECT rolename FROM (VALUES
    (N'市场调研'),
    (N'工程'),
    (N'技术风险'),
    (N'财务成本部'),
    (N'总经理'),
    (N'董事长')
) AS v (rolename)
WHERE NOT EXISTS (SELECT 1 FROM users_roles t WHERE t.rolename = v.rolename)
GO
-- bid part B2: solution views and milestone dates
IF OBJECT_ID('v_sln') IS NULL EXEC('CREATE VIEW [dbo].[v_sln] AS
SELECT b.id, b.id AS bid, b.projname, b.projtypes, b.bidcompany, b.pcontactname, b.pcontacttel, b.budget, b.days, b.km,
    b.city, b.address, b.area, b.mycompany, b.projmgr, b.projmgrname, s.realmgr, s.builder, s.realprice,
    (SELECT SUM(paymoney) FROM sln_pay WHERE sln_pay.pid = b.id) AS receivemoney, s.remainprice AS remainmoney,
    s.bidprice, s.remainprice, s.auditprice, s.sstart, s.send, s.sdays, s.checkdate, s.maintain, s.progress, s.status,
    s.per2, s.is_bid_doc_get, s.is_agree_money_return, s.is_bid_edoc_get, s.is_contract_get, s.is_jgpic_get,
    s.is_jgdoc_get, s.is_jgmoney_finished, s.is_audit_doc_get
FROM bid_lists b LEFT JOIN sln_lists s ON b.id = s.pid
WHERE b.isbid = 1')
GO
IF OBJECT_ID('v_bid_sln_all') IS NULL EXEC('CREATE VIEW [dbo].[v_bid_sln_all] AS
SELECT b.id, b.projname, b.projtypes, b.projmgrname, b.biddate, b.isbid, b.bidstatus, s.realprice, s.bidprice, s.remainprice
FROM bid_lists b LEFT JOIN sln_lists s ON b.id = s.pid')
GO
IF OBJECT_ID('GetMileStoneDate') IS NULL EXEC('CREATE FUNCTION [dbo].[GetMileStoneDate](@id int, @t varchar(10))
RETURNS datetime
AS
BEGIN
    DECLARE @d datetime
    IF @t = ''min''
        SELECT @d = MIN(planstartdate) FROM plan_info WHERE mid = @id
    ELSE
        SELECT @d = MAX(planenddate) FROM plan_info WHERE mid = @id
    RETURN @d
END')
GO

-- Helpdesk tools: bookings that DB_Tool deletes by age
IF OBJECT_ID('book_booklist') IS NULL
CREATE TABLE [dbo].[book_booklist](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [begintime] [datetime] NULL
)
GO
