/*
 * Checks JSON converters on entity types, partial dates, an INI configuration reader, string
 * normalising and the tri-state flags of an entity collection. Each test builds its input inline,
 * runs it through the library and asserts the parsed values. Where a converter also writes, the
 * test checks the exact serialised text too. Invalid input sits next to valid input to pin down
 * which cases become null or false and which throw.
 */
using System;
using System.IO;
using DalteRen.Configuration;
using DalteRen.DataService.Entities;
using DalteRen.Medic.Entities;
using DalteRen.Medic.Enums;
using DalteRen.Ti.Entities;
using Newtonsoft.Json;
using PelvaLor.Common;
using PelvaLor.Converter;
using ValbeRia.Data;
using ValbeRia.Entities;
using ValbeRia.Entities.Serialization;
using Xunit;

namespace Enterprise.Tests
{
    public class BaseTests
    {
        [Fact]
        public void EntityJsonReadsAndWritesDatesAndEnumDescriptions()
        {
            // The end uses a dotted day-first form; the test expects it to come back null rather
            // than fail the whole call.
            var period = JsonConvert.DeserializeObject<TiPeriod>("{\"start\":\"2024-03-01\",\"end\":\"01.03.2024\"}");
            Assert.Equal(new DateTime(2024, 3, 1), period.Start);
            Assert.Null(period.End);
            Assert.Equal("{\"start\":\"2024-03-01\",\"end\":null}", JsonConvert.SerializeObject(period));

            // The "lines" list fills Documents; an unrecognised type string gives a null Type for
            // that line only.
            var vigieA = JsonConvert.DeserializeObject<VigieA>("{\"lines\":[{\"type\":\"7c245836-d9d3-44c2-be63-bd90bd2cde4e\"},{\"type\":\"unknown\"}]}");
            Assert.Equal(VigieADocumentType.RoteHandBrief, vigieA.Documents[0].Type);
            Assert.Null(vigieA.Documents[1].Type);
        }

        /// <summary>
        /// Binds one converter per property by attribute, so all three run through plain
        /// JsonConvert calls without settings.
        /// </summary>
        private sealed class Values
        {
            [JsonConverter(typeof(Int32ToEnumSerializer<UpdateBranch>))]
            public UpdateBranch? Branch { get; set; }

            [JsonConverter(typeof(Int32ToBooleanSerializer))]
            public bool Flag { get; set; }

            [JsonConverter(typeof(StringToPartialDateSerializer))]
            public PartialDate Birthday { get; set; }
        }

        [Fact]
        public void Int32AndPartialDateSerializersMapValidValuesOnly()
        {
            // Worked case: 2 gives Development, "1" gives true, and day "00" marks an unknown day,
            // so the birthday is year 1980, month 5, no day.
            var values = JsonConvert.DeserializeObject<Values>("{\"Branch\":2,\"Flag\":\"1\",\"Birthday\":\"00.05.1980\"}");
            Assert.Equal(UpdateBranch.Development, values.Branch);
            Assert.True(values.Flag);
            Assert.Equal(1980, values.Birthday.Year);
            Assert.Equal(5, values.Birthday.Month);
            Assert.Null(values.Birthday.Day);
            // With no day there is no full DateTime, but the YMD text keeps the missing day as
            // "00".
            Assert.Null(values.Birthday.AsDate());
            Assert.Equal("19800500", values.Birthday.AsString(PartialDateFormat.YMD));
            Assert.Equal("{\"Branch\":2,\"Flag\":\"1\",\"Birthday\":\"00.05.1980\"}", JsonConvert.SerializeObject(values));

            // 42 matches no enum member, the flag is empty and month 13 does not exist; each is
            // expected to become null or false, not to throw.
            values = JsonConvert.DeserializeObject<Values>("{\"Branch\":42,\"Flag\":\"\",\"Birthday\":\"31.13.1980\"}");
            Assert.Null(values.Branch);
            Assert.False(values.Flag);
            Assert.Null(values.Birthday);
            Assert.Equal("{\"Branch\":null,\"Flag\":\"0\",\"Birthday\":null}", JsonConvert.SerializeObject(values));
            // Unlike the empty string, the digit "2" throws, so the flag converter is not lenient
            // for every value.
            Assert.ThrowsAny<Exception>(() => JsonConvert.DeserializeObject<Values>("{\"Flag\":\"2\"}"));
        }

        [Fact]
        public void EnumDescriptionConverterUsesDescriptions()
        {
            var converter = new EnumDescriptionConverter<UpdateBranch>();
            Assert.Equal("\"rc\"", JsonConvert.SerializeObject(UpdateBranch.ReleaseCandidate, converter));
            Assert.Equal(UpdateBranch.TestRelease, JsonConvert.DeserializeObject<UpdateBranch>("\"TESTRELEASE\"", converter));
            // Unknown text and an undefined number both throw instead of falling back to a
            // default.
            Assert.Throws<JsonSerializationException>(() => JsonConvert.DeserializeObject<UpdateBranch>("\"nightly\"", converter));
            Assert.Throws<JsonSerializationException>(() => JsonConvert.SerializeObject((UpdateBranch)99, converter));
        }

        [Fact]
        public void ConfigIniFileReadsDatabaseSection()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            // The comment line, capitalised names and spaces around "=" are all expected to be
            // handled.
            File.WriteAllText(path, "; update service\n[Database]\nServer = db.local\nusername=d4d\npassword=secret\ndatabase=data4doc\nport=5433\n");
            var config = new GalsavanConfigIniFile(path, true);
            Assert.Equal("db.local", config.ConnectionString.Host);
            Assert.Equal("d4d", config.ConnectionString.Username);
            Assert.Equal("secret", config.ConnectionString.Password);
            Assert.Equal("data4doc", config.ConnectionString.Database);
            Assert.Equal(5433, config.ConnectionString.Port);

            // Without a database section loading still works; only Host stays null.
            File.WriteAllText(path, "[other]\nserver=x\n");
            Assert.Null(new GalsavanConfigIniFile(path, true).ConnectionString.Host);
            File.Delete(path);
        }

        [Fact]
        public void WellformStringTrimsCutsAndNulls()
        {
            // Whitespace only gives null, or empty when allowNull is false; a limit of 3 cuts the
            // trimmed "abcdef" to "abc".
            Assert.Equal("abc", Entity.WellformString("  abc  "));
            Assert.Null(Entity.WellformString("   "));
            Assert.Equal(string.Empty, Entity.WellformString("   ", allowNull: false, null));
            Assert.Equal("abc", Entity.WellformString(" abcdef", true, 3));
        }

        [Fact]
        public void EntityCollectionStatesAreTriState()
        {
            var companies = new GalsavanCompanyCollection(new[] { new GalsavanCompany { Id = 1 }, new GalsavanCompany { Id = 2 } });
            // None checked gives false, some checked gives null and all checked gives true.
            Assert.True(companies.VisibleState);
            Assert.False(companies.CheckedState);
            companies[0].IsChecked = true;
            Assert.Null(companies.CheckedState);
            companies[1].IsChecked = true;
            Assert.True(companies.CheckedState);
            Assert.Same(companies[1], companies.FindById(2));
        }
    }
}
