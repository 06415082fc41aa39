/*
 * Drives SerialCom against a pseudo-terminal pair, with the test playing the board: the nested
 * Board holds the master end, writes replies into it and reads back the exact bytes the program
 * sent. Connect gives every other test its starting state by scheduling the greeting and calling
 * Start. Uploads are checked as '@', the command letter, a two-byte length with the low byte
 * first, then the payload. Board.Answer runs on a worker task so that a request and its reply can
 * happen while the program blocks waiting for the reply.
 */
using System;
using System.Collections.Concurrent;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;
using ZenvaTia;

// The board link through SerialCom, with the test as the board on a pty pair.
// Mono's SerialPort accepts a pty only with the ioctl shim preloaded:
// LD_PRELOAD=<dir>/ioctlshim.so (built from stubs/board/ioctlshim.c by stubs/board/start.sh).
public class SerialTests
{
    [Fact]
    public void Connect_ReturnsTheGreeting_AndDisconnectClosesThePort()
    {
        using (var board = new Board())
        using (var com = Connect(board))
        {
            // Stop is the disconnect; the using blocks still dispose com and board afterwards.
            com.Stop();
            Assert.False(com._serialPort.IsOpen);
        }
    }

    [Fact]
    public void APortWhereNothingAnswers_GivesNoGreeting_AndIsNotReady()
    {
        using (var board = new Board())
        using (var com = new SerialCom(new SerialPort(board.Port)))
        {
            // Nothing is written to the master end here, so Start must come back with something
            // other than the extension, and IsReady must stay false.
            Assert.NotEqual(ZenvaTiaController.Extension(), com.Start());
            Assert.False(com.IsReady());
        }
    }

    [Fact]
    public void SendProperties_WritesU_TheLength_AndGetPropertiesBytes()
    {
        byte[] props = new ZenvaTiaController().GetProperties();
        AssertUpload('U', props, (com, pb) => com.SendControllerUpdate(props, 0, pb));
    }

    [Fact]
    public void SendSequence_WritesS_TheLength_AndGetSeqDataBytes()
    {
        var controller = new ZenvaTiaController();
        // One set channel byte and an end time give GetSeqData a payload that is not all defaults.
        controller.Sequence.BaseChannelData[2] = 5;
        controller.Sequence.EndMS = 300;
        byte[] seq = controller.GetSeqData();
        AssertUpload('S', seq, (com, pb) => com.SendSequenceUpdate(seq, 0, pb));
    }

    static void AssertUpload(char cmd, byte[] data, Action<SerialCom, ToolStripProgressBar> send)
    {
        using (var board = new Board())
        using (var com = Connect(board))
        {
            // As the window does: the ready check (the board answers the version) comes first.
            Task answer = board.Answer("@o", "8.2.0");
            Assert.True(com.IsReady());
            answer.Wait();
            var pb = new ToolStripProgressBar();
            send(com, pb);
            // Example: a 300-byte payload (0x12C) gives the header '@', cmd, 0x2C, 0x01.
            byte[] expected = new byte[] { (byte)'@', (byte)cmd, (byte)data.Length, (byte)(data.Length >> 8) }.Concat(data).ToArray();
            Assert.Equal(expected, board.Receive(expected.Length));
            // The progress bar is sized to the payload length and is back at 0 once the send
            // returns.
            Assert.Equal(data.Length, pb.Maximum);
            Assert.Equal(0, pb.Value);
        }
    }

    [Fact]
    public void TestTriggerAndPing_ReachTheBoardAsTriggerAndVersion()
    {
        using (var board = new Board())
        using (var com = Connect(board))
        {
            com.SendCommand(PropCommand.TestTrigger);
            com.SendCommand(PropCommand.PingInfo);
            // Both commands must arrive in call order, with no other bytes within the first four.
            Assert.Equal("@t@o", Encoding.ASCII.GetString(board.Receive(4)));
        }
    }

    [Fact]
    public void BoardMessages_ReachNewMessage_AlsoAfterASubscriberThrew()
    {
        using (var board = new Board())
        using (var com = Connect(board))
        {
            var got = new BlockingCollection<SerialMessageArgs>();
            com.NewMessage += got.Add;
            // Delegates run in the order they were added, so got.Add already has PLAY before this
            // handler throws. The STOP that follows shows the reader survives a subscriber's
            // exception.
            com.NewMessage += m => { if (m.Msg == "PLAY") throw new InvalidOperationException(); };
            board.Send("PLAY");
            SerialMessageArgs msg;
            Assert.True(got.TryTake(out msg, 3000));
            Assert.Equal("PLAY", msg.Msg);
            board.Send("STOP");
            Assert.True(got.TryTake(out msg, 3000));
            Assert.Equal("STOP", msg.Msg);
            Assert.Equal(ResponseType.Normal, msg.MsgType);
        }
    }

    [Fact]
    public void ALostPort_RaisesASerialError()
    {
        using (var board = new Board())
        using (var com = Connect(board))
        {
            var got = new BlockingCollection<SerialMessageArgs>();
            com.NewMessage += got.Add;
            // Closing both pty ends takes the device away from the program's open port. An
            // Error-type message must then arrive within 4 s.
            board.Dispose();
            SerialMessageArgs msg;
            Assert.True(got.TryTake(out msg, 4000));
            Assert.Equal(ResponseType.Error, msg.MsgType);
        }
    }

