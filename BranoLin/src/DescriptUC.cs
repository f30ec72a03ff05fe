/*
 * Shows a DescriptData in combo and text boxes and writes the boxes back into one. Refresh(true,
 * data) fills every box while the reading flag is set, so the change handlers stay quiet. After
 * that, each pick or keystroke goes through Changed. Changed writes the whole panel into the
 * scratch copy edited and enables Adopt when that copy differs from the owner's Method. The index
 * of the type combo picks which Panel in blocks is visible, and Adopt calls the owner's
 * DisplayMethodRefresh with false and then with true.
 */
namespace BranoLin
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Common.ICtrls;

    /// <summary>
    /// Panel of the instrument description. Each "int X + List XItems" pair of DescriptData is an
    /// editable list: the items are its entries and X the chosen one; a typed entry that is not
    /// listed yet is added on Adopt. The block of the chosen instrument type is shown. Adopt is
    /// enabled while the panel differs from the method.
    /// </summary>
    internal class DescriptUC : UserControl
    {
        /// <summary>
        /// The entries of the type list while the method holds none: styles 0 to 3.
        /// </summary>
        private static readonly string[] insTypes = { "气相色谱", "液相色谱", "其它", "毛细管电泳" };

        /// <summary>
        /// The owner passed to the constructor; its Method is what edits are compared with, and
        /// Adopt calls into it.
        /// </summary>
        private Descript descript;
        /// <summary>
        /// Scratch copy of the panel, compared with the method to enable Adopt.
        /// </summary>
        private DescriptData edited = new DescriptData();
        /// <summary>
        /// True only while Refresh(true) fills the boxes, because every Show there raises
        /// SelectedIndexChanged and TextChanged, and Changed must not treat that as an edit.
        /// </summary>
        private bool reading;

        private ComboBox cbInsStyle;
        private ComboBox cbGcSampler;
        private ComboBox cbGcDetector;
        private ComboBox cbGcColumnT;
        private ComboBox cbLcGradient;
        private TextBox tbLcGradientCmpdN;
        private ComboBox cbLcDetector;
        private ComboBox cbCeDetector;
        private TextBox tbNote;
        /// <summary>
        /// Indexed by instrument type: slots 0, 1 and 3 hold the Gc, Lc and Ce panels, and slot 2
        /// stays null, so type 2 shows no block.
        /// </summary>
        private Panel[] blocks;
        public Button btnAdopt;

        public DescriptUC(Descript descript)
        {
            this.InitializeComponent();
            this.descript = descript;
        }

        /// <summary>
        /// With read true the data is shown; with false the panel is written into data.
        /// </summary>
        public void Refresh(bool read, DescriptData data)
        {
            if (read)
            {
                this.reading = true;
                // The type list falls back to insTypes when the data holds no entries; View uses
                // the same fallback, so an empty InsItems still offers four types.
                Show(this.cbInsStyle, data.InsItems.Count != 0 ? data.InsItems : new List<string>(insTypes), data.InsStyle);
                Show(this.cbGcSampler, data.GcSamplerItems, data.GcSampler);
                Show(this.cbGcDetector, data.GcDetectorItems, data.GcDetector);
                Show(this.cbGcColumnT, data.GcColumnTItems, data.GcColumnT);
                Show(this.cbLcGradient, data.LcGradientItems, data.LcGradient);
                this.tbLcGradientCmpdN.Text = data.LcGradientCmpdN.ToString();
                Show(this.cbLcDetector, data.LcDetectorItems, data.LcDetector);
                Show(this.cbCeDetector, data.CeDetectorItems, data.CeDetector);
                this.tbNote.Text = data.Note;
                this.reading = false;
                // Changed was silenced during the Show calls, so the block for the new type index
                // has to be chosen here.
                this.ShowBlock();
                // Adopt starts disabled after every read, whatever data was shown.
                this.btnAdopt.Enabled = false;
            }
            else
            {
                // Each assignment inside the argument replaces the stored list with an empty one
                // that Take then refills from the combo, so stale entries are dropped; if the type
                // combo held the insTypes fallback, those four entries become stored InsItems from
                // here on.
                data.InsStyle = Take(this.cbInsStyle, data.InsItems = new List<string>());
                data.GcSampler = Take(this.cbGcSampler, data.GcSamplerItems = new List<string>());
                data.GcDetector = Take(this.cbGcDetector, data.GcDetectorItems = new List<string>());
                data.GcColumnT = Take(this.cbGcColumnT, data.GcColumnTItems = new List<string>());
                data.LcGradient = Take(this.cbLcGradient, data.LcGradientItems = new List<string>());
                int n;
                // A number that does not parse keeps the stored one.
                if (int.TryParse(this.tbLcGradientCmpdN.Text.Trim(), out n)) data.LcGradientCmpdN = n;
                data.LcDetector = Take(this.cbLcDetector, data.LcDetectorItems = new List<string>());
                data.CeDetector = Take(this.cbCeDetector, data.CeDetectorItems = new List<string>());
                // The note is stored untrimmed, unlike the combo texts.
                data.Note = this.tbNote.Text;
            }
        }

        /// <summary>
        /// Adds the type and the chosen entries of its block to the report.
        /// </summary>
        public void View(Content content, DescriptData data)
        {
            content.Append("仪器类型:", Item(data.InsItems.Count != 0 ? data.InsItems : new List<string>(insTypes), data.InsStyle));
            // Types 0, 1 and 3 add the lines of their block; type 2, -1 or any other index adds
            // none.
            switch (data.InsStyle)
            {
                case 0:
                    content.Append("进样器:", Item(data.GcSamplerItems, data.GcSampler));
                    content.Append("检测器:", Item(data.GcDetectorItems, data.GcDetector));
                    content.Append("柱温:", Item(data.GcColumnTItems, data.GcColumnT));
                    break;
                case 1:
                    content.Append("梯度:", Item(data.LcGradientItems, data.LcGradient));
                    content.Append("组分数:", data.LcGradientCmpdN.ToString());
                    content.Append("检测器:", Item(data.LcDetectorItems, data.LcDetector));
                    break;
                case 3:
                    content.Append("检测器:", Item(data.CeDetectorItems, data.CeDetector));
                    break;
            }
            // Only an exactly empty note is left out; a note of spaces still adds a line.
            if (data.Note != "") content.Append("备注:", data.Note);
        }

        public void Set(bool enabled)
        {
            this.Enabled = enabled;
        }

        private static void Show(ComboBox cb, List<string> items, int index)
        {
            // Replaces the entries with items and selects index; an index at or past the end
            // selects nothing, and Item then gives empty text.
            cb.Items.Clear();
            cb.Items.AddRange(items.ToArray());
            cb.SelectedIndex = index < items.Count ? index : -1;
            // Text is set after SelectedIndex so the box shows the stored entry, or clears, even
            // when nothing is selected.
            cb.Text = Item(items, index);
        }

        private static int Take(ComboBox cb, List<string> items)
        {
            // Starts from the combo's own entries in their order, so entries the user never picked
            // are kept.
            foreach (object item in cb.Items) items.Add((string)item);
            string text = cb.Text.Trim();
            // A trimmed typed text that is not an entry yet is appended; e.g. entries {"A","B"}
            // and text " C " give items {"A","B","C"} and index 2, while text "B" adds nothing and
            // gives 1.
            if (text != "" && !items.Contains(text)) items.Add(text);
            // An empty text gives -1, which Show and Item later read as no choice.
            return items.IndexOf(text);
        }

        private static string Item(List<string> items, int index)
        {
            // Any index outside the list, including -1, yields an empty string rather than
            // throwing.
            return index >= 0 && index < items.Count ? items[index] : "";
        }

        private void ShowBlock()
        {
            // Shows only the block whose slot equals the type index; an index of 2 or -1 hides all
            // three.
            for (int i = 0; i < this.blocks.Length; i++)
                if (this.blocks[i] != null) this.blocks[i].Visible = i == this.cbInsStyle.SelectedIndex;
        }

        private void Changed(object sender, EventArgs e)
        {
            if (this.reading) return;
            // Only a change of type moves the shown block; other boxes just update edited.
            if (sender == this.cbInsStyle) this.ShowBlock();
            // The whole panel is rewritten into edited on every change, so the comparison below
            // always sees the full current state.
            this.Refresh(false, this.edited);
            // The as-cast gives null when Method is not a DescriptData.
            this.btnAdopt.Enabled = !this.edited.SameAs(this.descript.Method as DescriptData);
        }

        private void btnAdopt_Click(object sender, EventArgs e)
        {
            this.descript.DisplayMethodRefresh(false);
            this.descript.DisplayMethodRefresh(true);
        }

        private void InitializeComponent()
        {
            this.blocks = new Panel[4];
            this.blocks[0] = new Panel();
            this.blocks[1] = new Panel();
            this.blocks[3] = new Panel();
            this.cbInsStyle = this.Row(this, "仪器类型", 20, "cbInsStyle");
            this.cbGcSampler = this.Row(this.blocks[0], "进样器", 0, "cbGcSampler");
            this.cbGcDetector = this.Row(this.blocks[0], "检测器", 30, "cbGcDetector");
            this.cbGcColumnT = this.Row(this.blocks[0], "柱温", 60, "cbGcColumnT");
            this.cbLcGradient = this.Row(this.blocks[1], "梯度", 0, "cbLcGradient");
            this.tbLcGradientCmpdN = new TextBox();
            this.tbLcGradientCmpdN.Name = "tbLcGradientCmpdN";
            this.cbLcDetector = this.Row(this.blocks[1], "检测器", 60, "cbLcDetector");
            this.cbCeDetector = this.Row(this.blocks[3], "检测器", 0, "cbCeDetector");
            this.tbNote = new TextBox();
            this.tbNote.Name = "tbNote";
            this.btnAdopt = new Button();
            base.SuspendLayout();
            this.Row(this.blocks[1], "组分数", 30, this.tbLcGradientCmpdN);
            foreach (Panel block in this.blocks)
            {
                if (block == null) continue;
                block.Location = new Point(0, 50);
                block.Size = new Size(360, 90);
                block.Visible = false;
                base.Controls.Add(block);
            }
            this.Row(this, "备注", 150, this.tbNote);
            this.tbNote.Multiline = true;
            this.tbNote.Size = new Size(240, 80);
            this.btnAdopt.Location = new Point(268, 240);
            this.btnAdopt.Name = "btnAdopt";
            this.btnAdopt.Size = new Size(75, 27);
            this.btnAdopt.Text = "采用";
            this.btnAdopt.UseVisualStyleBackColor = true;
            this.btnAdopt.Click += new EventHandler(this.btnAdopt_Click);
            base.Controls.Add(this.btnAdopt);
            base.AutoScaleDimensions = new SizeF(7f, 14f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Font = new Font("Tahoma", 9f);
            base.Name = "DescriptUC";
            base.Size = new Size(373, 316);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// A caption at the left of row y of parent, and the box of the row beside it.
        /// </summary>
        private ComboBox Row(Control parent, string caption, int y, string name)
        {
            ComboBox cb = new ComboBox();
            cb.Name = name;
            cb.Size = new Size(200, 22);
            // Picking from the list raises SelectedIndexChanged, and the other Row wires
            // TextChanged as well, so both picking and typing reach Changed.
            cb.SelectedIndexChanged += new EventHandler(this.Changed);
            this.Row(parent, caption, y, cb);
            return cb;
        }

        private void Row(Control parent, string caption, int y, Control box)
        {
            Label label = new Label();
            label.AutoSize = true;
            // The label is set 3 pixels lower than its box so the two texts line up.
            label.Location = new Point(42, y + 3);
            label.Text = caption;
            box.Location = new Point(120, y);
            // Every box on the panel, combo or text, reports its edits to Changed through this one
            // handler.
            box.TextChanged += new EventHandler(this.Changed);
            parent.Controls.Add(label);
            parent.Controls.Add(box);
        }
    }
}
