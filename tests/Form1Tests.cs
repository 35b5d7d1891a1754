/*
 * Exercises the installer form end to end through its on-screen controls. SetUp gives each test an
 * empty temporary folder as the current directory and clears the product's registry tree.
 * MakeArchive packs a fake three-product tree with Form1.ZipFiles2, and Install types the install
 * root and clicks Install. Assertions then check the files under root/IxneRel/DotNet, the status
 * label and the values stored under the product's registry key. TearDown disposes any form still
 * open and deletes the folder.
 */
namespace Setup.Tests
{
   using System;
   using System.Diagnostics;
   using System.IO;
   using System.Windows.Forms;
   using Microsoft.Win32;
   using NUnit.Framework;

   /// <summary>
   /// Drives Form1 as a user does: shown, controls found by name, buttons clicked,
   /// in a temporary working folder that holds the archive packed by Form1.ZipFiles2.
   /// </summary>
   [TestFixture]
   public class Form1Tests
   {
      /// <summary>
      /// Per-test scratch folder, also the current directory, so relative names such as
      /// SetupGuid.txt and the archive name resolve here.
      /// </summary>
      private string work;
      /// <summary>
      /// Install root typed into RootDirTextBox; the tests expect products to land under it.
      /// </summary>
      private string root;
      /// <summary>
      /// Folder the assertions inspect; it matches the packed tree's IxneRel/DotNet prefix.
      /// </summary>
      private string dotNet;
      private Form1 form;

      [SetUp]
      public void SetUp()
      {
         // A random folder name keeps leftovers from earlier runs from colliding with this one.
         work = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
         root = Path.Combine(work, "root");
         dotNet = Path.Combine(root, "IxneRel/DotNet");
         Directory.CreateDirectory(work);
         Environment.CurrentDirectory = work;
         // Passing false makes a missing key no error, so each test starts with nothing stored;
         // writing to LocalMachine needs elevated rights.
         Registry.LocalMachine.DeleteSubKeyTree(@"Software\IxneRel", false);
      }

      [TearDown]
      public void TearDown()
      {
         if (form != null && !form.IsDisposed)
         {
            form.Dispose();
         }
         form = null;
         // The working folder is left first because Windows will not delete a directory that is
         // the process's current directory.
         Environment.CurrentDirectory = Path.GetTempPath();
         Directory.Delete(work, true);
      }

      private Control Find(string name)
      {
         // Searches nested containers too; a missing name throws on the [0] index rather than
         // returning null.
         return form.Controls.Find(name, true)[0];
      }

      private void Click(string name)
      {
         ((IButtonControl)Find(name)).PerformClick();
      }

      private string Status()
      {
         return Find("CurrentUnzipFile").Text;
      }

      private string Stored(string name)
      {
         return Form1.GetValue(Registry.LocalMachine.OpenSubKey(@"Software\IxneRel\QCRTGraph\WA"), name);
      }

      private void Start()
      {
         form = new Form1();
         form.Show();
      }

