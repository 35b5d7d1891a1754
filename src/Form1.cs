/*
 * Installs a product from a password-protected zip archive into a user-chosen root directory,
 * records the install under a LocalMachine registry subkey, and can delete the installed files
 * again. The constructor reads a setup file to pick a license mode, and that mode later decides
 * which extraction routine ReadZipFile runs. The Install click normalizes the root path, opens the
 * registry key, looks in the registry and at an existing library file for an earlier trial
 * install, extracts the archive, then stamps the library file's write time and writes the Mode,
 * Version, ED1, Install Date and Install Status values. The Uninstall click removes fixed paths
 * for the current product and marks the registry status as uninstalled. Static helpers can also
 * build a zip from a directory tree, giving each entry its size and CRC before its data is
 * written.
 */
namespace Setup
{ 
	using System; 
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms; 
	using Microsoft.Win32;
   using System.Diagnostics;
   using System.IO;
	using ICSharpCode.SharpZipLib.Zip;
   using ICSharpCode.SharpZipLib.Checksums;
   using System.Threading;

	/// <summary> 
	/// Summary description for Form1. 
	/// </summary> 
	/// 
	public class Form1 : System.Windows.Forms.Form
	{ 
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Set when the zip stream reports an invalid password. Nothing resets it, so once true
		/// every later extraction in this form also ends with "Password Failure!".
		/// </summary>
		private bool passwordFailure;
		/// <summary>
		/// Holds what CheckForPreviousTrialInstall returned on the last Install click.
		/// </summary>
		private bool previousTrialInstall;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label CurrentUnzipFile;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox RootDirTextBox;
		private System.Windows.Forms.RadioButton PartialInstallRadioButton;
		private System.Windows.Forms.RadioButton FullInstallRadioButton;
		private System.Windows.Forms.CheckBox DocsCheckBox;
		private System.Windows.Forms.CheckBox LibrariesCheckBox;
		private System.Windows.Forms.Button InstallButton;
		private System.Windows.Forms.Button QuitButton;
		private System.Windows.Forms.CheckBox CSExamplesCheckBox;
		private System.Windows.Forms.CheckBox VBExamplesCheckBox;
      private System.Windows.Forms.Label QCChartVersionLabel;
      private System.Windows.Forms.PictureBox pictureBox1;
      private System.Windows.Forms.TextBox CompanyTextBox;
		private System.Windows.Forms.TextBox NameTextBox;
      private System.Windows.Forms.Button button1;
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components;

      /// <summary>
      /// Index into productCodeStrings and regkeys, and compared with the product constants to
      /// filter archive entries and pick uninstall paths; 2 selects the QCRTGraph entries and
      /// registry key.
      /// </summary>
      private int productCode = 2;

      /// <summary>
      /// Product identifiers; their values match the positions of each product's name and registry
      /// subkey in productCodeStrings and regkeys.
      /// </summary>
      public const  int QCChart2DProduct  = 1;
      public const  int QCRTGraphProduct  = 2;
      public const  int QCSPCChartProduct = 3;
      public const  int QCMatPackProduct  = 4;
      /// <summary>
      /// Set once in the constructor to TrialMode, DeveloperMode or SourceCodeMode; it also indexes
      /// licenseModeStrings.
      /// </summary>
      private int licenseMode;

      /// <summary>
      /// Used as a day count, and also folded into the seconds and milliseconds of the trial
      /// timestamp written by SetCreationTime.
      /// </summary>
      private const  int trialDuration    = 30;
      /// <summary>
      /// Defaults to construction time; it is replaced only when CheckForPreviousTrialInstall finds
      /// an earlier date in the registry or on disk.
      /// </summary>
      private DateTime trialPreviousFileCreationDate = DateTime.Now; 
      public const  string FileRevision = "2.1.0.1";

      /// <summary>
      /// These values double as indexes into licenseModeStrings, so they must stay 0, 1 and 2 in
      /// this order.
      /// </summary>
      public const  int TrialMode       = 0;
      public const  int DeveloperMode   = 1;
      public const  int SourceCodeMode  = 2;

      /// <summary>
      /// Codes written to and read back from the registry "Mode" value;
      /// CheckForPreviousTrialInstall treats any other number as unknown.
      /// </summary>
      public const  int TrialModeCode       = 3;
      public const  int DeveloperModeCode   = 53;
      public const  int SourceCodeModeCode  = 97;

      /// <summary>
      /// Added to trialDuration to form the millisecond field of the trial timestamp: 900 + 30 =
      /// 930, which stays under the 0..999 range DateTime accepts.
      /// </summary>
      private const int millisecondOffset = 900;
      /// <summary>
      /// A relative path, so it resolves against the process's current directory rather than the
      /// executable's folder.
      /// </summary>
      private string setupFileName      = "SetupGuid.txt";

      /// <summary>
      /// GetLicenseMode compares the first line of the setup file with the developer and
      /// source-code values; any other line leaves the mode at TrialMode.
      /// </summary>
      public const  string TrialModeGUID       = "B0F42E38-8267-11DB-803F-E8B255D89593";
      public const  string DeveloperModeGUID   = "FA59A8A0-8267-11DB-9302-14B355D89593";
      public const  string SourceCodeModeGUID  = "03CF5FCE-8268-11DB-ACDE-17B355D89593";

      /// <summary>
      /// Ticks of a timestamp XORed with xorMask. It is first set from the click time and may be
      /// replaced by SetCreationTime, then stored as the ED1 registry value.
      /// </summary>
      private long encryptedDate;

      /// <summary>
      /// Set by CheckForPreviousTrialInstall when an earlier date was found; it makes
      /// SetCreationTime reuse that date instead of building a new one.
      /// </summary>
      private bool trialPreviousFileFound = false;

      private Thread   thread;
      StatusThead      myJob; 
      /// <summary>
      /// When true, the registry helpers write progress messages and caught exceptions to the
      /// console.
      /// </summary>
      static public   bool debugMode = false;

      /// <summary>
      /// Entry names and fixed relative paths are appended to this directly, so it must end with a
      /// separator; SetRootDir guarantees that before each install or uninstall.
      /// </summary>
      private string InstallRootDir = @"c:\";
      /// <summary>
      /// A relative file name, opened by the extraction routines from the current directory.
      /// </summary>
      private string InstallFilename = "QCWAArchiveR25.dat";
      private string zipPassword = "qn5";
      /// <summary>
      /// Indexed by licenseMode. Each string starts with a space because it is appended straight
      /// after the product name.
      /// </summary>
      private string[] licenseModeStrings =  {
                                                 " Trial Version", 
                                                 " Developer Version",
                                                 " Source Code"
                                             };

