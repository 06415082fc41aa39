using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Timers;
using System.Windows.Forms;

namespace ZenvaTia
{
    public partial class SerialCom : IDisposable
    {
        public const string CMD_PREFIX = "@";

        public delegate void NewMessageEventHandler(SerialMessageArgs e);

        public SerialPort _serialPort;

        public event NewMessageEventHandler NewMessage;

        #region [ Primary Constructor]

        /// <summary>
        /// Primary Constructor 
        /// </summary>
        /// <param name="serialPort"></param>
        public SerialCom(SerialPort serialPort)
        {
            _serialPort = serialPort;
            _serialPort.BaudRate = 115200;
            _serialPort.DataBits = 8;
            _serialPort.Parity = Parity.None;
            _serialPort.StopBits = StopBits.One;
            _serialPort.DtrEnable = true;
            // ReadLine in Start reads up to ';' and drops it, so the board's greeting must end
            // with ';'.
            _serialPort.NewLine = ";";

            // The closed-port watch stays off until Start has opened the port; otherwise the first
            // tick would report an error.
            timer.Enabled = false;
            timer.Elapsed += timer_Elapsed;

        }
        #endregion

        #region [ Event Handlers ]

        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Mono never raises DataReceived and keeps IsOpen true on a lost port: the watch raises
            // DataReceived for waiting bytes, and closes a port that can no longer be read.
            try
            {
                if (_serialPort != null && _serialPort.IsOpen && _serialPort.BytesToRead > 0 && monoOnDataReceived != null)
                    monoOnDataReceived.Invoke(_serialPort, new object[] { null });
            }
            catch (IOException)
            { _serialPort.Close(); }

            // Polls once a second. The error is raised only if someone listens, and the timer is
            // turned off first so a lost port is reported once.
            if (_serialPort != null && !_serialPort.IsOpen && NewMessage != null)
            {
                timer.Enabled = false;
                if (_serialPort != null)
                {
                    SerialMessageArgs data = new SerialMessageArgs("Serial Error", ResponseType.Error);
                    NewMessage.Invoke(data);
                }  
            }
        }

        void _serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // Detaching for the length of the handler keeps a second DataReceived call from
                // reading the same buffer at the same time; it is attached again at the end.
                _serialPort.DataReceived -= new SerialDataReceivedEventHandler(_serialPort_DataReceived);
                // The short pause lets the rest of a burst arrive, so one ReadExisting usually
                // gets a whole reply rather than a fragment.
                System.Threading.Thread.Sleep(20);
                string message = _serialPort.ReadExisting();

                if (!string.IsNullOrEmpty(message))
                {

                    if (NewMessage != null)
                    {
                        SerialMessageArgs data = new SerialMessageArgs(message);
                        NewMessage.Invoke(data);
                    }

                    //event invocation end
                }


