-- PostgreSQL schema of SyleNixEntities: one table per DbSet, named as EF maps it (the class name),
-- and pollingnum, which DeviceController reads with raw SQL.

CREATE TABLE "Camera" (
    "Id" serial PRIMARY KEY,
    "CameraCode" text,
    "CameraName" text,
    "CameraIp" text,
    "CameraPort" text,
    "LoginName" text,
    "LoginPwd" text,
    "Token" text,
    "Type" int4,
    "Rtsp" text,
    "Area" text
);

CREATE TABLE "CheckCamera" (
    "Id" serial PRIMARY KEY,
    "SortNo" int4,
    "CameraCode" text,
    "PointCode" int4,
    "StopTime" int4,
    "IsEnable" int4,
    "IsStart" int4,
    "IsAi" int4,
    "Point" text
);

CREATE TABLE "User" (
    "Id" serial PRIMARY KEY,
    "UserCode" text,
    "UserName" text,
    "PassWord" text,
    "RoleCode" text,
    "RoleId" int4,
    "Remark" text
);

CREATE TABLE "PollingSet" (
    "Id" serial PRIMARY KEY,
    "StartTime" text,
    "Remark" text,
    "DeviceType" text,
    "DeviceNo" text
);

CREATE TABLE "Points" (
    "Id" serial PRIMARY KEY,
    "Point" text,
    "Parameter" text,
    "Ranges" text,
    "LimitMax" text,
    "Unit" text,
    "LimitMin" text,
    "Type" int4,
    "Axis3D" text,
    "IsPolling" int4,
    "Address" text
);

CREATE TABLE "Role" (
    "Id" serial PRIMARY KEY,
    "RoleCode" text,
    "RoleName" text,
    "Power" text,
    "Remark" text
);

CREATE TABLE "FireaLert" (
    "Id" serial PRIMARY KEY,
    "CameraId" int4 NOT NULL,
    "CameraCode" text,
    "CameraName" text,
    "Dt" timestamp NOT NULL,
    "ImgUrl" text,
    "IsAlert" int4,
    "Remark" text
);

CREATE TABLE "Polling" (
    "Id" serial PRIMARY KEY,
    "Point" text,
    "StartTime" timestamp,
    "Ai" text,
    "Pks" text,
    "Differ" text,
    "Picture" text,
    "Conclusion" text,
    "AlarmType" text,
    "State" text,
    "RelieveTime" timestamp,
    "Cause" text,
    "Num" int4
);

CREATE TABLE "PresetPoints" (
    "Id" serial PRIMARY KEY,
    "DeviceId" int4,
    "PointNo" text,
    "PointName" text,
    "LimitMax" text,
    "Axis3D" text,
    "DeviceType" int4
);

CREATE TABLE "Infrared" (
    "Id" serial PRIMARY KEY,
    "InfraredName" text,
    "InfraredIp" text,
    "InfraredPort" text,
    "InfraredUser" text,
    "InfraredPwd" text,
    "CameraIp" text,
    "CameraPort" text,
    "CameraUser" text,
    "CameraPwd" text
);

CREATE TABLE "Methane" (
    "Id" serial PRIMARY KEY,
    "MethaneName" text,
    "MethaneIp" text,
    "MethanePort" text,
    "MethaneUser" text,
    "MethanePwd" text,
    "CameraIp" text,
    "CameraPort" text,
    "CameraUser" text,
    "CameraPwd" text
);

CREATE TABLE "InfraredLog" (
    "Id" serial PRIMARY KEY,
    "InfraredName" text,
    "InfraredPoint" text,
    "Val" text,
    "IsAlert" int4,
    "LimitMax" text,
    "Dt" timestamp NOT NULL,
    "StartTime" timestamp NOT NULL,
    "ImgUrl" text,
    "Num" int4,
    "Cause" text,
    "Remark" text
);

CREATE TABLE "MethaneLog" (
    "Id" serial PRIMARY KEY,
    "MethaneName" text,
    "MethanePoint" text,
    "Val" text,
    "IsAlert" int4,
    "LimitMax" text,
    "Dt" timestamp NOT NULL,
    "StartTime" timestamp NOT NULL,
    "ImgUrl" text,
    "Num" int4,
    "Cause" text,
    "Remark" text
);

CREATE TABLE "Schools" (
    "Id" serial PRIMARY KEY,
    "Name" text
);

CREATE TABLE "Teachers" (
    "Id" serial PRIMARY KEY,
    "Name" text,
    "SchoolID" int4 NOT NULL
);

CREATE TABLE "ObrovoPoint" (
    "Id" serial PRIMARY KEY,
    "PointNumber" text,
    "PointName" text,
    "A_Axis3D" text,
    "B_Axis3D" text,
    "Area" text,
    "Type" int4
);

CREATE TABLE "PowerRobot" (
    "Id" serial PRIMARY KEY,
    "RobotType" int4,
    "Num" int4,
    "Dt" timestamp NOT NULL,
    "DeviceName" text,
    "CheckItem" text,
    "CheckResult" text,
    "ImgUrl" text,
    "IsAlert" int4,
    "Remark" text
);

CREATE TABLE "ObrovoLog" (
    "Id" serial PRIMARY KEY,
    "Num" int4,
    "Dt" timestamp NOT NULL,
    "CheckType" text,
    "DeviceName" text,
    "CheckResult" text,
    "CheckStatus" text,
    "Area" text,
    "LimitMin" text,
    "LimitMax" text,
    "IsAlert" int4,
    "ImgUrl" text,
    "Remark" text
);

CREATE TABLE pollingnum (
    "Id" serial PRIMARY KEY,
    "Num" int4,
    "IsPolling" int4,
    "DeviceType" text,
    "DeviceNo" text,
    "StartTime" timestamp
);
