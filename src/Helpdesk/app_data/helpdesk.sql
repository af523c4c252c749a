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

-- profile: images of a solution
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
CREATE FUNCTION [dbo].[GetChildCount](@id int)
RETURNS int
AS
BEGIN
    DECLARE @c int
    SELECT @c = COUNT(*) FROM edoc_folder WHERE parentid = @id AND isdelete = 0
    RETURN @c
END
GO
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
CREATE TABLE [dbo].[excelTemplate](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [excelname] [nvarchar](200) NULL,
    [tblname] [nvarchar](200) NULL
)
GO
CREATE TABLE [dbo].[excelTemplate_Detail](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [excelId] [int] NULL,
    [coldbname] [nvarchar](200) NULL,
    [colexcelname] [nvarchar](200) NULL,
    [isuse] [nvarchar](10) NULL,
    [req] [nvarchar](10) NULL
)
GO
INSERT INTO edoc_folder (foldername, parentid, path, orderid) VALUES (N'公共文档', 0, '.1.', 1)
INSERT INTO edoc_folder (foldername, parentid, path, orderid) VALUES (N'规章制度', 1, '.1.2.', 1)
INSERT INTO edoc_folder (foldername, parentid, path, orderid) VALUES (N'表格下载', 1, '.1.3.', 2)
INSERT INTO edoc_folder (foldername, parentid, path, orderid) VALUES (N'考勤', 2, '.1.2.4.', 1)
GO