      /// <summary>
      /// Indexed by productCode. Entries 5 to 14 are empty so that the final name sits at index 15.
      /// </summary>
      private string[] productCodeStrings = {
                                                "", 
                                                "QCChart2D for Windows Apps", 
                                                "QCRTGraph for Windows Apps", 
                                                "QCSPCChart for Windows Apps", 
                                                "QCMatPack", 
                                                "",
                                                "",
                                                "",
                                                "",
                                                "",
                                                "",
                                                "",
                                                "",
                                                "",
                                                "",
                                                "All IxneRel wa Products"
                                            };

      /// <summary>
      /// Indexed by productCode and opened relative to HKLM\Software by GetKey. Only indexes 0 to 4
      /// exist, and index 0 is empty.
      /// </summary>
      private string [] regkeys =        {
                                                "", 
                                                @"IxneRel\QCChart2D\WA",
                                                @"IxneRel\QCRTGraph\WA",
                                                @"IxneRel\QCSPCChart\WA",
                                                @"IxneRel\QCMatPack\WA"
                                          };
      /// <summary>
      /// InitializeComponent must run first, because the mode read next is written into
      /// QCChartVersionLabel, which it creates.
      /// </summary>
      public Form1() 
      {
         InitializeComponent(); 
         licenseMode = GetLicenseMode();
         QCChartVersionLabel.Text = productCodeStrings[productCode] + licenseModeStrings[licenseMode];
      } 

      /// <summary>
      /// Returns TrialMode when the setup file is absent, cannot be opened, or its first line
      /// matches neither the developer nor the source-code GUID.
      /// </summary>
      private int GetLicenseMode()
      {
         int mode=TrialMode;

         string filename = setupFileName;
         if (File.Exists(filename))
         {
            StreamReader sr = null;
            try
            {
               sr = new StreamReader(filename);
            }
            catch (IOException )
            {
               return mode;
            }

            String setupGuid = sr.ReadLine();
            if (setupGuid.CompareTo(DeveloperModeGUID)==0)
            {
               mode = DeveloperMode;
            }
            else if (setupGuid.CompareTo(SourceCodeModeGUID)==0)
            {
               mode = SourceCodeMode;
            }

         }
         return mode;

      }

      /// <summary>
      /// Update forces the label to repaint at once. Extraction runs on the UI thread inside the
      /// click handler, so without it nothing would show until the whole install had finished.
      /// </summary>
      private void DisplayStatus(String status)
      {
         lock (this)
         {
            CurrentUnzipFile.Text=status;
            CurrentUnzipFile.Update();
         }

      }

      /// <summary>
      /// Whole days elapsed since 1 Jan 2000 in local time, truncated toward zero. TicksPerDay is
      /// 10,000,000 ticks per second times 86,400, so 36 hours after the start date gives day 1.
      /// </summary>
      private long GetCurrentDay()
      {  
         long TicksPerDay = 10000000L * (60L * 60L * 24L);
         DateTime startDate = new DateTime(2000, 1, 1);
         TimeSpan timeSpan = new TimeSpan(DateTime.Now.Ticks - startDate.Ticks);
          
         long day = timeSpan.Ticks/TicksPerDay;
         return day;
      }

      /// <summary>
      /// Writes every file under FileToZip, including all subdirectories, into a new archive at
      /// ZippedFile. Finish must come before Close so the central directory gets written.
      /// </summary>
      public static void ZipFiles2(string FileToZip, string ZippedFile, int CompressionLevel)
      {
         String[] filenames = Directory.GetFiles(FileToZip);

         // Zip up the files - If the files are large, speed might be important, 
         // so you might want to open the file in byte chunks instead - again, 
         // see the ICSharpCode samples. 
 
         ZipOutputStream s = new ZipOutputStream(File.Create(ZippedFile)); 
         s.SetLevel(CompressionLevel);

         ProcessDirectory(s, FileToZip);

         s.Finish(); 
         s.Close(); 
      }

      /// <summary>
      /// Adds this directory's files first and then recurses into its subdirectories. A
      /// subdirectory whose full path contains "_vti_cnf" is skipped along with its whole subtree.
      /// </summary>
      public static void ProcessDirectory(ZipOutputStream s,string targetDirectory)
      {
                  
         foreach(string fileName in Directory.GetFiles(targetDirectory))
         {
            ProcessFile(s,fileName);
         }

         foreach(string subDirectory in Directory.GetDirectories(targetDirectory))
         {
            int pos =  subDirectory.IndexOf("_vti_cnf");
            if (pos<0)
            {
               ProcessDirectory(s,subDirectory);
            }
         }
      }
      /// <summary>
      /// Loads the whole file into memory and names the entry from the first "IxneRel" in its path
      /// onward. The path must contain that text, because IndexOf returns -1 otherwise and
      /// Substring(-1) throws.
      /// </summary>
      public static void ProcessFile(ZipOutputStream s, string file)
      {
         Crc32 crc32 = new Crc32();
         FileStream fs = File.OpenRead(file);

         byte[] buffer = new byte[fs.Length];
         fs.Read(buffer, 0, buffer.Length);
         int pos =  file.IndexOf("IxneRel");
         ZipEntry entry = new ZipEntry(file.Substring(pos));

         // Every entry gets the time it was zipped, not the file's own modification time.
         entry.DateTime = DateTime.Now; 
 
         // set Size and the crc, because the information 
         // about the size and crc should be stored in the header 
         // if it is not set it is automatically written in the footer. 
         // (in this case size == crc == -1 in the header) 
         // Some ZIP programs have problems with zip files that don't store 
         // the size and crc in the header. 
         entry.Size = fs.Length; 
         fs.Close();  
 
         // The CRC is computed over the whole buffer before PutNextEntry so the entry header can
         // carry it.
         crc32.Reset(); 
         crc32.Update(buffer); 
 
         entry.Crc  = crc32.Value; 
 
         s.PutNextEntry(entry); 
 
         s.Write(buffer, 0, buffer.Length); 
      }

