namespace ArduinoUploader
{
    /// <summary>
    /// Opens the firmware uploader; the caller has already released the board's serial port.
    /// </summary>
    public class SerialUploader
    {
        public void Upload()
        {
            using (frmUploader uploader = new frmUploader())
            {
                uploader.ShowDialog();
            }
        }
    }
}
