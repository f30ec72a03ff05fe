/*
 * Shows a fixed page set-up dialog around an RptPageUC and, on OK, prints a job with the edited
 * settings through MyPrintDoc. Page holds the settings between calls: it is loaded into the editor
 * before the dialog opens and updated only when the user confirms, so Cancel leaves it as it was.
 * The Printer button opens the print dialog held by Gbl, where the printer can be changed before
 * printing.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Common.Data;

namespace Common
{
    /// <summary>The page set-up dialog that prints a job through the given callbacks.</summary>
    public class PagePrintFm : Form
    {
        public RptPage Page = new RptPage();
        RptPageUC page = new RptPageUC();
        MyPrintDoc docPrint = new MyPrintDoc();

        public PagePrintFm()
        {
            Text = Txts.ViewPrint.PageSet;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 262);
            page.SetBounds(0, 0, 300, 220);
            Button btnPrinter = new Button { Text = Txts.ViewPrint.Printer + "...", Bounds = new Rectangle(8, 228, 90, 26) };
            Button btnPrint = new Button { Text = Txts.ViewPrint.Print, DialogResult = DialogResult.OK, Bounds = new Rectangle(112, 228, 86, 26) };
            Button btnCancel = new Button { Text = Txts.Common.Cancel, DialogResult = DialogResult.Cancel, Bounds = new Rectangle(206, 228, 86, 26) };
            btnPrinter.Click += (s, e) => Gbl.dlgPrint.ShowDialog(this);
            Controls.AddRange(new Control[] { page, btnPrinter, btnPrint, btnCancel });
            AcceptButton = btnPrint;
            CancelButton = btnCancel;
        }

        /// <summary>Edits Page, then prints the job on the chosen printer; the print is logged under the title of the window that draws it.</summary>
        public DialogResult ShowDialog(PrintEventHandler beginPrint, PrintPageEventHandler printPage)
        {
            // The category is the text of the form holding the control that printPage belongs to,
            // or empty when the handler belongs to no control.
            Form form = (printPage.Target as Control)?.FindForm();
            string category = form != null ? form.Text : "";
            page.rptPage.From(Page);
            page.Refresh(true);
            DialogResult dr = ShowDialog();
            if (dr != DialogResult.OK) return dr;
            // The editor is read back before Page takes its values.
            page.Refresh(false);
            Page.From(page.rptPage);
            docPrint.Print(Page, beginPrint, printPage, category, "", "");
            return dr;
        }
    }
}