      /// <summary>
      /// Reads entries until GetNextEntry returns null or the password is rejected. It skips
      /// entries belonging to other products and the "wa" source project folders. On a partial
      /// install it also drops categories whose boxes are unchecked. Each kept entry is streamed in
      /// 64 KB chunks to InstallRootDir plus the entry name, and the final status is shown on the
      /// label.
      /// </summary>
      public void DeveloperReadZipFile(string sourcefile)
      {

         ZipInputStream s = new ZipInputStream(File.OpenRead(sourcefile));
         int size = 65536;
 
         bool eliminate = false;
         s.Password = zipPassword;

         // Read the files from the archive.
         bool flag = true;
         using (s)
         while (flag != false) 
         {
            ZipEntry entry;
            try
            {
               entry = s.GetNextEntry();
            }
            catch (ZipException ex)
            {
               // Detection relies on the exception's exact message text.
               if (ex.Message.Equals("Invalid password"))
               {
                  passwordFailure=true;
                  flag = false;
               }
               else if (s.Available != 0)
               {
                  // The entry that failed is still open, so the next read would fail on it again.
                  throw;
               }
               // After a password failure flag is false, so continue ends the loop. For other
               // tolerated errors it goes back to GetNextEntry.
               continue;
            }

            if (entry != null) 
            {
               size = 65536;
               byte[] data = new byte[size]; 

               // Zip names use forward slashes. Converting them to backslashes lets the
               // "\DotNet\lib"-style tests below match.
               string directoryName = InstallRootDir+Path.GetDirectoryName(entry.Name).Replace('/', '\\');
               eliminate = false;

                  // The empty branch means skip. With productCode 2, a name containing
                  // "QCSPCChart" is skipped while a name containing "QCRTGraph" is kept. The three
                  // path tests skip the wa source project folders whatever the product.
                  if ((productCode==QCChart2DProduct && entry.Name.IndexOf("QCRTGraph") >=0)
                  || (productCode==QCChart2DProduct && entry.Name.IndexOf("QCSPCChart") >=0) 
                  || (productCode==QCRTGraphProduct && entry.Name.IndexOf("QCSPCChart") >=0) 
                  || (productCode==QCSPCChartProduct && entry.Name.IndexOf("QCRTGraph") >=0) 
                  || (entry.Name.IndexOf("DotNet/QCChart2D/Visual CSharp/QCChart2Dwa") >=0)
                  || (entry.Name.IndexOf("DotNet/QCRTGraph/Visual CSharp/QCRTGraphwa") >=0)
                  || (entry.Name.IndexOf("DotNet/QCSPCChart/Visual CSharp/QCSPCChartwa") >=0))
               {
               }
               else
               {

                  // An entry is dropped if any category it matches is unchecked. For example, a
                  // path containing "\Visual CSharp" is dropped whenever the C# box is clear, even
                  // if it also lies under a checked category.
                  if (PartialInstallRadioButton.Checked)
                  {
                     if (!LibrariesCheckBox.Checked && directoryName.IndexOf(@"\DotNet\lib")>=0)
                     {
                        eliminate = true;
                     }
                     if (!DocsCheckBox.Checked && directoryName.IndexOf(@"\DotNet\docs")>=0)
                     {
                        eliminate = true;
                     }
                     if (!CSExamplesCheckBox.Checked && directoryName.IndexOf(@"\Visual CSharp")>=0)
                     {
                        eliminate = true;
                     }
                     if (!VBExamplesCheckBox.Checked && directoryName.IndexOf(@"\Visual Basic")>=0)
                     {
                        eliminate = true;
                     }


                  }

                  if (!eliminate)
                  {
                     // CreateDirectory also creates any missing parent directories.
                     if (!Directory.Exists(directoryName)) 
                     {
                        Directory.CreateDirectory(directoryName);
                     }

                     // Write the data to a file with the same name
                     // as the zip entry.
                     string filename = InstallRootDir+entry.Name; 
                     try
                     {
                        FileStream Out;
                        try
                        {
                           Out = new FileStream(filename, FileMode.Create, FileAccess.Write);
                        }
                        catch (UnauthorizedAccessException)
                        {
                           // An entry whose target refuses write access is skipped without
                           // stopping the rest of the install.
                           continue;
                        }
                        using (Out)
                        while (true) 
                        {

                           // Read returns 0 at the end of the current entry, which ends this copy
                           // loop.
                           size = s.Read(data, 0, data.Length);

                           if (size <= 0)
                              break;

                           Out.Write(data, 0, size);
                        }

                        // Here the status names the file after it has been written.
                        currentFile="Unzipping - "+filename;
                        DisplayStatus(currentFile);
                     }
                     catch (IOException )
                     {
                        throw;
                     }
                  }
               }
            }
            else
            {
               flag = false;
            }
         }

         // Both outcomes reach the label through DisplayStatus.
         if (passwordFailure)
         {
            currentFile="Password Failure!";
         }
         else{
            currentFile="Done!";
         }
         DisplayStatus(currentFile);
      }


      /// <summary>
      /// Does not open sourcefile. It only sets currentFile from passwordFailure and, unlike the
      /// other routines, does not call DisplayStatus.
      /// </summary>
      public void RedistributableReadZipFile(string sourcefile)
      {
         if(passwordFailure)
         {
            currentFile="Password Failure!";
            return;
         }
         currentFile="Done!";
         return;

      }


