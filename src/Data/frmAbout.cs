namespace ZenvaTia.Data {
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmAbout : Form {
        private IContainer components;
        private LinkLabel lblWeb;
        private TabControl tabAbout;
        private TabPage tabChanges;
        private TextBox txtChange;
        private DataGridView dgvChanges;
        private DataGridViewTextBoxColumn cVersion;
        private DataGridViewLinkColumn cLink;
        private Button btnUpdate;

        public frmAbout() {
            InitializeComponent();
            initChanges();
            Version v = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            dbUpdate();
            Text = @"About ZenvaTia " + (v.Major) + "." + (v.Minor) + " " + globals.All._loc_version;
        }

        #region Connection

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Init Methods

        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmAbout));
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            lblWeb = new LinkLabel();
            tabAbout = new TabControl();
            tabChanges = new TabPage();
            dgvChanges = new DataGridView();
            cVersion = new DataGridViewTextBoxColumn();
            cLink = new DataGridViewLinkColumn();
            txtChange = new TextBox();
            btnUpdate = new Button();
            tabAbout.SuspendLayout();
            tabChanges.SuspendLayout();
            ((ISupportInitialize)(dgvChanges)).BeginInit();
            SuspendLayout();
            // 
            // lblWeb
            // 
            lblWeb.AutoSize = true;
            lblWeb.BackColor = Color.Transparent;
            lblWeb.Location = new Point(7, 9);
            lblWeb.Name = "lblWeb";
            lblWeb.Size = new Size(95, 13);
            lblWeb.TabIndex = 27;
            lblWeb.TabStop = true;
            lblWeb.Text = "www.vendor.example";
            lblWeb.LinkClicked += lblWeb_LinkClicked;
            // 
            // tabAbout
            // 
            tabAbout.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            tabAbout.Controls.Add(tabChanges);
            tabAbout.Location = new Point(6, 37);
            tabAbout.Name = "tabAbout";
            tabAbout.SelectedIndex = 0;
            tabAbout.Size = new Size(741, 434);
            tabAbout.TabIndex = 29;
            // 
            // tabChanges
            // 
            tabChanges.Controls.Add(txtChange);
            tabChanges.Controls.Add(dgvChanges);
            tabChanges.Location = new Point(4, 22);
            tabChanges.Name = "tabChanges";
            tabChanges.Padding = new Padding(3);
            tabChanges.Size = new Size(733, 408);
            tabChanges.TabIndex = 1;
            tabChanges.Text = "Changes";
            tabChanges.UseVisualStyleBackColor = true;
            // 
            // dgvChanges
            // 
            dgvChanges.AllowUserToAddRows = false;
            dataGridViewCellStyle.BackColor = Color.Honeydew;
            dgvChanges.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle;
            dgvChanges.AllowUserToDeleteRows = false;
            dgvChanges.AllowUserToResizeRows = false;
            dgvChanges.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvChanges.Columns.AddRange(new DataGridViewColumn[] {
            cVersion,
            cLink});
            dgvChanges.Location = new Point(8, 6);
            dgvChanges.Name = "dgvChanges";
            dgvChanges.ReadOnly = true;
            dgvChanges.RowHeadersVisible = false;
            dgvChanges.ScrollBars = ScrollBars.Vertical;
            dgvChanges.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvChanges.Size = new Size(716, 250);
            dgvChanges.TabIndex = 2;
            dgvChanges.SelectionChanged += dgvChanges_SelectionChanged;
            dgvChanges.CellContentClick += dgvChanges_CellContentClick;
            // 
            // cVersion
            // 
            cVersion.HeaderText = "Version";
            cVersion.Name = "cVersion";
            cVersion.ReadOnly = true;
            cVersion.Width = 300;
            // 
            // cLink
            // 
            cLink.HeaderText = "Link";
            cLink.Name = "cLink";
            cLink.Resizable = DataGridViewTriState.True;
            cLink.ReadOnly = true;
            cLink.SortMode = DataGridViewColumnSortMode.Automatic;
            cLink.Width = 350;
            // 
            // txtChange
            // 
            txtChange.Location = new Point(8, 262);
            txtChange.Multiline = true;
            txtChange.Name = "txtChange";
            txtChange.ScrollBars = ScrollBars.Both;
            txtChange.Size = new Size(716, 140);
            txtChange.TabIndex = 3;
            txtChange.BackColor = Color.Black;
            txtChange.ForeColor = Color.Lime;
            // 
            // btnUpdate
            // 
            btnUpdate.BackgroundImageLayout = ImageLayout.Center;
            btnUpdate.Image = (System.Drawing.Image)(resources.GetObject("btnUpdate.Image"));
            btnUpdate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnUpdate.Location = new System.Drawing.Point(586, 4);
            btnUpdate.Name = "btnUpdate";
            btnUpdate.Size = new System.Drawing.Size(161, 27);
            btnUpdate.TabIndex = 30;
            btnUpdate.Text = gls.str_db_update;
            btnUpdate.UseVisualStyleBackColor = true;
            btnUpdate.Click += new EventHandler(btnUpdate_Click);
            // 
            // frmAbout
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(751, 483);
            Controls.Add(btnUpdate);
            Controls.Add(tabAbout);
            Controls.Add(lblWeb);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmAbout";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "About";
            Icon = (System.Drawing.Icon)(resources.GetObject("Icon"));
            tabAbout.ResumeLayout(false);
            tabChanges.ResumeLayout(false);
            tabChanges.PerformLayout();
            ((ISupportInitialize)(dgvChanges)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private void dbUpdate() {
            if (globals.All._checkUpdate) {
                btnUpdate.Text = gls.str_db_updated;
                btnUpdate.ForeColor = Color.Green;
            } else {
                btnUpdate.Text = gls.str_db_update;
                btnUpdate.ForeColor = Color.Red;
            }
        }

        private void initChanges() {
            dgvChanges.Rows.Clear();
            foreach (DataRow r in globals.All.Info.Rows) {
                string ver = r["version"].ToString();
                string link = r["bugtracker"].ToString();
                int i = dgvChanges.Rows.Add(ver, link);
                dgvChanges.Rows[i].Tag = r["changes"].ToString();
            }
        }

        #endregion

        #region Button Events

        private void lblWeb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            try {
                System.Diagnostics.Process.Start("http://www.vendor.example");
            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }

        private void dgvChanges_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) {
                return;
            }
            var cell = dgvChanges.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (cell.GetType() == typeof(DataGridViewLinkCell)) {
                DataGridViewLinkCell linkCell = (DataGridViewLinkCell)cell;
                try {
                    System.Diagnostics.Process.Start(linkCell.Value.ToString());
                } catch (Exception ex) {
                    MessageBox.Show(ex.Message, "Error");
                }
            }
        }

        private void dgvChanges_SelectionChanged(object sender, EventArgs e) {
            if (dgvChanges.SelectedRows.Count > 0) {
                txtChange.Text = dgvChanges.SelectedRows[0].Tag.ToString();
            } else {
                txtChange.Text = string.Empty;
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e) {
            DialogResult answer;

            if (!globals.All._checkUpdate) {
                answer = MessageBox.Show(gls.msg_db_check_on, gls.str_db_update, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (answer == DialogResult.Yes) {
                    globals.UpdateSetting(gls.c_key_checkupdate, gls.c_cUpdate_on);
                    globals.All._checkUpdate = true;
                    dbUpdate();
                }
            } else {
                answer = MessageBox.Show(gls.msg_db_check_off, gls.str_db_update, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (answer == DialogResult.Yes) {
                    globals.UpdateSetting(gls.c_key_checkupdate, gls.c_cUpdate_off);
                    globals.All._checkUpdate = false;
                    dbUpdate();
                    return;
                }
            }
            answer = MessageBox.Show(gls.msg_db_update, gls.str_db_update, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (answer == DialogResult.Yes) {
                string result = globals.All.InitInfo();
                MessageBox.Show(result);
            }
        }

        #endregion
    }
}
