// Stand-in for the maker's native `rep` library, which this project does not have: plain structs for
// repositories, snapshots and tables, its own repository file format, and HTML, Word and PowerPoint
// reports from templates. It also keeps the parts of the stand-in stubs/UnstructGridModel.cs.
#include <cstdint>
#include <cstring>
#include <functional>
#include <fstream>
#include <map>
#include <memory>
#include <iterator>
#include <string>
#include <vector>
#include <zip.h>
#include <zlib.h>

using namespace std;
#define EXPORT extern "C"
typedef unsigned Bool;  // a C# bool crosses as a 4-byte value

typedef void (*ArgumentCallback)(const char* message, const char* paramName);
static ArgumentCallback argumentNull, argumentOutOfRange;
EXPORT void SWIGRegisterExceptionArgumentCallbacks_rep(ArgumentCallback n, ArgumentCallback r) {
  argumentNull = n;
  argumentOutOfRange = r;
}

static bool readFile(const string& name, string& out) {
  ifstream f(name, ios::binary);
  return f && (out.assign(istreambuf_iterator<char>(f), {}), true);
}

static bool writeFile(const string& name, const string& data) {
  ofstream f(name, ios::binary);
  f.write(data.data(), data.size());
  return f.good();
}

// Values: Str is a std::string, owned by its wrapper.
static string str(const string* s) { return s ? *s : string(); }
EXPORT string* new_Str(const char* text) { return new string(text ? text : ""); }
EXPORT const char* Str_ToString(string* s) { return s ? s->c_str() : ""; }
EXPORT void delete_Str(string* s) { delete s; }

typedef map<string, string> StrStrMap;
EXPORT StrStrMap* new_StrStrMap() { return new StrStrMap; }
EXPORT void StrStrMap_setValue(StrStrMap* m, string* key, string* val) { (*m)[str(key)] = str(val); }
EXPORT string* StrStrMap_value(StrStrMap* m, string* key) {
  auto it = m->find(str(key));
  return it == m->end() ? nullptr : new string(it->second);
}
EXPORT void delete_StrStrMap(StrStrMap* m) { delete m; }

typedef vector<unsigned> UIntArr;
EXPORT UIntArr* new_UIntArr() { return new UIntArr; }
EXPORT void UIntArr_add(UIntArr* a, unsigned v) { a->push_back(v); }
EXPORT void delete_UIntArr(UIntArr* a) { delete a; }

struct Image { unsigned w, h; string rgba; };
EXPORT Image* new_Image(unsigned w, unsigned h, const char* data) {
  return new Image{w, h, string(data, size_t(w) * h * 4)};
}
EXPORT void delete_Image(Image* i) { delete i; }

struct VTFxMemoryFile { string data; };
EXPORT void delete_VTFxMemoryFile(VTFxMemoryFile* v) { delete v; }

struct Instance {};
EXPORT Instance* new_Instance() { return new Instance; }
EXPORT void delete_Instance(Instance* i) { delete i; }

// Reference-counted objects: new_X hands out one reference, delete_X drops one.
struct RefCountedObject {
  int refs = 1;
  virtual ~RefCountedObject() {}
};
template <class T> static T* hold(T* o) {
  if (o) o->refs++;
  return o;
}
static void release(RefCountedObject* o) {
  if (o && --o->refs == 0) delete o;
}
EXPORT void delete_RefCountedObject(RefCountedObject* o) { release(o); }
EXPORT void RefCountedObject_addRef(RefCountedObject* o) { hold(o); }

#define STR_PROPERTY(T, F) \
  EXPORT void T##_##F##_set(T* o, string* v) { o->F = str(v); } \
  EXPORT string* T##_##F##_get(T* o) { return new string(o->F); }
#define REF_COUNTED(T) \
  EXPORT RefCountedObject* T##_SWIGUpcast(T* o) { return o; } \
  EXPORT void delete_##T(T* o) { release(o); }

