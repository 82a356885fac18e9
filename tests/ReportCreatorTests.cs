using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Ixrivex.SelvaVan.Report;
using Xunit;

public class ReportCreatorTests
{
    static Str S(string text) => new Str(text);

    static string TempFile(string content)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, content);
        return path;
    }

    static Snapshot Add(Repository repo, Snapshot.SnapshotType type, string name)
    {
        var snapshot = new Snapshot(type) { Name = S(name), Title = S(name + " title") };
        repo.addSnapshot(snapshot);
        return snapshot;
    }

    /// <summary>An image, a table and a VTFx snapshot, named Picture, Numbers and Model.</summary>
    internal static Repository SampleRepository()
    {
        var repo = new Repository();
        var picture = Add(repo, Snapshot.SnapshotType.OBJECT_IMAGE, "Picture");
        picture.Image = new Image(2, 2, new byte[16]);
        var fields = new StrStrMap();
        fields.setValue(S("PartCount"), S("2"));
        picture.FieldValues = fields;
        picture.Description = S("{PartCount} parts");
        var table = new Table(2, 2) { ChartXAxisTitle = S("Step") };
        table.setValue(0, 0, S("Head"));
        table.setValue(1, 1, S("42.5"));
        Add(repo, Snapshot.SnapshotType.OBJECT_TABLE, "Numbers").Table = table;
        var model = Add(repo, Snapshot.SnapshotType.OBJECT_VTFX, "Model");
        model.Image = new Image(1, 1, new byte[] { 255, 0, 0, 255 });
        model.setModelVTFxFromFile(S(TempFile("VTFx")));
        return repo;
    }

    static string Html(Repository repo, string template, Action<ReportCreatorHtml> setUp = null)
    {
        string report = Path.GetTempFileName();
        var creator = new ReportCreatorHtml(repo, S(TempFile(template)));
        setUp?.Invoke(creator);
        Assert.True(creator.generate(S(report)));
        return File.ReadAllText(report);
    }

    [Fact]
    public void HtmlReportShowsEachSnapshotAndTheModelOnlyWithThePlugin()
    {
        var repo = SampleRepository();
        string template = "<body>{{snapshot:Picture}}{{snapshot:Numbers}}{{snapshot:Model}}{{snapshot:None}}</body>";
        string html = Html(repo, template);
        Assert.Contains("<h2>Picture title</h2><p>2 parts</p><img src=\"data:image/png;base64,iVBORw0KGgo", html);
        Assert.Contains("<table><caption>Step</caption><tr><th>Head</th><th></th></tr><tr><td></td><td>42.5</td></tr></table>", html);
        Assert.Contains("<h2>Model title</h2>", html);
        Assert.Contains("{{snapshot:None}}</body>", html);
        Assert.DoesNotContain("application/x-vtfx", html);
        html = Html(repo, template, c => c.setUse3dPlugin(true));
        Assert.Contains("<object type=\"application/x-vtfx\" data=\"data:application/x-vtfx;base64,VlRGeA==\"><img", html);
        Assert.False(new ReportCreatorHtml(repo, S("/no/such/template.html")).generate(S(Path.GetTempFileName())));
        Assert.Throws<ArgumentNullException>(() => new ReportCreatorHtml(null, S("t.html")));
    }

    [Fact]
    public void ReferenceAndGenericPlaceholdersResolve()
    {
        var repo = SampleRepository();
        var reference = new Repository();
        Add(reference, Snapshot.SnapshotType.OBJECT_IMAGE, "Picture").Title = S("Earlier picture");
        string template = "{{reference:Picture}}|{{generic}}";
        Assert.StartsWith("{{reference:Picture}}|<section><h2>Picture title", Html(repo, template));
        var indices = new UIntArr();
        indices.add(2);
        indices.add(0);
        string html = Html(repo, template, c => { c.setReferenceRepository(reference); c.setGenericSnapshotIndices(indices); });
        Assert.Matches("(?s)^<section><h2>Earlier picture.*\\|<section><h2>Model title.*<section><h2>Picture title", html);
        Assert.DoesNotContain("Numbers", html);
    }

    [Fact]
    public void SummarizeListsPlaceholdersAndValidateNamesEachProblem()
    {
        string template = TempFile("{{snapshot:Picture}} {{x}} {{reference:Gone}} {{generic}} {{snapshot:Gone}}");
        var summary = S("");
        Assert.True(ReportCreatorHtml.summarize(S(template), summary));
        Assert.Equal("snapshot:Picture\nreference:Gone\ngeneric\nsnapshot:Gone\n", summary.ToString());
        Assert.False(ReportCreatorHtml.summarize(S("/no/such/template.html"), summary));

        var repo = SampleRepository();
        var creator = new ReportCreatorHtml(repo, S(template));
        var indices = new UIntArr();
        indices.add(3);
        creator.setGenericSnapshotIndices(indices);
        Assert.False(creator.validate(summary));
        Assert.Equal("reference:Gone: no reference repository\nsnapshot:Gone: no snapshot of that name\n" +
            "generic index 3 is past the repository's end\n", summary.ToString());
        creator.setReferenceRepository(repo);
        creator.setGenericSnapshotIndices(null);
        Assert.False(creator.validate(summary));
        Assert.Equal("reference:Gone: no snapshot of that name\nsnapshot:Gone: no snapshot of that name\n", summary.ToString());
        Assert.True(new ReportCreatorHtml(repo, S(TempFile("{{snapshot:Model}} {{generic}}"))).validate(summary));
        Assert.Equal("", summary.ToString());
        Assert.False(new ReportCreatorHtml(repo, S("/no/such/template.html")).validate(summary));
        Assert.Equal("template /no/such/template.html can't be read\n", summary.ToString());
    }

    static string Template(string name) => Path.Combine(AppContext.BaseDirectory, "../../../../templates", name);

    static string Entry(ZipArchive zip, string name) => new StreamReader(zip.GetEntry(name).Open()).ReadToEnd();

    static bool HasPart(ZipArchive zip, string prefix, string extension) =>
        zip.Entries.Any(e => e.FullName.StartsWith(prefix) && e.FullName.EndsWith(extension));

    [Fact]
    public void WordReportHoldsEachSnapshotAndTheModelOnlyWhenEmbedded()
    {
        var summary = S("");
        Assert.True(ReportCreatorWord.summarize(S(Template("report.docx")), summary));
        Assert.Equal("snapshot:Overview\nreference:Overview\ngeneric\n", summary.ToString());
        foreach (bool embed in new[] { false, true })
        {
            var creator = new ReportCreatorWord(SampleRepository(), S(Template("report.docx")));
            creator.setEmbedVTFx(embed);
            string report = Path.GetTempFileName();
            Assert.True(creator.generate(S(report)));
            using var zip = ZipFile.OpenRead(report);
            string document = Entry(zip, "word/document.xml");
            foreach (string text in new[] { "Picture title", "2 parts", ">Step<", ">Head<", ">42.5<", "Model title", "{{snapshot:Overview}}" })
                Assert.Contains(text, document);
            Assert.DoesNotContain("{{generic}}", document);
            Assert.True(HasPart(zip, "word/media/", ".png"));
            Assert.Contains("Extension=\"png\"", Entry(zip, "[Content_Types].xml"));
            Assert.Equal(embed, HasPart(zip, "word/embeddings/", ".vtfx"));
        }
    }
}
