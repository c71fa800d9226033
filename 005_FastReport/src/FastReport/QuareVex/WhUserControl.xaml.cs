/*
 * Hosts a WhDesignerControl inside a WPF UserControl through a WindowsFormsHost and exposes load,
 * save, modified-check and dispose operations for a label template. The constructor gives the
 * designer an empty Report. Setting LoadFrxPath first clears the previous edit state, then opens
 * the file through the designer's open command.
 */
using System.Windows.Controls;
using FastReport.Utils;
using FastReport.Export.Image;

namespace FastReport.QuareVex
{
    /// <summary>
    /// WhUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class WhUserControl : UserControl
    {
        private Report report;
        private WhDesignerControl whDesigner = new WhDesignerControl();

        public WhUserControl()
        {
            InitializeComponent();
            this.Dispose();
            report = new Report();

            whDesigner.Report = report;
            whDesigner.RefreshLayout();
            WhWindowsFornsHost.Child = whDesigner;
        }

        public string LoadFrxPath
        {
            set 
            {
                Reset(); // 重置页面数据
                // Reset runs first so the previous file's modified flag and property panel do not
                // carry over to the new file.
                whDesigner.Report.Designer.cmdOpen.LoadFile(value);
                whDesigner.RefreshLayout();
            }
        }

        // 标签编辑保存
        public void Save()
        {
            whDesigner.cmdSave.Invoke();
        }

        // 标签有无改动
        public bool Modified()
        {
            // The null checks make this return false before any designer tab exists and after
            // Dispose.
            if (whDesigner != null && whDesigner.ActiveReportTab != null && whDesigner.ActiveReportTab.Modified)
                return true;
            else
                return false;
        }

        // 释放资源
        public void Dispose()
        {
            // The check is on report, so a second call does nothing. The report and the designer
            // are always released together.
            if (this.report != null)
            {
                report.Dispose();
                report = null;
                whDesigner.Dispose();
                whDesigner = null;
            }
        }

        // 重置界面和页面数据第
        private void Reset()
        {
            // 清空上次编辑标记
            if (whDesigner.ActiveReportTab != null && whDesigner.ActiveReportTab.Modified)
                whDesigner.ActiveReportTab.ResetModified();

            // 清空属性栏数据
            if (whDesigner.WhPropertiesWindow != null)
                whDesigner.WhPropertiesWindow.ClearShow();
        }

        // 记录初始化标签编辑初始大小
        private void OnSizeChange(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // Any size change of this control clears the shared static WhUtil.InitScale flag.
            WhUtil.InitScale = false;
        }
    }
}