struct Table : RefCountedObject {
  unsigned rows = 0, cols = 0;
  vector<string> cells;
  string ChartXAxisTitle, ChartYAxisTitle;
};
REF_COUNTED(Table)
STR_PROPERTY(Table, ChartXAxisTitle)
STR_PROPERTY(Table, ChartYAxisTitle)
EXPORT Table* new_Table__SWIG_0(unsigned rows, unsigned cols) {
  auto t = new Table;
  t->rows = rows, t->cols = cols;
  t->cells.resize(size_t(rows) * cols);
  return t;
}
EXPORT Table* new_Table__SWIG_1(Table* other) {
  if (!other) return argumentNull("The table to copy is null.", "other"), nullptr;
  auto t = new Table(*other);
  t->refs = 1;
  return t;
}
EXPORT unsigned Table_RowCount_get(Table* t) { return t->rows; }
EXPORT unsigned Table_ColumnCount_get(Table* t) { return t->cols; }
EXPORT string* Table_value(Table* t, unsigned r, unsigned c) {
  if (r >= t->rows || c >= t->cols) return argumentOutOfRange("The cell is past the table.", r >= t->rows ? "row" : "col"), nullptr;
  return new string(t->cells[size_t(r) * t->cols + c]);
}
EXPORT Bool Table_setValue(Table* t, unsigned r, unsigned c, string* v) {
  if (r >= t->rows || c >= t->cols) return false;
  t->cells[size_t(r) * t->cols + c] = str(v);
  return true;
}

enum { OBJECT_IMAGE = 1, OBJECT_VTFX, OBJECT_TABLE };
struct Snapshot : RefCountedObject {
  int type = 0;
  string Name, Title, Description, CloudViewerUrl, OriginalModelPath;
  StrStrMap fields;
  unique_ptr<Image> image;
  unique_ptr<VTFxMemoryFile> vtfx;
  Table* table = nullptr;
  ~Snapshot() { release(table); }
};
REF_COUNTED(Snapshot)
STR_PROPERTY(Snapshot, Name)
STR_PROPERTY(Snapshot, Title)
STR_PROPERTY(Snapshot, Description)
STR_PROPERTY(Snapshot, CloudViewerUrl)
STR_PROPERTY(Snapshot, OriginalModelPath)
EXPORT Snapshot* new_Snapshot(int type) {
  auto s = new Snapshot;
  s->type = type;
  return s;
}
EXPORT int Snapshot_Type_get(Snapshot* s) { return s->type; }
EXPORT void Snapshot_FieldValues_set(Snapshot* s, StrStrMap* m) { s->fields = m ? *m : StrStrMap(); }
EXPORT StrStrMap* Snapshot_FieldValues_get(Snapshot* s) { return new StrStrMap(s->fields); }
EXPORT void Snapshot_Image_set(Snapshot* s, Image* i) { s->image.reset(i ? new Image(*i) : nullptr); }
EXPORT Image* Snapshot_Image_get(Snapshot* s) { return s->image.get(); }
EXPORT void Snapshot_ModelVTFx_set(Snapshot* s, VTFxMemoryFile* v) { s->vtfx.reset(v ? new VTFxMemoryFile(*v) : nullptr); }
EXPORT VTFxMemoryFile* Snapshot_ModelVTFx_get(Snapshot* s) { return s->vtfx.get(); }
EXPORT void Snapshot_Table_set(Snapshot* s, Table* t) {
  hold(t);
  release(s->table);
  s->table = t;
}
EXPORT Table* Snapshot_Table_get(Snapshot* s) { return s->table; }
EXPORT Bool Snapshot_setModelVTFxFromFile(Snapshot* s, string* file) {
  string data;
  if (!readFile(str(file), data) || data.empty()) return false;
  s->vtfx.reset(new VTFxMemoryFile{data});
  return true;
}

// The description with each {key} of the field values replaced by its value.
static string expand(const Snapshot* s) {
  const string& d = s->Description;
  string out;
  for (size_t i = 0, e; i < d.size();) {
    auto it = s->fields.end();
    if (d[i] == '{' && (e = d.find('}', i)) != string::npos &&
        (it = s->fields.find(d.substr(i + 1, e - i - 1))) != s->fields.end())
      out += it->second, i = e + 1;
    else
      out += d[i++];
  }
  return out;
}
EXPORT string* Snapshot_expandedDescription(Snapshot* s) { return new string(expand(s)); }

struct Repository : RefCountedObject {
  vector<Snapshot*> snapshots;
  ~Repository() { for (auto s : snapshots) release(s); }
};
REF_COUNTED(Repository)
EXPORT Repository* new_Repository() { return new Repository; }
EXPORT unsigned Repository_SnapshotCount_get(Repository* r) { return r->snapshots.size(); }
EXPORT Snapshot* Repository_snapshot(Repository* r, unsigned i) { return i < r->snapshots.size() ? r->snapshots[i] : nullptr; }
EXPORT void Repository_addSnapshot(Repository* r, Snapshot* s) {
  if (s) r->snapshots.push_back(hold(s));
}
EXPORT Bool Repository_removeSnapshot(Repository* r, unsigned i) {
  if (i >= r->snapshots.size()) return false;
  release(r->snapshots[i]);
  r->snapshots.erase(r->snapshots.begin() + i);
  return true;
}
EXPORT void Repository_removeAllSnapshots(Repository* r) {
  for (auto s : r->snapshots) release(s);
  r->snapshots.clear();
}

