CREATE TABLE WorkDay (WorkDayID INTEGER PRIMARY KEY, WorkDate nvarchar(10) NOT NULL, Duration bigint NOT NULL);
CREATE TABLE TimeSheet (WorkDayID int NOT NULL REFERENCES WorkDay (WorkDayID), WorkItem nvarchar(100) NOT NULL, Duration bigint NOT NULL, Ordinal int NOT NULL);
