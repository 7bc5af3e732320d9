/*
 * Tests four low-level pieces: a sorter that groups values under a key pair and returns the
 * distinct ones, extraction of one named entry from a zip, the error report's archive, and a scale
 * that labels nearby numbers alike. Each file-based test writes into its own folder from
 * NewFolder, which the other test classes also call.
 */
using System;
using System.IO;
using System.Linq;
using ColumnMapping;
using Dialogs;
using ICSharpCode.SharpZipLib.Zip;
using App.Grid;
using Xunit;

// The tests share static settings (DataCache.DefaultFolder, StoragePaths) and answer message boxes
// through Application.OpenForms, so the classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App.Tests
{
    public class FoundationTests
    {
        /// <summary>
        /// The GUID in "N" format is 32 hex digits with no hyphens, so every call gives an empty
        /// folder under temp/apptests that no other test touches; nothing here deletes it
        /// afterwards.
        /// </summary>
        internal static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "apptests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void ExternalSorterMergesRunsAndFindsDistinctValuesPerPair()
        {
            var sorter = new ExternalSorter(3, NewFolder());
            sorter.Add(2, 5, 30);
            sorter.Add(1, 1, 10);
            sorter.Add(2, 5, 20);
            sorter.Add(2, 5, 30);
            sorter.Add(1, 1, 11);
            // A negative subgroup, as a string's hash often is, stays in its own group.
            sorter.Add(1, -7, 40);
            sorter.Add(2, -7, 50);
            // The triple (2, 5, 30) is added twice and 30 arrives before 20, yet Find gives { 20,
            // 30 }: values come back once each, in ascending order.
            Assert.Equal(new[] { 20, 30 }, sorter.Find(2, 5).ToArray());
            Assert.Equal(new[] { 10, 11 }, sorter.Find(1, 1).ToArray());
            Assert.Equal(new[] { 40 }, sorter.Find(1, -7).ToArray());
            // A pair that was never added gives an empty sequence, not an exception.
            Assert.Empty(sorter.Find(9, 9));
            Assert.True(sorter.IsSorted());
        }

        [Fact]
        public void ZipExtractorExtractsOneEntryAndSkipsOthers()
        {
            string folder = NewFolder();
            string zipPath = Path.Combine(folder, "a.zip");
            using (var zip = ZipFile.Create(zipPath))
            {
                zip.BeginUpdate();
                File.WriteAllText(Path.Combine(folder, "one.txt"), "first");
                File.WriteAllText(Path.Combine(folder, "two.txt"), "second");
                zip.Add(Path.Combine(folder, "one.txt"), "one.txt");
                zip.Add(Path.Combine(folder, "two.txt"), "two.txt");
                zip.CommitUpdate();
            }
            string target = Path.Combine(folder, "out");
            string extracted;
            // The entry name matches regardless of case ("TWO.txt" finds "two.txt"), and only that
            // entry is written to the target folder.
            Assert.True(ZipExtractor.ExtractFile(zipPath, "TWO.txt", target, null, out extracted));
            Assert.Equal("second", File.ReadAllText(extracted));
            Assert.False(File.Exists(Path.Combine(target, "one.txt")));

            // An entry the archive lacks still returns true, with the out path set to "", so
            // callers must test the path rather than the result.
            Assert.True(ZipExtractor.ExtractFile(zipPath, "none.txt", target, null, out extracted));
            Assert.Equal("", extracted);
            Assert.Throws<FileNotFoundException>(() => ZipExtractor.ExtractFile(Path.Combine(folder, "missing.zip"), "x", target, null, out extracted));
        }

        [Fact]
        public void ErrorReportZipsTheLogItWrites()
        {
            // The report needs its storage folders, so they are created before ReportException
            // runs.
            Analysis.StoragePaths.CreateAllDirectories();
            ErrorReportForm.ReportException(new InvalidOperationException("reported"));
            using (var zip = new ZipFile(ErrorReportForm.ArchivePath()))
            {
                Assert.Contains(zip.Cast<ZipEntry>(), entry => entry.Name.StartsWith(UiText.aRR()));
            }
        }

        [Fact]
        public void GeometricScaleGivesCloseNumbersASharedLabel()
        {
            var scale = new GeometricScale();
            // 100 and 101 share their first label while 1000 does not, and each call gives three
            // labels.
            var a = scale.GetNeighbourLabels(100.0);
            var b = scale.GetNeighbourLabels(101.0);
            var far = scale.GetNeighbourLabels(1000.0);
            Assert.Equal(3, a.Count);
            Assert.Contains(a[0], b);
            Assert.DoesNotContain(a[0], far);
            // Numbers 256 steps of the scale apart share no label.
            Assert.Empty(a.Intersect(scale.GetNeighbourLabels(100.0 * Math.Pow(1.05, 256))));
            // The sign counts: -100 gets a different first label from 100.
            Assert.NotEqual(scale.GetNeighbourLabels(-100.0)[0], a[0]);
        }
    }
}