// The repository file: the magic, then each snapshot as 32-bit numbers and length-prefixed text.
struct Archive {
  bool reading;
  string b = "REPSTUB1";
  size_t p = b.size();
  void need(size_t n) {
    if (reading && b.size() - p < n) throw 0;
  }
  void operator()(uint32_t& v) {
    need(4);
    if (reading) memcpy(&v, &b[p], 4), p += 4;
    else b.append((const char*)&v, 4);
  }
  void operator()(string& v) {
    uint32_t n = v.size();
    (*this)(n), need(n);
    if (reading) v = b.substr(p, n), p += n;
    else b += v;
  }
};
static void serialize(Archive& a, Snapshot& s) {
  uint32_t type = s.type, fields = s.fields.size(), has[] = {bool(s.image), bool(s.vtfx), bool(s.table)};
  for (auto n : {&type, &fields, has, has + 1, has + 2}) a(*n);
  for (auto f : {&s.Name, &s.Title, &s.Description, &s.CloudViewerUrl, &s.OriginalModelPath}) a(*f);
  vector<string> pairs;
  for (auto& kv : s.fields) pairs.push_back(kv.first), pairs.push_back(kv.second);
  pairs.resize(fields * 2);
  for (size_t i = 0; i < pairs.size(); i += 2) a(pairs[i]), a(pairs[i + 1]), s.fields[pairs[i]] = pairs[i + 1];
  s.type = type;
  if (has[0]) {
    if (!s.image) s.image.reset(new Image{});
    a(s.image->w), a(s.image->h), a(s.image->rgba);
  }
  if (has[1]) a((s.vtfx ? s.vtfx : s.vtfx = make_unique<VTFxMemoryFile>())->data);
  if (auto t = has[2] ? s.table ? s.table : s.table = new Table : nullptr) {
    a(t->rows), a(t->cols);
    t->cells.resize(size_t(t->rows) * t->cols);
    for (auto& c : t->cells) a(c);
    a(t->ChartXAxisTitle), a(t->ChartYAxisTitle);
  }
}
EXPORT Bool Repository_saveRepository(Repository* r, string* file) {
  Archive a{false};
  uint32_t n = r->snapshots.size();
  a(n);
  for (auto s : r->snapshots) serialize(a, *s);
  return writeFile(str(file), a.b);
}
EXPORT Bool Repository_loadRepository(Repository* r, string* file) {
  Archive a{true};
  vector<Snapshot*> loaded;
  if (!readFile(str(file), a.b) || a.b.compare(0, a.p, "REPSTUB1")) return false;
  try {
    uint32_t n;
    for (a(n); n--;) loaded.push_back(new Snapshot), serialize(a, *loaded.back());
  } catch (int) {
    for (auto s : loaded) release(s);
    return false;
  }
  Repository_removeAllSnapshots(r);
  r->snapshots = loaded;
  return true;
}

static bool initialized;
static const unsigned VERSION = 1 << 16 | 2 << 8 | 0;
EXPORT Bool ReportComponent_initialize(Instance* instance) {
  if (instance) initialized = true;
  return instance != nullptr;
}
EXPORT Bool ReportComponent_isInitialized() { return initialized; }
EXPORT unsigned ReportComponent_version() { return VERSION; }
EXPORT string* ReportComponent_versionString() {
  return new string(to_string(VERSION >> 16) + "." + to_string(VERSION >> 8 & 255) + "." + to_string(VERSION & 255));
}

struct UnstructGridModel { vector<pair<string, unsigned>> parts; };
EXPORT UnstructGridModel* new_UnstructGridModel() { return new UnstructGridModel; }
EXPORT void delete_UnstructGridModel(UnstructGridModel* m) { delete m; }
EXPORT void UnstructGridModel_addPart(UnstructGridModel* m, string* name, unsigned elementCount) {
  m->parts.push_back({str(name), elementCount});
}
EXPORT StrStrMap* FieldValuesGenerator_getFieldValuesFromModel(UnstructGridModel* m) {
  if (!m) return argumentNull("The model is null.", "model"), nullptr;
  unsigned long long elements = 0;
  string names;
  for (auto& p : m->parts) elements += p.second, names += (&p == &m->parts[0] ? "" : ", ") + p.first;
  return new StrStrMap{{"PartCount", to_string(m->parts.size())}, {"ElementCount", to_string(elements)}, {"PartNames", names}};
}

