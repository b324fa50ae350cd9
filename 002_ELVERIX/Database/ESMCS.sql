-- ESMCS database: the tables and views the program reads (see DatabaseTool) and the rows it starts with.

-- Meter commands: Obis dotted decimal (e.g. 1.0.0.8.0.255), ClassID and Attribute 4 hex digits (e.g. 0008, 0200).
CREATE TABLE Command_UZ (CmdID INT NOT NULL, Obis NVARCHAR(50), ClassID NVARCHAR(4), Attribute NVARCHAR(4), DataType INT, Write_YN INT, CmdType INT, DLT645_2007 NVARCHAR(10), Program INT, WriteInvokeID INT, Explain NVARCHAR(200));
CREATE TABLE Command_DLMS (CmdID INT PRIMARY KEY, Obis NVARCHAR(50), ClassID NVARCHAR(4), Attribute NVARCHAR(4), Scaler INT, DataUnits NVARCHAR(50));

-- Commands listed per meter model and group (GroupCode 3 digits), shown through View_MeterCmdList.
CREATE TABLE MeterCmdList (MeterType NVARCHAR(100), GroupCode NVARCHAR(3), Item INT, CmdID INT);
CREATE VIEW View_MeterCmdList AS SELECT l.MeterType, l.GroupCode, l.Item, c.CmdID, c.Obis, c.ClassID, c.Attribute, c.Explain FROM MeterCmdList l INNER JOIN Command_UZ c ON c.CmdID = l.CmdID;

-- Captions of profile capture objects: ClassID and Attribute decimal (8, 2), OBIS as A-B:C.D.E.F.
CREATE TABLE ProfileItems (ClassID NVARCHAR(5), OBIS NVARCHAR(30), Attribute NVARCHAR(5), Item INT, ItemName NVARCHAR(100), Unit NVARCHAR(50), Scaler INT NOT NULL DEFAULT 0);
CREATE TABLE ProfileItems_NewIns (ClassID NVARCHAR(5), OBIS NVARCHAR(30), Attribute NVARCHAR(5), Item INT, ItemName NVARCHAR(100), Unit NVARCHAR(50), Scaler INT NOT NULL DEFAULT 0);

CREATE TABLE Event (EventCode NVARCHAR(6), Description NVARCHAR(200));

-- Event filters: EventCode is the bit index 0..255, LogFilter 1 = ticked.
CREATE TABLE Filter_CommunicationEvent (EventCode INT PRIMARY KEY, LogFilter INT, ThreePhase BIT, SinglePhase BIT);
CREATE TABLE Filter_SwitchEvent (EventCode INT PRIMARY KEY, LogFilter INT, ThreePhase BIT, SinglePhase BIT);
CREATE TABLE Filter_ProgrammingEvent (EventCode INT PRIMARY KEY, LogFilter INT, SinglePhase BIT);
CREATE TABLE Filter_SelfDiagnostic (EventCode INT PRIMARY KEY, LogFilter INT);
CREATE TABLE Filter_AccessControlEvent (EventCode INT PRIMARY KEY, LogFilter INT);

-- Meter models (ProtocolNo 3 = DLMS), operators and their rights.
CREATE TABLE MeterType (MeterKind NVARCHAR(100) PRIMARY KEY, Remark NVARCHAR(100), ProtocolNo INT);
CREATE TABLE Operator (OperatorName NVARCHAR(50) PRIMARY KEY, Password NVARCHAR(50), Level INT);
CREATE TABLE Rights (MeterKind NVARCHAR(100), ItemName NVARCHAR(100), Level INT, CanRead INT, CanWrite INT);

INSERT INTO MeterType (MeterKind, Remark, ProtocolNo) VALUES
('DORLERIO 57HFIfX2C9U20E151-3000', 'DORLERIO 57HFIfX2C9U20E151-3000', 3),
('HMS16 S57LFIfX2C9U32F122-3000', 'HMS16 S57LFIfX2C9U32F122-3000', 3),
('HMS16-S', 'HMS16-S', 3),
('DORLERIO-S', 'DORLERIO-S', 3),
('DORLERIO S07LFIfX2C9U45E121-0000', 'DORLERIO S07LFIfX2C9U45E121-0000', 3),
('DORLERIO-1', 'DORLERIO-1', 3),
('HMS16-1', 'HMS16-1', 3),
('HMS16-QUATATRA-4-RP', 'HMS16-QUATATRA-4-RP', 3),
('CALLEVIA-4-RP', 'CALLEVIA-4-RP', 3),
('HMS16-QUATATRA-4-RP-V2', 'HMS16-QUATATRA-4-RP-V2', 3),
('CALLEVIA-4-RP-V2', 'CALLEVIA-4-RP-V2', 3);

INSERT INTO Operator (OperatorName, Password, Level) VALUES ('admin', 'admin', 3);