    [Fact]
    public void LiveOutput_WritesM_AndTheRawStateByte()
    {
        using (var board = new Board())
        using (var com = Connect(board))
        {
            com.SendManualStateByte(0x81);
            // The state byte is passed through unchanged after the two command bytes.
            Assert.Equal(new byte[] { (byte)'@', (byte)'M', 0x81 }, board.Receive(3));
        }
    }

    [Fact]
    public void VersionCheck_ReadsTheBoardsReply_AndAMismatchFails()
    {
        using (var board = new Board())
        using (var com = Connect(board))
        {
            // The reply ends in a NUL, which GetBoardVersion drops. The stamp the theory below
            // accepts is 8.2.0, so 8.1.0 fails the match.
            Task answer = board.Answer("@o", "8.1.0\0");
            string version = com.GetBoardVersion();
            answer.Wait();
            Assert.Equal("8.1.0", version);
            Assert.False(new ZenvaTiaController().VersionMatch(version));
        }
    }

    // The rules the jobs rest on.

    [Theory]
    [InlineData("8.2.0", true)]
    [InlineData("8.2.0.5", true)]
    [InlineData("8.2.1", false)]
    [InlineData("8.2", false)]
    [InlineData("", false)]
    [InlineData(null, false)]
    public void VersionMatch_NeedsTheFirstThreePartsEqualToTheStamp(string version, bool match)
    {
        Assert.Equal(match, new ZenvaTiaController().VersionMatch(version));
    }

    // Opens the port, the board greeting as a board does on open.
    static SerialCom Connect(Board board)
    {
        var com = new SerialCom(new SerialPort(board.Port));
        // The 300 ms delay lets Start open the port and begin waiting before the greeting with its
        // closing ';' is written.
        Task.Run(() => { Thread.Sleep(300); board.Send(ZenvaTiaController.Extension() + ";"); });
        Assert.Equal(ZenvaTiaController.Extension(), com.Start());
        return com;
    }

    // The board's end (master) of a pty pair; Port names the program's end.
    sealed class Board : IDisposable
    {
        public readonly string Port;
        /// <summary>
        /// fd is the master the test reads and writes; slave stays open for the Board's lifetime.
        /// -1 marks a closed master.
        /// </summary>
        int fd = -1, slave = -1;

        public Board()
        {
            // openpty returns 0 on success; the three null arguments leave the name, terminal
            // settings and window size at their defaults.
            Assert.Equal(0, openpty(out fd, out slave, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero));
            // ttyname on the slave gives the device path that SerialPort opens.
            Port = Marshal.PtrToStringAnsi(ttyname(slave));
            // Without the ioctl shim this throws, where SerialCom.Start would stop on a message box.
            using (var probe = new SerialPort(Port) { DtrEnable = true }) probe.Open();
        }

        public void Send(string text)
        {
            byte[] b = Encoding.ASCII.GetBytes(text);
            write(fd, b, (IntPtr)b.Length);
        }

        // What the program wrote, waiting up to 3 s for count bytes.
        public byte[] Receive(int count)
        {
            var got = new System.Collections.Generic.List<byte>();
            var buf = new byte[4096];
            // Receive returns fewer than count bytes if the 3 s run out, so a caller comparing
            // arrays fails on the short result.
            DateTime end = DateTime.Now.AddSeconds(3);
            while (got.Count < count && DateTime.Now < end)
            {
                // events 1 is POLLIN, so each poll waits up to 50 ms for readable data before the
                // deadline is checked again.
                var p = new PollFd { fd = fd, events = 1 };
                if (poll(ref p, (IntPtr)1, 50) == 1 && (p.revents & 1) != 0)
                    got.AddRange(buf.Take(read(fd, buf, (IntPtr)buf.Length)));
            }
            return got.ToArray();
        }

        // Answers the request once it has arrived.
        public Task Answer(string request, string reply)
        {
            return Task.Run(() =>
            {
                // Reads exactly the request's length. If the request is wrong, the assertion fails
                // inside the task and no reply is sent.
                Assert.Equal(request, Encoding.ASCII.GetString(Receive(request.Length)));
                Send(reply);
            });
        }

        public void Dispose()
        {
            // Dispose may run twice (ALostPort disposes the board inside its using block), so the
            // reset fd makes the second call return at once.
            if (fd < 0) return;
            close(fd);
            close(slave);
            fd = -1;
        }

        /// <summary>
        /// Field order and sizes follow libc's struct pollfd: an int descriptor, then the requested
        /// and returned event shorts.
        /// </summary>
        struct PollFd { public int fd; public short events, revents; }
        [DllImport("libc")] static extern int openpty(out int master, out int slave, IntPtr name, IntPtr termp, IntPtr winp);
        [DllImport("libc")] static extern IntPtr ttyname(int fd);
        /// <summary>
        /// IntPtr stands for size_t, so the count has pointer width on 64-bit platforms.
        /// </summary>
        [DllImport("libc")] static extern int read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] static extern int write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] static extern int close(int fd);
        [DllImport("libc")] static extern int poll(ref PollFd fds, IntPtr nfds, int timeout);
    }
}
