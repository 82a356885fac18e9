// The library's main flow, once (README.md tells how to run it).
using System;
using System.IO;
using Ixrivex.SelvaVan.Report;
using Ixrivex.SelvaVan.UnstructGrid;
using static Ixrivex.SelvaVan.Report.Snapshot.SnapshotType;

// Output folder is args[0] or "out". CreateDirectory returns the folder whether or not it already
// existed, and FullName makes the later file paths absolute.
string output = Directory.CreateDirectory(args.Length > 0 ? args[0] : "out").FullName;
// The result of initialize is not checked here; the tests show it is false for a null instance.
ReportComponent.initialize(new Instance());
Console.WriteLine("Report component " + ReportComponent.versionString());

var model = new UnstructGridModel();
model.addPart(new Str("Hull"), 1200);
model.addPart(new Str("Deck"), 340);
var repository = new Repository();
// Each call builds fresh field values from the model and gives the snapshot the same name and
// title. It appends the snapshot and returns it, so the caller can attach an image, table or
// model.
Snapshot Add(Snapshot.SnapshotType type, string name) {
  var snapshot = new Snapshot(type) { Name = new Str(name), Title = new Str(name), FieldValues = FieldValuesGenerator.getFieldValuesFromModel(model),
    Description = new Str("{PartCount} parts ({PartNames}) with {ElementCount} elements.") };
  repository.addSnapshot(snapshot);
  return snapshot;
}

var pixels = new byte[96 * 64 * 4];
for (int i = 0; i < pixels.Length; i++)
  pixels[i] = (byte)(i % 4 == 3 ? 255 : i % 4 * 60 + i / 4 % 96);
var image = new Image(96, 64, pixels);
Add(OBJECT_IMAGE, "Overview").Image = image;
var table = new Table(4, 3) { ChartXAxisTitle = new Str("Load step"), ChartYAxisTitle = new Str("Stress (MPa)") };
for (uint i = 0; i < 12; i++)
  table.setValue(i / 3, i % 3, new Str(i < 3 ? new[] { "Step", "Minimum", "Maximum" }[i] : $"{(i % 3 == 0 ? i / 3 : i / 3 * 12.5 * (i % 3))}"));
Add(OBJECT_TABLE, "Stresses").Table = table;
if (args.Length > 1) {
  var vtfx = Add(OBJECT_VTFX, "Model");
  vtfx.Image = image;
  Console.WriteLine($"Model {args[1]} loaded: {vtfx.setModelVTFxFromFile(new Str(args[1]))}");
} else Console.WriteLine("No model given: the VTFx snapshot is left out.");

var file = new Str(Path.Combine(output, "repository.bin"));
repository.saveRepository(file);
var loaded = new Repository();
loaded.loadRepository(file);
Console.WriteLine($"Loaded {loaded.SnapshotCount} snapshots from {file}");

// The three creator types share method names but no shown common type, so dynamic binds each call
// at run time.
foreach (var (name, summarize, create) in new (string, Func<Str, Str, bool>, Func<Str, dynamic>)[] {
    ("report.html", ReportCreatorHtml.summarize, t => new ReportCreatorHtml(repository, t)),
    ("report.docx", ReportCreatorWord.summarize, t => new ReportCreatorWord(repository, t)),
    ("report.pptx", ReportCreatorPowerPoint.summarize, t => new ReportCreatorPowerPoint(repository, t)) }) {
  Str template = new Str("templates/" + name), summary = new Str("");
  dynamic creator = create(template);
  creator.setReferenceRepository(loaded);
  summarize(template, summary);
  Console.Write($"{name} placeholders:\n{summary}");
  // Per the tests, validate replaces the summary text with one problem per line, and leaves it
  // empty when the template is valid.
  Console.Write($"valid: {creator.validate(summary)}\n{summary}");
  Console.WriteLine($"written: {creator.generate(new Str(Path.Combine(output, name)))}");
}
