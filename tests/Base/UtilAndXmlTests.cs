/*
 * Checks the toolkit's text and XML helpers with small inputs. Parse reads decimal and "0x" hex
 * text, and StringEnum maps enum members to the text of their StringValue attributes and back.
 * Path.RelativePathTo builds relative paths. The XML readers return parsed values or the given
 * default, and the Elements and Descendants readers differ in how deep they search.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using BELMEZA.SharpTools.Xml;
using Telvotec.Util;
using Xunit;

namespace Toolkit.Tests.Base
{
    public class UtilAndXmlTests
    {
        enum Access
        {
            /// <summary>
            /// StringValue gives each member its text, which StringEnum reads in both directions.
            /// </summary>
            [StringValue("Read only")] Read = 1,
            [StringValue("Write only")] Write = 2,
        }

        [Fact]
        public void ParseReadsDecimalAndHexAndRefusesBadText()
        {
            Assert.Equal(31u, Parse.ParseUInt32("0x1F"));
            Assert.Equal(31u, Parse.ParseUInt32("31"));
            // 0xFFFFFFFF read as a signed 32-bit value comes back as -1.
            Assert.Equal(-1, Parse.ParseInt32("0xFFFFFFFF"));
            Assert.True(Parse.TryParse("0x10", out long l) && l == 16);
            Assert.False(Parse.TryParse("0xZZ", out uint _));
            // Only a lowercase "0x" marks hex, so "0X1F" is refused with an exception.
            Assert.Throws<FormatException>(() => Parse.ParseUInt32("0X1F"));
        }

        [Fact]
        public void StringEnumMapsValuesToTheirStringsAndBack()
        {
            Assert.Equal("Write only", StringEnum.GetStringValue(Access.Write));
            Assert.Equal(Access.Read, StringEnum.Parse(typeof(Access), "read ONLY", true));
            // Without the ignore-case argument the match is case-sensitive, and a miss gives null
            // rather than an exception.
            Assert.Null(StringEnum.Parse(typeof(Access), "read ONLY"));
            Assert.Equal(new[] { "Read only", "Write only" }, StringEnum.GetStrings(typeof(Access)));
            // int isn't an enum, so it is refused.
            Assert.Throws<ArgumentException>(() => StringEnum.GetStrings(typeof(int)));
        }

        [Fact]
        public void RelativePathGoesUpToTheCommonFolder()
        {
            // /a/b and /a/c/d.txt share /a, so one ".." climbs out of b before c/d.txt is added.
            Assert.Equal("../c/d.txt", Telvotec.Util.Path.RelativePathTo("/a/b", "/a/c/d.txt"));
            // With no common root, the relative target comes back unchanged.
            Assert.Equal("x/y", Telvotec.Util.Path.RelativePathTo("/a", "x/y"));
        }

        [Fact]
        public void XmlReadersGiveValuesFallbacksAndCollections()
        {
            XElement doc = XElement.Parse(
                "<Target id='7' rate='bad' on='true'><Name>P1</Name><Pin>3</Pin><Group><Pin>x</Pin></Group><Pin>5</Pin>" +
                "<When>2020-01-02T03:04:05</When><Wait>00:01:30</Wait></Target>");

            Assert.Equal(7, AttributeParser.ToInt32(doc, "id", 0));
            // rate='bad' doesn't parse, so the default 9.5 comes back.
            Assert.Equal(9.5, AttributeParser.ToDouble(doc, "rate", 9.5));
            Assert.Equal(2u, AttributeParser.ToUInt32(doc, "missing", 2));
            Assert.True(AttributeParser.ToBoolean(doc, "on", false));

            Assert.Equal("P1", ElementsParser.ToString(doc, "Name", "none"));
            Assert.Equal("none", ElementsParser.ToString(doc, "Missing", "none"));
            // Elements sees only direct children, giving 3 and 5. Descendants also finds Group's
            // Pin 'x', which fails to parse and gives the default -1, in document order.
            Assert.Equal(new[] { 3, 5 }, ElementsParser.ToInt32Collection(doc, "Pin", -1).ToArray());
            Assert.Equal(new[] { 3, -1, 5 }, DescendantsParser.ToInt32Collection(doc, "Pin", -1).ToArray());
            Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), ElementsParser.ToDateTime(doc, "When", DateTime.MinValue));
            Assert.Equal(TimeSpan.FromSeconds(90), DescendantsParser.ToTimeSpan(doc, "Wait", TimeSpan.Zero));
            // A null name throws instead of falling back to the default.
            Assert.Throws<ArgumentNullException>(() => ElementsParser.ToInt32(doc, null, 0));
        }
    }
}
