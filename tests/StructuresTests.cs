using VelveFen.Structures;
using Xunit;

namespace VelveFen.Tests
{
    public class StructuresTests
    {
        [Fact]
        public void WNDataAddKeepsItsColumnsAligned()
        {
            WNData data = new WNData(1, "bank", 0);
            data.Add(1, 7, "noun", "river side", false, "geo", "t1", 3, 11L);
            data.Add(1, 8, "verb", "deposit money", true, "fin", "t2", 4, 12L);
            int[] counts = { data.ids.Count, data.parts.Count, data.meanings.Count, data.glossary_flags.Count,
                data.domains.Count, data.tags.Count, data.domainids.Count, data.synsetids.Count };
            // Add appends one entry to each of the eight parallel lists, so index 1 is the second
            // call in every column.
            Assert.All(counts, c => Assert.Equal(2, c));
            Assert.Equal(8, data.ids[1]);
            Assert.Equal("deposit money", data.meanings[1]);
            Assert.Equal(12L, data.synsetids[1]);
        }

        [Fact]
        public void TemplateSizedForItsLanguagesTakesTheirOverrides()
        {
            i18nTemplate template = new i18nTemplate(1, 1, "greeting", "", "", 2);
            template.langOverrides[1] = new langOverride { toLangID = 2, @override = "salut" };
            // The last constructor argument sizes langOverrides: 2 gives slots 0 and 1.
            Assert.Equal(2, template.langOverrides.Length);
        }
    }
}
