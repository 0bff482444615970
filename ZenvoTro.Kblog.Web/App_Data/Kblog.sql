-- The site's tables (T-SQL); the SQL Server stand-in in stubs/ runs this file on a new database.
CREATE TABLE K_LimitIP (
    ID int IDENTITY(1,1) PRIMARY KEY,
    IP nvarchar(50) NOT NULL,
    LimitDate datetime NULL DEFAULT (GETDATE()),
    RemoveDate datetime NULL,
    Operate nvarchar(50) NULL,
    Description nvarchar(200) NULL
);
CREATE TABLE K_Log (
    ID int IDENTITY(1,1) PRIMARY KEY,
    IP nvarchar(50) NOT NULL,
    Describe nvarchar(200) NULL,
    LogDate datetime NOT NULL DEFAULT (GETDATE())
);
CREATE TABLE K_Login (
    LoginName nvarchar(16) PRIMARY KEY,
    LoginPass nvarchar(50) NOT NULL,
    Role int NOT NULL DEFAULT (0),
    LoginDate datetime NULL,
    CreateDate datetime NOT NULL DEFAULT (GETDATE())
);
CREATE TABLE K_Menu (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Text nvarchar(50) NOT NULL,
    Url nvarchar(200) NULL
);
