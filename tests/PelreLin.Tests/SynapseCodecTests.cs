/*
 * These tests exercise SynapseCodec from end to end. It loads an XML metadata file of versions,
 * cables and bit-packed parameters, encodes an id-to-value map into a hex octet string for one
 * version, and decodes such a string back. Most tests use the V08 sample file as it is, while
 * others edit it with LINQ to XML and load the result through WriteMetaFile. FullBuffer and
 * FullValues are a matched pair, shared by the encode, decode and round-trip checks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PelreLin;
using Xunit;

namespace PelreLin.Tests
{
    public class SynapseCodecTests
    {
        /// <summary>
        /// This is a relative path, so the sample must sit in the test run's working directory.
        /// </summary>
        private const string SampleFile = "IFESynapseBufferMetadata_V08.xml";

        // Worked out by hand from the sample file for 101=5 102=10 103=3 201=200 202=17:
        // cable count, reserved, "USB" padded with 0x00, length 2+5, 0xA5 (5 | 10 << 4), 0x03,
        // "IFE2", length 2+5, 0xC8 (200), 0x44 (17 << 2), then 0x00 up to MaxBufferSize 20.
        private const string FullBuffer = "0x02 0x00 0x55 0x53 0x42 0x00 0x07 0xa5 0x03 0x49 0x46 0x45 0x32 0x07 0xc8 0x44 0x00 0x00 0x00 0x00";

        /// <summary>
        /// This is the encode input for FullBuffer, and decoding FullBuffer must give the same map
        /// back, so values are kept as the decimal text that decoding produces.
        /// </summary>
        private static readonly Dictionary<int, string> FullValues = new Dictionary<int, string>
        {
            { 101, "5" }, { 102, "10" }, { 103, "3" }, { 201, "200" }, { 202, "17" }
        };

        /// <summary>
        /// Each call makes a new temp file, so no two variant metadata files share a path.
        /// </summary>
        private static string WriteMetaFile(string xml)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, xml);
            return path;
        }

        [Fact]
        public void LoadsVersionsCablesAndParameters()
        {
            // Assert.Single fails unless the sample holds exactly one version, and returns that
            // version.
            SynapseVersion version = Assert.Single(new SynapseCodec(SampleFile).MetaObject.SynapseVersions);

            Assert.Equal("V08", version.Version);
            Assert.Equal(20, version.MaxBufferSize);
            Assert.Equal(new[] { "USB", "IFE2" }, version.SynapseCables.Select(c => c.Id));
            // Here byte index 1 counts from the first data octet after the cable's name and
            // length, which matches 0x44 = 17 << 2 following 0xC8 in FullBuffer.
            SynapseParameter brightness = version.SynapseCables[1].SynapseParameters[1];
            Assert.Equal(("Brightness", 202, 1, 2, 5), (brightness.Name, brightness.ID, brightness.StartByteIndex, brightness.StartBitOffset, brightness.LengthInBits));
        }

        [Fact]
        public void MissingElementsTakeNothingFromEarlierOnes()
        {
            XDocument doc = XDocument.Load(SampleFile);
            XElement ife2 = doc.Descendants("SynapseCable").Last();
            // Only SynapseParameters is kept on IFE2, so the cable's own name and size elements
            // are gone.
            ife2.Elements().Where(e => e.Name != "SynapseParameters").Remove();
            ife2.Descendants("StartByteIndex").First().Remove();
            // This adds a cable with no children and then a version with no cables, so defaults
            // are checked at both levels.
            ife2.AddAfterSelf(new XElement("SynapseCable", new XAttribute("ID", "EMPTY")));
            doc.Root.Add(new XElement("SynapseVersion", new XAttribute("version", "V09")));

            Collection<SynapseVersion> versions = new SynapseCodec(WriteMetaFile(doc.ToString())).MetaObject.SynapseVersions;

            SynapseCable[] cables = versions[0].SynapseCables.ToArray();
            // The empty name and zeros must be defaults, not values left over from the USB cable
            // parsed just before.
            Assert.Equal(("", 0, 0), (cables[1].CableName, cables[1].BufferSize, cables[1].SynapseParameters[0].StartByteIndex));
            Assert.Empty(cables[2].SynapseParameters);
            Assert.Equal((0, 0), (versions[1].MaxBufferSize, versions[1].SynapseCables.Count));
        }

        [Fact]
        public void EncodesValuesIntoBuffer()
        {
            Assert.Equal(FullBuffer, new SynapseCodec(SampleFile).GetSynapseBuffer(FullValues, "V08"));
        }

        [Fact]
        public void EncodingCountsHeaderOctetsAgainstMaxBufferSize()
        {
            // The sample values take 14 cable octets, so with the 2 header octets they need MaxBufferSize 16.
            string xml = File.ReadAllText(SampleFile);

            // Each octet takes four characters plus one separating space, so 16 octets take 16 * 4
            // + 15 = 79 characters. With a limit of 15, the 14 cable octets plus 2 header octets
            // no longer fit.
            Assert.Equal(FullBuffer.Substring(0, 79), new SynapseCodec(WriteMetaFile(xml.Replace(">20<", ">16<"))).GetSynapseBuffer(FullValues, "V08"));
            Assert.Throws<BufferEncodingFailedException>(() => new SynapseCodec(WriteMetaFile(xml.Replace(">20<", ">15<"))).GetSynapseBuffer(FullValues, "V08"));
        }

        [Fact]
        public void DecodesChosenParameters()
        {
            Dictionary<int, string> decoded = new SynapseCodec(SampleFile).GetCableConfiguration(new List<int> { 102, 202 }, FullBuffer, "V08");

            Assert.Equal(new Dictionary<int, string> { { 102, "10" }, { 202, "17" } }, decoded);
        }

        [Fact]
        public void DecodesEveryParameterOfTheCablesInBuffer()
        {
            Assert.Equal(FullValues, new SynapseCodec(SampleFile).GetCableConfiguration(FullBuffer, "V08"));
        }

        [Fact]
        public void RequestedParameterMissingFromBufferDecodesToZero()
        {
            SynapseCodec codec = new SynapseCodec(SampleFile);
            // Only a USB value is given, so the IFE2 cable should not appear in the buffer.
            string usbOnly = codec.GetSynapseBuffer(new Dictionary<int, string> { { 101, "7" } }, "V08");

            // Id 201 has no data in the buffer, and it still comes back as "0" instead of being
            // left out.
            Assert.Equal(new Dictionary<int, string> { { 101, "7" }, { 201, "0" } },
                codec.GetCableConfiguration(new List<int> { 101, 201 }, usbOnly, "V08"));
        }

        [Fact]
        public void RoundTripsMiddleVersionOfThreeVersionMetaFile()
        {
            XDocument doc = XDocument.Load(SampleFile);
            XElement v08 = doc.Root.Element("SynapseVersion");
            // The V08 element is cloned before and after itself, and the clones are renamed V07
            // and V09 below. All three have the same layout, so the test shows that lookup by name
            // works with versions on both sides.
            v08.AddBeforeSelf(new XElement(v08));
            v08.AddAfterSelf(new XElement(v08));
            doc.Root.Elements("SynapseVersion").First().SetAttributeValue("version", "V07");
            doc.Root.Elements("SynapseVersion").Last().SetAttributeValue("version", "V09");
            SynapseCodec codec = new SynapseCodec(WriteMetaFile(doc.ToString()));

            string buffer = codec.GetSynapseBuffer(FullValues, "V08");

            Assert.Equal(FullBuffer, buffer);
            Assert.Equal(FullValues, codec.GetCableConfiguration(buffer, "V08"));
            Assert.Equal(FullValues, codec.GetCableConfiguration(FullValues.Keys.ToList(), buffer, "V08"));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("<OtherRoot><SynapseVersion version=\"V08\" /></OtherRoot>")]
        [InlineData("<SynapseBufferMetaData></SynapseBufferMetaData>")]
        public void RejectsBadMetaFile(string xml)
        {
            // A null case points at a file that should not exist, which covers a missing file next
            // to a wrong root and a root with no versions.
            string path = xml == null ? Path.Combine(Path.GetTempPath(), "no-such-meta-file.xml") : WriteMetaFile(xml);

            Assert.Throws<SynapseBufferMetaDataLoadingFailedException>(() => new SynapseCodec(path));
        }

        [Theory]
        [InlineData(101, "", "V08")]
        [InlineData(101, "5a", "V08")]
        [InlineData(103, "8", "V08")]
        [InlineData(999, "1", "V08")]
        [InlineData(null, null, "V99")]
        public void RejectsBadValuesOnEncoding(int? id, string value, string version)
        {
            Dictionary<int, string> values = new Dictionary<int, string>();
            // The null id case leaves the map empty, so only the unknown version V99 can cause the
            // failure.
            if (id.HasValue)
            {
                values.Add(id.Value, value);
            }

            Assert.Throws<BufferEncodingFailedException>(() => new SynapseCodec(SampleFile).GetSynapseBuffer(values, version));
        }

        [Theory]
        [InlineData("0x02 0x00 0xZZ", "V08", 101, typeof(BufferDecodingFailedException))]
        [InlineData("0x02 0x00 0x55 0x53", "V08", 101, typeof(BufferDecodingFailedException))]
        [InlineData(FullBuffer, "V99", 101, typeof(BufferDecodingFailedException))]
        [InlineData(FullBuffer, "V08", 999, typeof(BufferDecodingFailedException))]
        [InlineData(FullBuffer, "", 101, typeof(UnsupportedVersionException))]
        public void RejectsBadBufferOnDecoding(string buffer, string version, int id, Type expected)
        {
            SynapseCodec codec = new SynapseCodec(SampleFile);

            // Assert.Throws with a Type requires that exact type, so an empty version must give
            // UnsupportedVersionException and not BufferDecodingFailedException.
            Assert.Throws(expected, () => codec.GetCableConfiguration(new List<int> { id }, buffer, version));
        }
    }
}
