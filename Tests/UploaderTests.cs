using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ArduinoUploader;
using Xunit;
using ZenvaTia;
using ZenvaTia.Controls;

// The uploader looks beside the running exe (here the test runner, which test.sh copies into the test
// output) for avrdude.exe and HexFiles. test.sh links avrdude.exe and avrdude.conf there, as the start
// command does beside ZenvaTia.exe; these tests put HexFiles there (one run at a time) and remove it.
public class UploaderTests : IDisposable
{
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
    readonly string dir = Path.Combine(Path.GetTempPath(), "uploadertests-" + Guid.NewGuid().ToString("N"));
    readonly string hexDir = Path.Combine(Application.StartupPath, "HexFiles");
    readonly string hexSub = Path.Combine(Application.StartupPath, "HexFiles", "uploadertests");

    public UploaderTests()
    {
        Directory.CreateDirectory(dir);
        if (Directory.Exists(hexSub)) Directory.Delete(hexSub, true);   // left by a run that was killed
        Directory.CreateDirectory(hexSub);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
        Directory.Delete(hexSub, true);
        if (Directory.GetFileSystemEntries(hexDir).Length == 0) Directory.Delete(hexDir);
    }

    // A one-line Intel hex file (end of file record) under HexFiles, with its notes file if given.
    string Hex(string name, string notes = null)
    {
        File.WriteAllText(Path.Combine(hexSub, name + ".hex"), ":00000001FF\n");
        if (notes != null) File.WriteAllText(Path.Combine(hexSub, name + ".txt"), notes);
        return Path.Combine(hexSub, name + ".hex");
    }

    static T Get<T>(object o, string field)
    {
        return (T)o.GetType().GetField(field, Private).GetValue(o);
    }

    static void Call(object o, string method)
    {
        o.GetType().GetMethod(method, Private).Invoke(o, new object[] { o, EventArgs.Empty });
    }

