/*
 * Tests the SaveInfo export. SaveInfoTypeProvider parses a type and CsharpCodeProvider writes it
 * as source. EnumCsharpCodeProvider writes enums, and SaveInfoExporter writes both to a folder
 * along with a project file. The Demo namespace holds the fixtures. ShapeSaveInfo has a default
 * value, a virtual member, a nested generic member using the enum, escaped strings and a property
 * with no attribute.
 */
using ApplicationSaveInfoExportToCode;
using ApplicationSaveInfoExportToCode.Lib;
using Sytazo.Storage;

namespace Demo
{
    /// <summary>
    /// The enum is byte-based with values 1 and 7, so the export must keep both the underlying type
    /// and the explicit numbers.
    /// </summary>
    public enum Kind : byte
    {
        A = 1,
        B = 7,
    }

    [SaveInfoContract("Shape", Description = "a shape")]
    public class ShapeSaveInfo : SaveInfo
    {
        [SaveInfoMember("W", Description = "width", DefaultValue = 1.5)]
        public double W { get; set; }

        [SaveInfoMember("On", Description = "on")]
        public virtual bool On { get; set; }

        [SaveInfoMember("Kinds")]
        public List<Dictionary<string, Kind>> Kinds { get; set; } = new();

        /// <summary>
        /// The name, description and default contain quotes, a backslash and CR LF, so the
        /// generated attribute has to escape them again as C# literals.
        /// </summary>
        [SaveInfoMember("Say \"hi\"", Description = "a\\b\r\nc", DefaultValue = "x\"y")]
        public string Quoted { get; set; } = "";

        /// <summary>
        /// This property has no SaveInfoMember attribute, so the generated class must leave it out.
        /// </summary>
        public string NotStored { get; set; } = "";
    }
}

namespace Tests.Storage
{
    /// <summary>
    /// The SaveInfo export tool (ApplicationSaveInfoExportToCode): a save-info type and its enums as C#.
    /// </summary>
    public class ExportToCodeTests
    {
        [Fact]
        public void ASaveInfoTypeBecomesItsContractClass()
        {
            var type = new SaveInfoTypeProvider(typeof(Demo.ShapeSaveInfo));
            Assert.True(type.TryParse());
            var code = new CsharpCodeProvider().Serialize(type);

            Assert.Contains("namespace Demo\r\n{", code);
            Assert.Contains("[SaveInfoContract(\"Shape\", Description = \"a shape\")]", code);
            Assert.Contains("public class ShapeSaveInfo : Sytazo.Storage.SaveInfo", code);
            // The expected default comes from interpolating 1.5, so it is formatted with the
            // current culture.
            Assert.Contains($"[SaveInfoMember(\"W\", IsRuntime = false, Description = \"width\" , DefaultValue = {1.5})]", code);
            Assert.Contains("public virtual System.Boolean On { get; set; }", code);
            // Generic types are written with full names and no space after the comma.
            Assert.Contains("public System.Collections.Generic.List<System.Collections.Generic.Dictionary<System.String,Demo.Kind>> Kinds { get; set; }", code);
            // In this verbatim string a doubled quote stands for one quote. The expected output
            // therefore holds \" escapes and the literal sequences \\ and \r\n.
            Assert.Contains(@"[SaveInfoMember(""Say \""hi\"""", IsRuntime = false, Description = ""a\\b\r\nc"" , DefaultValue = ""x\""y"")]", code);
            Assert.DoesNotContain("NotStored", code);
            Assert.Equal(new[] { typeof(Demo.Kind) }, type.EnumTypeList);

            // A type that isn't a SaveInfo doesn't parse.
            Assert.False(new SaveInfoTypeProvider(typeof(string)).TryParse());
        }

        [Fact]
        public void AnEnumKeepsItsUnderlyingTypeAndValues()
        {
            var code = new EnumCsharpCodeProvider().Serialize(typeof(Demo.Kind));

            Assert.StartsWith("namespace Demo\r\n{\r\npublic enum Kind : System.Byte\r\n", code);
            Assert.Contains("A = 1,", code);
            Assert.Contains("B = 7,", code);
        }

        [Fact]
        public void ExportToCodeWritesTheTypesAndItsProjectFile()
        {
            var root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "en-" + Guid.NewGuid().ToString("N")));
            try
            {
                var output = new DirectoryInfo(Path.Combine(root.FullName, "Contracts"));
                SaveInfoExporter.ExportToCode(root.CreateSubdirectory("bin"), output);

                // The project file takes the output folder's name, Contracts, and each type gets a
                // file named by its full type name.
                Assert.Contains("<TargetFrameworks>net45;netstandard2.0</TargetFrameworks>",
                    File.ReadAllText(Path.Combine(output.FullName, "Contracts.csproj")));
                Assert.True(File.Exists(Path.Combine(output.FullName, "Demo.ShapeSaveInfo.cs")));
                Assert.True(File.Exists(Path.Combine(output.FullName, "Demo.Kind.cs")));
            }
            finally
            {
                // Deletes the whole temp tree, including when an assertion fails.
                root.Delete(true);
            }
        }
    }
}