// Reports. Templates hold placeholders {{snapshot:NAME}}, {{reference:NAME}} and {{generic}}.
struct Creator {
  Repository* repo;
  string templateFile;
  Repository* reference = nullptr;
  UIntArr indices;
  bool use3d = false, embed = false;
  ~Creator() { release(repo), release(reference); }
};
struct Placeholder { size_t pos, end; string text, kind, name; };
static vector<Placeholder> findPlaceholders(const string& t) {
  vector<Placeholder> out;
  for (size_t p = t.find("{{"), e; p != string::npos && (e = t.find("}}", p)) != string::npos; p = t.find("{{", p + 2)) {
    string x = t.substr(p + 2, e - p - 2), kind = x.substr(0, x.find(':'));
    if (x == "generic" || ((kind == "snapshot" || kind == "reference") && kind.size() < x.size()))
      out.push_back({p, e + 2, x, kind, x.substr(min(x.size(), kind.size() + 1))});
  }
  return out;
}
static vector<Snapshot*> resolve(const Creator* c, const Placeholder& p) {
  vector<Snapshot*> out;
  if (p.kind == "generic") {
    if (c->indices.empty()) return c->repo->snapshots;
    for (auto i : c->indices)
      if (i < c->repo->snapshots.size()) out.push_back(c->repo->snapshots[i]);
  } else if (Repository* r = p.kind == "snapshot" ? c->repo : c->reference) {
    for (auto s : r->snapshots)
      if (s->Name == p.name) return {s};
  }
  return out;
}

typedef bool (*TemplateReader)(const string& file, string& text);
static Bool summarize(TemplateReader read, string* file, string* summary) {
  string t, s;
  if (!read(str(file), t)) return false;
  for (auto& p : findPlaceholders(t)) s += p.text + "\n";
  if (summary) *summary = s;
  return true;
}
static Bool validate(TemplateReader read, Creator* c, string* summary) {
  string t, s;
  if (!read(c->templateFile, t)) s = "template " + c->templateFile + " can't be read\n";
  for (auto& p : findPlaceholders(t))
    if (p.kind == "reference" && !c->reference) s += p.text + ": no reference repository\n";
    else if (p.kind != "generic" && resolve(c, p).empty()) s += p.text + ": no snapshot of that name\n";
  for (auto i : c->indices)
    if (i >= c->repo->snapshots.size()) s += "generic index " + to_string(i) + " is past the repository's end\n";
  if (summary) *summary = s;
  return s.empty();
}

// Replaces each placeholder that resolves, or the element `tag` around it, by rendered snapshots.
typedef function<vector<Snapshot*>(const Placeholder&)> Resolver;
typedef function<string(const vector<Snapshot*>&, const string& replaced)> Renderer;
static string fill(const string& t, const string& tag, Resolver resolve, Renderer render) {
  string out;
  size_t last = 0;
  for (auto& p : findPlaceholders(t)) {
    size_t from = p.pos, to = p.end, a = t.rfind("<" + tag + ">", p.pos), b = t.rfind("<" + tag + " ", p.pos);
    if (!tag.empty()) {
      from = max(a + 1, b + 1) - 1;  // the later of the two, npos when neither
      to = t.find("</" + tag + ">", p.end);
      to += to == string::npos ? 0 : tag.size() + 3;
    }
    auto snapshots = resolve(p);
    if (snapshots.empty() || from == string::npos || to == string::npos || from < last) continue;
    out += t.substr(last, from - last) + render(snapshots, t.substr(from, to - from));
    last = to;
  }
  return out + t.substr(last);
}