      /// <summary>
      /// Reverses the selection: every entry starts out eliminated and is written only if its name
      /// contains "QCChart2Dwa", or the current product's own "wa" name for products 2 and 3. Other
      /// products' entries are skipped first. With productCode 2, names containing "QCRTGraphwa" or
      /// "QCChart2Dwa" are extracted and everything else is ignored.
      /// </summary>
      public void SourceCodeReadZipFile(string sourcefile)
      {
         ZipInputStream s = new ZipInputStream(File.OpenRead(sourcefile));
         int size = 65536;
  
         s.Password = zipPassword;

         bool eliminate = true;
         // Read the files from the archive.
         bool flag = true;

         // Shown before the first entry is read, because this routine may skip many entries before
         // it finds one to write.
         currentFile="Searching...";
         DisplayStatus(currentFile);
         using (s)
         while (flag != false) 
         {
            ZipEntry entry;
            try
            {
               entry = s.GetNextEntry();
            }
            catch (ZipException ex)
            {
               if (ex.Message.Equals("Invalid password"))
               {
                  passwordFailure=true;
                  flag = false;
               }
               else if (s.Available != 0)
               {
                  // The entry that failed is still open, so the next read would fail on it again.
                  throw;
               }
               continue;
            }

            if (entry != null) 
            {
               size = 65536;
               byte[] data = new byte[size]; 

               // Used only to create the target directory before the file is written.
               string directoryName = InstallRootDir+Path.GetDirectoryName(entry.Name);
               eliminate = true;

   
               if ((productCode==QCChart2DProduct && entry.Name.IndexOf("QCRTGraph") >=0)
                  || (productCode==QCChart2DProduct && entry.Name.IndexOf("QCSPCChart") >=0) 
                  || (productCode==QCRTGraphProduct && entry.Name.IndexOf("QCSPCChart") >=0) 
                  || (productCode==QCSPCChartProduct && entry.Name.IndexOf("QCRTGraph") >=0) 
                  )
               {
               }
               else
               {

                   if (entry.Name.IndexOf("QCChart2Dwa") >=0)
                   {
                      eliminate = false;
                   }

                  if (productCode==QCRTGraphProduct && entry.Name.IndexOf("QCRTGraphwa") >=0)
                  {
                     eliminate = false;
                  }
                  if (productCode==QCSPCChartProduct && entry.Name.IndexOf("QCSPCChartwa") >=0)
                  {
                     eliminate = false;
                  }
   
                  if (!eliminate)
                  {
                     if (!Directory.Exists(directoryName)) 
                     {
                        Directory.CreateDirectory(directoryName);
                     }

                     // Write the data to a file with the same name
                     // as the zip entry.
                     string filename = InstallRootDir+entry.Name; 
                     try
                     {
                        FileStream Out;

                        try
                        {
                           Out = new FileStream(filename, FileMode.Create, FileAccess.Write);
                        }
                        catch (UnauthorizedAccessException)
                        {
                           continue;
                        }

                        // Unlike the developer routine, the status is shown before the copy
                        // starts.
                        currentFile="Unzipping - "+filename;
                        DisplayStatus(currentFile);
                        using (Out)
                        while (true) 
                        {

                           size = s.Read(data, 0, data.Length);

                           if (size <= 0)
                              break;

                           Out.Write(data, 0, size);
                        }
                     }
                     catch (IOException )
                     {
                        throw;
                     }
                  }
               }
            }
            else
            {
               flag = false;
            }
         }

         if (passwordFailure)
         {
            currentFile="Password Failure!";
         }
         else{
            currentFile="Done!";
         }
         DisplayStatus(currentFile);
      }

      /// <summary>
      /// Trial and Developer modes share one routine and SourceCode mode uses the other; any other
      /// licenseMode extracts nothing.
      /// </summary>
      public void ReadZipFile(string sourcefile)
      {
         if (licenseMode == TrialMode)
         {
            DeveloperReadZipFile(sourcefile);
            return;
         }

         if (licenseMode == DeveloperMode)
         {
            DeveloperReadZipFile(sourcefile);
            return;
         }

         if (licenseMode == SourceCodeMode)
         {
            SourceCodeReadZipFile(sourcefile);
            return;
         }

      }

      /// <summary> 
      /// Clean up any resources being used. 
      /// </summary> 
      protected override void Dispose( bool disposing ) 
      { 
         if( disposing ) 
         { 
            if(components != null) 
            { 
               components.Dispose(); 
            } 
         } 
         base.Dispose( disposing ); 
      } 

