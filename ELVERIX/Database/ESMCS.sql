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

-- Clock, device information, transformer and temperature, demand periods, clear data: read, write, export
-- Device nameplate (class 1 data, octet-string text), meter constants and ratings (class 3), module items (0.128 manufacturer objects).
INSERT INTO Command_UZ (CmdID, Obis, ClassID, Attribute, DataType, Write_YN) VALUES
(100001, '0.0.42.0.0.255', '0001', '0200', 9, 1),
(100002, '0.0.96.1.0.255', '0001', '0200', 9, 1),
(100003, '0.0.96.1.1.255', '0001', '0200', 9, 1),
(100004, '0.128.96.1.4.255', '0001', '0200', 9, 1),
(100006, '0.128.96.1.0.255', '0001', '0200', 9, 1),
(100007, '0.128.96.1.1.255', '0001', '0200', 9, 1),
(100008, '0.128.96.1.2.255', '0001', '0200', 9, 1),
(100009, '0.128.96.1.3.255', '0001', '0200', 9, 1),
(100011, '0.128.96.2.0.255', '0001', '0200', 6, 1),
(100014, '0.0.96.1.2.255', '0001', '0200', 9, 1),
(100015, '0.0.96.1.3.255', '0001', '0200', 9, 1),
(100016, '0.0.96.1.4.255', '0001', '0200', 9, 1),
(100017, '0.0.96.1.6.255', '0001', '0200', 9, 1),
(100018, '0.0.96.1.8.255', '0001', '0200', 9, 1),
(100019, '1.0.0.3.0.255', '0003', '0200', 6, 1),
(100020, '1.0.0.3.1.255', '0003', '0200', 6, 1),
(100022, '0.128.96.2.1.255', '0001', '0200', 6, 1),
(100023, '0.0.96.1.5.255', '0001', '0200', 9, 1),
(100024, '1.0.0.6.4.255', '0003', '0200', 18, 1),
(100040, '0.0.96.1.7.255', '0001', '0200', 9, 1),
(110021, '0.128.96.3.0.255', '0001', '0200', 17, 1),
(110022, '0.128.96.3.1.255', '0001', '0200', 17, 1),
(110023, '0.128.96.3.2.255', '0001', '0200', 17, 1),
(110024, '0.128.96.1.5.255', '0001', '0200', 9, 1),
(300037, '1.0.0.6.0.255', '0003', '0200', 18, 1),
(300038, '1.0.0.6.1.255', '0003', '0200', 18, 1),
(300039, '1.0.0.6.2.255', '0003', '0200', 18, 1),
(300040, '1.0.0.6.3.255', '0003', '0200', 18, 1);
-- Clock (class 8): time, time zone, status, DST begin/end/deviation/enabled, clock base; local date and time; shift_time (method 6).
INSERT INTO Command_UZ (CmdID, Obis, ClassID, Attribute, DataType, Write_YN) VALUES
(110000, '0.0.1.0.0.255', '0008', '0200', 9, 1),
(110001, '0.0.1.0.0.255', '0008', '0300', 16, 1),
(110002, '0.0.1.0.0.255', '0008', '0400', 17, 1),
(110003, '0.0.1.0.0.255', '0008', '0500', 9, 1),
(110004, '0.0.1.0.0.255', '0008', '0600', 9, 1),
(110005, '0.0.1.0.0.255', '0008', '0700', 15, 1),
(110006, '0.0.1.0.0.255', '0008', '0800', 3, 1),
(110007, '0.0.1.0.0.255', '0008', '0900', 22, 1),
(110008, '1.0.0.9.2.255', '0001', '0200', 9, 1),
(110009, '1.0.0.9.1.255', '0001', '0200', 9, 1),
(110020, '0.0.1.0.0.255', '0008', '0600', 16, 2);
-- Transformer ratios (class 1): current/voltage numerator and denominator; ambient temperature (class 3, 0.1 degC).
INSERT INTO Command_UZ (CmdID, Obis, ClassID, Attribute, DataType, Write_YN) VALUES
(220000, '1.0.0.4.2.255', '0001', '0200', 18, 1),
(220001, '1.0.0.4.3.255', '0001', '0200', 18, 1),
(220002, '1.0.0.4.5.255', '0001', '0200', 18, 1),
(220003, '1.0.0.4.6.255', '0001', '0200', 18, 1),
(220004, '0.0.96.9.0.255', '0003', '0200', 16, 1);
-- Demand periods (s) and numbers of periods; each CmdID also has a CmdType 3 row with its OBIS as 12 hex digits.
INSERT INTO Command_UZ (CmdID, Obis, ClassID, Attribute, DataType, Write_YN, CmdType) VALUES
(320035, '1.0.0.8.0.255', '0001', '0200', 6, 1, NULL),
(320036, '1.0.1.4.0.255', '0005', '0900', 18, 1, NULL),
(320037, '1.0.0.8.7.255', '0001', '0200', 6, 1, NULL),
(320038, '1.0.11.4.0.255', '0005', '0900', 18, 1, NULL),
(320035, '0100000800FF', '0001', '0200', 6, 1, 3),
(320036, '0100010400FF', '0005', '0900', 18, 1, 3),
(320037, '0100000807FF', '0001', '0200', 6, 1, 3),
(320038, '01000B0400FF', '0005', '0900', 18, 1, 3);

