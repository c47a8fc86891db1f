/*
 * Release batches through ExportRun and Program.Release, then check the files the connector leaves
 * in the index and image folders; with no activation code saved, the tests expect demonstration
 * mode, with its stamp and its size limits. Each test writes document folders of white 200 by 100
 * pages, changes the settings it needs, releases, and compares sorted file names and index lines.
 * Left at its default, a release writes one index for the whole batch; with ArdPerBatch false it
 * writes one per document. One test drives OnDemandConnector directly to count the process's open
 * file handles, which works only on Linux.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

using CB_IBMOnDemandKxp.OnDemand;
using ExportHost;
using Xunit;

namespace CB_IBMOnDemandKxp_3.Tests
{
    public class ReleaseTests
    {
        [Fact]
        public void PerBatchWritesOneIndexInItsCodePageWithEachDocumentAndItsStampedImage()
        {
            using (ExportRun run = new ExportRun())
            {
                run.AddDocument("doc1", 2, "Name=Müller", "Account=17");
                run.AddDocument("doc2", 1, "Account=18", "Name=Smith");
                run.Settings.ServerImportPath = "/srv/import";
                // Counted before the release, so that the equal count afterwards shows the
                // connector removed the temp folder it made.
                int tempFolderCount = ExportRun.TempFolderCount;

                run.Release();

                string[] indexFiles = ExportRun.FileNames(run.Settings.IndexFilePath);
                Assert.Equal(2, indexFiles.Length);
                string name = indexFiles[0];
                // C.B, the application group and application from the settings, fourteen digits,
                // an alphanumeric part and ARD; the index file adds .ind, which makes it sort
                // second.
                Assert.Matches(@"^C\.B\.GRP\.APP\.\d{14}\.[A-Za-z0-9]*\.ARD$", name);
                Assert.Equal(name + ".ind", indexFiles[1]);
                // There is one image per document, not per page, numbered from 00001: doc1's two
                // pages go into .00001.tif.
                Assert.Equal(new[] { name + ".00001.tif", name + ".00002.tif" }, ExportRun.FileNames(run.Settings.ImageFilePath));
                Assert.Equal(0, new FileInfo(Path.Combine(run.Settings.IndexFilePath, name)).Length);
                Assert.Equal(tempFolderCount, ExportRun.TempFolderCount);

                // Read as bytes, so that no byte order mark can choose another encoding.
                string text = Encoding.GetEncoding(850).GetString(File.ReadAllBytes(Path.Combine(run.Settings.IndexFilePath, name + ".ind")));
                string[] lines = text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                // The first three lines are left unchecked. doc2's fields.txt lists Account before
                // Name, yet its group fields come out Customer then AcctNo, so the mapping decides
                // the order. GROUP_FILENAME is /srv/import, a slash and the image name, and Müller
                // coming back intact checks that the ü was written in code page 850.
                Assert.Equal(
                    new[]
                    {
                        "CODEPAGE:850",
                        "COMMENT:", "COMMENT: Document #1", "COMMENT:",
                        "GROUP_FIELD_NAME:Customer", "GROUP_FIELD_VALUE:Müller",
                        "GROUP_FIELD_NAME:AcctNo", "GROUP_FIELD_VALUE:17",
                        "GROUP_OFFSET:0", "GROUP_LENGTH:0",
                        "GROUP_FILENAME:/srv/import/" + name + ".00001.tif",
                        "COMMENT:", "COMMENT: Document #2", "COMMENT:",
                        "GROUP_FIELD_NAME:Customer", "GROUP_FIELD_VALUE:Smith",
                        "GROUP_FIELD_NAME:AcctNo", "GROUP_FIELD_VALUE:18",
                        "GROUP_OFFSET:0", "GROUP_LENGTH:0",
                        "GROUP_FILENAME:/srv/import/" + name + ".00002.tif",
                    },
                    new ArraySegment<string>(lines, 3, lines.Length - 3));

                // doc1's two 200 by 100 pages, drawn one below the other by the host's TIFF
                // converter, give 200 by 200.
                using (Bitmap image = new Bitmap(Path.Combine(run.Settings.ImageFilePath, name + ".00001.tif")))
                {
                    Assert.Equal(new Size(200, 200), image.Size);
                    // The pages are plain white, so a strongly red pixel can only be something the
                    // connector drew.
                    Assert.True(HasRedPixel(image), "The demonstration stamp is missing.");
                }
            }
        }

        [Fact]
        public void PerDocumentWritesAnIndexMarkerAndImageForEachDocument()
        {
            using (ExportRun run = new ExportRun())
            {
                run.AddDocument("doc1", 1, "Name=Ann");
                run.AddDocument("doc2", 1, "Name=Bob");
                run.Settings.ArdPerBatch = false;

                run.Release();

                // Per document, each document gets a marker, its .ind and an image named after the
                // marker plus .tif, with no page number.
                string[] indexFiles = ExportRun.FileNames(run.Settings.IndexFilePath);
                Assert.Equal(4, indexFiles.Length);
                string[] images = ExportRun.FileNames(run.Settings.ImageFilePath);
                Assert.Equal(new[] { indexFiles[0] + ".tif", indexFiles[2] + ".tif" }, images);
                // Sorted by ordinal, the names alternate marker then .ind, and the test expects
                // doc1's files to sort before doc2's.
                Assert.Equal(new[] { indexFiles[0], indexFiles[0] + ".ind", indexFiles[2], indexFiles[2] + ".ind" }, indexFiles);
                Assert.Contains("GROUP_FIELD_VALUE:Ann", File.ReadAllLines(Path.Combine(run.Settings.IndexFilePath, indexFiles[1])));
                // The test expects the default server import path to put nothing in front of the
                // image name.
                Assert.Contains("GROUP_FILENAME:" + images[1], File.ReadAllLines(Path.Combine(run.Settings.IndexFilePath, indexFiles[3])));
            }
        }

        [Fact]
        public void FailedReleaseLeavesNothingOfThatRun()
        {
            using (ExportRun run = new ExportRun())
            {
                run.AddDocument("doc1", 1, "Name=Ann");
                // No pages are drawn; the hand-written p000.png is not an image, so the release
                // fails on doc2.
                string broken = run.AddDocument("doc2", 0, "Name=Bob");
                // A leading dot in the extension must not keep the moved image from being deleted.
                run.Settings.FileExtension = ".tif";
                File.WriteAllText(Path.Combine(broken, "p000.png"), "not an image");
                int tempFolderCount = ExportRun.TempFolderCount;

                // In the default per-batch mode the failure takes doc1's image and index with it,
                // and the temp folder too.
                Assert.ThrowsAny<Exception>(() => run.Release());

                Assert.Empty(ExportRun.FileNames(run.Settings.IndexFilePath));
                Assert.Empty(ExportRun.FileNames(run.Settings.ImageFilePath));
                Assert.Equal(tempFolderCount, ExportRun.TempFolderCount);
            }
        }

        [Fact]
        public void PerDocumentFailureKeepsTheDocumentsAlreadyDone()
        {
            using (ExportRun run = new ExportRun())
            {
                run.AddDocument("doc1", 1, "Name=Ann");
                string broken = run.AddDocument("doc2", 0, "Name=Bob");
                File.WriteAllText(Path.Combine(broken, "p000.png"), "not an image");
                run.Settings.ArdPerBatch = false;
                // A leading dot in the extension is not doubled in the image name.
                run.Settings.FileExtension = ".tif";

                // Per document, doc1's marker, index and image stay, while nothing of doc2 is
                // left.
                Assert.ThrowsAny<Exception>(() => run.Release());

                string[] indexFiles = ExportRun.FileNames(run.Settings.IndexFilePath);
                Assert.Equal(new[] { indexFiles[0], indexFiles[0] + ".ind" }, indexFiles);
                Assert.Equal(new[] { indexFiles[0] + ".tif" }, ExportRun.FileNames(run.Settings.ImageFilePath));
            }
        }

        [Fact]
        public void PerDocumentIndexFileIsClosedWhenItsDocumentFails()
        {
            using (ExportRun run = new ExportRun())
            {
                run.AddDocument("doc1", 1, "Name=Ann");
                OnDemandConnector connector = new OnDemandConnector();
                // Opened directly with the settings' folders, group, application and code page
                // 850, so that one document can be exported without the host.
                connector.Open(false, run.Settings.ImageFilePath, "tif", run.Settings.IndexFilePath, "", "GRP", "APP", 850, false);
                // Counted after Open, so the check below sees only the handles that ExportDocument
                // and Close leave.
                int openFileCount = OpenFileCount;

                // The image to move is missing, so the export fails once the index file is open.
                Assert.ThrowsAny<IOException>(() => connector.ExportDocument(new FolderBatch(run.BatchFolder).Documents[0], Path.Combine(run.Root, "missing.tif"), new Dictionary<string, string>()));
                connector.Close(false);

                // Equal counts show that no handle from the failed export stays open, and the
                // empty folder shows that its index file was removed.
                Assert.Equal(openFileCount, OpenFileCount);
                Assert.Empty(ExportRun.FileNames(run.Settings.IndexFilePath));
            }
        }

        [Fact]
        public void DeleteImportedRemovesTheFilesOfAnImportMarkedDone()
        {
            using (ExportRun run = new ExportRun())
            {
                run.AddDocument("doc1", 1, "Name=Ann");
                run.Settings.DeleteImported = true;
                // An old import named in the same pattern, group and application; its .ind.prc
                // file is what marks it done here.
                string oldImport = "C.B.GRP.APP.20260101000000.PC.ARD";
                Directory.CreateDirectory(run.Settings.IndexFilePath);
                Directory.CreateDirectory(run.Settings.ImageFilePath);
                foreach (string fileName in new[] { oldImport, oldImport + ".ind", oldImport + ".ind.prc" })
                {
                    File.WriteAllText(Path.Combine(run.Settings.IndexFilePath, fileName), "");
                }
                File.WriteAllText(Path.Combine(run.Settings.ImageFilePath, oldImport + ".00001.tif"), "");

                run.Release();

                string[] indexFiles = ExportRun.FileNames(run.Settings.IndexFilePath);
                Assert.DoesNotContain(oldImport, indexFiles);
                Assert.DoesNotContain(oldImport + ".ind", indexFiles);
                // Single checks that only one image is left, and DoesNotContain that its name is
                // not the old import's, so it is this release's image.
                Assert.DoesNotContain(oldImport, Assert.Single(ExportRun.FileNames(run.Settings.ImageFilePath)));
            }
        }

        /// <summary>
        /// 11 documents of 1 page make 11 images, which breaks only the 10-document limit; 1
        /// document of 101 pages stays within the document limit but goes over 100 images.
        /// </summary>
        [Theory]
        [InlineData(11, 1)]
        [InlineData(1, 101)]
        public void DemonstrationModeRefusesLargeBatchesBeforeAnythingIsWritten(int documentCount, int pageCount)
        {
            using (ExportRun run = new ExportRun())
            {
                for (int i = 0; i < documentCount; i++)
                {
                    run.AddDocument("doc" + i.ToString("D2"), pageCount, "Name=Ann");
                }

                Exception error = Assert.ThrowsAny<Exception>(() => run.Release());

                Assert.StartsWith("You are currently running in demonstration mode, only batches containing up to 10 documents or a total of 100 images", error.Message);
                // Empty output folders show that the limit is checked before the first file is
                // written.
                Assert.Empty(ExportRun.FileNames(run.Settings.IndexFilePath));
                Assert.Empty(ExportRun.FileNames(run.Settings.ImageFilePath));
            }
        }

        /// <summary>
        /// Read through the C# escapes, the third case is \\srv\in\: a path ending in a slash or a
        /// backslash is used as it is, and an empty one adds nothing, while the first test shows
        /// /srv/import gaining a slash.
        /// </summary>
        [Theory]
        [InlineData("", "")]
        [InlineData("/srv/in/", "/srv/in/")]
        [InlineData("\\\\srv\\in\\", "\\\\srv\\in\\")]
        public void ServerImportPathIsJoinedWithASlashUnlessItEndsInOne(string serverImportPath, string prefix)
        {
            using (ExportRun run = new ExportRun())
            {
                run.AddDocument("doc1", 1, "Name=Ann");
                run.Settings.ServerImportPath = serverImportPath;

                run.Release();

                string name = ExportRun.FileNames(run.Settings.IndexFilePath)[0];
                Assert.Contains("GROUP_FILENAME:" + prefix + name + ".00001.tif", File.ReadAllLines(Path.Combine(run.Settings.IndexFilePath, name + ".ind")));
            }
        }

        /// <summary>
        /// The files this process holds open, as Linux lists them.
        /// </summary>
        private static int OpenFileCount
        {
            // Each open descriptor is one entry here; only the difference between two counts is
            // used.
            get { return Directory.GetFiles("/proc/self/fd").Length; }
        }

        /// <summary>
        /// Scans row by row with GetPixel and stops at the first match: white, 255,255,255, fails
        /// the green test, while pure red, 255,0,0, passes.
        /// </summary>
        private static bool HasRedPixel(Bitmap image)
        {
            for (int y = 0; y < image.Height; y++)
            {
                for (int x = 0; x < image.Width; x++)
                {
                    Color color = image.GetPixel(x, y);
                    if (color.R > 200 && color.G < 80 && color.B < 80)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
