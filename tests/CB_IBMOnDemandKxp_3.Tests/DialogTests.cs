/*
 * Drive the connector's dialogs and its release question through ModalAnswers, which answers each
 * modal form as it opens; each test lists one step per expected form, in order. The setup test
 * runs Program.Setup on an ExportRun's saved settings, then reads the settings file back to check
 * what the dialog stored. The last test saves connector settings with an activation code and
 * checks that answering No stops the release before any file is written.
 */
using System;
using System.IO;
using System.Windows.Forms;

using CB.Common;
using CB_IBMOnDemandKxp_3._3;
using CB_IBMOnDemandKxp_3._3.Dialogs;
using ExportHost;
using Xunit;

namespace CB_IBMOnDemandKxp_3.Tests
{
    public class DialogTests
    {
        [Fact]
        public void SetupRefusesAnUnpickedFileTypeAndAnEmptyApplicationThenSavesWhatWasEntered()
        {
            using (ExportRun run = new ExportRun())
            {
                run.AddDocument("doc1", 1, "Name=Ann", "Account=17");
                // A saved file type that the host doesn't offer leaves none picked.
                run.Settings.FileType = Guid.NewGuid();
                run.Settings.Application = string.Empty;
                run.SaveSettings();
                // Id is a fixed value that never reads the release data, so null is enough to
                // learn the TIFF type's id.
                Guid tiff = new TiffConverter(null).Id;

                // The steps expect the dialog, the file type message, the dialog again, the
                // application message and the dialog a third time, so the file type is checked
                // before the application and the dialog stays open after each message. No step
                // answers the TIFF converter's black-and-white question, so a pass also means
                // Setup did not show it.
                ModalAnswers.Run(
                    () => Program.Setup(new ExportConnector(), run.SettingsFile, new FolderBatch(run.BatchFolder)),
                    form =>
                    {
                        SetupDialog dialog = (SetupDialog)form;
                        dialog.ImageFilePath = run.Settings.ImageFilePath;
                        dialog.IndexFilePath = run.Settings.IndexFilePath;
                        dialog.ApplicationGroup = "GRP";
                        dialog.CodePage = 850;
                        dialog.ArdPerBatch = false;
                        dialog.DeleteImported = true;
                        dialog.IndexFieldMapping = run.Settings.IndexFieldMapping;
                        return dialog.AcceptButton;
                    },
                    messageBox =>
                    {
                        Assert.Equal("The image file type is not defined.", ModalAnswers.MessageText(messageBox));
                        return messageBox.AcceptButton;
                    },
                    form =>
                    {
                        ((SetupDialog)form).FileType = tiff;
                        return form.AcceptButton;
                    },
                    messageBox =>
                    {
                        Assert.Equal("The application is not defined.", ModalAnswers.MessageText(messageBox));
                        return messageBox.AcceptButton;
                    },
                    form =>
                    {
                        ((SetupDialog)form).Application = "APP";
                        return form.AcceptButton;
                    });

                ExporterSettings saved;
                using (Stream input = File.OpenRead(run.SettingsFile))
                {
                    // Read with the same connector id that ExportRun serializes with, so the test
                    // sees exactly what Setup wrote.
                    saved = ExporterSettings.Deserialize(ExportConnector.StringId, input);
                }
                Assert.Equal(run.Settings.ImageFilePath, saved.ImageFilePath);
                Assert.Equal(run.Settings.IndexFilePath, saved.IndexFilePath);
                Assert.Equal("GRP", saved.ApplicationGroup);
                Assert.Equal("APP", saved.Application);
                Assert.Equal(tiff, saved.FileType);
                Assert.Equal(850, saved.CodePage);
                Assert.False(saved.ArdPerBatch);
                Assert.True(saved.DeleteImported);
                // Each row pairs the name written to the index with the batch field label its
                // value comes from.
                Assert.Equal(new[] { new[] { "Customer", "Name" }, new[] { "AcctNo", "Account" } }, saved.IndexFieldMapping);
            }
        }

        [Fact]
        public void MappingRowKeepsItsOwnNameButNotAnotherRowsInOtherCase()
        {
            string[] fields = { "Name", "Account" };
            string[][] mapping = { new[] { "Customer", "Name" }, new[] { "AcctNo", "Account" } };
            // With the third argument 0, accepting unchanged values gives OK, so a row's own name,
            // Customer, is not reported as taken.
            IndexFieldMappingDialog keep = new IndexFieldMappingDialog(fields, mapping, 0);
            DialogResult kept = DialogResult.None;

            ModalAnswers.Run(() => kept = keep.ShowDialog(), form => form.AcceptButton);

            Assert.Equal(DialogResult.OK, kept);

            // With the third argument 1, CUSTOMER is refused as clashing with Customer on the
            // other row, so names are compared without regard to case.
            IndexFieldMappingDialog rename = new IndexFieldMappingDialog(fields, mapping, 1);
            ModalAnswers.Run(
                () => rename.ShowDialog(),
                form =>
                {
                    form.Controls.Find("txtDestination", true)[0].Text = "CUSTOMER";
                    return form.AcceptButton;
                },
                messageBox =>
                {
                    Assert.Equal("The field name CUSTOMER is already assigned.", ModalAnswers.MessageText(messageBox));
                    return messageBox.AcceptButton;
                },
                form =>
                {
                    // After the message the same dialog is still open; Cancel closes it so that
                    // ShowDialog returns.
                    Assert.Same(rename, form);
                    return form.CancelButton;
                });
        }

        [Fact]
        public void SavedActivationCodeMakesTheReleaseAskAndNoCancelsIt()
        {
            using (ExportRun run = new ExportRun())
            {
                run.AddDocument("doc1", 1, "Name=Ann");
                // Saved under the serial number that Program.Release hands the connector as its
                // licence data.
                ExportConnectorSettings.CreateInstance(ExportConnector.StringId, HostApplication.Instance.SerialNumber, 1);
                ExportConnectorSettings.Instance.ActivationCode = "ABCD-1234";
                ExportConnectorSettings.Instance.Save();
                Exception error = null;

                // Record.Exception keeps the cancellation as a value, so the call inside
                // ModalAnswers returns normally; if the release did not throw, error stays null
                // and the Message check fails with a NullReferenceException.
                ModalAnswers.Run(
                    () => error = Record.Exception(() => run.Release()),
                    messageBox =>
                    {
                        Assert.Contains("a stamp may be applied", ModalAnswers.MessageText(messageBox));
                        // The Yes/No box's cancel button is its No.
                        return messageBox.CancelButton;
                    });

                Assert.Equal("Export cancelled by user.", error.Message);
                // Both output folders being empty shows that the question comes before any file is
                // written.
                Assert.Empty(ExportRun.FileNames(run.Settings.IndexFilePath));
                Assert.Empty(ExportRun.FileNames(run.Settings.ImageFilePath));
            }
        }
    }
}