		#region Windows Form Designer generated code 
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor. 
		/// </summary> 
      private void InitializeComponent()
		{
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
          this.QCChartVersionLabel = new System.Windows.Forms.Label();
          this.NameTextBox = new System.Windows.Forms.TextBox();
          this.label2 = new System.Windows.Forms.Label();
          this.label3 = new System.Windows.Forms.Label();
          this.label4 = new System.Windows.Forms.Label();
          this.label5 = new System.Windows.Forms.Label();
          this.CompanyTextBox = new System.Windows.Forms.TextBox();
          this.groupBox1 = new System.Windows.Forms.GroupBox();
          this.VBExamplesCheckBox = new System.Windows.Forms.CheckBox();
          this.PartialInstallRadioButton = new System.Windows.Forms.RadioButton();
          this.FullInstallRadioButton = new System.Windows.Forms.RadioButton();
          this.DocsCheckBox = new System.Windows.Forms.CheckBox();
          this.CSExamplesCheckBox = new System.Windows.Forms.CheckBox();
          this.LibrariesCheckBox = new System.Windows.Forms.CheckBox();
          this.InstallButton = new System.Windows.Forms.Button();
          this.QuitButton = new System.Windows.Forms.Button();
          this.label6 = new System.Windows.Forms.Label();
          this.CurrentUnzipFile = new System.Windows.Forms.Label();
          this.label7 = new System.Windows.Forms.Label();
          this.RootDirTextBox = new System.Windows.Forms.TextBox();
          this.pictureBox1 = new System.Windows.Forms.PictureBox();
          this.button1 = new System.Windows.Forms.Button();
          this.groupBox1.SuspendLayout();
          ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
          this.SuspendLayout();
          // 
          // QCChartVersionLabel
          // 
          this.QCChartVersionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.QCChartVersionLabel.Location = new System.Drawing.Point(16, 104);
          this.QCChartVersionLabel.Name = "QCChartVersionLabel";
          this.QCChartVersionLabel.Size = new System.Drawing.Size(504, 24);
          this.QCChartVersionLabel.TabIndex = 0;
          this.QCChartVersionLabel.Text = "Developers One Year Subscription";
          // 
          // NameTextBox
          // 
          this.NameTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.NameTextBox.Location = new System.Drawing.Point(120, 168);
          this.NameTextBox.Name = "NameTextBox";
          this.NameTextBox.Size = new System.Drawing.Size(224, 26);
          this.NameTextBox.TabIndex = 1;
          // 
          // label2
          // 
          this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.label2.Location = new System.Drawing.Point(40, 176);
          this.label2.Name = "label2";
          this.label2.Size = new System.Drawing.Size(56, 16);
          this.label2.TabIndex = 2;
          this.label2.Text = "Name";
          // 
          // label3
          // 
          this.label3.Location = new System.Drawing.Point(120, 144);
          this.label3.Name = "label3";
          this.label3.Size = new System.Drawing.Size(80, 16);
          this.label3.TabIndex = 3;
          this.label3.Text = "First";
          // 
          // label4
          // 
          this.label4.Location = new System.Drawing.Point(264, 144);
          this.label4.Name = "label4";
          this.label4.Size = new System.Drawing.Size(80, 16);
          this.label4.TabIndex = 5;
          this.label4.Text = "Last";
          // 
          // label5
          // 
          this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.label5.Location = new System.Drawing.Point(32, 216);
          this.label5.Name = "label5";
          this.label5.Size = new System.Drawing.Size(72, 24);
          this.label5.TabIndex = 6;
          this.label5.Text = "Company";
          // 
          // CompanyTextBox
          // 
          this.CompanyTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.CompanyTextBox.Location = new System.Drawing.Point(120, 208);
          this.CompanyTextBox.Name = "CompanyTextBox";
          this.CompanyTextBox.Size = new System.Drawing.Size(224, 26);
          this.CompanyTextBox.TabIndex = 7;
          // 
          // groupBox1
          // 
          this.groupBox1.Controls.Add(this.VBExamplesCheckBox);
          this.groupBox1.Controls.Add(this.PartialInstallRadioButton);
          this.groupBox1.Controls.Add(this.FullInstallRadioButton);
          this.groupBox1.Controls.Add(this.DocsCheckBox);
          this.groupBox1.Controls.Add(this.CSExamplesCheckBox);
          this.groupBox1.Controls.Add(this.LibrariesCheckBox);
          this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.groupBox1.Location = new System.Drawing.Point(32, 256);
          this.groupBox1.Name = "groupBox1";
          this.groupBox1.Size = new System.Drawing.Size(480, 136);
          this.groupBox1.TabIndex = 8;
          this.groupBox1.TabStop = false;
          this.groupBox1.Text = "Installation Directions";
          // 
          // VBExamplesCheckBox
          // 
          this.VBExamplesCheckBox.Enabled = false;
          this.VBExamplesCheckBox.Location = new System.Drawing.Point(368, 72);
          this.VBExamplesCheckBox.Name = "VBExamplesCheckBox";
          this.VBExamplesCheckBox.Size = new System.Drawing.Size(96, 48);
          this.VBExamplesCheckBox.TabIndex = 6;
          this.VBExamplesCheckBox.Text = "Install VB Examples";
          // 
          // PartialInstallRadioButton
          // 
          this.PartialInstallRadioButton.Location = new System.Drawing.Point(160, 24);
          this.PartialInstallRadioButton.Name = "PartialInstallRadioButton";
          this.PartialInstallRadioButton.Size = new System.Drawing.Size(112, 32);
          this.PartialInstallRadioButton.TabIndex = 5;
          this.PartialInstallRadioButton.Text = "Partial Install";
          this.PartialInstallRadioButton.CheckedChanged += new System.EventHandler(this.PartialInstallRadioButton_CheckedChanged);
          // 
          // FullInstallRadioButton
          // 
          this.FullInstallRadioButton.Checked = true;
          this.FullInstallRadioButton.Location = new System.Drawing.Point(24, 24);
          this.FullInstallRadioButton.Name = "FullInstallRadioButton";
          this.FullInstallRadioButton.Size = new System.Drawing.Size(112, 32);
          this.FullInstallRadioButton.TabIndex = 4;
          this.FullInstallRadioButton.TabStop = true;
          this.FullInstallRadioButton.Text = "Full Install";
          this.FullInstallRadioButton.CheckedChanged += new System.EventHandler(this.FullInstallRadioButton_CheckedChanged);
          // 
          // DocsCheckBox
          // 
          this.DocsCheckBox.Enabled = false;
          this.DocsCheckBox.Location = new System.Drawing.Point(120, 72);
          this.DocsCheckBox.Name = "DocsCheckBox";
          this.DocsCheckBox.Size = new System.Drawing.Size(120, 48);
          this.DocsCheckBox.TabIndex = 3;
          this.DocsCheckBox.Text = "Install Documentation";
          // 
          // CSExamplesCheckBox
          // 
          this.CSExamplesCheckBox.Enabled = false;
          this.CSExamplesCheckBox.Location = new System.Drawing.Point(256, 72);
          this.CSExamplesCheckBox.Name = "CSExamplesCheckBox";
          this.CSExamplesCheckBox.Size = new System.Drawing.Size(104, 48);
          this.CSExamplesCheckBox.TabIndex = 2;
          this.CSExamplesCheckBox.Text = "Install C# Examples";
          // 
          // LibrariesCheckBox
          // 
          this.LibrariesCheckBox.Enabled = false;
          this.LibrariesCheckBox.Location = new System.Drawing.Point(16, 72);
          this.LibrariesCheckBox.Name = "LibrariesCheckBox";
          this.LibrariesCheckBox.Size = new System.Drawing.Size(88, 48);
          this.LibrariesCheckBox.TabIndex = 1;
          this.LibrariesCheckBox.Text = "Install Libraries";
          // 
          // InstallButton
          // 
          this.InstallButton.BackColor = System.Drawing.SystemColors.Control;
          this.InstallButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.InstallButton.Location = new System.Drawing.Point(192, 544);
          this.InstallButton.Name = "InstallButton";
          this.InstallButton.Size = new System.Drawing.Size(88, 32);
          this.InstallButton.TabIndex = 9;
          this.InstallButton.Text = "Install";
          this.InstallButton.UseVisualStyleBackColor = false;
          this.InstallButton.Click += new System.EventHandler(this.InstallButton_Click);
          // 
          // QuitButton
          // 
          this.QuitButton.BackColor = System.Drawing.SystemColors.ControlLight;
          this.QuitButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.QuitButton.Location = new System.Drawing.Point(424, 544);
          this.QuitButton.Name = "QuitButton";
          this.QuitButton.Size = new System.Drawing.Size(96, 32);
          this.QuitButton.TabIndex = 10;
          this.QuitButton.Text = "Exit";
          this.QuitButton.UseVisualStyleBackColor = false;
          this.QuitButton.Click += new System.EventHandler(this.QuitButton_Click);
          // 
          // label6
          // 
          this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.label6.Location = new System.Drawing.Point(24, 456);
          this.label6.Name = "label6";
          this.label6.Size = new System.Drawing.Size(80, 16);
          this.label6.TabIndex = 11;
          this.label6.Text = "Status";
          this.label6.Click += new System.EventHandler(this.label6_Click);
          // 
          // CurrentUnzipFile
          // 
          this.CurrentUnzipFile.BackColor = System.Drawing.SystemColors.ControlLightLight;
          this.CurrentUnzipFile.Location = new System.Drawing.Point(24, 480);
          this.CurrentUnzipFile.Name = "CurrentUnzipFile";
          this.CurrentUnzipFile.Size = new System.Drawing.Size(496, 56);
          this.CurrentUnzipFile.TabIndex = 12;
          // 
          // label7
          // 
          this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.label7.Location = new System.Drawing.Point(24, 408);
          this.label7.Name = "label7";
          this.label7.Size = new System.Drawing.Size(104, 40);
          this.label7.TabIndex = 13;
          this.label7.Text = "Root of Installation Path";
          // 
          // RootDirTextBox
          // 
          this.RootDirTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.RootDirTextBox.Location = new System.Drawing.Point(136, 408);
          this.RootDirTextBox.Name = "RootDirTextBox";
          this.RootDirTextBox.Size = new System.Drawing.Size(288, 22);
          this.RootDirTextBox.TabIndex = 14;
          this.RootDirTextBox.Text = "c:\\";
          // 
          // pictureBox1
          // 
          this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
          this.pictureBox1.Location = new System.Drawing.Point(8, 8);
          this.pictureBox1.Name = "pictureBox1";
          this.pictureBox1.Size = new System.Drawing.Size(496, 64);
          this.pictureBox1.TabIndex = 15;
          this.pictureBox1.TabStop = false;
          // 
          // button1
          // 
          this.button1.BackColor = System.Drawing.SystemColors.Control;
          this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.button1.Location = new System.Drawing.Point(304, 544);
          this.button1.Name = "button1";
          this.button1.Size = new System.Drawing.Size(88, 32);
          this.button1.TabIndex = 16;
          this.button1.Text = "Uninstall";
          this.button1.UseVisualStyleBackColor = false;
          this.button1.Click += new System.EventHandler(this.button1_Click);
          // 
          // Form1
          // 
          this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
          this.BackColor = System.Drawing.SystemColors.ControlLight;
          this.ClientSize = new System.Drawing.Size(528, 581);
          this.Controls.Add(this.button1);
          this.Controls.Add(this.pictureBox1);
          this.Controls.Add(this.RootDirTextBox);
          this.Controls.Add(this.label7);
          this.Controls.Add(this.CurrentUnzipFile);
          this.Controls.Add(this.label6);
          this.Controls.Add(this.QuitButton);
          this.Controls.Add(this.InstallButton);
          this.Controls.Add(this.groupBox1);
          this.Controls.Add(this.CompanyTextBox);
          this.Controls.Add(this.label5);
          this.Controls.Add(this.label4);
          this.Controls.Add(this.label3);
          this.Controls.Add(this.label2);
          this.Controls.Add(this.NameTextBox);
          this.Controls.Add(this.QCChartVersionLabel);
          this.Name = "Form1";
          this.Text = "Setup for IxneRel wa Software";
          this.groupBox1.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
          this.ResumeLayout(false);
          this.PerformLayout();

		}


