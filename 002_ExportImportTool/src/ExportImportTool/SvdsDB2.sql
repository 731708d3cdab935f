-- SvdsDB2: the product's database, version 4.28.0
CREATE TABLE [storages] (
    [storageId] int IDENTITY(1,1) PRIMARY KEY,
    [storageName] nvarchar(512) NOT NULL,
    [isStorageLocal] bit NOT NULL DEFAULT (1)
)
GO
CREATE TABLE [users] (
    [userId] int IDENTITY(1,1) PRIMARY KEY,
    [role] int NOT NULL,
    [login] varchar(50) NOT NULL,
    [password] varchar(40) NOT NULL,
    [name] nvarchar(50) NULL,
    [storageName] nvarchar(512) NULL,
    [active] bit NOT NULL DEFAULT (1),
    [forceToChangePassword] bit NOT NULL DEFAULT (0),
    [allowViewAllVideos] bit NOT NULL DEFAULT (0),
    [viewLockdownVideos] bit NOT NULL DEFAULT (0),
    [canUseMobileApp] bit NOT NULL DEFAULT (0),
    [deleteVideoInAdmin] bit NOT NULL DEFAULT (0),
    [logInAttempts] int NOT NULL DEFAULT (0),
    [badgeNumber] varchar(50) NULL,
    [resetSecurityQuestions] bit NOT NULL DEFAULT (0),
    [useADAuth] bit NOT NULL DEFAULT (0),
    [canUploadFromComputer] bit NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [categories] (
    [categoryId] int IDENTITY(1,1) PRIMARY KEY,
    [categoryName] varchar(100) NOT NULL,
    [retentionPeriod] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [cameras] (
    [cameraId] int IDENTITY(1,1) PRIMARY KEY,
    [serialNo] varchar(50) NOT NULL,
    [ownerId] int NOT NULL,
    [publicKey] image NULL,
    [password] varchar(50) NULL
)
GO
CREATE TABLE [files] (
    [fileId] int IDENTITY(1,1) PRIMARY KEY,
    [storageId] int NOT NULL,
    [ownerId] int NULL,
    [keepForever] bit NOT NULL DEFAULT (0),
    [creationDate] datetime NOT NULL,
    [signature] image NULL,
    [signatureValid] int NOT NULL DEFAULT (0),
    [fileName] ntext NULL,
    [comments] ntext NULL,
    [duration] datetime NULL,
    [recordedDate] datetime NULL,
    [lockdownVideos] bit NOT NULL DEFAULT (0),
    [isVideoLocal] bit NOT NULL DEFAULT (1),
    [caseNumber] nvarchar(50) NULL,
    [status] int NOT NULL DEFAULT (1),
    [cameraSerialNumber] varchar(50) NULL
)
GO
CREATE TABLE [fsengine_files] (
    [fileId] int NOT NULL PRIMARY KEY,
    [fileName] varchar(260) NOT NULL
)
GO
CREATE TABLE [fileCategories] (
    [fileId] int NOT NULL,
    [categoryId] int NOT NULL
)
GO
CREATE TABLE [masterlog] (
    [eventId] int IDENTITY(1,1) PRIMARY KEY,
    [severity] int NOT NULL,
    [sourceName] varchar(50) NOT NULL,
    [timestamp] datetime NOT NULL,
    [eventMessage] ntext NOT NULL
)
GO
CREATE TABLE [cloudAccount] (
    [cloudAccountId] int IDENTITY(1,1) PRIMARY KEY,
    [userToken] varchar(256) NOT NULL,
    [accessKeyId] varchar(256) NOT NULL,
    [secretAccessKey] varchar(256) NOT NULL,
    [bucketPrefix] varchar(256) NOT NULL,
    [fullComputerName] nvarchar(256) NOT NULL
)
GO
CREATE TABLE [userQuestions] (
    [userId] int NOT NULL,
    [questionId] int NOT NULL,
    [answer] nvarchar(256) NOT NULL
)
GO
CREATE TABLE [databaseVersion] (
    [version] varchar(20) NOT NULL
)
GO
INSERT INTO [databaseVersion] ([version]) VALUES ('4.28.0')
GO
