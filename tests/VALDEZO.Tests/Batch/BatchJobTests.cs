using System;
using System.IO;
using System.Reflection;
using VALDEZO.Batch;
using VALDEZO.Batch.Enums;
using Xunit;

namespace VALDEZO.Tests.Batch
{
    /// <summary>
    /// The batch job of 009 (program 1): Program reads each job file (VALDEZOConfig.xml) into a
    /// Model, Factory chooses the batch core by the source file's extension, and the core loads,
    /// calculates and saves. Factory.GetBatchCore also opens the BatchWindow, so compiling it
    /// loads PresentationFramework, and starting a core reaches ApplicationServices, whose shared
    /// registry first reads ProgramProperties (WindowsBase): those links are followed through the
    /// code, and the cores are built here as Factory builds them.
    /// </summary>
    public class BatchJobTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "VALDEZO.Tests.Batch." + Guid.NewGuid().ToString("N"));

        public BatchJobTests()
        {
            Directory.CreateDirectory(m_folder);
        }

        public void Dispose()
        {
            Directory.Delete(m_folder, true);
        }

        private string Write(string name, string content)
        {
            string path = Path.Combine(m_folder, name);
            File.WriteAllText(path, content);
            return path;
        }

        private static string Config(string source, string target, string options)
        {
            return "<root><Files><SourceFile File='" + source + "'/><TargetFile File='" + target + "'/></Files>" + options + "</root>";
        }

        [Fact]
        public void JobFile_ReadsSourceTargetSeparatorAndInputCopy()
        {
            // The shipped sample job.
            string sample = Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "..", "009_VALDEZOBatch", "Samples", "VALDEZOConfig.xml");
            var model = new Model(sample);
            Assert.Equal("Positions.csv", model.SourceFile);
            Assert.Equal("Results.csv", model.TargetFile);
            Assert.Equal(",", model.DecimalSeparator);
            Assert.Equal(ESaveInputAsType.None, model.SaveInputAsType);

            model = new Model(Write("csv.xml", Config("in.valdezo", "out.valdezo", "<Options><SaveInputAsType value='csv'/></Options>")));
            Assert.Equal("in.valdezo", model.SourceFile);
            Assert.Equal(ESaveInputAsType.csv, model.SaveInputAsType);
            // Without a DecimalSeparator node the separator stays the point.
            Assert.Equal(".", model.DecimalSeparator);
        }

        [Fact]
        public void JobFile_RefusesMissingTargetAndUnknownInputCopyType()
        {
            string noTarget = Write("notarget.xml", "<root><Files><SourceFile File='in.csv'/></Files></root>");
            var ex = Assert.Throws<Exception>(() => new Model(noTarget));
            Assert.StartsWith("Error Load([" + noTarget + "])", ex.Message);

            // The type is matched case-sensitively.
            Assert.Throws<Exception>(() => new Model(Write("case.xml", Config("in.csv", "out.csv", "<Options><SaveInputAsType value='CSV'/></Options>"))));
        }

        [Fact]
        public void BatchCore_WritesItsResultsUnderItsOwnExtension()
        {
            // The cores as Factory creates them for a .csv and a .valdezo source.
            var csv = new CSVFileBatchCore(new Model(Write("a.xml", Config("in.csv", "out.txt", ""))));
            Assert.Equal("out.csv", TargetFile(csv));
            csv = new CSVFileBatchCore(new Model(Write("b.xml", Config("in.csv", "out.CSV", ""))));
            Assert.Equal("out.CSV", TargetFile(csv));

            var project = new VALDEZOFileBatchCore(new Model(Write("c.xml", Config("in.valdezo", "results.csv", ""))));
            Assert.Equal("results.valdezo", TargetFile(project));
        }

        private static string TargetFile(object batchCore)
        {
            return (string)batchCore.GetType().BaseType.GetField("targetFile", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(batchCore);
        }
    }
}