static string be32(uint32_t v) { return {char(v >> 24), char(v >> 16), char(v >> 8), char(v)}; }
static string png(const Image& im) {
  string raw, out = "\x89PNG\r\n\x1a\n";
  for (size_t y = 0, row = size_t(im.w) * 4; y < im.h; y++) raw += '\0', raw.append(im.rgba, y * row, row);
  uLongf n = compressBound(raw.size());
  string z(n, '\0');
  compress((Bytef*)&z[0], &n, (const Bytef*)raw.data(), raw.size());
  z.resize(n);
  for (auto chunk : {string("IHDR") + be32(im.w) + be32(im.h) + string("\x08\x06\0\0\0", 5), "IDAT" + z, string("IEND")})
    out += be32(chunk.size() - 4) + chunk + be32(crc32(0, (const Bytef*)chunk.data(), chunk.size()));
  return out;
}
static string base64(const string& in) {
  static const char* abc = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";
  string out;
  for (size_t i = 0; i < in.size(); i += 3) {
    uint32_t v = uint8_t(in[i]) << 16 | (i + 1 < in.size() ? uint8_t(in[i + 1]) << 8 : 0) | (i + 2 < in.size() ? uint8_t(in[i + 2]) : 0);
    for (int k = 0; k < 4; k++) out += i + k <= in.size() ? abc[v >> (18 - 6 * k) & 63] : '=';
  }
  return out;
}
static string escape(const string& s) {
  string out;
  for (char ch : s) out += ch == '&' ? "&amp;" : ch == '<' ? "&lt;" : ch == '>' ? "&gt;" : ch == '"' ? "&quot;" : string(1, ch);
  return out;
}
static string axisTitles(const Table* t) {
  return t->ChartXAxisTitle + (t->ChartXAxisTitle.empty() || t->ChartYAxisTitle.empty() ? "" : " / ") + t->ChartYAxisTitle;
}
// The table's rows, each cell made by cellXml(text, whether in the first row).
static string tableRows(const Table* t, const string& row, const string& end, function<string(const string&, bool)> cellXml) {
  string x;
  for (unsigned r = 0; r < t->rows; r++, x += end) {
    x += row;
    for (unsigned k = 0; k < t->cols; k++) x += cellXml(t->cells[size_t(r) * t->cols + k], !r);
  }
  return x;
}

static string html(const Creator* c, const Snapshot* s) {
  string h = "<section><h2>" + escape(s->Title) + "</h2><p>" + escape(expand(s)) + "</p>", img;
  if (s->image) img = "<img src=\"data:image/png;base64," + base64(png(*s->image)) + "\">";
  if (s->type == OBJECT_VTFX && s->vtfx && c->use3d)
    img = "<object type=\"application/x-vtfx\" data=\"data:application/x-vtfx;base64," + base64(s->vtfx->data) + "\">" + img + "</object>";
  h += img;
  if (auto t = s->table) {
    h += "<table>" + (axisTitles(t).empty() ? "" : "<caption>" + escape(axisTitles(t)) + "</caption>") +
         tableRows(t, "<tr>", "</tr>", [](const string& v, bool head) { return (head ? "<th>" : "<td>") + escape(v) + (head ? "</th>" : "</td>"); }) + "</table>";
  }
  if (!s->CloudViewerUrl.empty()) h += "<p><a href=\"" + escape(s->CloudViewerUrl) + "\">" + escape(s->CloudViewerUrl) + "</a></p>";
  return h + "</section>\n";
}
static bool generateReportCreatorHtml(Creator* c, const string& file) {
  string t;
  return readFile(c->templateFile, t) &&
         writeFile(file, fill(t, "", [&](const Placeholder& p) { return resolve(c, p); }, [&](const vector<Snapshot*>& list, const string&) {
           string h;
           for (auto s : list) h += html(c, s);
           return h;
         }));
}

#define CREATOR(T, read) \
  EXPORT Creator* new_##T(Repository* r, string* templateFile) { \
    if (!r) return argumentNull("The repository is null.", "repository"), nullptr; \
    return new Creator{hold(r), str(templateFile)}; \
  } \
  EXPORT void delete_##T(Creator* c) { delete c; } \
  EXPORT void T##_setReferenceRepository(Creator* c, Repository* r) { hold(r), release(c->reference), c->reference = r; } \
  EXPORT void T##_setGenericSnapshotIndices(Creator* c, UIntArr* a) { c->indices = a ? *a : UIntArr(); } \
  EXPORT void T##_setUse3dPlugin(Creator* c, Bool use) { c->use3d = use; } \
  EXPORT void T##_setEmbedVTFx(Creator* c, Bool embed) { c->embed = embed; } \
  EXPORT Bool T##_summarize(string* templateFile, string* summary) { return summarize(read, templateFile, summary); } \
  EXPORT Bool T##_validate(Creator* c, string* summary) { return validate(read, c, summary); } \
  EXPORT Bool T##_generate(Creator* c, string* file) { return generate##T(c, str(file)); }