      // Packs a tree of the three products, with a real assembly as the main DLL.
      private void MakeArchive()
      {
         // Packing the parent "pack" folder keeps the IxneRel/DotNet prefix inside the archive,
         // which is why unpacking under root yields paths under dotNet.
         string tree = Path.Combine(work, "pack/IxneRel/DotNet");
         foreach (string p in new string[] { "QCChart2D", "QCRTGraph", "QCSPCChart" })
         {
            // Each product gets a library XML, a manual, C# and VB examples and a source folder,
            // so the tests can check which kinds are kept or skipped.
            foreach (string f in new string[] { "lib/" + p + "wa.xml", "docs/" + p + "waManual.pdf",
               p + "/Visual CSharp/examples wa/Example.cs", p + "/Visual Basic/examples wa/Example.vb",
               p + "/Visual CSharp/" + p + "wa/Source.cs" })
            {
               Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(tree, f)));
               File.WriteAllText(Path.Combine(tree, f), f);
            }
         }
         // A _vti_cnf folder is packed so the full-install test can check it is left out.
         Directory.CreateDirectory(Path.Combine(tree, "docs/_vti_cnf"));
         File.WriteAllText(Path.Combine(tree, "docs/_vti_cnf/page.htm"), "page");
         // The NUnit assembly is copied in as the main DLL because it carries a real version
         // resource, which the Version registry check compares against.
         File.Copy(typeof(Assert).Assembly.Location, Path.Combine(tree, "lib/QCChart2Dwa.dll"));
         Form1.ZipFiles2(Path.Combine(work, "pack"), "QCWAArchiveR25.dat", 6);
      }

      private void Install()
      {
         MakeArchive();
         // Reuses a form a test has already started and configured, such as the partial-install
         // test's checkbox choices.
         if (form == null)
         {
            Start();
         }
         Find("RootDirTextBox").Text = root;
         Click("InstallButton");
      }

      private bool Installed(string file)
      {
         return File.Exists(Path.Combine(dotNet, file));
      }

      [Test]
      public void StartShowsProductAndTrialMode()
      {
         Start();
         Assert.AreEqual("QCRTGraph for Windows Apps Trial Version", Find("QCChartVersionLabel").Text);
      }

      [Test]
      public void PartialEnablesComponentsAndFullDisablesThem()
      {
         string[] boxes = { "LibrariesCheckBox", "DocsCheckBox", "CSExamplesCheckBox", "VBExamplesCheckBox" };
         Start();
         ((RadioButton)Find("PartialInstallRadioButton")).PerformClick();
         foreach (string box in boxes)
         {
            Assert.IsTrue(Find(box).Enabled, box);
         }
         ((RadioButton)Find("FullInstallRadioButton")).PerformClick();
         foreach (string box in boxes)
         {
            Assert.IsFalse(Find(box).Enabled, box);
         }
      }

      [Test]
      public void FullInstallUnpacksProductAndRecordsIt()
      {
         Install();
         string dll = Path.Combine(dotNet, "lib/QCChart2Dwa.dll");
         Assert.IsTrue(File.Exists(dll));
         Assert.IsTrue(Installed("lib/QCRTGraphwa.xml"));
         Assert.IsTrue(Installed("docs/QCRTGraphwaManual.pdf"));
         Assert.IsTrue(Installed("QCRTGraph/Visual CSharp/examples wa/Example.cs"));
         Assert.IsTrue(Installed("QCChart2D/Visual Basic/examples wa/Example.vb"));
         // Only QCChart2D and QCRTGraph content is expected. The QCSPCChart files, the per-product
         // source folders and _vti_cnf must not be unpacked.
         Assert.IsFalse(Installed("lib/QCSPCChartwa.xml"));
         Assert.IsFalse(Directory.Exists(Path.Combine(dotNet, "QCSPCChart")));
         Assert.IsFalse(Directory.Exists(Path.Combine(dotNet, "QCRTGraph/Visual CSharp/QCRTGraphwa")));
         Assert.IsFalse(Directory.Exists(Path.Combine(dotNet, "QCChart2D/Visual CSharp/QCChart2Dwa")));
         Assert.IsFalse(Directory.Exists(Path.Combine(dotNet, "docs/_vti_cnf")));
         Assert.AreEqual("Done!", Status());
         // The same Mode value is expected after an install with a licence file that holds no key.
         Assert.AreEqual("3", Stored("Mode"));
         Assert.AreEqual("Installed", Stored("Install Status"));
         Assert.AreEqual(FileVersionInfo.GetVersionInfo(dll).FileVersion, Stored("Version"));
         // The installed DLL is expected to be stamped with a fixed time of day on today's date,
         // not the time it was packed.
         Assert.AreEqual(DateTime.Today.Add(new TimeSpan(0, 1, 8, 30, 930)), File.GetLastWriteTime(dll));
      }

      [Test]
      public void PartialInstallsOnlyCheckedComponents()
      {
         Start();
         ((RadioButton)Find("PartialInstallRadioButton")).PerformClick();
         ((CheckBox)Find("LibrariesCheckBox")).Checked = true;
         Install();
         Assert.IsTrue(Installed("lib/QCChart2Dwa.dll"));
         Assert.IsTrue(Installed("lib/QCRTGraphwa.xml"));
         Assert.IsFalse(Installed("docs/QCRTGraphwaManual.pdf"));
         Assert.IsFalse(Installed("QCRTGraph/Visual CSharp/examples wa/Example.cs"));
         Assert.IsFalse(Installed("QCRTGraph/Visual Basic/examples wa/Example.vb"));
      }

      [Test]
      public void LicenceFileWithoutKeyStaysTrial()
      {
         File.WriteAllText("SetupGuid.txt", "not a key\n");
         Start();
         StringAssert.EndsWith(" Trial Version", Find("QCChartVersionLabel").Text);
         Install();
         Assert.AreEqual("3", Stored("Mode"));
      }

      [Test]
      public void TrialReinstallKeepsEarlierTime()
      {
         // Twelve days back at 03:00, so a preserved time cannot be mistaken for today's install
         // time.
         DateTime earlier = DateTime.Today.AddDays(-12).AddHours(3);
         string dll = Path.Combine(dotNet, "lib/QCChart2Dwa.dll");
         Directory.CreateDirectory(Path.GetDirectoryName(dll));
         // An empty placeholder stands for an earlier install; the test expects its timestamp to
         // survive the reinstall.
         File.WriteAllText(dll, "");
         File.SetLastWriteTime(dll, earlier);
         Install();
         Assert.AreEqual(earlier, File.GetLastWriteTime(dll));
      }

      [Test]
      public void UninstallRemovesProduct()
      {
         Install();
         // button1 is clicked after a full install, and every installed file and examples folder
         // is expected to be gone.
         Click("button1");
         Assert.IsFalse(Installed("lib/QCChart2Dwa.dll"));
         Assert.IsFalse(Installed("lib/QCRTGraphwa.xml"));
         Assert.IsFalse(Installed("docs/QCRTGraphwaManual.pdf"));
         Assert.IsFalse(Directory.Exists(Path.Combine(dotNet, "QCRTGraph/Visual CSharp/examples wa")));
         Assert.IsFalse(Directory.Exists(Path.Combine(dotNet, "QCChart2D/Visual Basic/examples wa")));
         Assert.AreEqual("UnInstalled", Stored("Install Status"));
         Assert.AreEqual("Done!", Status());
      }

      [Test]
      public void GetTestReadsStoredValue()
      {
         // A value is written under the key built from "SOFTWARE" and "HSL\Tests", and GetTest is
         // expected to find it given only "Tests".
         Form1.SetValue(Form1.GetKey("SOFTWARE", @"HSL\Tests"), "Name", "stored");
         Assert.AreEqual("stored", Form1.GetTest("Tests", "Name"));
      }

      [Test]
      public void ExitClosesForm()
      {
         Start();
         Click("QuitButton");
         // TearDown checks IsDisposed, so a form already closed here is not disposed twice.
         Assert.IsTrue(form.IsDisposed);
      }
   }
}
