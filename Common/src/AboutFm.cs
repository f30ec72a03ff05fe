/*
 * Builds a two-tab About dialog. The constructor only lays out the controls, and ShowDialog(title,
 * description) fills every text each time it is called. Those texts come from Txts, gbl and the
 * entry assembly's version, and the second tab lists every loaded communication protocol.
 * Hide_tpDevExample removes that tab from this instance for good.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Common.MethodUC;
using U2000;

namespace Common
{
    /// <summary>The About dialog, with a tab showing a device example: the instrument products loaded.</summary>
    public class AboutFm : Form
    {
        TabControl tc = new TabControl();
        TabPage tpAbout = new TabPage(), tpDevExample = new TabPage();
        Label lbAbout = new Label();
        TextBox tbDevExample = new TextBox();
        Button btnOK = new Button();

        public AboutFm()
        {
            Gbl.InitDialog(this, 420, 260, btnOK, btnOK);
            tc.SetBounds(10, 10, 400, 205);
            // Both the label and the text box fill their tab pages.
            lbAbout.Dock = tbDevExample.Dock = DockStyle.Fill;
            lbAbout.Padding = new Padding(10);
            tbDevExample.Multiline = tbDevExample.ReadOnly = true;
            tbDevExample.ScrollBars = ScrollBars.Vertical;
            btnOK.SetBounds(330, 225, 80, 26);
            btnOK.DialogResult = DialogResult.OK;
            tpAbout.Controls.Add(lbAbout);
            tpDevExample.Controls.Add(tbDevExample);
            tc.TabPages.AddRange(new TabPage[] { tpAbout, tpDevExample });
            Controls.AddRange(new Control[] { tc, btnOK });
        }

        public void Hide_tpDevExample()
        {
            tc.TabPages.Remove(tpDevExample);
        }

        public DialogResult ShowDialog(string title, string description)
        {
            Text = title;
            tpAbout.Text = Txts.Help.About;
            tpDevExample.Text = Txts.Help.DevExample;
            btnOK.Text = Txts.Common.Ok;
            // GetEntryAssembly can return null, for example under an unmanaged host, so the
            // version then comes from this library's assembly instead.
            Assembly asm = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            lbAbout.Text = gbl.SoftName + " " + gbl.CurTitle + "\n\n" + description + "\n\n"
                + Txts.Help.Version + ": " + asm.GetName().Version + "\n" + gbl.Company;
            // Cleared first so that calling ShowDialog again does not append the protocol list
            // twice.
            tbDevExample.Text = "";
            // Each protocol adds its company, name and file in parentheses, then its description
            // and a blank line.
            foreach (ComProtocol cp in Gbl.ComProtocols)
                tbDevExample.AppendText(cp.iComProtocol.Company + " " + cp.iComProtocol.Name + " (" + cp.file + ")\r\n"
                    + cp.iComProtocol.Descript + "\r\n\r\n");
            // The base parameterless ShowDialog; the OK button closes the dialog with
            // DialogResult.OK.
            return ShowDialog();
        }
    }
}
