/*
 * Holds the application's shared state in one lazily created instance reached through All: folders
 * under the install directory, the local version, an update-check flag and a table of request
 * entries. InitAll is the startup sequence: it prepares folders, reads the update flag from
 * settings, then calls InitInfo. InitInfo loads the local Request.xml, takes its first row as the
 * local version, and, if checking is on, compares that version with a remote copy and opens an
 * update dialog when they differ. DownloadPackage performs the update and reports progress into a
 * caller's TextBox through txtAppend.
 */
using System;




using System.Data;

using System.Drawing;

using System.IO;

using System.Net;

using System.Threading;

using System.Windows.Forms;

using System.Xml;

using ZenvaTia.Forms;



namespace ZenvaTia.Data

{
  public class globals

  {

  

    /// <summary>
    /// Backing field for All; it is created on first access and reused for the rest of the process.
    /// </summary>
    static globals instance = null;



    /// <summary>
    /// Set only by InitInfo, so Info returns null until InitInfo has run.
    /// </summary>
    DataTable infoDataTable=null;

    Font keyFont;

    



    public KeyEventHandler _keyHandle=null;

    public bool _checkUpdate = true;

    /// <summary>
    /// BaseDirectory ends with a separator, which is why the paths below append folder and file
    /// names without adding one.
    /// </summary>
    public string _exePath = AppDomain.CurrentDomain.BaseDirectory;





    public string _downloadDir = AppDomain.CurrentDomain.BaseDirectory + "downloads";



    public string _backupDir = AppDomain.CurrentDomain.BaseDirectory + "backups";



    public string _controllerDir = AppDomain.CurrentDomain.BaseDirectory + "controllers";



    public string strLastErr = string.Empty;



    /// <summary>
    /// Default value only; InitInfo overwrites it with the Version of the first row in Request.xml.
    /// </summary>
    public string _loc_version = "1.4";



    public static globals All

    {

      get

      {

        if (instance == null)

          instance = new globals();

        return instance;

      }

    }


    public Font KeyFont

    {

      get

      {

        // Created on first use as a 7-point regular sans-serif font, then reused.
        if (keyFont == null)

          keyFont = new Font(FontFamily.GenericSansSerif, 7, FontStyle.Regular);

        return keyFont;

      }

    }



    /// The folder new controllers are created in.
    public string SequencePath()
    {
      return _controllerDir;
    }

    /// File dialog filter for the audio pickers, after their "Support Audio Files: " label.
    public static string AudioFileFilter()
    {
      return "(*.wav;*.mp3)|*.wav;*.mp3";
    }

    public DataTable Info



    {

      get { return infoDataTable; }

    }



    /// <summary>
    /// Replaces each character the platform forbids in file names with an underscore; on Windows,
    /// "a/b:c" becomes "a_b_c".
    /// </summary>
    public string GetFileSafeName(string strIn)

    {



      char[] invalidFileNameChars = Path.GetInvalidFileNameChars();



      foreach (char c in invalidFileNameChars)

      {



        strIn = strIn.Replace(c, '_');



      }



      return strIn;



    }



    public void InitAll()



    {

      Util.ValidateOrCreateDirectory(_downloadDir);



      // bool.Parse throws on any text other than true or false, which would stop InitAll before
      // InitInfo runs.
      _checkUpdate = bool.Parse(Util.TryGetSetting(gls.c_key_checkupdate, gls.c_cUpdate_on));



      InitInfo();



      Util.ValidateOrCreateDirectory(_backupDir);



      Util.ValidateOrCreateDirectory(_controllerDir);

    }



    /// <summary>
    /// Returns a status message instead of throwing: any failure, such as a missing file or an
    /// empty table, is caught and its message is returned.
    /// </summary>
    public string InitInfo()