-- Threshold values, limiter, register monitor: read, write, export
-- Supervision register monitors (class 21, attribute 2 thresholds: array of up and down, double-long-unsigned).
-- Limiters (class 71) for power, current, voltage and magnetic field: threshold_active (4), min over / under threshold duration (6, 7).
INSERT INTO Command_UZ (CmdID, Obis, ClassID, Attribute, DataType, Write_YN, WriteInvokeID) VALUES
(300052, '0.0.16.1.1.255', '0015', '0200', 1, 1, 1),
(300053, '0.0.16.1.2.255', '0015', '0200', 1, 1, 1),
(300054, '0.0.16.1.3.255', '0015', '0200', 1, 1, 1),
(300055, '0.0.16.1.4.255', '0015', '0200', 1, 1, 1),
(300056, '0.0.17.0.0.255', '0047', '0400', 6, 1, 1),
(300058, '0.0.17.0.0.255', '0047', '0600', 6, 1, 1),
(300059, '0.0.17.0.0.255', '0047', '0700', 6, 1, 1),
(300060, '0.0.17.0.1.255', '0047', '0400', 6, 1, 1),
(300062, '0.0.17.0.1.255', '0047', '0600', 6, 1, 1),
(300063, '0.0.17.0.1.255', '0047', '0700', 6, 1, 1),
(300064, '0.0.17.0.2.255', '0047', '0400', 6, 1, 1),
(300066, '0.0.17.0.2.255', '0047', '0600', 6, 1, 1),
(300067, '0.0.17.0.2.255', '0047', '0700', 6, 1, 1),
(300070, '0.0.17.0.3.255', '0047', '0600', 6, 1, 1),
(300071, '0.0.17.0.3.255', '0047', '0700', 6, 1, 1);
-- Quality thresholds (class 3 registers, attribute 2): limits (D 31 under, 35 over, 39 missing) and their time thresholds
-- (D 43, 44, 45) in s; percentages x0.01, temperature x0.1 degC, voltages, currents and frequency deviations x0.01, tangent x0.001.
INSERT INTO Command_UZ (CmdID, Obis, ClassID, Attribute, DataType, Write_YN) VALUES
(320000, '1.0.11.35.1.255', '0003', '0200', 6, 1),
(320007, '1.0.11.44.1.255', '0003', '0200', 18, 1),
(320001, '0.0.96.9.35.255', '0003', '0200', 6, 1),
(320008, '0.0.96.9.44.255', '0003', '0200', 18, 1),
(320004, '1.0.11.35.2.255', '0003', '0200', 6, 1),
(320011, '1.0.11.44.2.255', '0003', '0200', 18, 1),
(320017, '1.0.0.9.11.255', '0003', '0200', 18, 1),
(320018, '1.0.12.31.0.255', '0003', '0200', 18, 1),
(320019, '1.0.12.43.0.255', '0003', '0200', 18, 1),
(320020, '1.0.12.35.0.255', '0003', '0200', 18, 1),
(320021, '1.0.12.44.0.255', '0003', '0200', 18, 1),
(320022, '1.0.12.39.0.255', '0003', '0200', 18, 1),
(320023, '1.0.12.45.0.255', '0003', '0200', 18, 1),
(320024, '1.0.131.35.0.255', '0003', '0200', 18, 1),
(320025, '1.0.131.44.0.255', '0003', '0200', 18, 1),
(320026, '1.0.12.39.1.255', '0003', '0200', 18, 1),
(320027, '1.0.12.45.1.255', '0003', '0200', 18, 1),
(320028, '1.0.11.35.0.255', '0003', '0200', 18, 1),
(320029, '1.0.11.44.0.255', '0003', '0200', 18, 1),
(320030, '1.0.129.35.0.255', '0003', '0200', 18, 1),
(320031, '1.0.129.44.0.255', '0003', '0200', 18, 1),
(320032, '1.0.14.35.2.255', '0003', '0200', 18, 1),
(320033, '1.0.14.35.0.255', '0003', '0200', 18, 1),
(320034, '1.0.14.31.0.255', '0003', '0200', 18, 1),
(320002, '1.0.130.35.0.255', '0003', '0200', 18, 1),
(320009, '1.0.130.44.0.255', '0003', '0200', 18, 1),
(320039, '0.0.96.50.1.255', '0003', '0200', 18, 1),
(320040, '0.0.96.50.2.255', '0003', '0200', 18, 1),
(320041, '0.0.96.50.3.255', '0003', '0200', 18, 1);

