/*
 * One shared printer entry: its address, its name and a free-text remark.
 */
namespace GalneDor.Models
{
    public class PrinterItem
    {
        public string printerIP { get; set; }       // 打印机IP地址
        public string printerName { get; set; }     // 打印机名称
        public string printerRemark { get; set; }   // 打印机备注

    }
}