                _serialPort.DataReceived += new SerialDataReceivedEventHandler(_serialPort_DataReceived);
            }
            catch (Exception)
            {
                // A failed read or a throwing subscriber must not leave an open port unheard.
                if (_serialPort != null && _serialPort.IsOpen)
                    _serialPort.DataReceived += new SerialDataReceivedEventHandler(_serialPort_DataReceived);
            }
        }
        #endregion


        private System.Timers.Timer timer = new System.Timers.Timer(1000); //timer to help detect a closed serial port

        // Mono's own raiser of DataReceived (absent on .NET, where the port raises it itself).
        private static readonly MethodInfo monoOnDataReceived = typeof(SerialPort).GetMethod("OnDataReceived", BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(SerialDataReceivedEventArgs) }, null);



        #region [ Propeller Server Commands]

        /// <summary>
        /// this function conver our command enum to a string
        /// </summary>
        /// <param name="cmd">PropCommand</param>
        /// <returns></returns>
        public string GetPropCommandString(PropCommand cmd)
        {
            if (cmd == PropCommand.Trigger)
                return "@t";
            if (cmd == PropCommand.Reset)
                return "@r";
            if (cmd == PropCommand.Play)
                return "@p";
            if (cmd == PropCommand.DownloadEepromData)
                return "@g";
            if (cmd == PropCommand.DownloadConfigData)
                return "@j";
            else if (cmd == PropCommand.Hot)
                return "@h";
            else if (cmd == PropCommand.Cold)
                return "@c";
            else if (cmd == PropCommand.Version)
                return "@o";
            else if (cmd == PropCommand.OkForUpload)
                return "@i";
            else
                return "notdefined";
        }

        /// <summary>
        /// override to help convert enum to string
        /// </summary>
        /// <param name="cmd"></param>
        public void SendCommand(PropCommand cmd)
        {
            // The string from GetPropCommandString already holds the "@" prefix and is sent as ASCII.
            SendMessage(System.Text.Encoding.ASCII.GetBytes(GetPropCommandString(cmd)));
        }

        /// <summary>
        /// this function causes the propeller to manually update the propeller with the byte passed in.
        /// </summary>
        /// <param name="b"></param>
        public void SendManualStateByte(byte b)
        {

            // Three bytes go out: '@', 'M' and then the raw state byte, not its text form.
            byte[] data = System.Text.Encoding.ASCII.GetBytes("@" + 'M');

            Array.Resize(ref data, data.Length + 1);
            data[data.Length - 1] = b;
            SendMessage(data);
        }

        /// <summary>
        /// this function sends the @U command and the control data, and it lets the propeller erase the controldata.eeprom starting positon (considered memory pointer 0 here);
        /// </summary>
        /// <param name="controldata"></param>
        /// <param name="memory_index">this is the memory offset in the actual propeller memory, see comments inline</param>
        /// <param name="progressBar">progressBar is the linked progress bar UI object</param>
        public void SendControllerUpdate(byte[] controldata, byte memory_index, ToolStripProgressBar progressBar)
        {
            // With no open port this returns before touching the progress bar.
            if (_serialPort == null) { return; }

            if (!_serialPort.IsOpen)
            { return; }
            //send the start indicator
            byte[] data = System.Text.Encoding.ASCII.GetBytes("@" + 'U');
            int wait_ms = 0;
            // Only an upload that starts at offset 0 paces the bytes at 4 ms each, so 1000 bytes
            // take at least 4 seconds plus the per-byte loop.
            if (memory_index == 0)
            {
                //eeprom erase takes a few seconds, pass this wait as we send the data, allow the 
                //propeller time to do the data load (eeprom starts with controldata.eeprom)
                wait_ms = 4;
            }
            //send the start command
            SendMessage(data);

            //send the number of bytes
            data = BitConverter.GetBytes((Int16)controldata.Length);
            // BitConverter uses the machine's byte order, little-endian on Windows, so a length of
            // 300 goes out as 0x2C 0x01. An empty array sends a count of 0 and no data.
            SendMessage(data);

            int offset = 0;

            progressBar.Maximum = controldata.Length;
            progressBar.Value = 0;
            progressBar.Invalidate();

            // Bytes go out one at a time so the pacing above applies between each of them. The
            // progress bar advances by one per byte on the calling thread.
            while (offset < controldata.Length)
            {
                //wait for prop to save eeproming before the next send
                _serialPort.Write(controldata, offset, 1);// controldata (offset + sent bytes)
                if (wait_ms > 0)
                { System.Threading.Thread.Sleep(wait_ms); }

                progressBar.Value = progressBar.Value + 1;
                progressBar.Invalidate();
                offset++;
            }

            progressBar.Value = 0;

            //prop side sends the done command.  Next command would be next step, a playback sequence ('Z') or an upload confirmation ('D')
        }
        
        public void SendSequenceUpdate(byte[] controldata, byte memory_index, ToolStripProgressBar progressBar)
        {
            if (_serialPort == null) { return; }

            if (!_serialPort.IsOpen)
            { return; }
            //send the start indicator
            byte[] data = System.Text.Encoding.ASCII.GetBytes("@" + 'S');
            int wait_ms = 0;
            // Same pacing rule as the controller upload: 4 ms per byte only when memory_index is
            // 0.
            if (memory_index == 0)
            {
                //eeprom erase takes a few seconds, pass this wait as we send the data, allow the 
                //propeller time to do the data load (eeprom starts with controldata.eeprom)
                wait_ms = 4;
            }
            //send the start command
            SendMessage(data);

            //send the number of bytes
            data = BitConverter.GetBytes((Int16)controldata.Length);
            // Two-byte length in machine byte order, as in SendControllerUpdate.
            SendMessage(data);

            int offset = 0;

            progressBar.Maximum = controldata.Length;
            progressBar.Value = 0;
            progressBar.Invalidate();

            while (offset < controldata.Length)
            {
                //wait for prop to save eeproming before the next send
                _serialPort.Write(controldata, offset, 1);// controldata (offset + sent bytes)
                if (wait_ms > 0)
                { System.Threading.Thread.Sleep(wait_ms); }

                progressBar.Value = progressBar.Value + 1;
                progressBar.Invalidate();
                offset++;
            }

            progressBar.Value = 0;
            progressBar.Invalidate();


            //wait for prop to save file data - prop side handles the done command
        }
        /// <summary>
        /// send the done cammand
        /// </summary>
        public void SendDone()
        {

            byte[] data = System.Text.Encoding.ASCII.GetBytes("@d");
            SendMessage(data);
        }

        public void PlayAudio(int track)
        {
            List<byte> messages = new List<byte>();
            messages.AddRange(System.Text.Encoding.ASCII.GetBytes("@" + 'A'));
            // Convert.ToByte throws OverflowException for tracks outside 0 to 255.
            messages.Add(Convert.ToByte(track));
            SendMessage(messages.ToArray());
        }

        /// <summary>
        /// ready for anything on the serial port?
        /// </summary>
        /// <param name="isOn"></param>
        public void ConnectReceive(bool isOn)
        {
            // Each true adds one more handler, so calls must alternate with false or every message
            // is raised twice.
            if (isOn)
                _serialPort.DataReceived += new SerialDataReceivedEventHandler(_serialPort_DataReceived);
            else
            {
                _serialPort.DataReceived -= new SerialDataReceivedEventHandler(_serialPort_DataReceived);
            }
        }

        /// <summary>
        /// this function simply checks for the response of the propeller to the @V (version number) command
        /// </summary>
        /// <returns></returns>
        public string GetBoardVersion()
        {
            string result = "0.0";

            //must connnectreceive off to prevent the newdata event from reading the data before we can
            ConnectReceive(false);

            SendCommand(PropCommand.Version);

            // The fixed one-second wait is the only sync; whatever has arrived by then is taken as
            // the whole reply. With no reply, "0.0" is returned.
            System.Threading.Thread.Sleep(1000);

            if (_serialPort.BytesToRead > 0)
            {
                result = _serialPort.ReadExisting();
            }

            ConnectReceive(true);

            // NUL characters are stripped so the reply compares as plain text.
            result = result.Replace("\0", "");

            return result;
        }

        /// <summary>
        /// similar to the version fetcher, that checks the upload status of the propeller board using the @k command
        /// </summary>
        /// <returns></returns>
        public string GetUploadableStatus()
        {
            string result = "0.0";

            //must connnectreceive off to prevent the newdata event from reading the data before we can
            ConnectReceive(false);

            SendCommand(PropCommand.OkForUpload);

            // Same fixed wait and "0.0" default as GetBoardVersion.
            System.Threading.Thread.Sleep(1000);

            if (_serialPort.BytesToRead > 0)
            {
                result = _serialPort.ReadExisting();
            }

            ConnectReceive(true);

            result = result.Replace("\0", "");

            return result;
        }

        /// <summary>
        /// use the data port to get a query and the return to see if there is a prop board connected
        /// </summary>
        /// <returns></returns>
        public bool IsReady()
        {
            bool result = false;

            ConnectReceive(false);

            // Stale bytes are thrown away first so only a reply to this request counts.
            _serialPort.DiscardInBuffer();

            //check version number first, and see if we are a propeller accordingly (that is the only way it resonds, no need to fetch the number)
            SendCommand(PropCommand.Version);

            //wait 100 ms before reading prop response
            System.Threading.Thread.Sleep(100);

            // Any byte within 100 ms counts as a board; the content is not checked and is
            // discarded after.
            result = (_serialPort.BytesToRead == 0) ? false : true;

            _serialPort.DiscardInBuffer();

            ConnectReceive(true);

            return result;
        }

        /// <summary>
        /// connect and receive 1000 bytes, raw data (hopefully from from our request)
        /// </summary>
        /// <returns></returns>
        public byte[] GetBoardData()
        {
            byte[] result = new Byte[1000];
            ConnectReceive(false);
            SendCommand(PropCommand.DownloadEepromData); //send the download data command for eeprom
            //wait for the 1000 byte response
            System.Threading.Thread.Sleep(3000);
            // Read returns what is buffered, up to 1000 bytes; slots not filled stay zero. If
            // nothing has arrived, it waits as long as the port's ReadTimeout allows.
            _serialPort.Read(result, 0, 1000);
            ConnectReceive(true);
            return result;
        }

        /// <summary>
        /// connect and receive 9 bytes, raw data (hopefully from from our request)
        /// </summary>
        /// <returns></returns>
        public byte[] GetBoardConfigData()
        {
            byte[] result = new Byte[9];
            ConnectReceive(false);
            SendCommand(PropCommand.DownloadConfigData); //send the download data command for the config
            //wait for the 9 byte response
            System.Threading.Thread.Sleep(1000);
            // Same as GetBoardData: a short reply leaves the trailing bytes zero.
            _serialPort.Read(result, 0, result.Length);
            ConnectReceive(true);
            return result;
        }

        #endregion

        /// <summary>
        /// simply send bytes to the serial port
        /// </summary>
        /// <param name="messageData"></param>
        public void SendMessage(byte[] messageData)
        {
            SendMessage(messageData, 0, messageData.Length);
        }

        /// <summary>
        /// Does nothing if the port is missing or closed, so callers get no sign that nothing was
        /// sent.
        /// </summary>
        public void SendMessage(byte[] messageData, int start, int length)
        {
            if (_serialPort == null) { return; }

            if (!_serialPort.IsOpen)
            { return; }

            _serialPort.Write(messageData, start, length);

            //offers a slight wait, versus sending all the bytes at once.  Prop side doesn't handle really fast turnaround.
            System.Threading.Thread.Sleep(5);
        }

        #region [ private implementation methods ]
        /// <summary>
        /// Start reading from the COM port
        /// </summary>
        public string Start()
        {
            string result = string.Empty;
            DateTime nextTime;
            try
            {
                if (_serialPort != null)
                {
                    // An already open port is left alone and an empty string is returned.
                    if (_serialPort.IsOpen == false)
                    {
                        _serialPort.Open();
                        nextTime = DateTime.Now;
                        // Polls every 50 ms for up to 5 seconds until the board's greeting of at
                        // least 4 bytes is buffered.
                        while (_serialPort.BytesToRead < 4)
                        {
                            System.Threading.Thread.Sleep(50);
                            if (nextTime.AddSeconds(5) < DateTime.Now) break;
                        }
                        if (_serialPort.BytesToRead >= 4)
                        {
                            result = _serialPort.ReadLine();
                            result = result.Replace("\0", "");
                        }
                        // The handler is attached only after the greeting is read, so the greeting
                        // is returned here and not raised as a message.
                        _serialPort.DataReceived += new SerialDataReceivedEventHandler(_serialPort_DataReceived);
                        timer.Enabled = true;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                // Any open or read failure is shown to the user, and whatever was read so far is
                // returned.
                MessageBox.Show(ex.Message);
                return result;
            }

        }

        /// <summary>
        /// stop reading from the COM port
        /// </summary>
        public void Stop()
        {
            // The timer is turned off before closing; otherwise its next tick would see the closed
            // port and raise "Serial Error".
            timer.Enabled = false;
            if (_serialPort != null && _serialPort.IsOpen)
            {
                _serialPort.DataReceived -= new SerialDataReceivedEventHandler(_serialPort_DataReceived);
                try
                {
                    _serialPort.Close();
                }
                catch (Exception)
                { }
            }
        }

        #endregion

        #region [ Dispose ]

        public void Dispose()
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    _serialPort.DataReceived -= new SerialDataReceivedEventHandler(_serialPort_DataReceived);
                    _serialPort.Close();
                }
            }

            if (_serialPort != null)
            {
                _serialPort.Dispose();
                // Once this is null, the send and upload methods return early without writing.
                _serialPort = null;
            }

            timer.Dispose();
            GC.SuppressFinalize(this);
        }

        ~SerialCom()
        {
            try
            {
                timer.Enabled = false;
                Stop();
            }
            catch (Exception)
            { }
            finally
            { Dispose(); }
        }

        #endregion
    }
}
