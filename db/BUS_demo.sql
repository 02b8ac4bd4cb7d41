-- The BUS_demo database: bus stops, routes and the stored procedures that BusStopDA calls.
-- On SQL Server, run it in an empty database named BUS_demo: sqlcmd -S <server> -d BUS_demo -i db/BUS_demo.sql
-- stubs/sqlserver.py loads this same file. Each procedure is one SELECT that both run.
CREATE TABLE BUSSTOP (
    BS_ID nvarchar(10) NOT NULL PRIMARY KEY,
    BS_NAME nvarchar(100) NOT NULL,
    BS_LAT float NOT NULL,
    BS_LNG float NOT NULL
)
GO
CREATE TABLE BUSROUTE (
    BR_ID int NOT NULL PRIMARY KEY,
    BR_NAME nvarchar(100) NOT NULL
)
GO
-- Each route's stops in each direction (BRB_TURN), numbered 1, 2, 3... in order (BRB_ORDER).
CREATE TABLE BUSROUTE_BUSSTOP (
    BR_ID int NOT NULL REFERENCES BUSROUTE (BR_ID),
    BRB_TURN bit NOT NULL,
    BRB_ORDER int NOT NULL,
    BS_ID nvarchar(10) NOT NULL REFERENCES BUSSTOP (BS_ID),
    PRIMARY KEY (BR_ID, BRB_TURN, BRB_ORDER)
)
GO
INSERT INTO BUSSTOP (BS_ID, BS_NAME, BS_LAT, BS_LNG) VALUES
('Q1T030', 'Cho Ben Thanh', 10.7725, 106.6980),
('Q1T033', 'Truong Dinh', 10.7748, 106.6945),
('Q1T036', 'Nguyen Thi Minh Khai', 10.7771, 106.6910),
('Q1T039', 'Cong vien Le Van Tam', 10.7794, 106.6875),
('Q1T042', 'Cach Mang Thang Tam', 10.7817, 106.6840),
('Q1T045', 'Ly Chinh Thang', 10.7840, 106.6805),
('Q1T047', 'Nga Sau Dan Chu', 10.7863, 106.6770),
('Q3T012', 'Vo Van Tan', 10.7762, 106.6885),
('Q3T015', 'Nguyen Dinh Chieu', 10.7850, 106.6860),
('Q3T018', 'Tran Quoc Thao', 10.7880, 106.6885),
('Q3T021', 'Vuon Chuoi', 10.7905, 106.6905),
('Q3T024', 'Ban Co', 10.7720, 106.6790),
('Q3T027', 'Cong Hoa', 10.7760, 106.6760),
('Q1T050', 'Nguyen Trai', 10.7700, 106.6880),
('Q1T052', 'Pham Ngu Lao', 10.7680, 106.6930)
GO
INSERT INTO BUSROUTE (BR_ID, BR_NAME) VALUES
(1, 'Tuyen 01: Cho Ben Thanh - Nga Sau Dan Chu'),
(2, 'Tuyen 02: Cho Ben Thanh - Vuon Chuoi')
GO
INSERT INTO BUSROUTE_BUSSTOP (BR_ID, BRB_TURN, BRB_ORDER, BS_ID) VALUES
(1, 1, 1, 'Q1T030'), (1, 1, 2, 'Q1T033'), (1, 1, 3, 'Q1T036'), (1, 1, 4, 'Q1T039'),
(1, 1, 5, 'Q1T042'), (1, 1, 6, 'Q1T045'), (1, 1, 7, 'Q1T047'),
(1, 0, 1, 'Q1T047'), (1, 0, 2, 'Q1T045'), (1, 0, 3, 'Q1T042'), (1, 0, 4, 'Q1T039'),
(1, 0, 5, 'Q1T036'), (1, 0, 6, 'Q1T033'), (1, 0, 7, 'Q1T030'),
(2, 1, 1, 'Q1T030'), (2, 1, 2, 'Q3T012'), (2, 1, 3, 'Q1T042'), (2, 1, 4, 'Q3T015'),
(2, 1, 5, 'Q3T018'), (2, 1, 6, 'Q3T021'),
(2, 0, 1, 'Q3T021'), (2, 0, 2, 'Q3T018'), (2, 0, 3, 'Q3T015'), (2, 0, 4, 'Q1T042'),
(2, 0, 5, 'Q3T012'), (2, 0, 6, 'Q1T030')
GO
CREATE PROCEDURE SP_VIEWLISTBUSSTOP AS
SELECT BS_ID, BS_NAME, BS_LAT, BS_LNG FROM BUSSTOP ORDER BY BS_ID
GO
CREATE PROCEDURE SP_VIEWBUSSTOPONTHEROUTEBYID @BR_ID int, @Turn bit AS
SELECT s.BS_ID, s.BS_NAME, s.BS_LAT, s.BS_LNG, rs.BRB_ORDER
FROM BUSROUTE_BUSSTOP rs JOIN BUSSTOP s ON s.BS_ID = rs.BS_ID
WHERE rs.BR_ID = @BR_ID AND rs.BRB_TURN = @Turn
ORDER BY rs.BRB_ORDER
GO
CREATE PROCEDURE SP_VIEWBUSSTOPDETAILBYID @BS_ID nvarchar(10) AS
SELECT BS_ID, BS_NAME, BS_LAT, BS_LNG FROM BUSSTOP WHERE BS_ID = @BS_ID
GO
CREATE PROCEDURE SP_VIEWBUSSTOPDETAILBYNAME @BS_NAME nvarchar(100) AS
SELECT BS_ID, BS_NAME, BS_LAT, BS_LNG FROM BUSSTOP WHERE CHARINDEX(@BS_NAME, BS_NAME) > 0 ORDER BY BS_NAME
GO
-- The stops from begin (b) to end (e), in order, on the route and direction where begin comes
-- before end in the fewest stops; between two such routes, the lower BR_ID.
CREATE PROCEDURE SP_VIEWDETAILatleastroute @BS_STARTED_ID nvarchar(10), @BS_END_ID nvarchar(10) AS
SELECT r.BR_ID, r.BR_NAME, s.BS_ID, s.BS_NAME, s.BS_LAT, s.BS_LNG, m.BRB_ORDER
FROM BUSROUTE_BUSSTOP b
JOIN BUSROUTE_BUSSTOP e ON e.BR_ID = b.BR_ID AND e.BRB_TURN = b.BRB_TURN AND e.BRB_ORDER > b.BRB_ORDER
JOIN BUSROUTE_BUSSTOP m ON m.BR_ID = b.BR_ID AND m.BRB_TURN = b.BRB_TURN AND m.BRB_ORDER BETWEEN b.BRB_ORDER AND e.BRB_ORDER
JOIN BUSSTOP s ON s.BS_ID = m.BS_ID
JOIN BUSROUTE r ON r.BR_ID = b.BR_ID
WHERE b.BS_ID = @BS_STARTED_ID AND e.BS_ID = @BS_END_ID
AND NOT EXISTS (
    SELECT 1 FROM BUSROUTE_BUSSTOP b2
    JOIN BUSROUTE_BUSSTOP e2 ON e2.BR_ID = b2.BR_ID AND e2.BRB_TURN = b2.BRB_TURN AND e2.BRB_ORDER > b2.BRB_ORDER
    WHERE b2.BS_ID = @BS_STARTED_ID AND e2.BS_ID = @BS_END_ID
    AND (e2.BRB_ORDER - b2.BRB_ORDER < e.BRB_ORDER - b.BRB_ORDER
        OR (e2.BRB_ORDER - b2.BRB_ORDER = e.BRB_ORDER - b.BRB_ORDER AND b2.BR_ID < b.BR_ID)))
ORDER BY m.BRB_ORDER
GO
