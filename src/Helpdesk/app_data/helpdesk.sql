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

-- Helpdesk tools: bookings that DB_Tool deletes by age
CREATE TABLE [dbo].[book_booklist](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [begintime] [datetime] NULL
)
GO