-- The meter's communication settings: RF, module, APN, 4G, Ethernet gateway, IEC/HDLC setup
-- RF module parameters (0.0.96.60.x manufacturer objects); GPRS/4G module and APN items (0.0.96.61.x, 0.0.96.62.x);
-- server IP (IPv4 setup, class 42) and port (TCP-UDP setup, class 41), APN (GPRS modem setup, class 45), destination list
-- (auto connect, class 29); Ethernet gateway: IPv4 setup 0.1.25.1.0.255 (IP, subnet mask, gateway, DHCP) and MAC (class 43).
INSERT INTO Command_UZ (CmdID, Obis, ClassID, Attribute, DataType, Write_YN) VALUES
(100037, '0.0.96.61.22.255', '0001', '0200', 9, 1),
(100038, '0.0.96.61.23.255', '0001', '0200', 17, 1),
(500000, '0.0.96.60.0.255', '0001', '0200', 9, 1),
(500001, '0.0.96.60.1.255', '0001', '0200', 9, 1),
(500002, '0.0.96.60.2.255', '0001', '0200', 9, 1),
(500003, '0.0.96.60.3.255', '0001', '0200', 17, 1),
(500004, '0.0.96.60.4.255', '0001', '0200', 9, 1),
(500005, '0.0.96.60.5.255', '0001', '0200', 17, 1),
(500006, '0.0.96.60.6.255', '0001', '0200', 17, 1),
(500007, '0.0.96.60.7.255', '0001', '0200', 17, 1),
(500008, '0.0.96.60.8.255', '0001', '0200', 18, 1),
(500009, '0.0.96.60.9.255', '0001', '0200', 17, 1),
(500010, '0.0.96.60.10.255', '0001', '0200', 17, 1),
(500011, '0.0.96.60.11.255', '0001', '0200', 17, 1),
(500012, '0.0.96.60.12.255', '0001', '0200', 18, 1),
(500013, '0.0.96.60.13.255', '0001', '0200', 18, 1),
(500014, '0.0.96.60.14.255', '0001', '0200', 17, 1),
(500015, '0.0.96.60.15.255', '0001', '0200', 18, 1),
(500016, '0.0.96.60.16.255', '0001', '0200', 18, 1),
(500017, '0.0.96.60.17.255', '0001', '0200', 18, 1),
(500018, '0.0.96.60.18.255', '0001', '0200', 18, 1),
(500019, '0.0.96.60.19.255', '0001', '0200', 18, 1),
(500020, '0.0.96.60.20.255', '0001', '0200', 18, 1),
(500021, '0.0.96.60.21.255', '0001', '0200', 17, 1),
(500022, '0.0.96.60.22.255', '0001', '0200', 15, 1),
(500023, '0.0.96.60.23.255', '0001', '0200', 15, 1),
(500024, '0.0.96.60.24.255', '0001', '0200', 15, 1),
(500025, '0.0.96.60.25.255', '0001', '0200', 15, 1),
(500026, '0.0.96.60.26.255', '0001', '0200', 25, 1),
(500027, '0.0.96.60.27.255', '0001', '0200', 25, 1),
(500028, '0.0.96.60.28.255', '0001', '0200', 25, 1),
(500029, '0.0.96.60.29.255', '0001', '0200', 9, 1),
(500030, '0.0.96.60.30.255', '0001', '0200', 17, 1),
(500031, '0.0.96.60.31.255', '0001', '0200', 17, 1),
(500032, '0.0.96.60.32.255', '0001', '0200', 17, 1),
(500035, '0.0.96.61.0.255', '0001', '0200', 9, 1),
(500037, '0.0.96.61.1.255', '0001', '0200', 9, 1),
(500038, '0.0.96.61.2.255', '0001', '0200', 6, 1),
(500039, '0.0.96.61.3.255', '0001', '0200', 9, 1),
(500040, '0.0.96.61.4.255', '0001', '0200', 18, 1),
(500047, '0.0.96.61.5.255', '0001', '0200', 22, 1),
(500048, '0.0.25.1.0.255', '002A', '0300', 6, 1),
(500049, '0.0.25.0.0.255', '0029', '0200', 18, 1),
(500050, '0.0.25.4.0.255', '002D', '0200', 9, 1),
(500051, '0.0.96.61.6.255', '0001', '0200', 17, 1),
(500052, '0.0.96.61.7.255', '0001', '0200', 17, 1),
(500055, '0.0.96.61.8.255', '0001', '0200', 9, 1),
(500056, '0.0.96.61.9.255', '0001', '0200', 9, 1),
(500057, '0.0.96.61.10.255', '0001', '0200', 22, 1),
(500058, '0.0.96.61.11.255', '0001', '0200', 17, 1),
(500059, '0.0.96.61.12.255', '0001', '0200', 17, 1),
(500060, '0.0.96.61.13.255', '0001', '0200', 22, 1),
(500061, '0.0.96.61.14.255', '0001', '0200', 2, 1),
(500072, '0.0.2.1.0.255', '001D', '0600', 1, 1),
(500073, '0.0.96.62.1.255', '0001', '0200', 2, 1),
(500074, '0.0.96.62.2.255', '0001', '0200', 2, 1),
(500075, '0.0.96.62.3.255', '0001', '0200', 2, 1),
(500076, '0.0.96.62.4.255', '0001', '0200', 2, 1),
(500077, '0.0.96.62.5.255', '0001', '0200', 2, 1),
(500078, '0.0.96.62.6.255', '0001', '0200', 2, 1),
(500079, '0.0.96.62.7.255', '0001', '0200', 2, 1),
(500080, '0.0.96.62.8.255', '0001', '0200', 17, 1),
(500081, '0.0.96.62.9.255', '0001', '0200', 18, 1),
(500082, '0.0.96.61.15.255', '0001', '0200', 22, 1),
(500083, '0.0.96.62.10.255', '0001', '0200', 9, 1),
(500084, '0.0.96.61.16.255', '0001', '0200', 25, 1),
(500085, '0.0.96.61.17.255', '0001', '0200', 17, 1),
(500086, '0.0.96.62.11.255', '0001', '0200', 2, 1),
(500087, '0.0.96.62.12.255', '0001', '0200', 22, 1),
(500088, '0.0.96.61.18.255', '0001', '0200', 17, 1),
(500089, '0.0.96.62.0.255', '0001', '0200', 2, 1),
(500090, '0.0.96.62.20.255', '0001', '0200', 2, 1),
(500091, '0.0.96.62.21.255', '0001', '0200', 2, 1),
(500092, '0.0.96.62.22.255', '0001', '0200', 2, 1),
(500093, '0.0.96.62.23.255', '0001', '0200', 2, 1),
(500094, '0.0.96.62.24.255', '0001', '0200', 2, 1),
(500095, '0.0.96.62.25.255', '0001', '0200', 2, 1),
(500096, '0.0.96.62.26.255', '0001', '0200', 2, 1),
(500097, '0.0.96.62.27.255', '0001', '0200', 2, 1),
(500098, '0.0.96.61.19.255', '0001', '0200', 2, 1),
(500099, '0.0.96.61.20.255', '0001', '0200', 9, 1),
(500100, '0.0.96.61.21.255', '0001', '0200', 22, 1),
(510013, '0.1.25.1.0.255', '002A', '0300', 6, 1),
(510014, '0.1.25.1.0.255', '002A', '0600', 6, 1),
(510015, '0.1.25.1.0.255', '002A', '0700', 6, 1),
(510016, '0.1.25.2.0.255', '002B', '0200', 9, 1),
(510017, '0.1.25.1.0.255', '002A', '0800', 3, 1);
INSERT INTO Command_DLMS (CmdID, Obis, ClassID, Attribute, Scaler, DataUnits) VALUES
(510013, '0.1.25.1.0.255', '002A', '0300', 0, ''),
(510014, '0.1.25.1.0.255', '002A', '0600', 0, ''),
(510015, '0.1.25.1.0.255', '002A', '0700', 0, ''),
(510016, '0.1.25.2.0.255', '002B', '0200', 0, ''),
(510017, '0.1.25.1.0.255', '002A', '0800', 0, '');

