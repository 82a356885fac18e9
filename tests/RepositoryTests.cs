using System;
using System.IO;
using System.Linq;
using Ixrivex.SelvaVan.Report;
using Ixrivex.SelvaVan.UnstructGrid;
using Xunit;

public class RepositoryTests
{
    static Str S(string text) => new Str(text);

    static string TempFile(string content = null)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, content ?? "");
        return path;
    }

    static Snapshot Named(string name) => new Snapshot(Snapshot.SnapshotType.OBJECT_IMAGE) { Name = S(name) };

    [Fact]
    public void ComponentInitializesWithAnInstanceAndReportsItsVersion()
    {
        Assert.False(ReportComponent.initialize(null));
        Assert.True(ReportComponent.initialize(new Instance()));
        Assert.True(ReportComponent.isInitialized());
        uint v = ReportComponent.version();
        Assert.Equal($"{v >> 16}.{(v >> 8) & 255}.{v & 255}", ReportComponent.versionString().ToString());
    }

    [Fact]
    public void RepositoryAddsGetsAndRemovesSnapshotsWithTheIndexShift()
    {
        var repo = new Repository();
        foreach (var name in new[] { "a", "b", "c" })
            using (var s = Named(name)) repo.addSnapshot(s);
        repo.addSnapshot(null);
        Assert.Equal(3u, repo.SnapshotCount);
        Assert.Null(repo.snapshot(3));
        Assert.False(repo.removeSnapshot(3));
        Assert.True(repo.removeSnapshot(0));
        Assert.Equal("b", repo.snapshot(0).Name.ToString());
        Assert.Equal("c", repo.snapshot(1).Name.ToString());
        Snapshot kept = repo.snapshot(1);
        repo.removeAllSnapshots();
        Assert.Equal(0u, repo.SnapshotCount);
        Assert.Equal("c", kept.Name.ToString());
    }

    [Fact]
    public void SavedRepositoryLoadsIntoANewOneWithEveryProperty()
    {
        string model = TempFile("VTFx model bytes"), file = Path.GetTempFileName();
        var repo = new Repository();
        var image = new Snapshot(Snapshot.SnapshotType.OBJECT_IMAGE)
        {
            Name = S("img"), Title = S("Title é"), Description = S("Desc"), CloudViewerUrl = S("https://viewer/1"),
            OriginalModelPath = S("/models/a.vtfx"), Image = new Image(2, 1, new byte[8]),
        };
        var fields = new StrStrMap();
        fields.setValue(S("Key"), S("Value"));
        image.FieldValues = fields;
        var table = new Table(2, 2) { ChartXAxisTitle = S("x"), ChartYAxisTitle = S("y") };
        table.setValue(1, 1, S("cell"));
        var tableSnapshot = new Snapshot(Snapshot.SnapshotType.OBJECT_TABLE) { Table = table };
        var vtfx = new Snapshot(Snapshot.SnapshotType.OBJECT_VTFX);
        Assert.True(vtfx.setModelVTFxFromFile(S(model)));
        repo.addSnapshot(image);
        repo.addSnapshot(tableSnapshot);
        repo.addSnapshot(vtfx);
        Assert.True(repo.saveRepository(S(file)));

        var loaded = new Repository();
        loaded.addSnapshot(Named("replaced"));
        Assert.True(loaded.loadRepository(S(file)));
        Assert.Equal(3u, loaded.SnapshotCount);
        Snapshot a = loaded.snapshot(0), b = loaded.snapshot(1), c = loaded.snapshot(2);
        Assert.Equal(Snapshot.SnapshotType.OBJECT_IMAGE, a.Type);
        Assert.Equal(new[] { "img", "Title é", "Desc", "https://viewer/1", "/models/a.vtfx", "Value" },
            new[] { a.Name, a.Title, a.Description, a.CloudViewerUrl, a.OriginalModelPath, a.FieldValues.value(S("Key")) }
                .Select(s => s.ToString()));
        Assert.NotNull(a.Image);
        Assert.Null(a.ModelVTFx);
        Assert.Null(a.Table);
        Assert.Equal(Snapshot.SnapshotType.OBJECT_TABLE, b.Type);
        Assert.Equal("cell", b.Table.value(1, 1).ToString());
        Assert.Equal("x", b.Table.ChartXAxisTitle.ToString());
        Assert.Equal("y", b.Table.ChartYAxisTitle.ToString());
        Assert.Equal(Snapshot.SnapshotType.OBJECT_VTFX, c.Type);
        Assert.NotNull(c.ModelVTFx);
        Assert.Null(c.Image);
    }

    [Fact]
    public void LoadRefusesMissingForeignAndTruncatedFilesAndKeepsTheRepository()
    {
        string file = Path.GetTempFileName();
        var repo = new Repository();
        using (var s = new Snapshot(Snapshot.SnapshotType.OBJECT_TABLE) { Name = S("kept"), Table = new Table(3, 3) })
            repo.addSnapshot(s);
        Assert.True(repo.saveRepository(S(file)));
        byte[] saved = File.ReadAllBytes(file);
        File.WriteAllBytes(file, saved[..^3]);
        Assert.False(repo.loadRepository(S(file)));
        Assert.False(repo.loadRepository(S(TempFile("not a repository"))));
        Assert.False(repo.loadRepository(S(file + ".missing")));
        Assert.False(repo.saveRepository(S("/no/such/folder/repo.bin")));
        Assert.Equal(1u, repo.SnapshotCount);
        Assert.Equal("kept", repo.snapshot(0).Name.ToString());
    }

    [Fact]
    public void TableValuesAndDeepCopy()
    {
        var table = new Table(2, 3);
        Assert.Equal((2u, 3u), (table.RowCount, table.ColumnCount));
        Assert.True(table.setValue(1, 2, S("v")));
        Assert.False(table.setValue(2, 0, S("past")));
        Assert.Equal("", table.value(0, 0).ToString());
        var copy = new Table(table);
        table.setValue(1, 2, S("changed"));
        Assert.Equal("v", copy.value(1, 2).ToString());
        Assert.Throws<ArgumentOutOfRangeException>(() => table.value(0, 3));
        Assert.Throws<ArgumentOutOfRangeException>(() => table.value(2, 0));
        Assert.Throws<ArgumentNullException>(() => new Table((Table)null));
    }

    [Fact]
    public void SnapshotKeepsTablesAndCopiesImagesAndFieldValues()
    {
        var snapshot = new Snapshot(Snapshot.SnapshotType.OBJECT_TABLE);
        using (var table = new Table(1, 1)) { table.setValue(0, 0, S("held")); snapshot.Table = table; }
        Assert.Equal("held", snapshot.Table.value(0, 0).ToString());
        snapshot.Table = null;
        Assert.Null(snapshot.Table);
        snapshot.Image = new Image(1, 1, new byte[4]);
        snapshot.Image = null;
        Assert.Null(snapshot.Image);
        StrStrMap fields = snapshot.FieldValues;
        fields.setValue(S("k"), S("v"));
        Assert.Null(snapshot.FieldValues.value(S("k")));
        snapshot.Name = null;
        Assert.Equal("", snapshot.Name.ToString());
    }

    [Fact]
    public void ExpandedDescriptionReplacesKnownKeysOnly()
    {
        var snapshot = Named("s");
        var fields = new StrStrMap();
        fields.setValue(S("PartCount"), S("2"));
        snapshot.FieldValues = fields;
        snapshot.Description = S("{PartCount} parts, {Unknown} and { stay");
        Assert.Equal("2 parts, {Unknown} and { stay", snapshot.expandedDescription().ToString());
    }

    [Fact]
    public void ModelLoadsFromAFileAndMissingOrEmptyFilesAreRefused()
    {
        var snapshot = new Snapshot(Snapshot.SnapshotType.OBJECT_VTFX);
        Assert.False(snapshot.setModelVTFxFromFile(S(TempFile())));
        Assert.False(snapshot.setModelVTFxFromFile(S("/no/such/model.vtfx")));
        Assert.Null(snapshot.ModelVTFx);
        Assert.True(snapshot.setModelVTFxFromFile(S(TempFile("model"))));
        Assert.False(snapshot.setModelVTFxFromFile(S(TempFile())));
        Assert.NotNull(snapshot.ModelVTFx);
    }

    [Fact]
    public void FieldValuesComeFromTheModelsParts()
    {
        var model = new UnstructGridModel();
        model.addPart(S("Hull"), 120);
        model.addPart(S("Keel"), 30);
        StrStrMap values = FieldValuesGenerator.getFieldValuesFromModel(model);
        Assert.Equal("2", values.value(S("PartCount")).ToString());
        Assert.Equal("150", values.value(S("ElementCount")).ToString());
        Assert.Equal("Hull, Keel", values.value(S("PartNames")).ToString());
        Assert.Null(values.value(S("Other")));
        Assert.Throws<ArgumentNullException>(() => FieldValuesGenerator.getFieldValuesFromModel(null));
    }
}
