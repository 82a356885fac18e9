/*
 * Runs the wrappers end to end against the native library under xUnit: the component version,
 * repository editing, save and load, tables, model files, field values and the three report
 * creators. Sample builds a three-snapshot repository of image, table and model snapshots that
 * share one field map. TempFile writes content into a new temporary file, and Html renders a
 * template through the HTML creator and returns the text. Many assertions join several results
 * into one string, so a single check pins all of them.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Ixrivex.SelvaVan.Report;
using Ixrivex.SelvaVan.UnstructGrid;
using Xunit;
using static Ixrivex.SelvaVan.Report.Snapshot.SnapshotType;

public class ReportTests
{
    static Str S(string text) => new Str(text);

    /// <summary>
    /// GetTempFileName creates an empty file, so the default content gives an existing empty file,
    /// which the model test needs in order to see empty files refused.
    /// </summary>
    static string TempFile(string content = "")
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, content);
        return path;
    }

    /// <summary>
    /// The first snapshot gets an image of 16 zero bytes and a description with an unknown key and
    /// a dangling brace. The table sets only two of its four cells, and the model snapshot loads
    /// its model from a 4-byte file.
    /// </summary>
    static Repository Sample()
    {
        var repo = new Repository();
        var fields = new StrStrMap();
        fields.setValue(S("PartCount"), S("2"));
        var table = new Table(2, 2) { ChartXAxisTitle = S("Step") };
        table.setValue(0, 0, S("Head"));
        table.setValue(1, 1, S("42.5"));
        foreach (var (type, name) in new[] { (OBJECT_IMAGE, "Picture"), (OBJECT_TABLE, "Numbers"), (OBJECT_VTFX, "Model") })
            repo.addSnapshot(new Snapshot(type) { Name = S(name), Title = S(name + " title"), FieldValues = fields });
        (repo.snapshot(0).Description, repo.snapshot(0).Image) = (S("{PartCount} parts {x} {"), new Image(2, 2, new byte[16]));
        repo.snapshot(1).Table = table;
        repo.snapshot(2).Image = new Image(1, 1, new byte[4]);
        repo.snapshot(2).setModelVTFxFromFile(S(TempFile("VTFx")));
        return repo;
    }

    /// <summary>
    /// setUp runs before generate, so options such as the 3D plugin and the reference repository
    /// apply to this one report.
    /// </summary>
    static string Html(Repository repo, string template, Action<ReportCreatorHtml> setUp = null)
    {
        string report = TempFile();
        var creator = new ReportCreatorHtml(repo, S(TempFile(template)));
        setUp?.Invoke(creator);
        Assert.True(creator.generate(S(report)));
        return File.ReadAllText(report);
    }

    [Fact]
    public void ComponentInitializesWithAnInstanceAndReportsItsVersion()
    {
        // Both answers are checked in one test: false for null, then true for a new Instance.
        Assert.False(ReportComponent.initialize(null));
        Assert.True(ReportComponent.initialize(new Instance()) && ReportComponent.isInitialized());
        uint v = ReportComponent.version();
        // For example v = 0x010203 must print as 1.2.3.
        Assert.Equal($"{v >> 16}.{(v >> 8) & 255}.{v & 255}", ReportComponent.versionString().ToString());
    }

    [Fact]
    public void RepositoryAddsGetsAndRemovesSnapshotsWithTheIndexShift()
    {
        var repo = Sample();
        repo.addSnapshot(null);
        // After the null add, index 3 is null and cannot be removed, while removing index 0
        // succeeds.
        Assert.True(repo.snapshot(3) == null && !repo.removeSnapshot(3) && repo.removeSnapshot(0));
        Snapshot kept = repo.snapshot(1);
        // After the shift the count is 2 and index 0 is Numbers; kept, read from index 1, is
        // Model.
        Assert.Equal("2 Numbers Model", $"{repo.SnapshotCount} {repo.snapshot(0).Name} {kept.Name}");
        repo.removeAllSnapshots();
        // After removeAll the held wrapper still reads its name.
        Assert.Equal("0 Model", $"{repo.SnapshotCount} {kept.Name}");
    }

    [Fact]
    public void SavedRepositoryLoadsBackAndBadFilesAreRefused()
    {
        var repo = Sample();
        (repo.snapshot(0).CloudViewerUrl, repo.snapshot(0).OriginalModelPath) = (S("https://viewer/1"), S("/models/é.vtfx"));
        // These properties are set before saving so that the round trip has to carry them too.
        repo.snapshot(1).Table.ChartYAxisTitle = S("Load");
        string file = TempFile();
        Assert.True(repo.saveRepository(S(file)));
        var loaded = new Repository();
        // The loaded repository holds one snapshot before loading and three after it, which shows
        // that a load replaces rather than appends.
        loaded.addSnapshot(new Snapshot(OBJECT_IMAGE));
        Assert.True(loaded.loadRepository(S(file)));
        Snapshot a = loaded.snapshot(0);
        // The type prints as its enum name, é survives the UTF-8 round trip, and the description
        // expands from the saved field map.
        Assert.Equal("3 Picture OBJECT_TABLE /models/é.vtfx 2 parts {x} {",
            $"{loaded.SnapshotCount} {a.Name} {loaded.snapshot(1).Type} {a.OriginalModelPath} {a.expandedDescription()}");
        // The report shows the other properties, every pixel, model byte and table cell.
        Assert.Equal(Html(repo, "{{generic}}", r => r.setUse3dPlugin(true)), Html(loaded, "{{generic}}", r => r.setUse3dPlugin(true)));
        // The range [..^3] keeps all but the last three bytes, leaving a truncated file.
        File.WriteAllBytes(file, File.ReadAllBytes(file)[..^3]);
        foreach (string bad in new[] { file, TempFile("not a repository"), file + ".missing" })
            Assert.False(loaded.loadRepository(S(bad)));
        Assert.False(repo.saveRepository(S("/no/such/folder/repo.bin")));
        // None of the failed loads changed the three snapshots already loaded.
        Assert.Equal(3u, loaded.SnapshotCount);
    }

    [Fact]
    public void TableValuesDeepCopyAndHoldBySnapshot()
    {
        var table = new Table(2, 3);
        // Row 2 is past the table's two rows, so setValue returns false here, while value throws
        // below.
        Assert.True(table.setValue(1, 2, S("v")) && !table.setValue(2, 0, S("past")));
        var copy = new Table(table);
        table.setValue(1, 2, S("changed"));
        // The expected text ends in a space because cell (0,0) was never set and reads as empty
        // text.
        Assert.Equal("2 3 v ", $"{copy.RowCount} {copy.ColumnCount} {copy.value(1, 2)} {copy.value(0, 0)}");
        Assert.Throws<ArgumentOutOfRangeException>(() => table.value(2, 0));
        Assert.Throws<ArgumentNullException>(() => new Table(null));
        var snapshot = new Snapshot(OBJECT_TABLE) { Table = copy };
        // The copy is disposed after being assigned, and the snapshot's table still reads "v".
        copy.Dispose();
        Assert.Equal("v", snapshot.Table.value(1, 2).ToString());
    }

    [Fact]
    public void ModelLoadsFromAFileAndMissingOrEmptyFilesAreRefused()
    {
        var snapshot = new Snapshot(OBJECT_VTFX);
        Assert.True(!snapshot.setModelVTFxFromFile(S("/no/such.vtfx")) && snapshot.ModelVTFx == null);
        Assert.True(snapshot.setModelVTFxFromFile(S(TempFile("model"))));
        // The empty file is refused, but the model loaded just before stays in place.
        Assert.True(!snapshot.setModelVTFxFromFile(S(TempFile())) && snapshot.ModelVTFx != null);
    }

    [Fact]
    public void FieldValuesComeFromTheModelsParts()
    {
        var model = new UnstructGridModel();
        model.addPart(S("Hull"), 120);
        model.addPart(S("Keel"), 30);
        StrStrMap values = FieldValuesGenerator.getFieldValuesFromModel(model);
        // Expects PartCount 2, ElementCount 120 + 30 = 150, and the part names joined in add
        // order.
        Assert.Equal("2 150 Hull, Keel", string.Join(" ", new[] { "PartCount", "ElementCount", "PartNames" }.Select(k => values.value(S(k)))));
        Assert.Null(values.value(S("Other")));
        Assert.Throws<ArgumentNullException>(() => FieldValuesGenerator.getFieldValuesFromModel(null));
    }

    [Fact]
    public void HtmlReportShowsSnapshotsAndResolvesPlaceholders()
    {
        var repo = Sample();
        string template = "<body>{{snapshot:Picture}}{{snapshot:Numbers}}{{snapshot:Model}}{{snapshot:None}}</body>", html = Html(repo, template);
        // Shows title, expanded description and the image inlined as a base64 PNG data URI.
        Assert.Contains("<h2>Picture title</h2><p>2 parts {x} {</p><img src=\"data:image/png;base64,iVBORw0KGgo", html);
        Assert.Contains("<table><caption>Step</caption><tr><th>Head</th><th></th></tr><tr><td></td><td>42.5</td></tr></table>", html);
        // A snapshot name with no match leaves its placeholder as written.
        Assert.Contains("{{snapshot:None}}</body>", html);
        Assert.DoesNotContain("application/x-vtfx", html);
        Assert.Contains("<h2>Model title</h2><p></p><object type=\"application/x-vtfx\" data=\"data:application/x-vtfx;base64,VlRGeA==\"><img",
            Html(repo, template, c => c.setUse3dPlugin(true)));
        Assert.False(new ReportCreatorHtml(repo, S("/no/such/template")).generate(S(TempFile())));
        Assert.Throws<ArgumentNullException>(() => new ReportCreatorHtml(null, S("t.html")));
        var reference = new Repository();
        reference.addSnapshot(new Snapshot(OBJECT_IMAGE) { Name = S("Picture"), Title = S("Earlier") });
        var indices = new UIntArr();
        indices.add(2);
        indices.add(0);
        html = Html(repo, "{{reference:Picture}}|{{generic}}", c => { c.setReferenceRepository(reference); c.setGenericSnapshotIndices(indices); });
        // The reference placeholder shows the reference repository's title, and the generic
        // section follows index order 2, then 0.
        Assert.Matches("(?s)^<section><h2>Earlier.*\\|<section><h2>Model title.*<section><h2>Picture title", html);
        Assert.DoesNotContain("Numbers", html);
    }

    [Fact]
    public void SummarizeListsPlaceholdersAndValidateNamesEachProblem()
    {
        string template = TempFile("{{snapshot:Picture}} {{x}} {{reference:Gone}} {{generic}}");
        var (summary, repo, indices) = (S(""), Sample(), new UIntArr());
        Assert.True(ReportCreatorHtml.summarize(S(template), summary));
        // {{x}} is not listed, and the other placeholders keep their template order.
        Assert.Equal("snapshot:Picture\nreference:Gone\ngeneric\n", summary.ToString());
        Assert.False(ReportCreatorHtml.summarize(S("/no/such/template"), summary));
        string Validate(string file, Action<ReportCreatorHtml> setUp = null)
        {
            var creator = new ReportCreatorHtml(repo, S(file));
            setUp?.Invoke(creator);
            // The summary Str is reused, so each result holds only the problems from this validate
            // call.
            return creator.validate(summary) + " " + summary;
        }
        indices.add(3);
        // Two problems appear together: there is no reference repository, and index 3 lies past
        // the three snapshots.
        Assert.Equal("False reference:Gone: no reference repository\ngeneric index 3 is past the repository's end\n",
            Validate(template, c => c.setGenericSnapshotIndices(indices)));
        Assert.Equal("False reference:Gone: no snapshot of that name\n", Validate(template, c => c.setReferenceRepository(repo)));
        // An empty result after True shows validate replacing the earlier summary text.
        Assert.Equal("True ", Validate(TempFile("{{snapshot:Model}}")));
        Assert.Equal("False template /no/such/template can't be read\n", Validate("/no/such/template"));
    }

    /// <summary>
    /// A missing entry makes GetEntry return null, so the call fails with an exception instead of
    /// returning text.
    /// </summary>
    static string Entry(ZipArchive zip, string name) => new StreamReader(zip.GetEntry(name).Open()).ReadToEnd();

    // Summarizes a sample template, then generates from it without and with the models embedded.
    static void Package(Func<Str, Str, bool> summarize, Func<Repository, Str, dynamic> create, string template, Func<ZipArchive, string> text)
    {
        var summary = S("");
        // The path climbs from the test binaries' folder to the templates folder.
        var path = S(Path.Combine(AppContext.BaseDirectory, "../../../../templates", template));
        Assert.True(summarize(path, summary));
        Assert.Equal("snapshot:Overview\nreference:Overview\ngeneric\n", summary.ToString());
        foreach (bool embed in new[] { false, true })
        {
            dynamic creator = create(Sample(), path);
            creator.setEmbedVTFx(embed);
            string report = TempFile();
            Assert.True(creator.generate(S(report)));
            using var zip = ZipFile.OpenRead(report);
            Assert.Contains("Extension=\"png\"", Entry(zip, "[Content_Types].xml"));
            Assert.Contains(zip.Entries, e => e.FullName.Contains("/media/"));
            // A .vtfx entry must appear exactly when embedding is on.
            Assert.Equal(embed, zip.Entries.Any(e => e.FullName.EndsWith(".vtfx")));
            foreach (string shown in new[] { "{{snapshot:Overview}}", "Picture title", "2 parts", "Model title", ">Step<", ">Head<", ">42.5<" })
                Assert.Contains(shown, text(zip));
            // The generic placeholder must be replaced in every package.
            Assert.DoesNotContain("{{generic}}", text(zip));
        }
    }

    [Fact]
    public void WordReportHoldsEachSnapshotAndTheModelOnlyWhenEmbedded()
    {
        Package(ReportCreatorWord.summarize, (r, t) => new ReportCreatorWord(r, t), "report.docx", zip => Entry(zip, "word/document.xml"));
    }

    [Fact]
    public void PowerPointReportMakesOneSlidePerGenericSnapshotInPlace()
    {
        // Index 0 of titles is empty because the first slide is not checked for a title. slide2
        // shows the first generic snapshot, and slideRep1 and slideRep2 show the next two.
        string[] slides = { "slide1", "slide2", "slideRep1", "slideRep2" }, titles = { "", "Picture", "Numbers", "Model" };
        Package(ReportCreatorPowerPoint.summarize, (r, t) => new ReportCreatorPowerPoint(r, t), "report.pptx", zip =>
        {
            // The presentation must list exactly four slide ids before the list closes.
            Assert.Matches("(<p:sldId [^>]*/>){4}</p:sldIdLst>", Entry(zip, "ppt/presentation.xml"));
            for (int i = 1; i < 4; i++)
                Assert.Contains(titles[i] + " title", Entry(zip, $"ppt/slides/{slides[i]}.xml"));
            // The text of all four slides is joined so the shared checks in Package cover every
            // slide.
            return string.Concat(slides.Select(s => Entry(zip, $"ppt/slides/{s}.xml")));
        });
    }
}