-- Profiles and registers: billing (daily, monthly, yearly), load, power quality, instantaneous, sag/swell, demand, energy
-- Capture objects of the billing, load, power quality and current values profiles (ProfileItems) and of the instantaneous profile 1.0.94.7.10.255 (ProfileItems_NewIns).
INSERT INTO ProfileItems (ClassID, OBIS, Attribute, Item, ItemName, Unit, Scaler) VALUES
('8', '0-0:1.0.0.255', '2', 201, 'Clock', 'DateTime', 0),
('3', '1-0:1.8.0.255', '2', 202, 'Active energy import (+A)', 'Wh', 0),
('3', '1-0:1.8.1.255', '2', 203, 'Active energy import (+A) T1', 'Wh', 0),
('3', '1-0:1.8.2.255', '2', 204, 'Active energy import (+A) T2', 'Wh', 0),
('3', '1-0:2.8.0.255', '2', 205, 'Active energy export (-A)', 'Wh', 0),
('3', '1-0:3.8.0.255', '2', 206, 'Reactive energy import (+R)', 'varh', 0),
('3', '1-0:4.8.0.255', '2', 207, 'Reactive energy export (-R)', 'varh', 0),
('1', '0-0:96.10.2.255', '2', 208, 'Profile status', 'Status_1', 0),
('4', '1-0:1.6.0.255', '2', 209, 'Maximum demand (+A)', 'W', 0),
('4', '1-0:1.6.0.255', '5', 210, 'Maximum demand (+A) capture time', 'DateTime', 0),
('3', '1-0:32.7.0.255', '2', 211, 'Voltage L1', 'V', -1),
('3', '1-0:52.7.0.255', '2', 212, 'Voltage L2', 'V', -1),
('3', '1-0:72.7.0.255', '2', 213, 'Voltage L3', 'V', -1),
('3', '1-0:31.7.0.255', '2', 214, 'Current L1', 'A', -3),
('3', '1-0:51.7.0.255', '2', 215, 'Current L2', 'A', -3),
('3', '1-0:71.7.0.255', '2', 216, 'Current L3', 'A', -3),
('3', '1-0:14.7.0.255', '2', 217, 'Frequency', 'Hz', -2),
('3', '1-0:13.7.0.255', '2', 218, 'Power factor', '', -3),
('1', '0-0:96.10.3.255', '2', 219, 'Meter internal status', 'Status_3', 0),
('3', '1-0:1.7.0.255', '2', 220, 'Active power (+P)', 'W', 0),
('3', '1-0:3.7.0.255', '2', 221, 'Reactive power (+Q)', 'var', 0),
('1', '0-0:96.10.1.255', '2', 222, 'Load profile status', 'Status', 0);
INSERT INTO ProfileItems_NewIns (ClassID, OBIS, Attribute, Item, ItemName, Unit, Scaler) VALUES
('8', '0-0:1.0.0.255', '2', 201, 'Clock', 'DateTime', 0),
('3', '1-0:1.8.0.255', '2', 202, 'Active energy import (+A)', 'Wh', 0),
('3', '1-0:32.7.0.255', '2', 211, 'Voltage L1', 'V', -1),
('3', '1-0:52.7.0.255', '2', 212, 'Voltage L2', 'V', -1),
('3', '1-0:72.7.0.255', '2', 213, 'Voltage L3', 'V', -1),
('3', '1-0:31.7.0.255', '2', 214, 'Current L1', 'A', -3),
('3', '1-0:51.7.0.255', '2', 215, 'Current L2', 'A', -3),
('3', '1-0:71.7.0.255', '2', 216, 'Current L3', 'A', -3),
('3', '1-0:13.7.0.255', '2', 218, 'Power factor', '', -3),
('3', '1-0:1.7.0.255', '2', 220, 'Active power (+P)', 'W', 0);
-- Registers read by list: 005 voltage sags and swells, 010 energy of the last month, 011 maximum demand of the last month, 003 energy over the demand threshold.
INSERT INTO Command_UZ (CmdID, Obis, ClassID, Attribute, Explain) VALUES
(700001, '1.0.12.32.0.255', '0001', '0200', 'Number of voltage sags in any phase'),
(700002, '1.0.32.32.0.255', '0001', '0200', 'Number of voltage sags in phase L1'),
(700003, '1.0.52.32.0.255', '0001', '0200', 'Number of voltage sags in phase L2'),
(700004, '1.0.72.32.0.255', '0001', '0200', 'Number of voltage sags in phase L3'),
(700005, '1.0.12.36.0.255', '0001', '0200', 'Number of voltage swells in any phase'),
(700006, '1.0.32.36.0.255', '0001', '0200', 'Number of voltage swells in phase L1'),
(700007, '1.0.52.36.0.255', '0001', '0200', 'Number of voltage swells in phase L2'),
(700008, '1.0.72.36.0.255', '0001', '0200', 'Number of voltage swells in phase L3'),
(700009, '1.0.12.31.0.255', '0003', '0200', 'Threshold for voltage sag'),
(700010, '1.0.12.35.0.255', '0003', '0200', 'Threshold for voltage swell'),
(700011, '1.0.12.43.0.255', '0003', '0200', 'Time threshold for voltage sag'),
(700012, '1.0.12.44.0.255', '0003', '0200', 'Time threshold for voltage swell'),
(701001, '1.0.1.8.0.101', '0003', '0200', 'Active energy import (+A), last month'),
(701002, '1.0.1.8.1.101', '0003', '0200', 'Active energy import (+A) T1, last month'),
(701003, '1.0.1.8.2.101', '0003', '0200', 'Active energy import (+A) T2, last month'),
(701004, '1.0.2.8.0.101', '0003', '0200', 'Active energy export (-A), last month'),
(701005, '1.0.3.8.0.101', '0003', '0200', 'Reactive energy import (+R), last month'),
(701006, '1.0.4.8.0.101', '0003', '0200', 'Reactive energy export (-R), last month'),
(702001, '1.0.1.6.0.101', '0004', '0200', 'Maximum demand (+A), last month'),
(702002, '1.0.2.6.0.101', '0004', '0200', 'Maximum demand (-A), last month'),
(702003, '1.0.3.6.0.101', '0004', '0200', 'Maximum demand (+R), last month'),
(702004, '1.0.4.6.0.101', '0004', '0200', 'Maximum demand (-R), last month'),
(703001, '1.0.1.8.128.255', '0003', '0200', 'Active energy import (+A) over the demand threshold'),
(703002, '1.0.2.8.128.255', '0003', '0200', 'Active energy export (-A) over the demand threshold'),
(703003, '1.0.3.8.128.255', '0003', '0200', 'Reactive energy import (+R) over the demand threshold'),
(703004, '1.0.4.8.128.255', '0003', '0200', 'Reactive energy export (-R) over the demand threshold'),
(703005, '1.0.1.35.0.255', '0003', '0200', 'Threshold of active demand (+A)');
INSERT INTO MeterCmdList (MeterType, GroupCode, Item, CmdID) VALUES
('HMS16-QUATATRA-4-RP-V2', '005', 1, 700001),
('DORLERIO-S', '005', 1, 700001),
('HMS16-QUATATRA-4-RP', '005', 1, 700001),
('HMS16-QUATATRA-4-RP-V2', '005', 2, 700002),
('DORLERIO-S', '005', 2, 700002),
('HMS16-QUATATRA-4-RP', '005', 2, 700002),
('HMS16-QUATATRA-4-RP-V2', '005', 3, 700003),
('DORLERIO-S', '005', 3, 700003),
('HMS16-QUATATRA-4-RP', '005', 3, 700003),
('HMS16-QUATATRA-4-RP-V2', '005', 4, 700004),
('DORLERIO-S', '005', 4, 700004),
('HMS16-QUATATRA-4-RP', '005', 4, 700004),
('HMS16-QUATATRA-4-RP-V2', '005', 5, 700005),
('DORLERIO-S', '005', 5, 700005),
('HMS16-QUATATRA-4-RP', '005', 5, 700005),
('HMS16-QUATATRA-4-RP-V2', '005', 6, 700006),
('DORLERIO-S', '005', 6, 700006),
('HMS16-QUATATRA-4-RP', '005', 6, 700006),
('HMS16-QUATATRA-4-RP-V2', '005', 7, 700007),
('DORLERIO-S', '005', 7, 700007),
('HMS16-QUATATRA-4-RP', '005', 7, 700007),
('HMS16-QUATATRA-4-RP-V2', '005', 8, 700008),
('DORLERIO-S', '005', 8, 700008),
('HMS16-QUATATRA-4-RP', '005', 8, 700008),
('HMS16-QUATATRA-4-RP-V2', '005', 9, 700009),
('DORLERIO-S', '005', 9, 700009),
('HMS16-QUATATRA-4-RP', '005', 9, 700009),
('HMS16-QUATATRA-4-RP-V2', '005', 10, 700010),
('DORLERIO-S', '005', 10, 700010),
('HMS16-QUATATRA-4-RP', '005', 10, 700010),
('HMS16-QUATATRA-4-RP-V2', '005', 11, 700011),
('DORLERIO-S', '005', 11, 700011),
('HMS16-QUATATRA-4-RP', '005', 11, 700011),
('HMS16-QUATATRA-4-RP-V2', '005', 12, 700012),
('DORLERIO-S', '005', 12, 700012),
('HMS16-QUATATRA-4-RP', '005', 12, 700012),
('DORLERIO 57HFIfX2C9U20E151-3000', '010', 1, 701001),
('DORLERIO 57HFIfX2C9U20E151-3000', '010', 2, 701002),
('DORLERIO 57HFIfX2C9U20E151-3000', '010', 3, 701003),
('DORLERIO 57HFIfX2C9U20E151-3000', '010', 4, 701004),
('DORLERIO 57HFIfX2C9U20E151-3000', '010', 5, 701005),
('DORLERIO 57HFIfX2C9U20E151-3000', '010', 6, 701006),
('DORLERIO 57HFIfX2C9U20E151-3000', '011', 1, 702001),
('DORLERIO 57HFIfX2C9U20E151-3000', '011', 2, 702002),
('DORLERIO 57HFIfX2C9U20E151-3000', '011', 3, 702003),
('DORLERIO 57HFIfX2C9U20E151-3000', '011', 4, 702004),
('HMS16 S57LFIfX2C9U32F122-3000', '003', 1, 703001),
('HMS16 S57LFIfX2C9U32F122-3000', '003', 2, 703002),
('HMS16 S57LFIfX2C9U32F122-3000', '003', 3, 703003),
('HMS16 S57LFIfX2C9U32F122-3000', '003', 4, 703004),
('HMS16 S57LFIfX2C9U32F122-3000', '003', 5, 703005);

