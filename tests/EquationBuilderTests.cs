using System;
using System.IO;
using VelveFen.Equations;
using Xunit;

namespace VelveFen.Tests
{
    public class EquationBuilderTests
    {
        public EquationBuilderTests()
        {
            // EquationBuilder reads latextx.txt from the current directory, as the program's start sets it.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        }

        [Fact]
        public void DeriveLookupKeyUsesTheShippedTable()
        {
            Assert.Equal("aplusb", new EquationBuilder().DeriveLookupKey(@"\alpha + \beta"));
        }

        [Fact]
        public void DeriveLookupKeyRules()
        {
            EquationBuilder builder = new EquationBuilder();
            // \frac is unwrapped and its braces dropped
            Assert.Equal("afracb", builder.DeriveLookupKey(@"\frac{a}{b}"));
            // commas survive, other useless tokens go
            Assert.Equal("x,y", builder.DeriveLookupKey(@"{x}, \{y\}."));
            // the key is capped at 15 characters
            Assert.Equal("abcdefghijklmno", builder.DeriveLookupKey("abcdefghijklmnopqrstuvwxyz"));
        }

        [Fact]
        public void TableRowsApplyInReverseFileOrder()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "latextx.txt"), "ab,x\nb,y\n");
            Environment.CurrentDirectory = dir;
            // the last row ("b") is applied first, so the first row ("ab") no longer matches
            Assert.Equal("ay", new EquationBuilder().DeriveLookupKey("ab"));
        }

        [Fact]
        public void ExtractFilterReadsTheFirstLabelWord()
        {
            EquationBuilder builder = new EquationBuilder();
            Assert.Equal("energy", builder.ExtractFilter(@"'E=mc^2 \label{energy http://x}"));
            Assert.Equal("", builder.ExtractFilter(@"E=mc^2"));
            Assert.Equal("", builder.ExtractFilter(@"E=mc^2 \label{energy"));
        }
    }
}