    {

      string strInfo = string.Empty;



      try

      {



        infoDataTable = new DataTable();



        GetTableFromXml(ref infoDataTable, _exePath + "Request.xml");



        // Sorting changes only DefaultView, and Rows keeps file order, so Rows[0] below is still
        // the first row read.
        infoDataTable.DefaultView.Sort = "ID";



        _loc_version = infoDataTable.Rows[0]["Version"].ToString();



        // The version row is removed, so Info holds only the remaining entries.
        infoDataTable.Rows.RemoveAt(0);



        if (!_checkUpdate)



        {



          strInfo = @"检查更新已被用户禁用。";



        }



        else



        {



          DataTable dt = new DataTable();



          // On a timeout or any other failure, GetTableFromWeb sets dt to null, and the check
          // below turns that into a failure message.
          GetTableFromWeb(ref dt, "http://updates.example/octoprint_ctr/Request.xml", 5000);



          if (dt != null)



          {



            dt.DefaultView.Sort = "ID";



            string strV = string.Empty;



            string strVDes = string.Empty;



            string strPackage = string.Empty;



            /// 查询出最新版本信息



            strV = dt.Rows[0]["Version"].ToString();



            strVDes = dt.Rows[0]["VersionDescription"].ToString();



            strPackage = dt.Rows[0]["Package"].ToString();



            // This is plain string inequality, so any difference opens the dialog, including an
            // older remote version, and "1.4" against "1.40" also counts as a difference.
            if (strV != _loc_version)



            {



              frmUpdate frm_Up = new frmUpdate(strVDes, _loc_version, strV, strPackage);
              frm_Up.ShowDialog();



              strInfo = "已经请求最新版本数据。";



            }



            else



            {



              strInfo = _loc_version + "已经是最新版本，无需更新。";



            }



          }



          else



            strInfo = "请求更新数据失败。";



        }



      }



      catch (Exception ex)



      {

        strInfo = ex.Message;

      }



      return strInfo;



    }



    /// <summary>
    /// Each step relies on the one before it. The zip is saved under downloads and extracted to a
    /// folder with the same name minus ".zip", and then the zip is deleted. Each top-level
    /// directory and file from the extract then replaces its namesake in the executable folder,
    /// after the existing item is moved to backups\old_version. Answering No to either prompt
    /// returns at that point, and on success the application exits.
    /// </summary>
    public void DownloadPackage(string package_url, string old_version, string new_version, ref TextBox txtInfo)



    {



      try



      {



        string webfile = GetFileName(package_url);



        FileInfo file = new FileInfo(_downloadDir + "\\" + webfile);



        if (file.Exists)



        {



          if (MessageBox.Show("文件" + webfile + "已经存在，该文件可能已损坏。重新下载删除这个文件。继续?", "询问", MessageBoxButtons.YesNo) == DialogResult.No)



          {



            return;



          }



          else



            file.Delete();



        }



        txtAppend(ref txtInfo, "准备下载文件" + webfile + "。");



        WebClient wc = new WebClient();



        string filein = _downloadDir + "\\" + webfile;



        using (wc) wc.DownloadFile(new Uri(package_url), filein);



        // For example, "pkg_1.5.zip" extracts to downloads\pkg_1.5; Replace removes every ".zip"
        // in the name, not only the suffix.
        string dirout = _downloadDir + "\\" + webfile.Replace(".zip", "");



        txtAppend(ref txtInfo, "准备解压文件到" + _downloadDir + "。");



        DirectoryInfo dir = new DirectoryInfo(dirout);



        if (dir.Exists)



        {



          if (MessageBox.Show("目录" + dir + "已经存在，这可能是缓存的数据。删除这个目录。继续?", "询问", MessageBoxButtons.YesNo) == DialogResult.No)



          {



            return;



          }



          else



            Directory.Delete(dirout, true);



        }



        else



          dir.Create();



        if (!ReadZip.Unzip(filein, dirout))



        {



          MessageBox.Show("解压文件失败。");



          return;



        }



        txtAppend(ref txtInfo, "解压完成。准备拷贝文件。");



        File.Delete(filein);



        string oldVersionPath = _backupDir + "\\" + old_version;



        Util.ClearCreateDirectory(oldVersionPath);



        /// 拷贝文件



        DirectoryInfo[] dirs = dir.GetDirectories();



        foreach (DirectoryInfo dinfo in dirs)



        {



          // The current item is moved out first, so the MoveTo that follows finds its target name
          // free.
          if (Directory.Exists(_exePath + dinfo.Name))

            Directory.Move(_exePath + dinfo.Name, oldVersionPath + "\\" + dinfo.Name);



          dinfo.MoveTo(_exePath + dinfo.Name);



          txtAppend(ref txtInfo, "更新目录" + dinfo.Name + "(已经存在的目录备份)。");



        }



        FileInfo[] files = dir.GetFiles();



        foreach (FileInfo finfo in files)



        {



          if (File.Exists(_exePath + finfo.Name))

            File.Move(_exePath + finfo.Name, oldVersionPath + "\\" + finfo.Name);



          finfo.MoveTo(_exePath + finfo.Name);



          txtAppend(ref txtInfo, "更新文件" + finfo.Name);



        }



        // A non-recursive Delete succeeds only because every child was moved out above.
        dir.Delete();



        txtAppend(ref txtInfo, "已经删除临时数据：" + dir.FullName);



        txtAppend(ref txtInfo, "已经成功更新数据。");



        MessageBox.Show("已经成功更新数据。");



        Application.Exit();



      }



      catch (Exception exc)



      {



        txtAppend(ref txtInfo, "更新失败！" + exc.Message);



      }



    }