		#endregion 

      /// <summary>
      /// The last status text. The extraction routines and the uninstall handler share it and show
      /// it through DisplayStatus.
      /// </summary>
      private string currentFile="";
      /// <summary> 
      /// The main entry point for the application. 
      /// </summary> 
      [STAThread] 
      static void Main() 
      { 
         // Runs the form's message loop on this single-threaded-apartment thread until the form
         // closes or Application.Exit is called.
         Application.Run(new Form1());
      } 
      private void SetRootDir()
      {
         string rootDir = RootDirTextBox.Text;
         rootDir = rootDir.Trim();
         int pos = rootDir.Length;
         char c = pos > 0 ? rootDir[pos-1] : ' ';

         if (c != '\\' && c != '/')
         {
            rootDir += '\\';
         }

         InstallRootDir = rootDir;
         RootDirTextBox.Text = InstallRootDir;  
         RootDirTextBox.Update();
      }
      /// <summary>
      /// Enables the category boxes; their checked states are read during extraction only while
      /// PartialInstallRadioButton is checked.
      /// </summary>
      private void PartialInstallRadioButton_CheckedChanged(object sender, System.EventArgs e)
      {
         LibrariesCheckBox.Enabled = true;
         DocsCheckBox.Enabled = true;
         CSExamplesCheckBox.Enabled = true;
         VBExamplesCheckBox.Enabled = true;
      }

      /// <summary>
      /// Disables the category boxes again, so a full install ignores whatever they hold.
      /// </summary>
      private void FullInstallRadioButton_CheckedChanged(object sender, System.EventArgs e)
      {
         LibrariesCheckBox.Enabled = false;
         DocsCheckBox.Enabled = false;
         CSExamplesCheckBox.Enabled = false;
         VBExamplesCheckBox.Enabled = false;
      }

      /// <summary>
      /// Only tries to open filename with a StreamReader. An IOException makes it return quietly,
      /// and nothing is ever read.
      /// </summary>
      private void FullInstallRadioButton_CheckedChanged(string filename)
      {

         StreamReader sr = null;
         try
         {
            sr = new StreamReader(filename);

         }
         catch (IOException )
         {
            return;
         }
      }


      /// <summary>
      /// Outside trial mode the file gets today's midnight. In trial mode it reuses the earlier
      /// date if one was found, or else today at 01:08:30.930 (seconds = 30, milliseconds = 900 +
      /// 30). The chosen time becomes the file's last write time and, XORed with xorMask, the new
      /// encryptedDate. A missing file changes nothing.
      /// </summary>
      public void SetCreationTime(string sourcefile)
      {
         DateTime currentDate = DateTime.Today;
         DateTime creationDate = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, 0, 0, 0, 0);
         int proDemoDuration = trialDuration;  // in days


         if (licenseMode == TrialMode)
         {
            if (trialPreviousFileFound)
            {
               creationDate = trialPreviousFileCreationDate;
            }
            else
            {
               creationDate = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, 1, 8, proDemoDuration, millisecondOffset+proDemoDuration);
            }
         }

