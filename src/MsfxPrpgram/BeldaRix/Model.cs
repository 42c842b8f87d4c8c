using System.Collections.Generic;

namespace MsfxPrpgram.BeldaRix
{
    class Model
    {
    }
    #region 通用君
    /// <summary>
    /// <T>:resultData类型
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ReturnModel<T>
    {
        /// <summary>
        /// SYS000001 成功
        /// SYS000002 用户名密码不正确
        /// SYS000003 没有权限
        /// SYS000004 TOKEN值不正确，需重新获取TOKEN
        /// SYS000005   程序异常 
        /// </summary>
        public string resultStauts { get; set; }
        /// <summary>
        /// 消息
        /// </summary>
        public string resultDesc { get; set; }
        /// <summary>
        /// 接口返回的data
        /// </summary>
        public T resultData { get; set; }
    }


    /// <summary>
    /// 企业信息管理 - 基本信息
    /// </summary>
    public class T_NORRIREX_Company
    {
        /// <summary>
        /// 企业代码
        /// </summary>
        public string corpCode { get; set; }
        /// <summary>
        /// 企业ID
        /// </summary>
        public string corpId { get; set; }
        /// <summary>
        /// 企业名称
        /// </summary>
        public string corpName { get; set; }
        /// <summary>
        /// 企业名称拼音
        /// </summary>
        public string corpPinyin { get; set; }
        /// <summary>
        /// 企业编码
        /// </summary>
        public string corpNo { get; set; }
    }

    /// <summary>
    /// 获取自身企业信息
    /// </summary>
    public class CompanySelf
    {
        /// <summary>
        /// 用户Id
        /// </summary>
        public string userId{get;set;}
        /// <summary>
        /// 登陆用户名
        /// </summary>
        public string userName{get;set;}
        /// <summary>
        /// 用户名称
        /// </summary>
        public string userDisplayName{get;set;}
        /// <summary>
        /// 企业ID
        /// </summary>
        public int corpId{get;set;}
        /// <summary>
        /// 企业代码
        /// </summary>
        public string corpCode{get;set;}
        /// <summary>
        /// 企业名称
        /// </summary>
        public string corpName{get;set;}
        /// <summary>
        /// 企业类型
        /// </summary>
        public string corpType{get;set;}
    }
    #endregion

    #region 定时器调用
    /// <summary>
    /// 返回n条信息
    /// </summary>
    public class corpCountModel
    {
        /// <summary>
        /// 待上传条数
        /// </summary>
        public int corpCount { get; set; }
    }
    #endregion

    #region 药品管理 - 日志
    /// <summary>
    /// storeType holds the code, storeKind the kind and storeTypeText the display name. The codes
    /// on RuKu and ChuKu have five digits (such as 10101), unlike the three-digit codes OrderType
    /// returns.
    /// </summary>
    public class Djlx
    {
        /// <summary>
        /// 单据类型编码
        /// </summary>
        public string storeType { get; set; }

        /// <summary>
        /// 单据类型
        /// </summary>
        public string storeKind { get; set; }

        /// <summary>
        /// 单据类型名称
        /// </summary>
        public string storeTypeText { get; set; }
    }
    #endregion
    #region 供销质一体化 - 入库、出库
    /// <summary>
    /// 入库单
    /// </summary>
    public class RuKu
    {
        /// <summary>
        /// 入库单号
        /// </summary>
        public string IN_NO { get; set; }
        /// <summary>
        /// 入库类型
        /// 采购入库:10101
        /// 退货入库:10102
        /// 调拨入库:10103
        /// 其它入库:10104
        /// 商调拨入库:10105
        /// </summary>
        public string IN_TYPE { get; set; }
        /// <summary>
        /// 来源企业（原料企业编码）
        /// </summary>
        public string CORP_CODE { get; set; }
        /// <summary>
        /// 入库时间（格式yyyy-MM-dd）
        /// </summary>
        public string IN_DATE { get; set; }
        /// <summary>
        /// 创建人（操作人）
        /// </summary>
        public string CREATER { get; set; }
        /// <summary>
        /// 条码列表
        /// </summary>
        public List<string> CURCODE { get; set; }
    }
    /// <summary>
    /// 出库单
    /// </summary>
    public class ChuKu
    {
        /// <summary>
        /// 单据号
        /// </summary>
        public string INVNO { get; set; }
        /// <summary>
        /// 单据类型
        /// 销售出库:10202
        /// 退货出库:10203
        /// 调拨出库:10201
        /// 其它出库:10204
        /// </summary>
        public string INVTYPE { get; set; }
        /// <summary>
        /// 出库原料厂商code
        /// </summary>
        public string FROMNO { get; set; }
        /// <summary>
        /// 出库企业code
        /// </summary>
        public string TONO { get; set; }
        /// <summary>
        /// 条码列表
        /// </summary>
        public List<string> CURCODE { get; set; }
    }
    #endregion

}
