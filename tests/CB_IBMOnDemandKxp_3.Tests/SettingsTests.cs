/*
 * Tests that exporter settings survive a round trip through the connector. A settings object is
 * serialized, loaded with DeserializeSettings, written back with SerializeSettings, and then
 * parsed again. One test checks that every field comes back unchanged. The other checks that a
 * rejected or cut-off input yields the defaults rather than partial data.
 */
using System;
using System.IO;
using System.Text;

using CB_IBMOnDemandKxp_3._3;
using Xunit;

namespace CB_IBMOnDemandKxp_3.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// What the host keeps: the bytes the connector serializes after deserializing the input.
        /// </summary>
        private static ExporterSettings ThroughConnector(byte[] input)
        {
            ExportConnector connector = new ExportConnector();
            // The connector has to load the input before serializing, so the bytes it writes
            // reflect the input rather than its initial state.
            connector.DeserializeSettings(new MemoryStream(input));
            MemoryStream output = new MemoryStream();
            connector.SerializeSettings(output);
            // Wrapping output.ToArray() in a new stream means reading starts at position zero,
            // which the written stream's position would not give.
            return ExporterSettings.Deserialize(ExportConnector.StringId, new MemoryStream(output.ToArray()));
        }

        private static byte[] Serialized(ExporterSettings settings)
        {
            MemoryStream stream = new MemoryStream();
            settings.Serialize(ExportConnector.StringId, stream);
            return stream.ToArray();
        }

        [Fact]
        public void SavedSettingsComeBackWhole()
        {
            // Reading an empty stream yields a defaults object that the test then overwrites field
            // by field.
            ExporterSettings saved = ExporterSettings.Deserialize(ExportConnector.StringId, new MemoryStream());
            saved.ImageFilePath = "/data/images";
            saved.IndexFilePath = "/data/index";
            saved.FileType = new Guid("{0F3A8B6C-1D2E-4F50-9A6B-7C8D9E0F1A2B}");
            saved.ArdPerBatch = false;
            saved.FileExtension = "pdf";
            saved.ServerImportPath = "/srv/in";
            saved.ApplicationGroup = "GRP";
            saved.Application = "APP";
            saved.CodePage = 850;
            saved.IndexFieldMapping = new string[][] { new string[] { "Customer", "Name" }, new string[] { "AcctNo", "Account" } };
            saved.DeleteImported = true;

            ExporterSettings loaded = ThroughConnector(Serialized(saved));

            // Comparing the serialized bytes covers every field, including those not asserted one
            // by one below.
            Assert.Equal(Serialized(saved), Serialized(loaded));
            Assert.Equal(saved.IndexFieldMapping, loaded.IndexFieldMapping);
            Assert.True(loaded.DeleteImported);
        }

        /// <summary>
        /// The first input carries a leading value the reader does not accept. The second starts
        /// like valid data but ends partway through a field.
        /// </summary>
        [Theory]
        [InlineData(new byte[] { 1, 0, 0, 0 })]
        [InlineData(new byte[] { 0, 0, 0, 0, 4, (byte)'/', (byte)'d' })]
        public void UnknownVersionOrShortStreamGivesTheDefaults(byte[] input)
        {
            ExporterSettings loaded = ThroughConnector(input);

            Assert.Equal(string.Empty, loaded.ImageFilePath);
            Assert.Equal(new Guid("{2B1F36CB-D295-45c4-85CB-11D743DFDBE4}"), loaded.FileType);
            Assert.True(loaded.ArdPerBatch);
            Assert.Equal("out", loaded.FileExtension);
            // The expected code page comes from Encoding.Default, so it follows the platform
            // running the tests.
            Assert.Equal(Encoding.Default.CodePage, loaded.CodePage);
            Assert.Empty(loaded.IndexFieldMapping);
            Assert.False(loaded.DeleteImported);
        }
    }
}