-- Event logs and their filters, power-quality events: read, write filters, export
-- Captions of the event logs' capture objects (Unit: DateTime, Event = code shown as <Journal>Event<code>, Relay, or a unit).
INSERT INTO ProfileItems (ClassID, OBIS, Attribute, Item, ItemName, Unit, Scaler) VALUES
('1', '0-0:96.11.0.255', '2', 902, 'Voltage event code', 'Event', 0),
('1', '0-0:96.11.2.255', '2', 903, 'Switch event code', 'Event', 0),
('1', '0-0:96.11.3.255', '2', 904, 'Programming event code', 'Event', 0),
('1', '0-0:96.11.4.255', '2', 905, 'External actions event code', 'Event', 0),
('1', '0-0:96.11.5.255', '2', 906, 'Communication event code', 'Event', 0),
('1', '0-0:96.11.6.255', '2', 907, 'Access control event code', 'Event', 0),
('1', '0-0:96.11.7.255', '2', 908, 'Self-diagnostic event code', 'Event', 0),
('1', '0-0:96.11.8.255', '2', 909, 'Tangent excess event code', 'Event', 0),
('1', '0-0:96.11.9.255', '2', 910, 'Power quality event code', 'Event', 0),
('1', '0-0:96.11.12.255', '2', 911, 'Exit log tangent event code', 'Event', 0),
('1', '0-0:96.11.13.255', '2', 912, 'Time change event code', 'Event', 0),
('70', '0-0:96.3.10.255', '3', 913, 'Disconnector control state', 'Relay', 0),
('3', '0-0:96.7.19.255', '2', 914, 'Power failure duration', 's', 0);
-- Every code of each journal (bit index of its filter); ThreePhase = three-phase meters only, SinglePhase = single-phase meters only.
INSERT INTO Filter_SwitchEvent (EventCode, LogFilter, ThreePhase, SinglePhase) VALUES
(47, 1, 0, 0),
(48, 1, 0, 0),
(49, 1, 0, 0),
(50, 1, 0, 0),
(51, 1, 0, 0),
(52, 1, 0, 0),
(53, 1, 0, 0),
(54, 1, 0, 0),
(55, 1, 0, 0),
(56, 1, 0, 0),
(57, 1, 0, 0),
(58, 1, 0, 0),
(59, 1, 0, 0),
(60, 1, 1, 0),
(61, 1, 1, 0),
(62, 1, 1, 0),
(63, 1, 1, 0);
INSERT INTO Filter_ProgrammingEvent (EventCode, LogFilter, SinglePhase) VALUES
(1, 1, 0),
(2, 1, 0),
(3, 1, 0),
(4, 1, 0),
(5, 1, 0),
(6, 1, 0),
(7, 1, 0),
(8, 1, 0),
(9, 1, 0),
(10, 1, 0),
(11, 1, 0),
(12, 1, 0),
(13, 1, 0),
(14, 1, 1);
INSERT INTO Filter_CommunicationEvent (EventCode, LogFilter, ThreePhase, SinglePhase) VALUES
(1, 1, 0, 0),
(2, 1, 0, 0),
(3, 1, 0, 1),
(4, 1, 0, 1),
(5, 1, 0, 0),
(6, 1, 0, 0),
(7, 1, 1, 0),
(8, 1, 1, 0),
(9, 1, 0, 0),
(10, 1, 0, 0);
INSERT INTO Filter_AccessControlEvent (EventCode, LogFilter) VALUES
(1, 1),
(2, 1),
(3, 1),
(4, 1),
(5, 1),
(6, 1),
(7, 1),
(8, 1),
(9, 1),
(10, 1);
INSERT INTO Filter_SelfDiagnostic (EventCode, LogFilter) VALUES
(1, 1),
(2, 1),
(3, 1),
(4, 1),
(5, 1),
(6, 1),
(7, 1),
(8, 1),
(9, 1);