    // Runs open, which shows a modal dialog; once it is up, look reads it if it is a T, and it is closed
    // (an error box instead of the dialog is closed unread, so the test fails rather than waits).
    static void WhileShown<T>(Action open, Action<T> look) where T : Form
    {
        EventHandler idle = null;
        idle = (s, e) =>
        {
            Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => !x.InvokeRequired && x.Modal);
            if (f == null) return;
            Application.Idle -= idle;
            if (f is T) look((T)f);
            f.Close();
        };
        Application.Idle += idle;
        open();
    }

    [Fact]
    public void FirmwareUpload_OpensTheUploader_ListingPortsAndHexFiles()
    {
        string hex = Hex("Blink");
        string[] ports = null, hexes = null;
        WhileShown<frmUploader>(() => new SerialUploader().Upload(), f =>
        {
            ports = Get<ComboBox>(f, "cboSerialPort").Items.Cast<string>().ToArray();
            hexes = Get<ComboBox>(f, "cboHexFile").Items.Cast<FileInfo>().Select(x => x.FullName).ToArray();
        });
        Assert.Equal(SerialPort.GetPortNames(), ports);
        Assert.Contains(hex, hexes);
    }

    [Fact]
    public void NoHexFileOrNoPort_SaysSo_AndUploadStaysOff()
    {
        bool havePort = SerialPort.GetPortNames().Length > 0;
        using (frmUploader f = new frmUploader())
        {
            f.Show();
            Assert.False(Get<Button>(f, "btnUpload").Enabled);
            Assert.Equal(havePort ? "No .hex files found to upload." : "No serial ports found.", Get<ToolStripStatusLabel>(f, "lblStatusMessage").Text);
            Assert.Equal(!havePort, Get<Label>(f, "lblNoSerialPort").Visible);
            Call(f, "btnRefresh_Click");
            Assert.False(Get<Button>(f, "btnUpload").Enabled);
        }
    }

    [Fact]
    public void ChoosingAHexFile_ShowsItsNotes_AndOsccalKeepsOnly16MHz()
    {
        Hex("Calibrated", "Needs OSCCAL: 16 MHz boards only");
        Hex("Plain");
        using (frmUploader f = new frmUploader())
        {
            f.Show();
            ComboBox hexes = Get<ComboBox>(f, "cboHexFile");
            TextBox output = Get<TextBox>(f, "txtOutput");
            hexes.SelectedIndex = hexes.Items.Cast<FileInfo>().ToList().FindIndex(x => x.Name == "Calibrated.hex");
            Assert.Equal("Needs OSCCAL: 16 MHz boards only", output.Text);
            Assert.True(Get<RadioButton>(f, "rdo16MHz").Checked);
            Assert.False(Get<RadioButton>(f, "rdo8MHz").Enabled);
            Assert.False(Get<RadioButton>(f, "rdoNotSure").Enabled);

            hexes.SelectedIndex = hexes.Items.Cast<FileInfo>().ToList().FindIndex(x => x.Name == "Plain.hex");
            Assert.Equal("", output.Text);
            Assert.True(Get<RadioButton>(f, "rdo8MHz").Enabled);
        }
    }

    [Fact]
    public void Upload_RunsAvrdudeWithPortClockAndFile_AndShowsItsFailure()
    {
        string hex = Hex("Blink");
        string port = Path.Combine(dir, "ttyNoBoard");
        using (frmUploader f = new frmUploader())
        {
            f.Show();
            ComboBox ports = Get<ComboBox>(f, "cboSerialPort");
            ports.SelectedIndex = ports.Items.Add(port);
            Assert.True(Get<Button>(f, "btnUpload").Enabled);
            Call(f, "btnUpload_Click");   // avrdude reads -C avrdude.conf from the working folder, as test.sh leaves it

            string[] lines = Get<TextBox>(f, "txtOutput").Lines;
            Assert.Equal("-C avrdude.conf -v -p atmega328p -c arduino -b 115200 -P " + port + " -Uflash:w:\"" + hex + "\":i", lines[0]);
            Assert.Contains(lines, l => l.StartsWith("ERROR: avrdude") && l.Contains(port));
            Assert.Equal("Upload failed. See the output for details.", Get<ToolStripStatusLabel>(f, "lblStatusMessage").Text);
        }
    }

    // A controller in its own folder, with an ambient track whose file is missing and a scare track present.
    ZenvaTiaController Controller()
    {
        ZenvaTiaController c = new ZenvaTiaController();
        c.FilePath = Path.Combine(dir, "show.altd");
        File.WriteAllText(c.FilePath, "");
        c.Init();
        File.WriteAllText(Path.Combine(dir, "scare.wav"), "");
        c.Media.SetAudioFileName("scare.wav");
        c.Media.SetAmbientAudioFile("ambient.wav");
        return c;
    }

    [Fact]
    public void UsbAudioCopy_ListsTheAudioFiles_RedWhenMissing_AndNoDriveKeepsSaveOff()
    {
        MediaControl media = new MediaControl();
        ZenvaTiaController c = Controller();
        media.InitControl(c, new Label(), null);
        DataGridViewRow[] rows = null;
        bool saveOn = true;
        string drives = null;
        WhileShown<frmAudio>(() => Call(media, "fUsbAudioButton_Click"), f =>
        {
            rows = Get<DataGridView>(f, "gvAudio").Rows.Cast<DataGridViewRow>().ToArray();
            saveOn = Get<Button>(f, "btnSave").Enabled;
            drives = Get<Label>(f, "labelCurr").Text;
        });
        Assert.Equal(new[] { "Ambient Audio", "Scare Audio" }, rows.Select(r => (string)r.Cells[0].Value));
        Assert.Equal(c.Media.GetAudioFullPath(), rows[1].Cells[2].Value);
        Assert.Equal(Color.Red, rows[0].DefaultCellStyle.ForeColor);
        Assert.Equal(Color.Black, rows[1].DefaultCellStyle.ForeColor);
        Assert.False(saveOn);
        Assert.Equal("No Audio Device Found", drives);
        media.Dispose();
    }

    [Fact]
    public void ScareOnly_ListsJustTheScareTrack()
    {
        ZenvaTiaController c = Controller();
        c.Media.SetAmbientAudioFile("");
        using (frmAudio f = new frmAudio(c))
        {
            DataGridView grid = Get<DataGridView>(f, "gvAudio");
            Assert.Equal(1, grid.Rows.Count);
            Assert.Equal("Scare Audio", grid.Rows[0].Cells[0].Value);
        }
    }
}
