-- WMS 数据库：自动上传/下载任务所用的表与两个存储过程 LJT_MSFX_Auto、LJT_NORRIREX_Auto
-- 上传/下载标记：0 未处理，1 已处理

-- 往来单位（msfxEntid/msfxRefEntid 为码上放心企业编码）
CREATE TABLE dbo.wms_dw
(
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    dwbh nvarchar(20) NOT NULL UNIQUE,
    dwmch nvarchar(100) NOT NULL,
    msfxEntid nvarchar(30) NULL,
    msfxRefEntid nvarchar(30) NULL
);
GO

-- 待上传的码上放心单据明细（每单据、单据标识、药品一行）
CREATE TABLE dbo.wms_msfx_dj
(
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    BillCode nvarchar(25) NOT NULL,
    djbs nvarchar(10) NOT NULL,
    BillType nvarchar(20) NOT NULL,
    BillTime datetime NOT NULL,
    OperIcName nvarchar(100) NULL,
    PhysicType int NOT NULL DEFAULT 1,
    FromUserId nvarchar(30) NULL,
    ToUserId nvarchar(30) NULL,
    SuperviserCode nvarchar(30) NULL,
    SuperviserName nvarchar(30) NULL,
    CancelReasonCode nvarchar(10) NULL,
    CancelReasonDes nvarchar(100) NULL,
    DrugId nvarchar(20) NOT NULL,
    ExecuterCode nvarchar(30) NULL,
    ExecuterName nvarchar(30) NULL,
    ReturnReasonCode nvarchar(10) NULL,
    ReturnReasonDes nvarchar(100) NULL,
    WarehouseId nvarchar(30) NULL,
    dwbh nvarchar(20) NULL,
    is_sc int NOT NULL DEFAULT 0
);
GO

-- 码上放心单据明细的追溯码
CREATE TABLE dbo.wms_msfx_jgm
(
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    djbh nvarchar(25) NOT NULL,
    djbs nvarchar(10) NOT NULL,
    spid nvarchar(20) NOT NULL,
    dzjgm nvarchar(24) NOT NULL
);
GO

-- 等待下载上游追溯码的入库单（shtxdh 随货同行单号 = 上游出库单号）
CREATE TABLE dbo.wms_rk_xz
(
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    djbh nvarchar(25) NOT NULL UNIQUE,
    dwbh nvarchar(20) NOT NULL,
    shtxdh nvarchar(25) NULL,
    is_xz int NOT NULL DEFAULT 0
);
GO

-- 下载到的追溯码
CREATE TABLE dbo.wms_dzjg_rk
(
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    djbh nvarchar(25) NOT NULL,
    dj_sn int NOT NULL DEFAULT 0,
    dzjgm nvarchar(24) NOT NULL,
    is_zx nvarchar(2) NULL,
    spid nvarchar(11) NULL,
    pihao2 nvarchar(40) NULL,
    isk nchar(2) NULL,
    dzjgm_type nchar(2) NULL,
    dzyid nvarchar(11) NULL,
    xgdjbh nvarchar(25) NULL,
    ydj_sn int NULL
);
GO

-- 哈药入库单
CREATE TABLE dbo.hy_rk
(
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IN_NO nvarchar(25) NOT NULL,
    IN_TYPE nvarchar(10) NOT NULL,
    CORP_CODE nvarchar(20) NOT NULL,
    IN_DATE nvarchar(10) NOT NULL,
    CREATER nvarchar(30) NULL,
    djbs nvarchar(10) NOT NULL,
    is_sc int NOT NULL DEFAULT 0
);
GO

-- 哈药出库单
CREATE TABLE dbo.hy_ck
(
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    INVNO nvarchar(25) NOT NULL,
    INVTYPE nvarchar(10) NOT NULL,
    FROMNO nvarchar(20) NOT NULL,
    TONO nvarchar(20) NOT NULL,
    djbs nvarchar(10) NOT NULL,
    is_sc int NOT NULL DEFAULT 0
);
GO

-- 哈药单据的条码
CREATE TABLE dbo.hy_jgm
(
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    djbh nvarchar(25) NOT NULL,
    djbs nvarchar(10) NOT NULL,
    dzjgm nvarchar(24) NOT NULL
);
GO

-- 哈药往来企业（由“获取往来企业编码”同步）
CREATE TABLE dbo.T_NORRIREX_Company
(
    corpId nvarchar(20) NOT NULL PRIMARY KEY,
    corpCode nvarchar(20) NULL,
    corpName nvarchar(100) NULL,
    corpPinyin nvarchar(100) NULL,
    corpNo nvarchar(20) NULL
);
GO