         if (File.Exists(sourcefile))
         {
            File.SetLastWriteTime(sourcefile, creationDate);
            // XOR is its own inverse, so CheckForPreviousTrialInstall gets the ticks back by
            // applying the same mask.
            encryptedDate = creationDate.Ticks ^ xorMask;
         }
      }
      /// <summary>
      /// The writer and the reader of ED1 share this mask; changing it makes stored ED1 values
      /// decode to different dates.
      /// </summary>
      private const long xorMask = 1357111317192329;

      /// <summary>
      /// Does anything only in trial mode and returns false otherwise. A non-empty Mode value is
      /// parsed, and a non-numeric one throws FormatException. A known code makes the result true
      /// only when it is the trial code, while an unknown number gives true. When true, ED1 is
      /// decoded into the earlier date. An existing library file then overrides that date with its
      /// write time and forces true. For example, a stored 53 with no file gives false, while a
      /// stored 3 with ED1 gives true.
      /// </summary>
      private bool CheckForPreviousTrialInstall(string fulldllpath, RegistryKey regkey)
      {
         bool ret=false;
         bool trialFileFound = false;

         if (licenseMode==TrialMode)
         {
            string storedMode = GetValue(regkey, "Mode");
            if (storedMode != "")
            {
               int mode = Int32.Parse(storedMode);
               if (mode==TrialModeCode || mode==DeveloperModeCode || mode==SourceCodeModeCode )
               {
                  trialFileFound = true;
               }

               if (trialFileFound)
               {
                  ret = (mode == TrialModeCode);

               }
               else
               {
                  ret = true;
               }

               if (ret)
               {
                  string storedDate = GetValue(regkey, "ED1");
                  if (storedDate != "")
                  {
                     long ee = Int64.Parse(storedDate);
                     long e2 = ee ^ xorMask;
                     trialPreviousFileCreationDate = new DateTime(e2);
                     trialPreviousFileFound = true;
                  }
               }
            }
         
            if (File.Exists(fulldllpath))
            {
               trialPreviousFileCreationDate = File.GetLastWriteTime(fulldllpath);
               trialPreviousFileFound = true;
               // trialPreviousFileFound was just set, so this always yields true.
               ret = ret || trialPreviousFileFound;
            }
         
         }
         return ret;


      }

      /// <summary>
      /// Normalizes the root, opens the registry key, checks for an earlier install, extracts,
      /// stamps the library file, then records the install. If GetKey returns null, every SetValue
      /// below fails quietly and the files are still installed.
      /// </summary>
      private void InstallButton_Click(object sender, System.EventArgs e)
      {
         SetRootDir();
         RegistryKey regkey = GetKey("Software", regkeys[productCode]);
         // This one file serves as evidence of an earlier install and is also the file whose
         // timestamp and version get recorded.
         string fulldllpath = InstallRootDir+@"IxneRel\DotNet\lib\QCChart2Dwa.dll";
         DateTime nowDate = System.DateTime.Now;
         long nowTicks = nowDate.Ticks;
         // Used as ED1 only if the library file is absent after extraction; otherwise
         // SetCreationTime replaces it.
         encryptedDate = nowTicks ^ xorMask;

         // This check has to come before extraction, which creates the library file and would make
         // every install look like a repeat.
         previousTrialInstall =  CheckForPreviousTrialInstall(fulldllpath, regkey);

         string strValue = "default";

         ReadZipFile(InstallFilename);
         if (File.Exists(fulldllpath))
         {
            SetCreationTime(fulldllpath);
         }

         // Any non-trial mode, including SourceCodeMode, is stored as DeveloperModeCode.
         if (licenseMode==TrialMode)
         {
            strValue = TrialModeCode.ToString();
         }
         else
         {
            strValue = DeveloperModeCode.ToString();
         }
         SetValue (regkey, "Mode", strValue);

         if (File.Exists(fulldllpath))
         {
            // Reads the version string from the DLL's version resource.
            strValue = FileVersionInfo.GetVersionInfo(fulldllpath).FileVersion.ToString();
            SetValue (regkey, "Version", strValue);
         }

         strValue = encryptedDate.ToString();
         SetValue (regkey, "ED1", strValue);


         // Formatted with the current culture, so the stored text depends on the machine's
         // regional settings.
         strValue = nowDate.ToString();
         SetValue (regkey, "Install Date", strValue);

         strValue = "Installed";
         SetValue (regkey, "Install Status", strValue);
         if (regkey != null)
         {
            regkey.Close();
         }
      } 

      private void QuitButton_Click(object sender, System.EventArgs e)
      {
         Application.Exit();
      }

      /// <summary>
      /// Reads a value under HKLM\SOFTWARE\HSL\SubKey and returns null when that subkey is absent.
      /// </summary>
      public static string GetTest(string SubKey, string Name)
      { 
         string s = null; 
         RegistryKey key;
         key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\HSL\\" + SubKey); 
         if (key != null) 
         { 
            s = key.GetValue(Name).ToString(); 
         } 
         return s;
      } 

      /// <summary>
      /// Catches every exception, including a null key, so failures show only when debugMode is on.
      /// </summary>
      public static void SetValue (RegistryKey key, string valueName, object valueValue) 
      { 
         try 
         { 
            key.SetValue(valueName, valueValue); 
            if (debugMode) 
               System.Console.WriteLine("Key value set OK");
         } 
         catch (Exception e) 
         { 
            if (debugMode) 
               System.Console.WriteLine("Error in setting key value: {0}", e.ToString());
         } 
      } 

      
      /// <summary>
      /// Returns "" both when the value is absent and when reading fails, for example with a null
      /// key, so callers test for "" rather than null.
      /// </summary>
      public static string GetValue (RegistryKey key, string valueName) 
      {
         string valueValue= ""; 
         string def = ""; 
         try 
         { 
            valueValue = key.GetValue(valueName, def).ToString(); 
            if (debugMode) 
               System.Console.WriteLine("Key value get OK");
         } 
         catch (Exception e) 
         { 
            if (debugMode) 
               System.Console.WriteLine("Error in setting key value: {0}", e.ToString());
         } 

         return valueValue;
      } 



      /// <summary>
      /// First makes sure HKLM\baseKey exists, opening it writable or creating it, and closes it.
      /// Then it creates or opens baseKey\subKey with write access. Any failure, such as missing
      /// administrator rights, returns null. GetKey("Software", regkeys[2]) opens
      /// HKLM\Software\IxneRel\QCRTGraph\WA.
      /// </summary>
      public static RegistryKey GetKey(string baseKey, string subKey) 
      { 
         RegistryKey rkResult; 

         try
         {
            rkResult = Registry.LocalMachine.OpenSubKey(baseKey, true); 
            if (rkResult == null) 
            { 
               rkResult = Registry.LocalMachine.CreateSubKey(baseKey); 
            } 
            else 
            {
               if (debugMode) 
                  System.Console.WriteLine("Base key resolved"); 
            }
            if (rkResult != null)
            {
               rkResult.Close();
            }
         }
         catch (Exception)
         {
            return null;
         }
         try 
         { 
            rkResult = Registry.LocalMachine.CreateSubKey(baseKey+"\\"+subKey); 
            if (rkResult == null) 
            { 
               throw new Exception ("Error creating SubKey"); 
            } 
            if (debugMode) 
               System.Console.WriteLine ("Subkey Done");
         } 
         catch (Exception) 
         { 
            return null;
         } 

         return rkResult; 
      } 

      /// <summary>
      /// Removes the QCChart2D examples, library, XML and docs for every product, and also the
      /// matching set for products 2 and 3. The registry key is kept and only its Install Status is
      /// set to "UnInstalled".
      /// </summary>
      private void button1_Click(object sender, System.EventArgs e)
      {
         SetRootDir();

         currentFile="Deleting files.";
         DisplayStatus(currentFile);
         if (Directory.Exists(InstallRootDir+@"IxneRel\DotNet\QCChart2D\Visual CSharp\examples wa"))
         {
            // Passing true deletes the directory recursively with all its contents.
            Directory.Delete(InstallRootDir+@"IxneRel\DotNet\QCChart2D\Visual CSharp\examples wa", true);
         }

         if (Directory.Exists(InstallRootDir+@"IxneRel\DotNet\QCChart2D\Visual Basic\examples wa"))
         {
            Directory.Delete(InstallRootDir+@"IxneRel\DotNet\QCChart2D\Visual Basic\examples wa", true);
         }

         if (Directory.Exists(InstallRootDir+@"IxneRel\DotNet\QCChart2D\Visual CSharp\QCChart2Dwa"))
         {
            Directory.Delete(InstallRootDir+@"IxneRel\DotNet\QCChart2D\Visual CSharp\QCChart2Dwa", true);
         }

         if (File.Exists(InstallRootDir+@"IxneRel\DotNet\lib\QCChart2Dwa.dll"))
         {
            File.Delete(InstallRootDir+@"IxneRel\DotNet\lib\QCChart2Dwa.dll");
         }

         if (File.Exists(InstallRootDir+@"IxneRel\DotNet\lib\QCChart2Dwa.xml"))
         {
            File.Delete(InstallRootDir+@"IxneRel\DotNet\lib\QCChart2Dwa.xml");
         }

         if (File.Exists(InstallRootDir+@"IxneRel\DotNet\docs\QCChart2DwaManual.pdf"))
         {
            File.Delete(InstallRootDir+@"IxneRel\DotNet\docs\QCChart2DwaManual.pdf");
         }

         if (File.Exists(InstallRootDir+@"IxneRel\DotNet\docs\QCChart2DwaCompiledHelpFile.chm"))
         {
            File.Delete(InstallRootDir+@"IxneRel\DotNet\docs\QCChart2DwaCompiledHelpFile.chm");
         }

         // Products 1 and 4 stop at the shared QCChart2D set above.
         if (productCode == QCRTGraphProduct)
         {

            if (Directory.Exists(InstallRootDir+@"IxneRel\DotNet\QCRTGraph\Visual CSharp\examples wa"))
            {
               Directory.Delete(InstallRootDir+@"IxneRel\DotNet\QCRTGraph\Visual CSharp\examples wa", true);
            }

            if (Directory.Exists(InstallRootDir+@"IxneRel\DotNet\QCRTGraph\Visual Basic\examples wa"))
            {
               Directory.Delete(InstallRootDir+@"IxneRel\DotNet\QCRTGraph\Visual Basic\examples wa", true);
            }

            if (Directory.Exists(InstallRootDir+@"IxneRel\DotNet\QCRTGraph\Visual CSharp\QCRTGraphwa"))
            {
               Directory.Delete(InstallRootDir+@"IxneRel\DotNet\QCRTGraph\Visual CSharp\QCRTGraphwa", true);
            }

            if (File.Exists(InstallRootDir+@"IxneRel\DotNet\lib\QCRTGraphwa.dll"))
            {
               File.Delete(InstallRootDir+@"IxneRel\DotNet\lib\QCRTGraphwa.dll");
            }

            if (File.Exists(InstallRootDir+@"IxneRel\DotNet\lib\QCRTGraphwa.xml"))
            {
               File.Delete(InstallRootDir+@"IxneRel\DotNet\lib\QCRTGraphwa.xml");
            }

            if (File.Exists(InstallRootDir+@"IxneRel\DotNet\docs\QCRTGraphwaManual.pdf"))
            {
               File.Delete(InstallRootDir+@"IxneRel\DotNet\docs\QCRTGraphwaManual.pdf");
            }

            if (File.Exists(InstallRootDir+@"IxneRel\DotNet\docs\QCRTGraphwaCompiledHelpFile.chm"))
            {
               File.Delete(InstallRootDir+@"IxneRel\DotNet\docs\QCRTGraphwaCompiledHelpFile.chm");
            }

         }

         if (productCode == QCSPCChartProduct)
         {

            if (Directory.Exists(InstallRootDir+@"IxneRel\DotNet\QCSPCChart\Visual CSharp\examples wa"))
            {
               Directory.Delete(InstallRootDir+@"IxneRel\DotNet\QCSPCChart\Visual CSharp\examples wa", true);
            }

            if (Directory.Exists(InstallRootDir+@"IxneRel\DotNet\QCSPCChart\Visual Basic\examples wa"))
            {
               Directory.Delete(InstallRootDir+@"IxneRel\DotNet\QCSPCChart\Visual Basic\examples wa", true);
            }

            if (Directory.Exists(InstallRootDir+@"IxneRel\DotNet\QCSPCChart\Visual CSharp\QCSPCChartwa"))
            {
               Directory.Delete(InstallRootDir+@"IxneRel\DotNet\QCSPCChart\Visual CSharp\QCSPCChartwa", true);
            }

            if (File.Exists(InstallRootDir+@"IxneRel\DotNet\lib\QCSPCChartwa.dll"))
            {
               File.Delete(InstallRootDir+@"IxneRel\DotNet\lib\QCSPCChartwa.dll");
            }

            if (File.Exists(InstallRootDir+@"IxneRel\DotNet\lib\QCSPCChartwa.xml"))
            {
               File.Delete(InstallRootDir+@"IxneRel\DotNet\lib\QCSPCChartwa.xml");
            }

            if (File.Exists(InstallRootDir+@"IxneRel\DotNet\docs\QCSPCChartwaManual.pdf"))
            {
               File.Delete(InstallRootDir+@"IxneRel\DotNet\docs\QCSPCChartwaManual.pdf");
            }

            if (File.Exists(InstallRootDir+@"IxneRel\DotNet\docs\QCSPCChartwaCompiledHelpFile.chm"))
            {
               File.Delete(InstallRootDir+@"IxneRel\DotNet\docs\QCSPCChartwaCompiledHelpFile.chm");
            }

         }

         // GetKey creates the key if it doesn't exist, so uninstalling without a prior install
         // still leaves a key holding the status.
         RegistryKey regkey = GetKey("Software", regkeys[productCode]);
         string install_status = "UnInstalled" ;

         SetValue (regkey, "Install Status", install_status);
         if (regkey != null)
         {
            regkey.Close();
         }

         currentFile="Done!";
         DisplayStatus(currentFile);

      }

      /// <summary>
      /// Attached to the Status label's Click event; it does nothing.
      /// </summary>
      private void label6_Click(object sender, System.EventArgs e)
      {

      }
   }
}