// Word and PowerPoint packages, read and written with libzip.
static bool zipRead(const string& file, const string& entry, string& out) {
  zip_t* z = zip_open(file.c_str(), ZIP_RDONLY, nullptr);
  zip_stat_t st;
  zip_file_t* f = z && zip_stat(z, entry.c_str(), 0, &st) == 0 ? zip_fopen(z, entry.c_str(), 0) : nullptr;
  bool ok = f && (out.resize(st.size), zip_fread(f, &out[0], st.size) == zip_int64_t(st.size));
  if (f) zip_fclose(f);
  if (z) zip_discard(z);
  return ok;
}
static const string REL = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/";
static const string DML = "http://schemas.openxmlformats.org/drawingml/2006/";
// The report's changed parts; root is word/ or ppt/, up leads from a relating part to root.
struct Package {
  string templateFile, root, up;
  map<string, string> parts;
  int files = 0;
  string& part(const string& name) {
    if (!parts.count(name)) zipRead(templateFile, name, parts[name]);
    return parts[name];
  }
  void insert(const string& name, const string& before, const string& xml) {
    string& p = part(name);
    p.insert(p.rfind(before), xml);
  }
  string relate(const string& rels, const string& type, const string& target) {
    string id = "rIdRep" + to_string(++files);
    insert(rels, "</Relationships>", "<Relationship Id=\"" + id + "\" Type=\"" + REL + type + "\" Target=\"" + target + "\"/>");
    return id;
  }
  // Stores data as media/<n>.png or embeddings/<n>.vtfx, related from the part of rels.
  string add(const string& rels, const string& folder, const string& ext, const string& data) {
    string name = folder + to_string(files + 1) + "." + ext;
    parts[root + name] = data;
    if (part("[Content_Types].xml").find("Extension=\"" + ext + "\"") == string::npos)
      insert("[Content_Types].xml", "</Types>", "<Default Extension=\"" + ext + "\" ContentType=\"" + (ext == "png" ? "image/png" : "application/x-vtfx") + "\"/>");
    return relate(rels, ext == "png" ? "image" : "package", up + name);
  }
  bool write(const string& file) {
    string data;
    zip_t* z = readFile(templateFile, data) && writeFile(file, data) ? zip_open(file.c_str(), 0, nullptr) : nullptr;
    if (!z) return false;
    for (auto& p : parts) zip_file_add(z, p.first.c_str(), zip_source_buffer(z, p.second.data(), p.second.size(), 0), ZIP_FL_OVERWRITE);
    return zip_close(z) == 0;
  }
};
static string attributeText(const string& xml, size_t from, const string& name) {
  size_t a = xml.find(" " + name + "=\"", from) + name.size() + 3;
  return xml.substr(a, xml.find('"', a) - a);
}
static long long attribute(const string& xml, const string& tag, const string& name, long long otherwise) {
  size_t p = xml.find("<" + tag + " ");
  return p == string::npos || xml.find(" " + name + "=\"", p) > xml.find('>', p) ? otherwise : atoll(attributeText(xml, p, name).c_str());
}
static string xfrm(long long x, long long y, long long cx, long long cy) {
  return "<a:off x=\"" + to_string(x) + "\" y=\"" + to_string(y) + "\"/><a:ext cx=\"" + to_string(cx) + "\" cy=\"" + to_string(cy) + "\"/>";
}
static string blip(const string& id) { return "<a:blip r:embed=\"" + id + "\"/><a:stretch><a:fillRect/></a:stretch>"; }