-- 表格列标题
CREATE TABLE dbo.fldlist
(
    fdname nvarchar(50) NOT NULL PRIMARY KEY,
    chnname nvarchar(50) NOT NULL
);
GO

INSERT INTO dbo.fldlist (fdname, chnname) VALUES (N'WMSID', N'序号');
INSERT INTO dbo.fldlist (fdname, chnname) VALUES (N'dwbh', N'单位编号');
INSERT INTO dbo.fldlist (fdname, chnname) VALUES (N'dwmch', N'单位名称');
INSERT INTO dbo.fldlist (fdname, chnname) VALUES (N'msfxRefEntid', N'码上放心企业编码');
GO

CREATE PROCEDURE dbo.LJT_MSFX_Auto
    @type nvarchar(20),
    @djbh nvarchar(25) = NULL,
    @djbs nvarchar(10) = NULL,
    @spid nvarchar(20) = NULL,
    @dwbh nvarchar(20) = NULL,
    @entid nvarchar(30) = NULL,
    @refentid nvarchar(30) = NULL
AS
BEGIN
    IF @type = N'读取单据'
    BEGIN
        SELECT b.BillCode, b.djbs, b.BillType, b.BillTime, b.OperIcName, b.PhysicType,
               b.FromUserId, b.ToUserId, b.SuperviserCode, b.SuperviserName,
               b.CancelReasonCode, b.CancelReasonDes, b.DrugId, b.ExecuterCode, b.ExecuterName,
               b.ReturnReasonCode, b.ReturnReasonDes, b.WarehouseId, d.dwmch, b.dwbh
        FROM dbo.wms_msfx_dj b LEFT JOIN dbo.wms_dw d ON d.dwbh = b.dwbh
        WHERE b.is_sc = 0
        ORDER BY b.id;
    END
    IF @type = N'读取监管码'
    BEGIN
        SELECT dzjgm FROM dbo.wms_msfx_jgm
        WHERE djbh = @djbh AND djbs = @djbs AND spid = @spid
        ORDER BY id;
    END
    IF @type = N'上传回写'
    BEGIN
        UPDATE dbo.wms_msfx_dj SET is_sc = 1
        WHERE BillCode = @djbh AND djbs = @djbs AND DrugId = @spid;
    END
    IF @type = N'读取未下载'
    BEGIN
        SELECT r.djbh, d.msfxRefEntid, r.shtxdh
        FROM dbo.wms_rk_xz r LEFT JOIN dbo.wms_dw d ON d.dwbh = r.dwbh
        WHERE r.is_xz = 0
        ORDER BY r.id;
    END
    IF @type = N'下载回写'
    BEGIN
        UPDATE dbo.wms_rk_xz SET is_xz = 1 WHERE djbh = @djbh;
    END
    IF @type = N'读取单位'
    BEGIN
        SELECT id AS [WMSID《0], dwbh, dwmch, msfxRefEntid FROM dbo.wms_dw ORDER BY id;
    END
    IF @type = N'读取单位手动'
    BEGIN
        SELECT id AS [WMSID《0], dwbh, dwmch, msfxRefEntid FROM dbo.wms_dw
        WHERE COALESCE(msfxRefEntid, N'') = N''
        ORDER BY id;
    END
    IF @type = N'更新编码'
    BEGIN
        UPDATE dbo.wms_dw SET msfxEntid = @entid, msfxRefEntid = @refentid WHERE dwbh = @dwbh;
    END
END
GO

CREATE PROCEDURE dbo.LJT_NORRIREX_Auto
    @type nvarchar(20),
    @djbh nvarchar(25) = NULL,
    @djbs nvarchar(10) = NULL
AS
BEGIN
    IF @type = N'读取哈药入库'
    BEGIN
        SELECT IN_NO, IN_TYPE, CORP_CODE, IN_DATE, CREATER, djbs
        FROM dbo.hy_rk WHERE is_sc = 0 ORDER BY id;
    END
    IF @type = N'读取哈药出库'
    BEGIN
        SELECT INVNO, INVTYPE, FROMNO, TONO, djbs
        FROM dbo.hy_ck WHERE is_sc = 0 ORDER BY id;
    END
    IF @type = N'读取哈药码'
    BEGIN
        SELECT dzjgm FROM dbo.hy_jgm WHERE djbh = @djbh AND djbs = @djbs ORDER BY id;
    END
    IF @type = N'哈药上传回写'
    BEGIN
        UPDATE dbo.hy_rk SET is_sc = 1 WHERE IN_NO = @djbh AND djbs = @djbs;
        UPDATE dbo.hy_ck SET is_sc = 1 WHERE INVNO = @djbh AND djbs = @djbs;
    END
END
GO
