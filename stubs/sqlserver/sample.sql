-- Sample data for the SQL Server stand-in (loaded after src/MsfxPrpgram/sql/wms.sql).
-- Agrees with the trace-code gateway and manufacturer platform stand-ins.

INSERT INTO dbo.wms_dw (dwbh, dwmch, msfxEntid, msfxRefEntid) VALUES (N'DW001', N'华北制药股份有限公司', N'1000000000000002', N'3000000000000002');
INSERT INTO dbo.wms_dw (dwbh, dwmch, msfxEntid, msfxRefEntid) VALUES (N'DW002', N'仁和大药房', NULL, NULL);
INSERT INTO dbo.wms_dw (dwbh, dwmch, msfxEntid, msfxRefEntid) VALUES (N'DW003', N'康复诊所', NULL, NULL);

INSERT INTO dbo.wms_msfx_dj (BillCode, djbs, BillType, BillTime, OperIcName, PhysicType, FromUserId, ToUserId,
    SuperviserCode, SuperviserName, CancelReasonCode, CancelReasonDes, DrugId, ExecuterCode, ExecuterName,
    ReturnReasonCode, ReturnReasonDes, WarehouseId, dwbh)
VALUES (N'RK20261210001', N'RK', N'采购入库', '2026-12-10 09:00:00', N'测试医药有限公司', 1, N'3000000000000002', N'3000000000000001',
    N'ZY0001', N'李四', N'', N'', N'D0001', N'ZY0002', N'王五', N'', N'', N'CK01', N'DW001');
INSERT INTO dbo.wms_msfx_dj (BillCode, djbs, BillType, BillTime, OperIcName, PhysicType, FromUserId, ToUserId,
    SuperviserCode, SuperviserName, CancelReasonCode, CancelReasonDes, DrugId, ExecuterCode, ExecuterName,
    ReturnReasonCode, ReturnReasonDes, WarehouseId, dwbh)
VALUES (N'XS20261210001', N'XS', N'销售出库', '2026-12-10 14:30:00', N'测试医药有限公司', 1, N'3000000000000001', NULL,
    N'ZY0003', N'赵六', N'', N'', N'D0002', N'ZY0002', N'王五', N'', N'', N'CK01', N'DW002');

INSERT INTO dbo.wms_msfx_jgm (djbh, djbs, spid, dzjgm) VALUES (N'RK20261210001', N'RK', N'D0001', N'82000000000000000001');
INSERT INTO dbo.wms_msfx_jgm (djbh, djbs, spid, dzjgm) VALUES (N'RK20261210001', N'RK', N'D0001', N'82000000000000000002');
INSERT INTO dbo.wms_msfx_jgm (djbh, djbs, spid, dzjgm) VALUES (N'XS20261210001', N'XS', N'D0002', N'82000000000000000003');
INSERT INTO dbo.wms_msfx_jgm (djbh, djbs, spid, dzjgm) VALUES (N'XS20261210001', N'XS', N'D0002', N'82000000000000000004');

INSERT INTO dbo.wms_rk_xz (djbh, dwbh, shtxdh) VALUES (N'RK20261201009', N'DW001', N'CK20261201001');

INSERT INTO dbo.hy_rk (IN_NO, IN_TYPE, CORP_CODE, IN_DATE, CREATER, djbs) VALUES (N'HYRK20261210001', N'10101', N'HY0002', N'2026-12-10', N'张三', N'HYRK');
INSERT INTO dbo.hy_ck (INVNO, INVTYPE, FROMNO, TONO, djbs) VALUES (N'HYCK20261210001', N'10202', N'HY0001', N'HY0003', N'HYCK');
INSERT INTO dbo.hy_jgm (djbh, djbs, dzjgm) VALUES (N'HYRK20261210001', N'HYRK', N'83000000000000000001');
INSERT INTO dbo.hy_jgm (djbh, djbs, dzjgm) VALUES (N'HYRK20261210001', N'HYRK', N'83000000000000000002');
INSERT INTO dbo.hy_jgm (djbh, djbs, dzjgm) VALUES (N'HYCK20261210001', N'HYCK', N'83000000000000000003');
INSERT INTO dbo.hy_jgm (djbh, djbs, dzjgm) VALUES (N'HYCK20261210001', N'HYCK', N'83000000000000000004');
