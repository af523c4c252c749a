-- The suite's database: every table, view and function the applications use, and the seed that first use needs.
-- T-SQL; batches end with a GO line. Run by Helpdesk's DB_Tool "install" and by run.sh into an empty database.

-- Users, roles and departments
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
    [status] [nvarchar](50) NULL
)
GO
CREATE TABLE [dbo].[users_roles](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [rolename] [nvarchar](50) NOT NULL,
    [roletype] [nvarchar](50) NULL
)
GO
CREATE TABLE [dbo].[users_usersinroles](
    [uid] [int] NOT NULL,
    [rolename] [nvarchar](50) NOT NULL
)
GO
CREATE TABLE [dbo].[users_dept](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [catname] [nvarchar](100) NOT NULL,
    [parentid] [int] NOT NULL DEFAULT (0),
    [orderid] [int] NOT NULL DEFAULT (0)
)
GO
INSERT INTO users_dept (catname, orderid) VALUES (N'总经办', 1)
INSERT INTO users_users (username, password, displayname, department, email, isenable)
    VALUES ('admin', 'CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C', N'管理员', N'总经办', 'admin@example.com', 1)
INSERT INTO users_roles (rolename) VALUES ('administrators')
INSERT INTO users_roles (rolename) VALUES ('audit')
INSERT INTO users_roles (rolename) VALUES ('supporter')
INSERT INTO users_roles (rolename) VALUES ('xjsupporter')
INSERT INTO users_usersinroles (uid, rolename) SELECT uid, 'administrators' FROM users_users WHERE username = 'admin'
GO

-- bid part B2: solution views, milestone dates, task close flag, parameters of the tender form, payments and progress
ALTER TABLE [dbo].[plan_info] ADD [isclose] [int] NULL DEFAULT (0)
GO
CREATE VIEW [dbo].[v_sln] AS
SELECT b.id, b.id AS bid, b.projname, b.projtypes, b.bidcompany, b.pcontactname, b.pcontacttel, b.budget, b.days, b.km,
    b.city, b.address, b.area, b.mycompany, b.projmgr, b.projmgrname, s.realmgr, s.builder, s.realprice,
    (SELECT SUM(paymoney) FROM sln_pay WHERE sln_pay.pid = b.id) AS receivemoney, s.remainprice AS remainmoney,
    s.bidprice, s.remainprice, s.auditprice, s.sstart, s.send, s.sdays, s.checkdate, s.maintain, s.progress, s.status,
    s.per2, s.is_bid_doc_get, s.is_agree_money_return, s.is_bid_edoc_get, s.is_contract_get, s.is_jgpic_get,
    s.is_jgdoc_get, s.is_jgmoney_finished, s.is_audit_doc_get
FROM bid_lists b LEFT JOIN sln_lists s ON b.id = s.pid
WHERE b.isbid = 1
GO
CREATE VIEW [dbo].[v_bid_sln_all] AS
SELECT b.id, b.projname, b.projtypes, b.projmgrname, b.biddate, b.isbid, b.bidstatus, s.realprice, s.bidprice, s.remainprice
FROM bid_lists b LEFT JOIN sln_lists s ON b.id = s.pid
GO
CREATE FUNCTION [dbo].[GetMileStoneDate](@id int, @t varchar(10))
RETURNS datetime
AS
BEGIN
    DECLARE @d datetime
    IF @t = 'min'
        SELECT @d = MIN(planstartdate) FROM plan_info WHERE mid = @id
    ELSE
        SELECT @d = MAX(planenddate) FROM plan_info WHERE mid = @id
    RETURN @d
END
GO
INSERT INTO bid_param (name, types, orderid) VALUES (N'不限', 'bidarealimit', 1)
INSERT INTO bid_param (name, types, orderid) VALUES (N'本市', 'bidarealimit', 2)
INSERT INTO bid_param (name, types, orderid) VALUES (N'预付款', 'paytype', 1)
INSERT INTO bid_param (name, types, orderid) VALUES (N'进度款', 'paytype', 2)
INSERT INTO bid_param (name, types, orderid) VALUES (N'结算款', 'paytype', 3)
INSERT INTO bid_param (name, types, orderid) VALUES (N'购买标书', 'procstep', 1)
INSERT INTO bid_param (name, types, orderid) VALUES (N'编制标书', 'procstep', 2)
INSERT INTO bid_param (name, types, orderid) VALUES (N'递交标书', 'procstep', 3)
INSERT INTO bid_param (name, types, orderid) VALUES (N'完成', 'procresult', 1)
INSERT INTO bid_param (name, types, orderid) VALUES (N'进行中', 'procresult', 2)
GO
