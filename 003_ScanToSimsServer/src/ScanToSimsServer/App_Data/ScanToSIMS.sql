-- The Scan to SIMS database (SQL Server, T-SQL; batches separated by GO). Columns as the web site's
-- and the service's SQL and LINQ to SQL mappings use them (index tables: BRAVENOR_ScanToSIMSDataClasses
-- and Scan_To_SIMS_DataClassesDataContext designer files). stubs/SqlServer/start runs it once.
CREATE DATABASE BRAVENOR_ScanToSIMS
GO
USE BRAVENOR_ScanToSIMS
GO
CREATE TABLE Params (
    Name NVARCHAR(100) NOT NULL PRIMARY KEY,
    Value NVARCHAR(4000) NULL,
    Description NVARCHAR(1000) NULL
)
GO
CREATE TABLE Batches (
    ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    BatchID NVARCHAR(50) NOT NULL,
    UserName NVARCHAR(100) NULL,
    Password NVARCHAR(1000) NULL,
    Summary NVARCHAR(500) NULL,
    Notes NVARCHAR(2000) NULL,
    DocumentType NVARCHAR(200) NULL,
    DocumentStatus NVARCHAR(200) NULL,
    DocumentName NVARCHAR(500) NULL,
    PersonType INT NULL,
    ActionDate DATETIME NULL,
    DoubleSided BIT NULL,
    MultipleDocsPerPerson BIT NULL,
    SameDocumentToAll BIT NULL,
    Mode INT NULL,
    IsPrivate BIT NULL,
    IsDeleted BIT NULL,
    SIMSDBServer NVARCHAR(200) NULL,
    SIMSDBName NVARCHAR(200) NULL,
    SIMSDBFriendlyName NVARCHAR(200) NULL
)
GO
CREATE TABLE DeviceTickets (
    ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    BatchID NVARCHAR(50) NOT NULL,
    PersonID NVARCHAR(50) NOT NULL,
    Name NVARCHAR(200) NULL,
    RegGroup NVARCHAR(100) NULL,
    YearGroup NVARCHAR(100) NULL,
    Forename NVARCHAR(100) NULL,
    Surname NVARCHAR(100) NULL,
    IntakeGroup NVARCHAR(100) NULL,
    ApplicationStatus NVARCHAR(100) NULL,
    Completed DATETIME NULL
)
GO
CREATE TABLE Jobs (
    ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    JobID NVARCHAR(50) NOT NULL,
    BatchID NVARCHAR(50) NULL,
    ActionDate DATETIME NULL,
    Status NVARCHAR(100) NULL,
    Comments NVARCHAR(MAX) NULL,
    PersonID BIGINT NULL
)
GO
CREATE TABLE DemoUploads (
    DemoUploadID INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PersonID NVARCHAR(50) NULL,
    Summary NVARCHAR(1000) NULL,
    Notes NVARCHAR(MAX) NULL,
    DocumentType NVARCHAR(200) NULL,
    DocumentStatus NVARCHAR(200) NULL,
    UploadedOn DATETIME NULL,
    UploadedBy NVARCHAR(100) NULL,
    FilePath NVARCHAR(1000) NULL,
    PersonType INT NULL
)
GO
CREATE TABLE ImportExports (
    ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ImportExport INT NULL,
    FileName NVARCHAR(500) NULL,
    ExternalLEAEstab NVARCHAR(100) NULL,
    ProcessDate DATETIME NULL,
    PupilsProcessed INT NULL,
    FilesProcessed INT NULL,
    Result NVARCHAR(1000) NULL,
    UserName NVARCHAR(100) NULL,
    SIMSDBFriendlyName NVARCHAR(200) NULL
)
GO
CREATE TABLE ImportExportDetails (
    ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ImportExportID INT NOT NULL,
    PersonID INT NULL,
    DocumentName NVARCHAR(500) NULL,
    DocumentType NVARCHAR(200) NULL,
    DocumentStatus NVARCHAR(200) NULL,
    DocumentID INT NULL,
    Result NVARCHAR(100) NULL
)
GO
CREATE TABLE Users (
    ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UserName NVARCHAR(100) NOT NULL,
    SIMSDBFriendlyName NVARCHAR(200) NULL,
    PINCode NVARCHAR(100) NULL
)
GO
CREATE TABLE ActionLog (
    ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ActionType INT NULL,
    PersonID INT NULL,
    PersonName NVARCHAR(200) NULL,
    PersonType INT NULL,
    DocumentType NVARCHAR(200) NULL,
    DocumentStatus NVARCHAR(200) NULL,
    Summary NVARCHAR(MAX) NULL,
    Notes NVARCHAR(MAX) NULL,
    DocumentName NVARCHAR(500) NULL,
    ActionDate DATETIME NULL,
    UserName NVARCHAR(100) NULL,
    SIMSDBFriendlyName NVARCHAR(200) NULL
)
GO
CREATE TABLE SearchHistory (
    ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ActionDate DATETIME NULL,
    UserName NVARCHAR(100) NULL,
    SearchText NVARCHAR(1000) NULL,
    PersonType INT NULL,
    SIMSDBFriendlyName NVARCHAR(200) NULL
)
GO
CREATE TABLE DBInfoForIndexing (
    ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DBFriendlyName NVARCHAR(200) NOT NULL,
    SIMSUsername NVARCHAR(100) NULL,
    SIMSPassword NVARCHAR(1000) NULL
)
GO
-- The document index. Deleting a document, person or word deletes its links.
CREATE TABLE Documents (
    doc_id BIGINT NOT NULL,
    doc_note NVARCHAR(MAX) NULL,
    doc_summary NVARCHAR(MAX) NULL,
    doc_personType NCHAR(10) NOT NULL,
    DocumentType NCHAR(50) NULL,
    DocumentStatus NCHAR(50) NULL,
    CreatedByID INT NULL,
    LastModifiedDate DATETIME NULL,
    AttachmentName NVARCHAR(MAX) NULL,
    SIMSDBFriendlyName NVARCHAR(200) NOT NULL,
    PRIMARY KEY (doc_id, SIMSDBFriendlyName)
)
GO
CREATE TABLE People (
    person_id BIGINT NOT NULL,
    person_name NVARCHAR(MAX) NOT NULL,
    student_status NVARCHAR(MAX) NULL,
    ApplicationID BIGINT NOT NULL,
    ApplicationStatus NVARCHAR(1000) NULL,
    SIMSDBFriendlyName NVARCHAR(200) NOT NULL,
    PRIMARY KEY (person_id, SIMSDBFriendlyName)
)
GO
CREATE TABLE Words (
    word_text NVARCHAR(50) NOT NULL,
    word_id BIGINT IDENTITY(1,1) NOT NULL PRIMARY KEY
)
GO
CREATE TABLE LinkedDocuments (
    doc_id BIGINT NOT NULL,
    student_id BIGINT NOT NULL,
    SIMSDBFriendlyName NVARCHAR(200) NOT NULL,
    PRIMARY KEY (doc_id, student_id, SIMSDBFriendlyName),
    FOREIGN KEY (doc_id, SIMSDBFriendlyName) REFERENCES Documents (doc_id, SIMSDBFriendlyName) ON DELETE CASCADE,
    FOREIGN KEY (student_id, SIMSDBFriendlyName) REFERENCES People (person_id, SIMSDBFriendlyName) ON DELETE CASCADE
)
GO
CREATE TABLE LinkedWords (
    word_id BIGINT NOT NULL,
    doc_id BIGINT NOT NULL,
    SIMSDBFriendlyName NVARCHAR(200) NOT NULL,
    PRIMARY KEY (word_id, doc_id, SIMSDBFriendlyName),
    FOREIGN KEY (doc_id, SIMSDBFriendlyName) REFERENCES Documents (doc_id, SIMSDBFriendlyName) ON DELETE CASCADE,
    FOREIGN KEY (word_id) REFERENCES Words (word_id) ON DELETE CASCADE
)
GO
-- Job logs: the jobs of a user's batches in one SIMS database, newest first, with the person's name
-- from the batch's device ticket.
CREATE PROCEDURE SP_AuditTrail @UserName NVARCHAR(100), @DBName NVARCHAR(200)
AS
SELECT Jobs.JobID AS ID, Batches.Summary, Batches.Notes, Jobs.ActionDate, Batches.UserName, Jobs.Status,
       Batches.PersonType, Batches.Mode, DeviceTickets.Name
FROM Jobs
INNER JOIN Batches ON Batches.BatchID = Jobs.BatchID
LEFT JOIN DeviceTickets ON DeviceTickets.BatchID = Jobs.BatchID AND DeviceTickets.PersonID = Jobs.PersonID
WHERE Batches.UserName = @UserName AND Batches.SIMSDBFriendlyName = @DBName
ORDER BY Jobs.ActionDate DESC
GO
-- The local administrator (compared as plain text; change it on the Account page) and demo mode.
INSERT INTO Params (Name, Value, Description) VALUES (N'LocalAdminUser', N'admin', N'')
INSERT INTO Params (Name, Value, Description) VALUES (N'LocalAdminPassword', N'admin', N'')
INSERT INTO Params (Name, Value, Description) VALUES (N'DemoMode', N'True', N'')
GO
