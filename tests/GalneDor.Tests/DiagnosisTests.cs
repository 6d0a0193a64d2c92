/*
 * Checks the diagnosis FrmRepair runs on load. Over the stub WMI data, the window title and all
 * three timeline lines must match exactly, in order.
 */
using Xunit;

namespace GalneDor.Tests
{
    public class DiagnosisTests
    {
        [Fact]
        public void Load_FillsTimelineFromOsAndHotfixes()
        {
            using (FrmRepair form = Ui.ShowRepair(Ui.Stub("wmi")))
            {
                Assert.Equal("诊断完毕", form.Text);
                Assert.Equal(new[]
                {
                    "Microsoft Windows 10 专业版 21H2",
                    "Win10 已安装 KB5006670，此补丁可导致无法添加打印机",
                    "已安装 KB5007253 补丁，√"
                }, Ui.Timeline(form));
            }
        }
    }
}
