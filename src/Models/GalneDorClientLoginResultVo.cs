using System.Collections.Generic;

namespace GalneDor.Models
{
    /// <summary>
    /// The nullable fields (resetPwd, printMode, showInClient, blockPrinting) are null when not
    /// supplied, so read them with a default. items holds plain printer names. printers holds full
    /// entries with IP and remark.
    /// </summary>
    public class GalneDorClientLoginResultVo
    {
        public long userId { get; set; }

        public string role { get; set; }

        public string token { get; set; }

        public string name { get; set; }

        public string dept { get; set; }

        public string companyName { get; set; }

        /// <summary>
        /// These single-printer fields sit beside the items and printers lists. Nothing here keeps
        /// them in step with the lists.
        /// </summary>
        public string printerIP { get; set; }
        public string printerName { get; set; }

        /// <summary>
        /// 服务器打印机列表
        /// </summary>
        public List<string> items { get; set; }

        /// <summary>
        /// 警告消息，服务器端生成。
        /// 此字段可为空。
        /// </summary>
        public string warn { get; set; }

        /// <summary>
        /// 共享打印机列表
        /// </summary>
        public List<PrinterItem> printers { get; set; }

        /// <summary>
        /// 是否需要重置密码
        /// </summary>
        public bool? resetPwd { get; set; }

        /// <summary>
        /// 1网络打印机。2本地打印机
        /// </summary>
        public int? printMode { get; set; }

        /// <summary>
        /// 客户端是否显示
        /// </summary>
        public bool? showInClient { get; set; }


        /// <summary>
        ///  none，activate_pay，expire_pay
        /// </summary>
        public string clientPopupType { get; set; }

  

        /// <summary>
        /// 授权模式-启用后账户超期将禁止打印
        /// </summary>
        public bool? blockPrinting { get; set; }

        /// <summary>
        /// 已超过授权日期时的提示信息，不为空则客户端弹框通知，通知后禁止打印。
        /// </summary>
        public string overdueMessage { get; set; }

        /// <summary>
        /// 超期提示弹出页面地址
        /// </summary>
        public string overdueActionUrl { get; set; }
    }
}
