/*
 * Implements a Windows Forms window that flashes a chosen .hex firmware file to a board by running
 * avrdude.exe from the executable's folder over a chosen serial port. The constructor fills the
 * serial-port list, looks for avrdude.exe and an optional putty.exe, then scans the HexFiles
 * subfolder. The state of the Upload button depends on all three. Selecting a hex file shows its
 * same-named .txt file and may lock the clock choice to 16 MHz. Upload builds an avrdude command
 * line, runs it to completion on the UI thread, and shows the captured output in txtOutput.
 */
namespace ArduinoUploader
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.IO.Ports;
    using System.Media;
    using System.Text;
    using System.Windows.Forms;


    public class frmUploader : Form
    {
        #region Fields

        /// <summary>
        /// Backs cboHexFile's DataSource, so SelectedValue yields one of these FileInfo objects.
        /// </summary>
        private FileInfo[] firmwareFiles;
        private IContainer components;
        private Button btnUpload;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel lblStatusMessage;
        private ComboBox cboSerialPort;
        private Label lblSerialPort;
        private Label lblHexFile;
        private ComboBox cboHexFile;
        private LinkLabel lnkPuTTY;
        private TextBox txtOutput;
        private Button btnRefresh;
        private RadioButton rdo8MHz;
        private RadioButton rdo16MHz;
        private Label lblOsc;
        private RadioButton rdoNotSure;
        /// <summary>
        /// Full path to avrdude.exe, set in the constructor and used both to check that the tool
        /// exists and to launch it.
        /// </summary>
        private string avrDude = string.Empty;
        /// <summary>
        /// Visible exactly when cboSerialPort has no items; the constructor and btnRefresh_Click
        /// both update it.
        /// </summary>
        private Label lblNoSerialPort;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the frmUploader class and populates the form fields.
        /// </summary>
        public frmUploader()
        {
            // Must run first, because every control field is null until InitializeComponent
            // creates it.
            this.InitializeComponent();

            // Populate the list of serial ports.
            foreach (string port in SerialPort.GetPortNames())
            {
                this.cboSerialPort.Items.Add(port);
            }

            // Select the last item.
            this.cboSerialPort.SelectedIndex = this.cboSerialPort.Items.Count - 1;

            // avrdude.exe is expected beside the executable, and the upload passes "-C
            // avrdude.conf" as a relative path.
            avrDude = Path.GetDirectoryName(Application.ExecutablePath) + @"\avrdude.exe";

            // Find Putty file if it exists
            string[] puttyFile = Directory.GetFiles(Path.GetDirectoryName(Application.ExecutablePath), "putty.exe", SearchOption.AllDirectories);
            // The search includes subfolders; when several copies exist, only the first returned
            // path is used.
            if (puttyFile.Length > 0)
            {
                // putty.exe found in current directory and subdirectories
                lnkPuTTY.Visible = true;
                // The link's Tag carries the PuTTY path to lnkPuTTY_LinkClicked.
                lnkPuTTY.Tag = puttyFile[0];
            }
            else
            {
                // hide putty link
                lnkPuTTY.Visible = false;
            }

            // Check to ensure avrdude exists at the avrdude path.
            if (!File.Exists(this.avrDude))
            {
                // Without avrdude the Upload button is hidden entirely, not just disabled.
                this.lblStatusMessage.Text = "Cannot locate avrdude.exe.";
                this.btnUpload.Visible = false;
            }
            else if (this.cboSerialPort.Items.Count > 0)
            {
                // Upload is enabled here only if ports exist; PopulateHexList then disables it
                // again if no .hex files are found.
                this.btnUpload.Enabled = true;
            }
            else
            {
                this.lblStatusMessage.Text = "No serial ports found.";
            }


            // Search for hex files
            this.PopulateHexList();

            // With zero ports, SelectedIndex was set to -1 above, which leaves the combo box with
            // no selection.
            lblNoSerialPort.Visible = cboSerialPort.Items.Count == 0;


        }

        /// <summary>
        /// Binding the DataSource and setting SelectedIndex can raise
        /// cboHexFile_SelectedIndexChanged, which loads the selected file's .txt notes.
        /// </summary>
        private void PopulateHexList()
        {
            // Iterate the list of hex files in the HexFiles folder.
            DirectoryInfo hexFilesDirectory = new DirectoryInfo(Path.GetDirectoryName(Application.ExecutablePath) + @"\HexFiles");
            // Recursive search, so .hex files in nested folders under HexFiles are listed as well,
            // by file name only.
            this.firmwareFiles = hexFilesDirectory.GetFiles("*.hex", SearchOption.AllDirectories);
            this.cboHexFile.DataSource = this.firmwareFiles;
            this.cboHexFile.DisplayMember = "Name";

            // Select the last .hex file, if any.
            this.cboHexFile.SelectedIndex = this.cboHexFile.Items.Count - 1;

            // The Enabled check keeps an earlier "Cannot locate avrdude.exe." or "No serial ports
            // found." message from being overwritten.
            if (this.cboHexFile.Items.Count == 0 && this.btnUpload.Enabled)
            {
                this.lblStatusMessage.Text = "No .hex files found to upload.";
                this.btnUpload.Enabled = false;
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Appends text to txtOutput from any thread; empty or null input is ignored.
        /// </summary>
        public void SetText(string value)
        {
            if (String.IsNullOrEmpty(value)) return;

            // InvokeRequired required compares the thread ID of the calling thread to the thread ID of the
            // creating thread. If these threads are different, it returns true.
            if (this.txtOutput.InvokeRequired)
            {
                // Re-enters SetText on the UI thread through Invoke, which blocks the calling
                // thread until the append is done.
                Action safeWrite = delegate { this.SetText(value); };
                this.txtOutput.Invoke(safeWrite);
                return;
            }
            else
                this.txtOutput.Text += value;
            this.txtOutput.Refresh();
        }

        private void lnkPuTTY_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {


            // open putty
            string strFullPath = (string)this.lnkPuTTY.Tag;
            OpenFile(strFullPath);
        }


        /// <summary>
        /// UseShellExecute lets the shell start the file; any launch error is shown in a message
        /// box rather than thrown.
        /// </summary>
        private void OpenFile(string strFullPath)
        {
            try
            {
                Process myProcess = new Process();

                ProcessStartInfo myProcessStartInfo = new ProcessStartInfo(strFullPath);
                myProcessStartInfo.UseShellExecute = true;
                myProcessStartInfo.WindowStyle = ProcessWindowStyle.Normal;
                myProcess.StartInfo = myProcessStartInfo;
                myProcess.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the port list and enables Upload only when there is at least one port and one
        /// hex file.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // repopulate serial ports
            this.cboSerialPort.Items.Clear();
            foreach (string port in SerialPort.GetPortNames())
            {
                this.cboSerialPort.Items.Add(port);
            }
            this.cboSerialPort.SelectedIndex = this.cboSerialPort.Items.Count - 1;

            //enable upload button
            this.btnUpload.Enabled = this.cboSerialPort.Items.Count > 0 && this.cboHexFile.Items.Count > 0;

            //show the warning when no serial port is available
            this.lblNoSerialPort.Visible = this.cboSerialPort.Items.Count == 0 ;



        }

        /// <summary>
        /// Runs synchronously, so the window stays unresponsive until avrdude exits.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            string hexFilePath = "";
            txtOutput.Text = string.Empty;
            FileInfo hexFile = (FileInfo)cboHexFile.SelectedValue;

            // Refuses to upload until a definite clock speed is chosen.
            if (rdoNotSure.Checked)
            {
                MessageBox.Show("Please select clock speed","Error");
                return;
            }

            // The 8 MHz setting keeps 57600 baud; the 16 MHz setting replaces it with 115200.
            string arguments = "-C avrdude.conf -v -p atmega328p -c arduino -b 57600";
            if (rdo16MHz.Checked)
            {
                arguments = arguments.Replace("57600", "115200");
            }

            hexFilePath = hexFile.FullName;
            // Example: with 16 MHz and port COM3 this yields "... -b 115200 -P COM3
            // -Uflash:w:"<full path>":i"; the quotes keep paths containing spaces as one argument.
            string commandLine = string.Concat(new string[] { arguments, " -P ", cboSerialPort.Text, " -Uflash:w:\"", hexFilePath, "\":i" });

            try
            {
                StringBuilder output = new StringBuilder();
                this.lblStatusMessage.Text = "Running " + this.avrDude;
                // The command line heads the log so the output shows exactly what was run.
                output.AppendLine(commandLine);
                output.AppendLine();

                Process avrDudeProcess = new Process();
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = this.avrDude;
                startInfo.Arguments = commandLine;
                startInfo.UseShellExecute = false;
                startInfo.RedirectStandardOutput = true;
                startInfo.RedirectStandardError = true;
                startInfo.CreateNoWindow = false;
                avrDudeProcess.StartInfo = startInfo;

                avrDudeProcess.Start();

                //Collect everything written to the standard output and error streams
                avrDudeProcess.OutputDataReceived += (outputSender, outputArgs) =>
                {
                    // Each stream ends with a null line, which adds nothing to the log.
                    if (outputArgs.Data == null) return;
                    // The output and error handlers run on thread-pool threads and can fire at the
                    // same time, so both lock the shared StringBuilder.
                    lock (output)
                    {
                        output.AppendLine(outputArgs.Data);
                    }
                };
                avrDudeProcess.ErrorDataReceived += (errorSender, errorArgs) =>
                {
                    if (errorArgs.Data == null) return;
                    lock (output)
                    {
                        // Standard error lines are prefixed with "ERROR: " and interleaved with
                        // standard output in arrival order.
                        output.AppendLine("ERROR: " + errorArgs.Data);
                    }
                };
                avrDudeProcess.BeginErrorReadLine();
                avrDudeProcess.BeginOutputReadLine();
                // WaitForExit without a timeout also waits for both redirected streams to finish,
                // so the log is complete when read below.
                avrDudeProcess.WaitForExit();

                // Exit code 0 counts as success; any other value plays the Windows error sound.
                if (avrDudeProcess.ExitCode == 0)
                {
                    this.lblStatusMessage.Text = "Upload completed";
                }
                else
                {
                    this.lblStatusMessage.Text = "Upload failed. See the output for details.";
                    SystemSounds.Hand.Play();
                }
                avrDudeProcess.Dispose();

                // The log is written in one go after the process ends, replacing the text cleared
                // at the start of the click.
                txtOutput.Text = output.ToString();

                //go to last line
                txtOutput.SelectionStart = txtOutput.Text.Length; //Set the current caret position at the end
                txtOutput.SelectionLength = 0;  //Clear the selection
                txtOutput.ScrollToCaret();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Error in btn_Click: {0} \n {1}", ex.Message, ex.StackTrace.ToString()), "Error");
            }
        }

        /// <summary>
        /// Resets to 16 MHz, then shows the hex file's same-named .txt notes; any exception is
        /// swallowed, so the output may stay empty.
        /// </summary>
        private void cboHexFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                rdo16MHz.Checked = true;
                rdoNotSure.Enabled = true;
                rdo8MHz.Enabled = true;
                txtOutput.Text = string.Empty;

                FileInfo hexFile = (FileInfo)cboHexFile.SelectedValue;
                txtOutput.Text = Util.GetFileText(Path.ChangeExtension(hexFile.FullName, ".txt"));

                // Notes mentioning OSCCAL leave only the 16 MHz option selectable.
                if (txtOutput.Text.Contains("OSCCAL"))
                {
                    this.rdoNotSure.Enabled = false;
                    this.rdo8MHz.Enabled = false;
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control and wires the four event handlers; Upload starts
        /// disabled and 16 MHz starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmUploader));
            this.btnUpload = new Button();
            this.statusStrip = new StatusStrip();
            this.lblStatusMessage = new ToolStripStatusLabel();
            this.cboSerialPort = new ComboBox();
            this.lblSerialPort = new Label();
            this.lblHexFile = new Label();
            this.cboHexFile = new ComboBox();
            this.lnkPuTTY = new LinkLabel();
            this.txtOutput = new TextBox();
            this.btnRefresh = new Button();
            this.rdo8MHz = new RadioButton();
            this.rdo16MHz = new RadioButton();
            this.lblOsc = new Label();
            this.rdoNotSure = new RadioButton();
            this.lblNoSerialPort = new Label();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            //
            // btnUpload
            //
            this.btnUpload.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnUpload.Enabled = false;
            this.btnUpload.Location = new Point(349, 69);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new Size(58, 26);
            this.btnUpload.TabIndex = 0;
            this.btnUpload.Text = "Upload";
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new EventHandler(this.btnUpload_Click);
            //
            // statusStrip
            //
            this.statusStrip.AutoSize = false;
            this.statusStrip.Enabled = false;
            this.statusStrip.Items.AddRange(new ToolStripItem[] { this.lblStatusMessage });
            this.statusStrip.Location = new Point(0, 448);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new Size(695, 22);
            this.statusStrip.TabIndex = 16;
            this.statusStrip.Text = "statusStrip";
            //
            // lblStatusMessage
            //
            this.lblStatusMessage.Name = "lblStatusMessage";
            this.lblStatusMessage.Size = new Size(39, 17);
            this.lblStatusMessage.Text = "Ready";
            //
            // cboSerialPort
            //
            this.cboSerialPort.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboSerialPort.FormattingEnabled = true;
            this.cboSerialPort.Location = new Point(76, 12);
            this.cboSerialPort.Name = "cboSerialPort";
            this.cboSerialPort.Size = new Size(79, 21);
            this.cboSerialPort.TabIndex = 17;
            //
            // lblSerialPort
            //
            this.lblSerialPort.AutoSize = true;
            this.lblSerialPort.Location = new Point(12, 15);
            this.lblSerialPort.Name = "lblSerialPort";
            this.lblSerialPort.Size = new Size(58, 13);
            this.lblSerialPort.TabIndex = 18;
            this.lblSerialPort.Text = "Serial Port:";
            //
            // lblHexFile
            //
            this.lblHexFile.AutoSize = true;
            this.lblHexFile.Location = new Point(22, 42);
            this.lblHexFile.Name = "lblHexFile";
            this.lblHexFile.Size = new Size(48, 13);
            this.lblHexFile.TabIndex = 20;
            this.lblHexFile.Text = "Hex File:";
            //
            // cboHexFile
            //
            this.cboHexFile.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboHexFile.FormattingEnabled = true;
            this.cboHexFile.Location = new Point(76, 39);
            this.cboHexFile.Name = "cboHexFile";
            this.cboHexFile.Size = new Size(330, 21);
            this.cboHexFile.TabIndex = 19;
            this.cboHexFile.SelectedIndexChanged += new EventHandler(this.cboHexFile_SelectedIndexChanged);
            //
            // lnkPuTTY
            //
            this.lnkPuTTY.AutoSize = true;
            this.lnkPuTTY.Location = new Point(571, 12);
            this.lnkPuTTY.Name = "lnkPuTTY";
            this.lnkPuTTY.Size = new Size(112, 13);
            this.lnkPuTTY.TabIndex = 21;
            this.lnkPuTTY.TabStop = true;
            this.lnkPuTTY.Text = "Open PuTTY terminal";
            this.lnkPuTTY.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkPuTTY_LinkClicked);
            //
            // txtOutput
            //
            this.txtOutput.BackColor = Color.Black;
            this.txtOutput.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtOutput.ForeColor = Color.FromArgb(255, 192, 128);
            this.txtOutput.Location = new Point(0, 103);
            this.txtOutput.Multiline = true;
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.ScrollBars = ScrollBars.Both;
            this.txtOutput.Size = new Size(694, 342);
            this.txtOutput.TabIndex = 26;
            //
            // btnRefresh
            //
            this.btnRefresh.BackgroundImage = ((Image)(resources.GetObject("btnRefresh.BackgroundImage")));
            this.btnRefresh.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnRefresh.Location = new Point(161, 12);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(23, 21);
            this.btnRefresh.TabIndex = 32;
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            //
            // rdo8MHz
            //
            this.rdo8MHz.AutoSize = true;
            this.rdo8MHz.Location = new Point(164, 76);
            this.rdo8MHz.Name = "rdo8MHz";
            this.rdo8MHz.Size = new Size(51, 17);
            this.rdo8MHz.TabIndex = 36;
            this.rdo8MHz.Text = "8 MHz";
            this.rdo8MHz.UseVisualStyleBackColor = true;
            //
            // rdo16MHz
            //
            this.rdo16MHz.AutoSize = true;
            this.rdo16MHz.Checked = true;
            this.rdo16MHz.Location = new Point(241, 76);
            this.rdo16MHz.Name = "rdo16MHz";
            this.rdo16MHz.Size = new Size(45, 17);
            this.rdo16MHz.TabIndex = 35;
            this.rdo16MHz.TabStop = true;
            this.rdo16MHz.Text = "16 MHz";
            this.rdo16MHz.UseVisualStyleBackColor = true;
            //
            // lblOsc
            //
            this.lblOsc.AutoSize = true;
            this.lblOsc.Location = new Point(29, 76);
            this.lblOsc.Name = "lblOsc";
            this.lblOsc.Size = new Size(41, 13);
            this.lblOsc.TabIndex = 34;
            this.lblOsc.Text = "Clock:";
            //
            // rdoNotSure
            //
            this.rdoNotSure.AutoSize = true;
            this.rdoNotSure.Location = new Point(77, 76);
            this.rdoNotSure.Name = "rdoNotSure";
            this.rdoNotSure.Size = new Size(63, 17);
            this.rdoNotSure.TabIndex = 33;
            this.rdoNotSure.Text = "Not sure";
            this.rdoNotSure.UseVisualStyleBackColor = true;
            //
            // lblNoSerialPort
            //
            this.lblNoSerialPort.BackColor = Color.FromArgb(255, 255, 192);
            this.lblNoSerialPort.ForeColor = Color.Red;
            this.lblNoSerialPort.Location = new Point(187, 12);
            this.lblNoSerialPort.Name = "lblNoSerialPort";
            this.lblNoSerialPort.Size = new Size(219, 21);
            this.lblNoSerialPort.TabIndex = 37;
            this.lblNoSerialPort.Text = "No serial port found. Connect the board.";
            this.lblNoSerialPort.TextAlign = ContentAlignment.MiddleCenter;
            //
            // frmUploader
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(695, 470);
            this.Controls.Add(this.lblNoSerialPort);
            this.Controls.Add(this.rdo8MHz);
            this.Controls.Add(this.rdo16MHz);
            this.Controls.Add(this.lblOsc);
            this.Controls.Add(this.rdoNotSure);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.txtOutput);
            this.Controls.Add(this.lnkPuTTY);
            this.Controls.Add(this.lblHexFile);
            this.Controls.Add(this.cboHexFile);
            this.Controls.Add(this.lblSerialPort);
            this.Controls.Add(this.cboSerialPort);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.btnUpload);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUploader";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Firmware Uploader";
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