    private string GetFileName(string package_url)



    {



      // Takes the text after the last slash, so ".../a/pkg.zip" gives "pkg.zip"; a URL with no
      // slash comes back whole because LastIndexOf returns -1.
      return package_url.Substring(package_url.LastIndexOf('/') + 1);



    }



    /// <summary>
    /// Forces a repaint and pumps pending messages so each line shows while the update blocks the
    /// UI thread; every message also adds a 300 ms pause.
    /// </summary>
    private void txtAppend(ref TextBox txt, string str)

    {

      txt.Text += "\r\n" + str;

      txt.Refresh();



      Application.DoEvents();



      System.Threading.Thread.Sleep(300);



    }



    public void Init()



    {

    }



    /// <summary>
    /// Returns a copy of the last table read from the response XML through dt. On any exception it
    /// stores the message in strLastErr and sets dt to null, so callers check for null instead of
    /// catching.
    /// </summary>
    public void GetTableFromWeb(ref DataTable dt, string webfile, int timeoutMS)

    {



      WebResponse response = null;



      StreamReader sr;






      try
      {



        WebRequest request = WebRequest.Create(webfile);

        request.Timeout = timeoutMS;

        response = request.GetResponse();





        DataSet infoDataSet;



        if (response != null)



        {



          sr = new StreamReader(response.GetResponseStream());



          infoDataSet = new DataSet();



          // On a parse error the reader is closed before the exception goes on to the outer catch.
          try { infoDataSet.ReadXml(sr); }
          catch { sr.Close(); throw; }



          dt = infoDataSet.Tables[infoDataSet.Tables.Count - 1].Copy();



          sr.Close();



          sr.Dispose();



        }



        else



        {



          dt.Dispose(); 



          dt = null;



        }



      }

      catch (Exception exc)

      {
        strLastErr = exc.Message;
        dt = null;
      }


    }





    /// <summary>
    /// Works like GetTableFromWeb but for a local file, and lets exceptions reach the caller.
    /// </summary>
    public void GetTableFromXml(ref DataTable dt, string filepath)



    {

      StreamReader sr;






      sr = new StreamReader(filepath);



      DataSet infoDataSet;



      infoDataSet = new DataSet();



      try { infoDataSet.ReadXml(sr); }
      catch { sr.Close(); throw; }



      dt = infoDataSet.Tables[infoDataSet.Tables.Count - 1].Copy();



      sr.Close();



      sr.Dispose();



    }



    /// <summary>
    /// Adds the key if it is missing, saves the exe configuration, and refreshes appSettings so
    /// later reads through ConfigurationManager see the new value.
    /// </summary>
    public static void UpdateSetting(string key, string value)



    {



      var configFile = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);



      var settings = configFile.AppSettings.Settings;



      if (settings[key] == null)
        settings.Add(key, value);
      settings[key].Value = value;



      configFile.Save();



      System.Configuration.ConfigurationManager.RefreshSection("appSettings");



    }





  }

}