// Embeds a VTFx snapshot's model when asked; true where the 3D plugin shows it.
static bool embedModel(const Creator* c, Package& pk, const string& rels, const Snapshot* s) {
  if (s->type == OBJECT_VTFX && s->vtfx && c->embed) pk.add(rels, "embeddings/", "vtfx", s->vtfx->data);
  return s->type == OBJECT_VTFX && c->use3d;
}
static string wordParagraph(const string& text, bool bold = false) {
  return "<w:p><w:r>" + string(bold ? "<w:rPr><w:b/></w:rPr>" : "") + "<w:t xml:space=\"preserve\">" + escape(text) + "</w:t></w:r></w:p>";
}
static string wordPicture(const string& id, int n, long long cx, long long cy) {
  string pr = " id=\"" + to_string(n) + "\" name=\"Picture " + to_string(n) + "\"/>";
  return "<w:p><w:r><w:drawing><wp:inline><wp:extent cx=\"" + to_string(cx) + "\" cy=\"" +
         to_string(cy) + "\"/><wp:docPr" + pr + "<a:graphic xmlns:a=\"" + DML + "main\"><a:graphicData uri=\"" + DML +
         "picture\"><pic:pic xmlns:pic=\"" + DML + "picture\"><pic:nvPicPr><pic:cNvPr" + pr + "<pic:cNvPicPr/></pic:nvPicPr><pic:blipFill>" +
         blip(id) + "</pic:blipFill><pic:spPr><a:xfrm>" + xfrm(0, 0, cx, cy) +
         "</a:xfrm><a:prstGeom prst=\"rect\"/></pic:spPr></pic:pic></a:graphicData></a:graphic></wp:inline></w:drawing></w:r></w:p>";
}
static bool wordTemplate(const string& file, string& text) { return zipRead(file, "word/document.xml", text); }
static bool generateReportCreatorWord(Creator* c, const string& file) {
  Package pk{c->templateFile, "word/", ""};
  string doc, rels = "word/_rels/document.xml.rels";
  if (!wordTemplate(c->templateFile, doc)) return false;
  long long width = attribute(doc, "w:pgSz", "w:w", 11906) - attribute(doc, "w:pgMar", "w:left", 1440) - attribute(doc, "w:pgMar", "w:right", 1440);
  pk.parts["word/document.xml"] = fill(doc, "w:p", [&](const Placeholder& p) { return resolve(c, p); }, [&](const vector<Snapshot*>& list, const string&) {
    string x;
    for (auto s : list) {
      x += wordParagraph(s->Title, true) + wordParagraph(expand(s));
      if (auto i = s->image.get()) {
        string id = pk.add(rels, "media/", "png", png(*i));
        x += wordPicture(id, pk.files, width * 635, width * 635 * i->h / max(i->w, 1u));
      }
      if (embedModel(c, pk, rels, s)) x += wordParagraph("3D model: " + s->Name);
      if (auto t = s->table) {
        if (!axisTitles(t).empty()) x += wordParagraph(axisTitles(t));
        x += "<w:tbl><w:tblGrid>";
        for (unsigned k = 0; k < t->cols; k++) x += "<w:gridCol w:w=\"" + to_string(width / t->cols) + "\"/>";
        x += "</w:tblGrid>" + tableRows(t, "<w:tr>", "</w:tr>", [](const string& v, bool head) { return "<w:tc>" + wordParagraph(v, head) + "</w:tc>"; }) + "</w:tbl><w:p/>";
      }
      if (!s->CloudViewerUrl.empty()) x += wordParagraph(s->CloudViewerUrl);
    }
    return x;
  });
  return pk.write(file);
}

static const string RECT = "<a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom>";
static string shapeName(const string& kind) {
  static int id = 10000;
  string n = to_string(++id);
  return "<p:nv" + kind + "Pr><p:cNvPr id=\"" + n + "\" name=\"Report " + n + "\"/><p:cNv" + kind + "Pr/><p:nvPr/></p:nv" + kind + "Pr>";
}
static string slideParagraph(const string& text, bool bold = false) {
  return "<a:p><a:r><a:rPr lang=\"en-US\"" + string(bold ? " b=\"1\"" : "") + "/><a:t>" + escape(text) + "</a:t></a:r></a:p>";
}
// A slide's placeholder resolves to one snapshot, shown in the box of the placeholder's shape.
static string slideShapes(Creator* c, Package& pk, const string& rels, const Snapshot* s, const string& shape) {
  long long x = attribute(shape, "a:off", "x", 0), y = attribute(shape, "a:off", "y", 0), cx = attribute(shape, "a:ext", "cx", 9144000),
            cy = attribute(shape, "a:ext", "cy", 5143500), top = cy / 3, below = cy - top;
  string out;
  string text = slideParagraph(s->Title, true) + slideParagraph(expand(s));
  if (s->table && !axisTitles(s->table).empty()) text += slideParagraph(axisTitles(s->table));
  if (embedModel(c, pk, rels, s)) text += slideParagraph("3D model: " + s->Name);
  if (!s->CloudViewerUrl.empty()) text += slideParagraph(s->CloudViewerUrl);
  out += "<p:sp>" + shapeName("Sp") + "<p:spPr><a:xfrm>" + xfrm(x, y, cx, top) + "</a:xfrm>" + RECT +
         "</p:spPr><p:txBody><a:bodyPr/><a:lstStyle/>" + text + "</p:txBody></p:sp>";
  if (auto i = s->image.get()) {
    long long w = min(cx, below * i->w / max(i->h, 1u));
    out += "<p:pic>" + shapeName("Pic") + "<p:blipFill>" + blip(pk.add(rels, "media/", "png", png(*i))) + "</p:blipFill><p:spPr><a:xfrm>" +
           xfrm(x, y + top, w, w * i->h / max(i->w, 1u)) + "</a:xfrm>" + RECT + "</p:spPr></p:pic>";
  }
  if (auto t = s->table) {
    out += "<p:graphicFrame>" + shapeName("GraphicFrame") + "<p:xfrm>" + xfrm(x, y + top, cx, below) + "</p:xfrm><a:graphic><a:graphicData uri=\"" + DML +
           "table\"><a:tbl><a:tblGrid>";
    for (unsigned k = 0; k < t->cols; k++) out += "<a:gridCol w=\"" + to_string(cx / t->cols) + "\"/>";
    out += "</a:tblGrid>" + tableRows(t, "<a:tr h=\"" + to_string(below / t->rows) + "\">", "</a:tr>", [](const string& v, bool head) {
             return "<a:tc><a:txBody><a:bodyPr/><a:lstStyle/>" + slideParagraph(v, head) + "</a:txBody><a:tcPr/></a:tc>";
           }) + "</a:tbl></a:graphicData></a:graphic></p:graphicFrame>";
  }
  return out;
}
static string relationshipsOf(const string& part) {
  size_t s = part.rfind('/') + 1;
  return part.substr(0, s) + "_rels/" + part.substr(s) + ".rels";
}
// The slides in order: their relationship ids in ppt/presentation.xml and their parts.
static vector<pair<string, string>> slides(Package& pk) {
  vector<pair<string, string>> out;
  string pres = pk.part("ppt/presentation.xml"), rels = pk.part("ppt/_rels/presentation.xml.rels");
  for (size_t p = pres.find("<p:sldId "); p != string::npos; p = pres.find("<p:sldId ", p + 1)) {
    string id = attributeText(pres, p, "r:id");
    out.push_back({id, "ppt/" + attributeText(rels, rels.rfind('<', rels.find("\"" + id + "\"")), "Target")});
  }
  return out;
}
static bool slideTemplate(const string& file, string& text) {
  Package pk{file, "ppt/", "../"};
  if (!zipRead(file, "ppt/presentation.xml", text)) return false;
  text.clear();
  for (auto& slide : slides(pk)) text += pk.part(slide.second);
  return true;
}
static bool generateReportCreatorPowerPoint(Creator* c, const string& file) {
  Package pk{c->templateFile, "ppt/", "../"};
  if (pk.part("ppt/presentation.xml").empty()) return false;
  int added = 0;
  for (auto& slide : slides(pk)) {
    string xml = pk.part(slide.second), rels = pk.part(relationshipsOf(slide.second)), after = slide.first;
    vector<Snapshot*> generic;
    for (auto& p : findPlaceholders(xml))
      if (p.kind == "generic") generic = resolve(c, p);
    // A slide holding {{generic}} is made once per generic snapshot, the first in its own part.
    for (size_t i = 0; i < max<size_t>(generic.size(), 1); i++) {
      string part = slide.second;
      if (i) {
        part = "ppt/slides/slideRep" + to_string(++added) + ".xml";
        pk.parts[relationshipsOf(part)] = rels;
        pk.insert("[Content_Types].xml", "</Types>", "<Override PartName=\"/" + part + "\" ContentType=\"application/vnd.openxmlformats-officedocument.presentationml.slide+xml\"/>");
        string id = pk.relate("ppt/_rels/presentation.xml.rels", "slide", part.substr(4)), &pres = pk.part("ppt/presentation.xml");
        pres.insert(pres.find("/>", pres.find("r:id=\"" + after + "\"")) + 2, "<p:sldId id=\"" + to_string(100000 + added) + "\" r:id=\"" + id + "\"/>");
        after = id;
      }
      pk.parts[part] = fill(xml, "p:sp", [&](const Placeholder& p) { return p.kind == "generic" && generic.size() ? vector<Snapshot*>{generic[i]} : resolve(c, p); },
                            [&](const vector<Snapshot*>& list, const string& shape) { return slideShapes(c, pk, relationshipsOf(part), list[0], shape); });
    }
  }
  return pk.write(file);
}

CREATOR(ReportCreatorHtml, readFile)
CREATOR(ReportCreatorWord, wordTemplate)
CREATOR(ReportCreatorPowerPoint, slideTemplate)
