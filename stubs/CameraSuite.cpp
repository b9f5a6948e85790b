// CameraSuite.cpp: a STAND-IN for the vendor's native camera and image-processing runtime
// (libCameraSuite) and for the cameras behind it, which cannot be had here. It is not that
// runtime: it keeps three simulated cameras (two GigE Vision, one USB3 Vision) in memory, never
// sends a packet, and exports the entry points that src/CameraSuitePINVOKE.cs declares, doing
// their work on its own state. The project's build compiles it into libCameraSuite.so.
#include <algorithm>
#include <arpa/inet.h>
#include <chrono>
#include <cmath>
#include <cstdint>
#include <cstring>
#include <deque>
#include <ifaddrs.h>
#include <map>
#include <memory>
#include <set>
#include <string>
#include <unistd.h>
#include <vector>

#define EXP extern "C" __attribute__((visibility("default")))
using namespace std;
typedef uint32_t u32;
typedef int64_t i64;
typedef uint64_t u64;
typedef uint8_t u8;

enum { CAT = 2, INT = 3, ENUM = 4, ENTRY = 5, REG = 7, FLOAT = 9, BOOL = 20, CMD = 21, STR = 30 };
enum { NI, NA, WO, RO, RW };
enum { BEGINNER, EXPERT, GURU, INVISIBLE };
enum { SUCCESS = 0, NOT_IMPLEMENTED = 0x8001, INVALID_PARAMETER, INVALID_ADDRESS, WRITE_PROTECT, BAD_ALIGNMENT, ACCESS_DENIED };
enum { ANY = 0, U3V = 1, GEV = 2 };
enum { CONFIG_BAD, CONFIG_GOOD, CONFIG_IPTAKEN, CONFIG_IPSUBNET_WRONG, CONFIG_GWSUBNET_WRONG };
enum { EV_CONNECT = 1, EV_DISCONNECT = 2, EV_LOG = 3 };
const u32 MONO8 = 0x01080001, BROADCAST = 0x10, MEM = 0x10000, PROTECTED = 0x1000;

struct Dev;
struct Info { u32 priority; i64 timestamp; u32 type, code; const char* text; };
typedef void (*Callback)(void* api, void* dev, u32 type, Info* info);

// ---- node store: one kind of node serves the API parameters, device features, statistics,
// chunk data and algorithm params and results.
struct Node {
  int type; u32 access, vis, imposed = RW, imposedVis = BEGINNER, ns = 1, caching, repr = 0;
  string name, full, display, tip, desc, unit, sv;
  double lo, hi, inc, fv; // range and increment (integer and float), max length, register length
  i64 iv;                 // integer, enumeration, boolean value; register address
  bool gated = false, stream, done = false;
  Dev* dev = nullptr;
  void (*act)(Dev*) = nullptr;
  Node *alias = nullptr, *same = nullptr, *less = nullptr, *selBy = nullptr;
  vector<Node*> kids, selected, selecting;
  map<i64, double> bySel;
  vector<const void*> list;
};

struct Tree {
  Node* root = nullptr;
  map<string, unique_ptr<Node>> by;
  Node* get(const char* s) {
    auto i = by.find(s ? s : "");
    return i == by.end() ? nullptr : i->second.get();
  }
};

struct Spec { const char *parent, *name; int type, access, vis; double val, lo, hi, inc; const char *unit, *tip; };

static string spaced(const string& s) {
  string r;
  for (size_t i = 0; i < s.size(); i++) {
    if (i && isupper(s[i]) && islower(s[i - 1])) r += ' ';
    r += s[i];
  }
  return r;
}

static void build(Tree& t, const Spec* s, size_t n, Dev* d, bool gated) {
  for (const Spec* e = s; e < s + n; e++) {
    Node* p = new Node();
    t.by[e->name].reset(p);
    p->type = e->type; p->access = e->access; p->vis = e->vis; p->name = e->name;
    p->full = string("Std::") + e->name; p->display = spaced(e->name); p->tip = e->tip;
    p->desc = p->display + ": " + e->tip; p->unit = e->unit;
    p->fv = e->val; p->iv = (i64)e->val; p->lo = e->lo; p->hi = e->hi; p->inc = e->inc;
    p->dev = d; p->gated = gated; p->stream = e->access == RW; p->caching = e->access == RW;
    if (*e->parent) t.by[e->parent]->kids.push_back(p); else t.root = p;
  }
}

// ---- the camera API, its devices and their frames
struct Frame {
  u32 id, w, h, ox, oy, pix, line, size;
  u64 ts, cts;
  vector<u8> own;
  u8* data;
  Tree chunks;
};

struct Dev {
  int kind; u32 ip, mask, gw, version, big, charset; u8 sup, en; u64 mac;
  string vendor, model, devver, info, serial;
  bool connected = false, running = false, user = false;
  u32 qsize = 0, nextId = 1;
  i64 t0 = 0;
  vector<u8> mem = vector<u8>(MEM);
  Tree tree, stats;
  deque<Frame*> q[2];
  deque<pair<u8*, u32>> bufs[2];
  vector<Frame*> held;
  Node* node(const char* s) { return tree.get(s); }
};

struct Api {
  vector<unique_ptr<Dev>> devs;
  vector<Dev*> found;
  vector<void*> list;
  Callback cb = nullptr;
  u32 last = 0;
  Tree params;
  string hash;
};
static Api* api;

// Bits per pixel of a GVSP pixel type: bits 16-23 of its code.
static u32 bitsPerPixel(u32 pix) { return (pix >> 16) & 0xFF; }

static i64 nowUs() {
  return chrono::duration_cast<chrono::microseconds>(chrono::system_clock::now().time_since_epoch()).count();
}

static void send(Dev* d, u32 type, u32 level, u32 code, const string& text) {
  if (!api || !api->cb) return;
  Info in{level == 2 ? 2u : 1u, nowUs(), level, code, text.c_str()};
  api->cb(api, d, type, &in);
}

// Records a failed call as the API's last error and reports it as a LOG event; returns false.
static int fail(Dev* d, u32 status, const char* call, const char* cause) {
  if (!api) return 0;
  api->last = status;
  send(d, EV_LOG, 2, status, string(call) + ": " + cause);
  return 0;
}

// ---- node access and values
static u32 acc(Node* n) {
  u32 a = n->gated && !n->dev->connected ? (u32)NA : n->access, b = n->imposed;
  if (a == RW) return b;
  if (b == RW || a == b) return a;
  return min(min(a, b), (u32)NA);
}

#define T(x) (1u << (x))
static bool can(Node* n, u32 types, bool write, const char* call) {
  if (!n) return false;
  if (!(T(n->type) & types)) return fail(n->dev, INVALID_PARAMETER, call, "node of another type");
  u32 a = acc(n);
  if (write ? a != WO && a != RW : a != RO && a != RW)
    return fail(n->dev, ACCESS_DENIED, call, write ? "node is not writable" : "node is not readable");
  return true;
}

static double hiOf(Node* n) { return n->hi - (n->less ? n->less->iv : 0); }
static bool inRange(Node* n, double v) {
  return v >= n->lo && v <= hiOf(n) && (n->inc <= 0 || fmod(v - n->lo, n->inc) == 0);
}
static double& fval(Node* n) {
  if (n->same) n = n->same;
  return n->selBy ? n->bySel.try_emplace(n->selBy->iv, n->fv).first->second : n->fv;
}
static Node* entry(Node* n, const char* name, i64 v) {
  for (Node* e : n->kids)
    if (name ? e->name == name : e->iv == v) return e;
  return nullptr;
}
static void give(Node* n, const vector<Node*>& v, const void*** p, u32* c) {
  *p = nullptr; *c = 0;
  if (!n) return;
  n->list.assign(v.begin(), v.end());
  *p = n->list.data(); *c = v.size();
}

static int GetIntegerNodeValue(Node* n, i64* v) {
  if (!can(n, T(INT) | T(ENUM) | T(ENTRY), false, "GetIntegerNodeValue")) return 0;
  *v = n->iv;
  return 1;
}
static int SetIntegerNodeValue(Node* n, i64 v) {
  if (!can(n, T(INT) | T(ENUM), true, "SetIntegerNodeValue")) return 0;
  if (n->type == ENUM ? !entry(n, nullptr, v) : !inRange(n, v))
    return fail(n->dev, INVALID_PARAMETER, "SetIntegerNodeValue", "value outside min/max, off the increment or no such entry");
  n->iv = v;
  return 1;
}
static int GetIntegerNodeMin(Node* n, i64* v) { return can(n, T(INT), false, "GetIntegerNodeMin") && (*v = n->lo, 1); }
static int GetIntegerNodeMax(Node* n, i64* v) { return can(n, T(INT), false, "GetIntegerNodeMax") && (*v = hiOf(n), 1); }
static int GetIntegerNodeIncrement(Node* n, i64* v) { return can(n, T(INT), false, "GetIntegerNodeIncrement") && (*v = n->inc, 1); }
static int GetIntegerNodeRepresentation(Node* n, u32* v) { return can(n, T(INT), false, "GetIntegerNodeRepresentation") && (*v = n->repr, 1); }

static int GetFloatNodeValue(Node* n, double* v) { return can(n, T(FLOAT), false, "GetFloatNodeValue") && (*v = fval(n), 1); }
static int SetFloatNodeValue(Node* n, double v) {
  if (!can(n, T(FLOAT), true, "SetFloatNodeValue")) return 0;
  if (!inRange(n, v)) return fail(n->dev, INVALID_PARAMETER, "SetFloatNodeValue", "value outside min/max");
  fval(n) = v;
  return 1;
}
static int GetFloatNodeMin(Node* n, double* v) { return can(n, T(FLOAT), false, "GetFloatNodeMin") && (*v = n->lo, 1); }
static int GetFloatNodeMax(Node* n, double* v) { return can(n, T(FLOAT), false, "GetFloatNodeMax") && (*v = n->hi, 1); }
static int GetFloatNodeIncrement(Node* n, double* v) {
  return can(n, T(FLOAT), false, "GetFloatNodeIncrement") && n->inc > 0 && (*v = n->inc, 1);
}
static int GetFloatNodeUnit(Node* n, const char** v) { return can(n, T(FLOAT), false, "GetFloatNodeUnit") && (*v = n->unit.c_str(), 1); }
static int GetFloatNodeRepresentation(Node* n, u32* v) { return can(n, T(FLOAT), false, "GetFloatNodeRepresentation") && (*v = n->repr, 1); }

static int GetEnumNodeValuesList(Node* n, const void*** p, u32* c) {
  *p = nullptr; *c = 0;
  if (!can(n, T(ENUM), false, "GetEnumNodeValuesList")) return 0;
  n->list.clear();
  for (Node* e : n->kids) n->list.push_back(e->name.c_str());
  *p = n->list.data(); *c = n->list.size();
  return 1;
}
static int GetEnumNodeEntriesList(Node* n, const void*** p, u32* c) {
  *p = nullptr; *c = 0;
  if (!can(n, T(ENUM), false, "GetEnumNodeEntriesList")) return 0;
  give(n, n->kids, p, c);
  return 1;
}

static int GetStringNodeValue(Node* n, const char** v) {
  *v = nullptr;
  if (!can(n, T(STR) | T(ENUM) | T(ENTRY), false, "GetStringNodeValue")) return 0;
  Node* e = n->type == ENUM ? entry(n, nullptr, n->iv) : n;
  *v = n->type == STR ? n->sv.c_str() : e ? e->name.c_str() : "";
  return 1;
}
static int SetStringNodeValue(Node* n, const char* v) {
  if (!can(n, T(STR) | T(ENUM), true, "SetStringNodeValue")) return 0;
  Node* e = n->type == ENUM ? entry(n, v, 0) : nullptr;
  if (n->type == ENUM ? !e : strlen(v) > n->hi)
    return fail(n->dev, INVALID_PARAMETER, "SetStringNodeValue", "no such entry or string too long");
  if (e) n->iv = e->iv; else n->sv = v;
  return 1;
}
static int GetStringNodeMaxLength(Node* n, i64* v) { return can(n, T(STR), false, "GetStringNodeMaxLength") && (*v = n->hi, 1); }

static int GetBooleanNodeValue(Node* n, int* v) { return can(n, T(BOOL), false, "GetBooleanNodeValue") && (*v = n->iv != 0, 1); }
static int SetBooleanNodeValue(Node* n, int v) { return can(n, T(BOOL), true, "SetBooleanNodeValue") && (n->iv = v != 0, 1); }

static int CommandNodeExecute(Node* n) {
  if (!can(n, T(CMD), true, "CommandNodeExecute")) return 0;
  if (n->act) n->act(n->dev);
  return n->done = true;
}
static int CommandNodeIsDone(Node* n, int* v) { return can(n, T(CMD), true, "CommandNodeIsDone") && (*v = n->done, 1); }

// A register node's bytes are the device's register memory from its address on.
static int regCopy(Node* n, u8* buf, u64 len, bool write) {
  const char* call = write ? "SetRegisterNodeValue" : "GetRegisterNodeValue";
  if (!can(n, T(REG), write, call)) return 0;
  if (len > n->hi) return fail(n->dev, INVALID_PARAMETER, call, "longer than the register");
  u8* reg = n->dev->mem.data() + n->iv;
  if (write) memcpy(reg, buf, len); else memcpy(buf, reg, len);
  return 1;
}

#define BY_NAME(fn, P, A)                                                                         \
  EXP int velbetro_INode_##fn(Node* n P) { return fn(n A); }                                       \
  EXP int velbetro_INodeTree_##fn(Tree* t, const char* s P) { return fn(look(t, nullptr, s, #fn) A); } \
  EXP int velbetro_IDevice_##fn(Dev* d, const char* s P) { return fn(look(d ? &d->tree : nullptr, d, s, #fn) A); }
#define COMMA ,

static Node* look(Tree* t, Dev* d, const char* s, const char* call) {
  Node* n = t ? t->get(s) : nullptr;
  if (t && !n) fail(d, INVALID_PARAMETER, call, "no node of that name");
  return n;
}

BY_NAME(GetIntegerNodeValue, COMMA i64* v, COMMA v)
BY_NAME(SetIntegerNodeValue, COMMA i64 v, COMMA v)
BY_NAME(GetIntegerNodeMin, COMMA i64* v, COMMA v)
BY_NAME(GetIntegerNodeMax, COMMA i64* v, COMMA v)
BY_NAME(GetIntegerNodeIncrement, COMMA i64* v, COMMA v)
BY_NAME(GetIntegerNodeRepresentation, COMMA u32* v, COMMA v)
BY_NAME(GetFloatNodeValue, COMMA double* v, COMMA v)
BY_NAME(SetFloatNodeValue, COMMA double v, COMMA v)
BY_NAME(GetFloatNodeMin, COMMA double* v, COMMA v)
BY_NAME(GetFloatNodeMax, COMMA double* v, COMMA v)
BY_NAME(GetFloatNodeIncrement, COMMA double* v, COMMA v)
BY_NAME(GetFloatNodeUnit, COMMA const char** v, COMMA v)
BY_NAME(GetFloatNodeRepresentation, COMMA u32* v, COMMA v)
BY_NAME(GetEnumNodeValuesList, COMMA const void*** p COMMA u32* c, COMMA p COMMA c)
BY_NAME(GetEnumNodeEntriesList, COMMA const void*** p COMMA u32* c, COMMA p COMMA c)
BY_NAME(GetStringNodeValue, COMMA const char** v, COMMA v)
BY_NAME(SetStringNodeValue, COMMA const char* v, COMMA v)
BY_NAME(GetStringNodeMaxLength, COMMA i64* v, COMMA v)
BY_NAME(GetBooleanNodeValue, COMMA int* v, COMMA v)
BY_NAME(SetBooleanNodeValue, COMMA int v, COMMA v)
BY_NAME(CommandNodeExecute, , )
BY_NAME(CommandNodeIsDone, COMMA int* v, COMMA v)

static int implemented(Node* n) { return n && acc(n) != NI; }
static int available(Node* n) { return n && acc(n) != NI && acc(n) != NA; }
EXP Node* velbetro_INodeTree_GetNode(Tree* t, const char* s) { return t ? t->get(s) : nullptr; }
EXP Node* velbetro_INodeTree_GetRootNode(Tree* t) { return t ? t->root : nullptr; }
EXP int velbetro_INodeTree_IsImplemented(Tree* t, const char* s) { return implemented(velbetro_INodeTree_GetNode(t, s)); }
EXP int velbetro_INodeTree_IsAvailable(Tree* t, const char* s) { return available(velbetro_INodeTree_GetNode(t, s)); }
EXP Node* velbetro_IDevice_GetNode(Dev* d, const char* s) { return d ? d->node(s) : nullptr; }
EXP Node* velbetro_IDevice_GetRootNode(Dev* d) { return d ? d->tree.root : nullptr; }
EXP int velbetro_IDevice_IsImplemented(Dev* d, const char* s) { return implemented(velbetro_IDevice_GetNode(d, s)); }
EXP int velbetro_IDevice_IsAvailable(Dev* d, const char* s) { return available(velbetro_IDevice_GetNode(d, s)); }

// ---- INode: the node's own description
static const char* visNames[] = {"Beginner", "Expert", "Guru", "Invisible"};
static const char* propNames[] = {"Name", "DisplayName", "ToolTip", "Description", "Visibility", "Unit"};
static u32 visOf(Node* n) { return min(max(n->vis, n->imposedVis), (u32)INVISIBLE); }
static const char* prop(Node* n, int i) {
  const string* f[] = {&n->name, &n->display, &n->tip, &n->desc, nullptr, &n->unit};
  return i == 4 ? visNames[visOf(n)] : f[i]->c_str();
}

EXP u32 velbetro_INode_GetAccessMode(Node* n) { return n ? acc(n) : (u32)NI; }
EXP const char* velbetro_INode_GetName(Node* n, int full) { return n ? (full ? n->full : n->name).c_str() : nullptr; }
EXP u32 velbetro_INode_GetNameSpace(Node* n) { return n ? n->ns : 2; }
EXP u32 velbetro_INode_GetVisibility(Node* n) { return n ? visOf(n) : 99; }
EXP void velbetro_INode_InvalidateNode(Node*) {} // the stand-in keeps no cache to invalidate
EXP int velbetro_INode_IsCachable(Node* n) { return n && n->caching; }
EXP u32 velbetro_INode_GetCachingMode(Node* n) { return n ? n->caching : 3; }
EXP i64 velbetro_INode_GetPollingTime(Node*) { return -1; }
EXP const char* velbetro_INode_GetToolTip(Node* n) { return n ? n->tip.c_str() : nullptr; }
EXP const char* velbetro_INode_GetDescription(Node* n) { return n ? n->desc.c_str() : nullptr; }
EXP const char* velbetro_INode_GetDisplayName(Node* n) { return n ? n->display.c_str() : nullptr; }
EXP const char* velbetro_INode_GetEventID(Node* n) { return n ? "" : nullptr; }
EXP int velbetro_INode_IsStreamable(Node* n) { return n && n->stream; }
EXP void velbetro_INode_GetPropertyNames(Node* n, const char*** p, u32* c) {
  *p = n ? propNames : nullptr;
  *c = n ? 6 : 0;
}
EXP int velbetro_INode_GetProperty(Node* n, const char* name, const char** v, const char** attr) {
  *v = *attr = nullptr;
  for (int i = 0; n && i < 6; i++)
    if (!strcmp(name, propNames[i])) return *v = prop(n, i), *attr = "", 1;
  return 0;
}
EXP void velbetro_INode_ImposeAccessMode(Node* n, u32 m) { if (n) n->imposed = m; }
EXP void velbetro_INode_ImposeVisibility(Node* n, u32 v) { if (n) n->imposedVis = v; }
EXP Node* velbetro_INode_GetAlias(Node* n) { return n ? n->alias : nullptr; }
EXP u32 velbetro_INode_GetNodeType(Node* n) { return n ? n->type : 0; }
EXP void velbetro_INode_GetSubFeatures(Node* n, const void*** p, u32* c) { give(n, n ? n->kids : vector<Node*>(), p, c); }
EXP int velbetro_INode_IsSelector(Node* n) { return n && !n->selected.empty(); }
EXP void velbetro_INode_GetSelectedFeatures(Node* n, const void*** p, u32* c) { give(n, n ? n->selected : vector<Node*>(), p, c); }
EXP void velbetro_INode_GetSelectingFeatures(Node* n, const void*** p, u32* c) { give(n, n ? n->selecting : vector<Node*>(), p, c); }
EXP int velbetro_INode_SetRegisterNodeValue(Node* n, u8* b, u64 len) { return regCopy(n, b, len, true); }
EXP int velbetro_INode_GetRegisterNodeValue(Node* n, u8* b, u64 len) { return regCopy(n, b, len, false); }
EXP int velbetro_INode_GetRegisterNodeLength(Node* n, u64* v) { return can(n, T(REG), false, "GetRegisterNodeLength") && (*v = n->hi, 1); }
EXP int velbetro_INode_GetRegisterNodeAddress(Node* n, u64* v) { return can(n, T(REG), false, "GetRegisterNodeAddress") && (*v = n->iv, 1); }

// ---- the runtime
static const Spec apiSpec[] = {
  {"", "ApiParameters", CAT, RO, BEGINNER, 0, 0, 0, 0, "", "Settings of the camera runtime."},
  {"ApiParameters", "HeartbeatTime", FLOAT, RW, BEGINNER, 3, 0.1, 60, 0, "s", "Time between two heartbeats to a connected camera."},
  {"ApiParameters", "CommandMaxWaitTime", FLOAT, RW, EXPERT, 0.5, 0, 10, 0, "s", "Longest wait for a command's answer."},
  {"ApiParameters", "CommandWaitTime", FLOAT, RW, EXPERT, 0.05, 0, 10, 0, "s", "Wait before a command is sent again."},
  {"ApiParameters", "FrameBufferCount", INT, RW, BEGINNER, 8, 1, 1000, 1, "", "Frames each new image queue holds."},
};

static const Spec devSpec[] = {
  {"", "Root", CAT, RO, BEGINNER, 0, 0, 0, 0, "", "All features of the camera."},
  {"Root", "DeviceControl", CAT, RO, BEGINNER, 0, 0, 0, 0, "", "Identity of the camera."},
  {"DeviceControl", "DeviceVendorName", STR, RO, BEGINNER, 0, 0, 64, 0, "", "Name of the camera's maker."},
  {"DeviceControl", "DeviceModelName", STR, RO, BEGINNER, 0, 0, 64, 0, "", "Model of the camera."},
  {"DeviceControl", "DeviceUserID", STR, RW, BEGINNER, 0, 0, 15, 0, "", "Name the user gave the camera."},
  {"Root", "ImageFormatControl", CAT, RO, BEGINNER, 0, 0, 0, 0, "", "Size and format of the image."},
  {"ImageFormatControl", "SensorWidth", INT, RO, EXPERT, 1280, 1280, 1280, 1, "", "Width of the sensor in pixels."},
  {"ImageFormatControl", "SensorHeight", INT, RO, EXPERT, 1024, 1024, 1024, 1, "", "Height of the sensor in pixels."},
  {"ImageFormatControl", "Width", INT, RW, BEGINNER, 640, 16, 1280, 16, "", "Width of the image in pixels."},
  {"ImageFormatControl", "Height", INT, RW, BEGINNER, 480, 16, 1024, 2, "", "Height of the image in pixels."},
  {"ImageFormatControl", "OffsetX", INT, RW, BEGINNER, 0, 0, 1280, 1, "", "Horizontal offset of the image on the sensor."},
  {"ImageFormatControl", "OffsetY", INT, RW, BEGINNER, 0, 0, 1024, 1, "", "Vertical offset of the image on the sensor."},
  {"ImageFormatControl", "PixelFormat", ENUM, RW, BEGINNER, MONO8, 0, 0, 0, "", "Format of the pixels."},
  {"PixelFormat", "Mono8", ENTRY, RO, BEGINNER, MONO8, 0, 0, 0, "", "8-bit monochrome."},
  {"PixelFormat", "Mono16", ENTRY, RO, BEGINNER, 0x01100007, 0, 0, 0, "", "16-bit monochrome."},
  {"PixelFormat", "BayerRG8", ENTRY, RO, BEGINNER, 0x01080009, 0, 0, 0, "", "8-bit Bayer, red-green first."},
  {"PixelFormat", "RGB8Packed", ENTRY, RO, BEGINNER, 0x02180014, 0, 0, 0, "", "24-bit RGB."},
  {"ImageFormatControl", "ReverseX", BOOL, RW, EXPERT, 0, 0, 1, 1, "", "Mirrors the image horizontally."},
  {"Root", "AcquisitionControl", CAT, RO, BEGINNER, 0, 0, 0, 0, "", "Image acquisition."},
  {"AcquisitionControl", "AcquisitionStart", CMD, WO, BEGINNER, 0, 0, 0, 0, "", "Starts the acquisition."},
  {"AcquisitionControl", "AcquisitionStop", CMD, WO, BEGINNER, 0, 0, 0, 0, "", "Stops the acquisition."},
  {"AcquisitionControl", "ExposureTime", FLOAT, RW, BEGINNER, 10000, 10, 1000000, 0, "us", "Exposure time."},
  {"AcquisitionControl", "ExposureTimeAbs", FLOAT, RW, GURU, 10000, 10, 1000000, 0, "us", "Exposure time (older name)."},
  {"AcquisitionControl", "GainSelector", ENUM, RW, BEGINNER, 0, 0, 0, 0, "", "Gain that Gain controls."},
  {"GainSelector", "All", ENTRY, RO, BEGINNER, 0, 0, 0, 0, "", "All channels."},
  {"GainSelector", "Red", ENTRY, RO, BEGINNER, 1, 0, 0, 0, "", "Red channel."},
  {"GainSelector", "Blue", ENTRY, RO, BEGINNER, 2, 0, 0, 0, "", "Blue channel."},
  {"AcquisitionControl", "Gain", FLOAT, RW, BEGINNER, 0, 0, 24, 0, "dB", "Gain of the selected channel."},
  {"Root", "UserDataRegister", REG, RW, GURU, PROTECTED, 0, 16, 0, "", "Free register bytes for the user's data."},
  {"Root", "GevMACAddress", INT, RO, EXPERT, 0, 0, 281474976710655.0, 1, "", "MAC address of the camera."},
};

static const Spec statSpec[] = {
  {"", "Statistics", CAT, RO, BEGINNER, 0, 0, 0, 0, "", "Image statistics."},
  {"Statistics", "ImagesReceived", INT, RO, BEGINNER, 0, 0, 4294967295.0, 1, "", "Images received from the camera."},
  {"Statistics", "ImagesDropped", INT, RO, BEGINNER, 0, 0, 4294967295.0, 1, "", "Images dropped for want of room."},
};

static const Spec chunkSpec[] = {
  {"", "ChunkData", CAT, RO, BEGINNER, 0, 0, 0, 0, "", "Data the camera sent with the image."},
  {"ChunkData", "ChunkFrameID", INT, RO, BEGINNER, 0, 0, 4294967295.0, 1, "", "ID of the image."},
  {"ChunkData", "ChunkTimestamp", INT, RO, BEGINNER, 0, 0, 9.2e18, 1, "", "Camera time of the image."},
  {"ChunkData", "ChunkExposureTime", FLOAT, RO, BEGINNER, 0, 10, 1000000, 0, "us", "Exposure time of the image."},
};

static const struct {
  int kind; u32 ip, mask, version, big, charset; u8 sup, en; u64 mac; const char *serial, *model, *devver, *info, *user;
} cams[] = {
  {GEV, 0x7F000002, 0xFF000000, 0x00020000, 0, 1, 7, 5, 0x0050C2A10001, "SIM-G-0001", "SimCam G1280", "2.1.0", "GigE Vision, on loopback", "bench"},
  {GEV, 0x7F010005, 0xFFFF0000, 0x00010002, 1, 1, 7, 6, 0x0050C2A10002, "SIM-G-0002", "SimCam G1280", "1.4.2", "GigE Vision, off the local subnets", ""},
  {U3V, 0, 0, 0x00010000, 0, 0, 0, 0, 0x0050C2A10003, "SIM-U-0003", "SimCam U1280", "3.0.1", "USB3 Vision", "usb"},
};

static void start(Dev* d) { d->running = true; }
static void stop(Dev* d) { d->running = false; }

static Dev* makeDev(int i) {
  Dev* d = new Dev();
  auto& c = cams[i];
  d->kind = c.kind; d->ip = c.ip; d->mask = c.mask; d->gw = 0; d->version = c.version; d->big = c.big;
  d->charset = c.charset; d->sup = c.sup; d->en = c.en; d->mac = c.mac; d->serial = c.serial;
  d->model = c.model; d->devver = c.devver; d->info = c.info; d->vendor = "Stand-in Imaging";
  build(d->tree, devSpec, size(devSpec), d, true);
  build(d->stats, statSpec, size(statSpec), d, false);
  d->node("DeviceVendorName")->sv = d->vendor;
  d->node("DeviceModelName")->sv = d->model;
  d->node("DeviceUserID")->sv = c.user;
  d->node("GevMACAddress")->iv = d->mac;
  d->node("GevMACAddress")->repr = 4; // HEX_NUMBER
  d->node("OffsetX")->less = d->node("Width");
  d->node("OffsetY")->less = d->node("Height");
  d->node("AcquisitionStart")->act = start;
  d->node("AcquisitionStop")->act = stop;
  Node *e = d->node("ExposureTime"), *ea = d->node("ExposureTimeAbs"), *gs = d->node("GainSelector"), *g = d->node("Gain");
  e->alias = ea;
  ea->same = e;
  gs->selected.push_back(g);
  g->selecting.push_back(gs);
  g->selBy = gs;
  Node* r = d->node("UserDataRegister");
  r->ns = 0;
  r->full = "Cust::" + r->name;
  return d;
}

EXP void velbetro_InitCameraAPI() {
  if (api) return;
  api = new Api();
  build(api->params, apiSpec, size(apiSpec), nullptr, false);
  for (int i = 0; i < 3; i++) api->devs.emplace_back(makeDev(i));
  char host[256] = "";
  gethostname(host, sizeof host - 1);
  u64 h = 14695981039346656037ull; // FNV-1a of the host name
  for (char* p = host; *p; p++) h = (h ^ (u8)*p) * 1099511628211ull;
  char hex[17];
  snprintf(hex, sizeof hex, "%016llx", (unsigned long long)h);
  api->hash = hex;
}

static void freeFrames(Dev* d);
EXP void velbetro_ExitCameraAPI() {
  if (!api) return;
  for (auto& d : api->devs) freeFrames(d.get());
  delete api;
  api = nullptr;
}
EXP Api* velbetro_GetCameraAPI() { return api; }

EXP const char* velbetro_ICameraAPI_GetAPIVersion(Api* a) { return a ? "CameraSuite stand-in runtime 1.0" : nullptr; }
EXP const char* velbetro_ICameraAPI_GetGevDriverVersion(Api* a) { return a ? "stand-in: no GEV driver" : nullptr; }
EXP const char* velbetro_ICameraAPI_GetU3VDriverVersion(Api* a) { return a ? "stand-in: no U3V driver" : nullptr; }
EXP const char* velbetro_ICameraAPI_GetLicenseInfo(Api* a) { return a ? "No licence is installed (stand-in runtime)" : nullptr; }
EXP const char* velbetro_ICameraAPI_GetHardwareHash(Api* a) { return a ? a->hash.c_str() : nullptr; }
EXP int velbetro_ICameraAPI_IsUsingKernelDriver(Api*) { return 0; }
EXP u32 velbetro_ICameraAPI_GetLastError(Api* a, int clear) {
  u32 r = a ? a->last : 0;
  if (a && clear) a->last = 0;
  return r;
}
EXP int velbetro_ICameraAPI_RegisterCallback(Api* a, Callback f) { return a && f && (a->cb = f); }
EXP int velbetro_ICameraAPI_UnregisterCallback(Api* a, Callback f) { return a && a->cb == f && !(a->cb = nullptr); }
EXP Node* velbetro_ICameraAPI_GetApiRootParametersNode(Api* a) { return a ? a->params.root : nullptr; }
EXP Node* velbetro_ICameraAPI_GetApiParametersNode(Api* a, const char* s) { return a ? a->params.get(s) : nullptr; }
EXP void velbetro_ICameraAPI_SetHeartbeatTime(Api* a, double t) { if (a) SetFloatNodeValue(a->params.get("HeartbeatTime"), t); }
EXP double velbetro_ICameraAPI_GetHeartbeatTime(Api* a) { return a ? a->params.get("HeartbeatTime")->fv : 0; }
EXP int velbetro_ICameraAPI_SetCommandWaitTime(Api* a, double maxWait, double wait) {
  if (!a) return 0;
  Node *m = a->params.get("CommandMaxWaitTime"), *c = a->params.get("CommandWaitTime");
  if (wait > maxWait || !inRange(m, maxWait) || !inRange(c, wait))
    return fail(nullptr, INVALID_PARAMETER, "SetCommandWaitTime", "negative, out of range, or the wait is longer than the max wait");
  m->fv = maxWait;
  c->fv = wait;
  return 1;
}
EXP void velbetro_ICameraAPI_GetCommandWaitTime(Api* a, double* maxWait, double* wait) {
  *maxWait = a ? a->params.get("CommandMaxWaitTime")->fv : 0;
  *wait = a ? a->params.get("CommandWaitTime")->fv : 0;
}
EXP u32 velbetro_ICameraAPI_GetFrameBufferCount(Api* a) { return a ? a->params.get("FrameBufferCount")->iv : 0; }

// ---- discovery, identity and network setup
// True when some IPv4 address of this machine's interfaces lies in ip's subnet under mask.
static bool onSubnets(u32 ip, u32 mask) {
  ifaddrs* list;
  bool on = false;
  if (getifaddrs(&list)) return false;
  for (ifaddrs* i = list; i; i = i->ifa_next)
    if (i->ifa_addr && i->ifa_addr->sa_family == AF_INET &&
        (ntohl(((sockaddr_in*)i->ifa_addr)->sin_addr.s_addr) & mask) == (ip & mask))
      on = true;
  freeifaddrs(list);
  return on;
}
static bool isFound(Dev* d) { return api && find(api->found.begin(), api->found.end(), d) != api->found.end(); }
static void giveDevs(Api* a, const vector<Dev*>& v, void*** p, u32* c) {
  a->list.assign(v.begin(), v.end());
  *p = a->list.data();
  *c = v.size();
}

EXP void velbetro_ICameraAPI_FindAllDevices(Api* a, double, u8 flags, u32 type) {
  if (!a) return;
  a->found.clear();
  for (auto& d : a->devs)
    if ((type == ANY || type == (u32)d->kind) && (d->kind == U3V || flags & BROADCAST || onSubnets(d->ip, d->mask)))
      a->found.push_back(d.get());
}
EXP void velbetro_ICameraAPI_FindGevDevice(Api* a, u32 ip, double) {
  if (!a) return;
  for (auto& d : a->devs)
    if (d->kind == GEV && d->ip == ip && !isFound(d.get())) a->found.push_back(d.get());
}
EXP void velbetro_ICameraAPI_ClearSocketMap(Api* a) { if (a) a->found.clear(); }
EXP void velbetro_ICameraAPI_DeleteU3VDevice(Api* a, Dev* d) {
  if (a && d && d->kind == U3V) a->found.erase(remove(a->found.begin(), a->found.end(), d), a->found.end());
}
EXP void velbetro_ICameraAPI_GetAllDevices(Api* a, void*** p, u32* c) {
  *p = nullptr; *c = 0;
  if (a) giveDevs(a, a->found, p, c);
}
EXP void velbetro_ICameraAPI_GetDeviceByIp(Api* a, u32 ip, void*** p, u32* c) {
  *p = nullptr; *c = 0;
  if (!a) return;
  vector<Dev*> v;
  for (Dev* d : a->found)
    if (d->ip == ip) v.push_back(d);
  giveDevs(a, v, p, c);
}
static Dev* findBy(Api* a, u64 mac, const char* serial) {
  for (Dev* d : a ? a->found : vector<Dev*>())
    if (serial ? d->serial == serial : d->mac == mac) return d;
  return nullptr;
}
EXP Dev* velbetro_ICameraAPI_GetDeviceByMac(Api* a, u64 mac) { return findBy(a, mac, nullptr); }
EXP Dev* velbetro_ICameraAPI_GetDeviceBySerialNumber(Api* a, const char* s) { return findBy(a, 0, s ? s : ""); }

EXP u32 velbetro_IDevice_GetIpAddress(Dev* d) { return d ? d->ip : 0; }
EXP u32 velbetro_IDevice_GetSubnetMask(Dev* d) { return d ? d->mask : 0; }
EXP u32 velbetro_IDevice_GetGateway(Dev* d) { return d ? d->gw : 0; }
EXP u64 velbetro_IDevice_GetMacAddress(Dev* d) { return d ? d->mac : 0; }
EXP u32 velbetro_IDevice_GetVersion(Dev* d) { return d ? d->version : 0; }
EXP int velbetro_IDevice_IsBigEndianDevice(Dev* d) { return d && d->big; }
EXP u32 velbetro_IDevice_GetCharacterSet(Dev* d) { return d ? d->charset : 0; }
EXP u8 velbetro_IDevice_GetSupportedIpConfiguration(Dev* d) { return d ? d->sup : 0; }
EXP u8 velbetro_IDevice_GetEnabledIpConfiguration(Dev* d) { return d ? d->en : 0; }
EXP int velbetro_IDevice_SetIpConfiguration(Dev* d, u8 cfg) {
  if (!d) return 0;
  if (cfg & ~d->sup) return fail(d, INVALID_PARAMETER, "SetIpConfiguration", "the device does not support that configuration");
  d->en = cfg;
  return 1;
}
EXP const char* velbetro_IDevice_GetManufacturerName(Dev* d) { return d ? d->vendor.c_str() : nullptr; }
EXP const char* velbetro_IDevice_GetModelName(Dev* d) { return d ? d->model.c_str() : nullptr; }
EXP const char* velbetro_IDevice_GetDeviceVersion(Dev* d) { return d ? d->devver.c_str() : nullptr; }
EXP const char* velbetro_IDevice_GetManufacturerSpecificInfo(Dev* d) { return d ? d->info.c_str() : nullptr; }
EXP const char* velbetro_IDevice_GetSerialNumber(Dev* d) { return d ? d->serial.c_str() : nullptr; }
EXP const char* velbetro_IDevice_GetUserDefinedName(Dev* d) { return d ? d->node("DeviceUserID")->sv.c_str() : nullptr; }
EXP int velbetro_IDevice_SetUserDefinedName(Dev* d, const char* s) {
  if (!d) return 0;
  Node* n = d->node("DeviceUserID");
  if (strlen(s) > n->hi) return fail(d, INVALID_PARAMETER, "SetUserDefinedName", "longer than 15 characters");
  n->sv = s;
  return 1;
}
EXP int velbetro_IDevice_IsU3VDevice(Dev* d) { return d && d->kind == U3V; }
EXP u32 velbetro_IDevice_GetDeviceType(Dev* d) { return d ? d->kind : 99; }
EXP int velbetro_IDevice_IsSameSubnet(Dev* d) { return d && d->ip && onSubnets(d->ip, d->mask); }
EXP int velbetro_IDevice_IsOnNetwork(Dev* d) { return d && isFound(d); }

EXP u32 velbetro_IDevice_IsValidIpMaskGw(Dev* d, u32 ip, u32 mask, u32 gw, int noSocket) {
  u32 host = ~mask;
  if (!d || !ip || !mask || host & (host + 1) || !(ip & host) || (ip | mask) == ~0u) return CONFIG_BAD;
  if (gw && (gw & mask) != (ip & mask)) return CONFIG_GWSUBNET_WRONG;
  for (auto& o : api->devs)
    if (o.get() != d && o->ip == ip) return CONFIG_IPTAKEN;
  if (!noSocket && !onSubnets(ip, mask)) return CONFIG_IPSUBNET_WRONG;
  return CONFIG_GOOD;
}
EXP int velbetro_IDevice_ForceIpAddress(Dev* d, u32 ip, u32 mask, u32 gw, u32* status, double, u32) {
  *status = d ? (u32)SUCCESS : (u32)INVALID_PARAMETER;
  if (!d) return 0;
  if (d->kind != GEV) *status = NOT_IMPLEMENTED;
  else if (velbetro_IDevice_IsValidIpMaskGw(d, ip, mask, gw, 1) != CONFIG_GOOD) *status = INVALID_PARAMETER;
  if (*status) return fail(d, *status, "ForceIpAddress", d->kind != GEV ? "not a GEV device" : "bad address, mask or gateway");
  d->ip = ip; d->mask = mask; d->gw = gw;
  return 1;
}

// ---- connection
EXP int velbetro_IDevice_Connect(Dev* d) {
  if (!d) return 0;
  if (d->connected) return 1;
  if (!isFound(d)) return fail(d, ACCESS_DENIED, "Connect", "the device has not been found");
  if (d->kind == GEV && !onSubnets(d->ip, d->mask)) return fail(d, ACCESS_DENIED, "Connect", "the device is not on this machine's subnets");
  d->connected = true;
  d->t0 = nowUs();
  send(d, EV_CONNECT, 0, 0, "connected");
  return 1;
}
EXP void velbetro_IDevice_Disconnect(Dev* d) {
  if (!d || !d->connected) return;
  d->connected = d->running = false;
  send(d, EV_DISCONNECT, 0, 0, "disconnected");
}
EXP int velbetro_IDevice_IsConnected(Dev* d) { return d && d->connected; }

// ---- registers and memory
// Checks one access of len bytes at addr; returns its status.
static u32 memCheck(Dev* d, int kind, u32 addr, u64 len, bool write, bool reg) {
  if (d->kind != kind) return NOT_IMPLEMENTED;
  if (!d->connected) return ACCESS_DENIED;
  if (reg && addr % 4) return BAD_ALIGNMENT;
  if (addr + len > MEM) return INVALID_ADDRESS;
  if (write && addr < PROTECTED) return WRITE_PROTECT;
  return SUCCESS;
}
static int reg(Dev* d, u32 addr, u32* v, u32* status, bool write, const char* call) {
  *status = d ? memCheck(d, d->kind, addr, 4, write, true) : (u32)INVALID_PARAMETER;
  if (!d || *status) return d ? fail(d, *status, call, "register access refused") : 0;
  u32 x = *v;
  if (!write) memcpy(&x, &d->mem[addr], 4);
  if (d->big) x = __builtin_bswap32(x);
  if (write) memcpy(&d->mem[addr], &x, 4); else *v = x;
  return 1;
}
EXP int velbetro_IDevice_SetRegister(Dev* d, u32 addr, u32 v, u32* status, double, u32) { return reg(d, addr, &v, status, true, "SetRegister"); }
EXP int velbetro_IDevice_GetRegister(Dev* d, u32 addr, u32* v, u32* status, double, u32) { return reg(d, addr, v, status, false, "GetRegister"); }
static int regMulti(Dev* d, uint16_t n, u32* addr, u32* v, uint16_t* idx, u32* status, bool write, const char* call) {
  *idx = 0;
  *status = SUCCESS;
  for (uint16_t i = 0; i < n; i++)
    if (!reg(d, addr[i], &v[i], status, write, call)) return *idx = i, 0;
  return d != nullptr;
}
EXP int velbetro_IDevice_SetRegisterMulti(Dev* d, uint16_t n, u32* a, u32* v, uint16_t* i, u32* s, double, u32) { return regMulti(d, n, a, v, i, s, true, "SetRegisterMulti"); }
EXP int velbetro_IDevice_GetRegisterMulti(Dev* d, uint16_t n, u32* a, u32* v, uint16_t* i, u32* s, double, u32) { return regMulti(d, n, a, v, i, s, false, "GetRegisterMulti"); }
static int memory(Dev* d, int kind, u32 addr, uint16_t len, u8* buf, u32* status, bool write, const char* call) {
  *status = d ? memCheck(d, kind, addr, len, write, false) : (u32)INVALID_PARAMETER;
  if (!d || *status) return d ? fail(d, *status, call, "memory access refused") : 0;
  if (write) memcpy(&d->mem[addr], buf, len); else memcpy(buf, &d->mem[addr], len);
  return 1;
}
EXP int velbetro_IDevice_GetMemory(Dev* d, u32 a, uint16_t n, u8* b, u32* s, double, u32) { return memory(d, GEV, a, n, b, s, false, "GetMemory"); }
EXP int velbetro_IDevice_SetMemory(Dev* d, u32 a, uint16_t n, u8* b, u32* s, double, u32) { return memory(d, GEV, a, n, b, s, true, "SetMemory"); }
EXP int velbetro_IDevice_GetMemoryU3V(Dev* d, u32 a, uint16_t n, u8* b, u32* s, double, u32) { return memory(d, U3V, a, n, b, s, false, "GetMemoryU3V"); }
EXP int velbetro_IDevice_SetMemoryU3V(Dev* d, u32 a, uint16_t n, u8* b, u32* s, double, u32) { return memory(d, U3V, a, n, b, s, true, "SetMemoryU3V"); }

EXP Node* velbetro_IDevice_GetRootStatisticsNode(Dev* d) { return d ? d->stats.root : nullptr; }
EXP Node* velbetro_IDevice_GetStatisticsNode(Dev* d, const char* s) { return d ? d->stats.get(s) : nullptr; }

// ---- images
static u32 capacity(Dev* d) { return d->qsize ? d->qsize : velbetro_ICameraAPI_GetFrameBufferCount(api); }
static i64& stat(Dev* d, const char* s) { return d->stats.get(s)->iv; }

// Makes the camera's next frame on channel ch and queues it; returns whether it was queued.
static int capture(Dev* d, int ch) {
  u32 id = d->nextId++, w = d->node("Width")->iv, h = d->node("Height")->iv, pix = d->node("PixelFormat")->iv;
  u32 bpp = bitsPerPixel(pix), bytes = bpp / 8, line = w * bpp / 8;
  stat(d, "ImagesReceived")++;
  u8* data = nullptr;
  if (d->user) {
    if (!d->bufs[ch].empty() && d->bufs[ch].front().second >= line * h) data = d->bufs[ch].front().first;
    if (!d->bufs[ch].empty()) d->bufs[ch].pop_front();
    if (!data) return stat(d, "ImagesDropped")++, 0;
  }
  Frame* f = new Frame{id, w, h, (u32)d->node("OffsetX")->iv, (u32)d->node("OffsetY")->iv, pix, line, line * h,
                       (u64)nowUs() * 1000, (u64)(nowUs() - d->t0)};
  if (!data) f->own.resize(f->size), data = f->own.data();
  f->data = data;
  bool rev = d->node("ReverseX")->iv;
  for (u32 y = 0; y < h; y++)
    for (u32 x = 0; x < w; x++) memset(data + y * line + x * bytes, ((rev ? w - 1 - x : x) + y + id) & 255, bytes);
  build(f->chunks, chunkSpec, size(chunkSpec), nullptr, false);
  f->chunks.get("ChunkFrameID")->iv = id;
  f->chunks.get("ChunkTimestamp")->iv = f->cts;
  f->chunks.get("ChunkExposureTime")->fv = fval(d->node("ExposureTime"));
  auto& q = d->q[ch];
  while (q.size() >= capacity(d)) {
    delete q.front();
    q.pop_front();
    stat(d, "ImagesDropped")++;
  }
  q.push_back(f);
  return 1;
}
static bool channelOk(Dev* d, int ch, const char* call) {
  return d && ((ch == 0 || ch == 1) || fail(d, INVALID_PARAMETER, call, "no such channel"));
}
EXP int velbetro_IDevice_WaitForImageOnChannel(Dev* d, double, int ch) {
  if (!channelOk(d, ch, "WaitForImage")) return 0;
  return d->running ? capture(d, ch) : !d->q[ch].empty();
}
EXP int velbetro_IDevice_WaitForImage(Dev* d, double t) { return velbetro_IDevice_WaitForImageOnChannel(d, t, 0); }
EXP int velbetro_IDevice_GetImageInfoFromChannel(Dev* d, Frame** f, int ch) {
  *f = channelOk(d, ch, "GetImageInfo") && !d->q[ch].empty() ? d->q[ch].front() : nullptr;
  return *f != nullptr;
}
EXP int velbetro_IDevice_GetImageInfo(Dev* d, Frame** f) { return velbetro_IDevice_GetImageInfoFromChannel(d, f, 0); }
// Takes f off its queue (or the held list); true when it was there.
static bool unlink(Dev* d, Frame* f, bool held) {
  for (auto& q : d->q)
    for (auto i = q.begin(); i != q.end(); ++i)
      if (*i == f) return q.erase(i), true;
  auto i = find(d->held.begin(), d->held.end(), f);
  return held && i != d->held.end() && (d->held.erase(i), true);
}
EXP int velbetro_IDevice_PopImage(Dev* d, Frame* f) { return d && f && unlink(d, f, true) && (delete f, 1); }
EXP int velbetro_IDevice_HoldImage(Dev* d, Frame* f) { return d && f && unlink(d, f, false) && (d->held.push_back(f), 1); }
EXP void velbetro_IDevice_ClearImageBuffer(Dev* d) {
  if (!d) return;
  for (auto& q : d->q) {
    for (Frame* f : q) delete f;
    q.clear();
  }
}
static void freeFrames(Dev* d) {
  velbetro_IDevice_ClearImageBuffer(d);
  for (Frame* f : d->held) delete f;
  d->held.clear();
}
EXP int velbetro_IDevice_IsBufferEmptyOnChannel(Dev* d, int ch) { return channelOk(d, ch, "IsBufferEmpty") && d->q[ch].empty(); }
EXP int velbetro_IDevice_IsBufferEmpty(Dev* d) { return velbetro_IDevice_IsBufferEmptyOnChannel(d, 0); }
EXP int velbetro_IDevice_IsBufferFullOnChannel(Dev* d, int ch) { return channelOk(d, ch, "IsBufferFull") && d->q[ch].size() >= capacity(d); }
EXP int velbetro_IDevice_IsBufferFull(Dev* d) { return velbetro_IDevice_IsBufferFullOnChannel(d, 0); }
EXP u32 velbetro_IDevice_GetPendingImagesCountOnChannel(Dev* d, int ch) { return channelOk(d, ch, "GetPendingImagesCount") ? d->q[ch].size() : 0; }
EXP u32 velbetro_IDevice_GetPendingImagesCount(Dev* d) { return velbetro_IDevice_GetPendingImagesCountOnChannel(d, 0); }
EXP int velbetro_IDevice_SetImageBufferFrameCount(Dev* d, u32 n) {
  if (!d) return 0;
  if (!n) return fail(d, INVALID_PARAMETER, "SetImageBufferFrameCount", "a queue holds at least one frame");
  d->qsize = n;
  return 1;
}
EXP void velbetro_IDevice_ResetImageQueue(Dev* d) {
  if (!d) return;
  velbetro_IDevice_ClearImageBuffer(d);
  for (auto& b : d->bufs) b.clear();
}
static int initQueue(Dev* d, u32 n, bool user) {
  if (!velbetro_IDevice_SetImageBufferFrameCount(d, n)) return 0;
  velbetro_IDevice_ResetImageQueue(d);
  d->user = user;
  return 1;
}
EXP int velbetro_IDevice_InitKernelImageQueue(Dev* d, u32 n) { return initQueue(d, n, false); }
EXP int velbetro_IDevice_InitUserImageQueue(Dev* d, u32 n) { return initQueue(d, n, true); }
EXP int velbetro_IDevice_AddToUserImageQueueOnChannel(Dev* d, u8* buf, u32 size, int ch) {
  if (!channelOk(d, ch, "AddToUserImageQueue")) return 0;
  if (!d->user || !buf) return fail(d, INVALID_PARAMETER, "AddToUserImageQueue", "no user image queue, or no buffer");
  d->bufs[ch].emplace_back(buf, size);
  return 1;
}
EXP int velbetro_IDevice_AddToUserImageQueue(Dev* d, u8* buf, u32 size) { return velbetro_IDevice_AddToUserImageQueueOnChannel(d, buf, size, 0); }

EXP u8* velbetro_IImageInfo_GetRawData(Frame* f, u32 line) { return f && line < f->h ? f->data + line * f->line : nullptr; }
EXP u32 velbetro_IImageInfo_GetRawDataSize(Frame* f) { return f ? f->size : 0; }
EXP u32 velbetro_IImageInfo_GetLineSize(Frame* f) { return f ? f->line : 0; }
EXP u64 velbetro_IImageInfo_GetTimestamp(Frame* f) { return f ? f->ts : 0; }
EXP u64 velbetro_IImageInfo_GetCameraTimestamp(Frame* f) { return f ? f->cts : 0; }
static int pair2(Frame* f, u32 a, u32 b, u32* x, u32* y) { return *x = f ? a : 0, *y = f ? b : 0, f != nullptr; }
EXP int velbetro_IImageInfo_GetSize(Frame* f, u32* x, u32* y) { return pair2(f, f ? f->w : 0, f ? f->h : 0, x, y); }
EXP int velbetro_IImageInfo_GetOffset(Frame* f, u32* x, u32* y) { return pair2(f, f ? f->ox : 0, f ? f->oy : 0, x, y); }
EXP int velbetro_IImageInfo_GetPadding(Frame* f, u32* x, u32* y) { return pair2(f, 0, 0, x, y); }
EXP int velbetro_IImageInfo_GetPixelType(Frame* f, u32* p) { return *p = f ? f->pix : 0, f != nullptr; }
EXP u32 velbetro_IImageInfo_GetImageID(Frame* f) { return f ? f->id : 0; }
EXP u32 velbetro_IImageInfo_GetMissingPackets(Frame*) { return 0; }
EXP Node* velbetro_IImageInfo_GetChunkRootNode(Frame* f) { return f ? f->chunks.root : nullptr; }
EXP Node* velbetro_IImageInfo_GetChunkNode(Frame* f, const char* s) { return f ? f->chunks.get(s) : nullptr; }
EXP int velbetro_IImageInfo_IsReadable(Frame* f, const char* s) {
  Node* n = velbetro_IImageInfo_GetChunkNode(f, s);
  return n && n->type != CAT && (acc(n) == RO || acc(n) == RW);
}

// ---- image processing
struct Bmp { u32 pix, sx, sy, px, py, line; vector<u8> data; };
struct Algo;
struct Set { Algo* alg; bool results; Tree tree; }; // an algorithm's params or results
struct Algo {
  string name, desc; u32 cls; bool sse = true;
  const Spec *params, *results; size_t nParams, nResults;
  vector<unique_ptr<Set>> sets;
};
struct Img {
  vector<unique_ptr<Algo>> algs;
  set<Bmp*> bmps;
  vector<void*> list;
  bool sse = true;
};
static Img* img;

static const Spec noSpec[] = {{"", "Params", CAT, RO, BEGINNER, 0, 0, 0, 0, "", "Parameters of the algorithm."}};
static const Spec noResults[] = {{"", "Results", CAT, RO, BEGINNER, 0, 0, 0, 0, "", "Results of the algorithm."}};
static const Spec thresholdParams[] = {
  noSpec[0], {"Params", "Threshold", INT, RW, BEGINNER, 128, 0, 255, 1, "", "Lowest input value that becomes white."}};
static const Spec thresholdResults[] = {
  noResults[0], {"Results", "PixelsAbove", INT, RO, BEGINNER, 0, 0, 4294967295.0, 1, "", "Pixels at or above the threshold."}};

EXP void velbetro_InitImageProcAPI() {
  if (img) return;
  img = new Img();
  img->algs.emplace_back(new Algo{"Invert", "Turns every value v into its maximum less v (8- and 16-bit data).", 1, true,
                                  noSpec, noResults, 1, 1});
  img->algs.emplace_back(new Algo{"Threshold", "Turns a Mono8 image into black and white at a threshold.", 2, true,
                                  thresholdParams, thresholdResults, 2, 2});
}
EXP void velbetro_ExitImageProcAPI() {
  if (!img) return;
  for (Bmp* b : img->bmps) delete b;
  delete img;
  img = nullptr;
}
EXP Img* velbetro_GetImageProcAPI() { return img; }

EXP void velbetro_IImageProcAPI_CreateBitmap(Img* a, Bmp** b) {
  *b = a ? new Bmp() : nullptr;
  if (a) a->bmps.insert(*b);
}
EXP void velbetro_IImageProcAPI_DestroyBitmap(Img* a, Bmp* b) {
  if (a && a->bmps.erase(b)) delete b;
}
EXP int velbetro_IImageBitmap_Resize(Bmp* b, u32 pix, u32 sx, u32 sy, u32 px, u32 py) {
  u32 bpp = bitsPerPixel(pix);
  if (!b || !sx || !sy || !bpp) return 0;
  *b = Bmp{pix, sx, sy, px, py, sx * bpp / 8 + px, {}};
  b->data.assign((size_t)b->line * sy + py, 0);
  return 1;
}
EXP void velbetro_IImageBitmap_Reset(Bmp* b) { if (b) *b = Bmp(); }
EXP u8* velbetro_IImageBitmap_GetRawData(Bmp* b, u32 line) { return b && line < b->sy ? b->data.data() + line * b->line : nullptr; }
EXP u32 velbetro_IImageBitmap_GetRawDataSize(Bmp* b) { return b ? b->data.size() : 0; }
EXP u32 velbetro_IImageBitmap_GetLineSize(Bmp* b) { return b ? b->line : 0; }
EXP int velbetro_IImageBitmap_GetSize(Bmp* b, u32* x, u32* y) { return *x = b ? b->sx : 0, *y = b ? b->sy : 0, b != nullptr; }
EXP int velbetro_IImageBitmap_GetPadding(Bmp* b, u32* x, u32* y) { return *x = b ? b->px : 0, *y = b ? b->py : 0, b != nullptr; }
EXP int velbetro_IImageBitmap_GetPixelType(Bmp* b, u32* p) { return *p = b ? b->pix : 0, b != nullptr; }
EXP void velbetro_IImageInfo_GetImageBitmapHandle(Frame* f, Bmp* b) {
  if (f && velbetro_IImageBitmap_Resize(b, f->pix, f->w, f->h, 0, 0)) memcpy(b->data.data(), f->data, f->size);
}

EXP u32 velbetro_IImageProcAPI_GetAlgorithmCount(Img* a) { return a ? a->algs.size() : 0; }
EXP void velbetro_IImageProcAPI_GetAllAlgorithms(Img* a, void*** p, u32* c) {
  *p = nullptr; *c = 0;
  if (!a) return;
  a->list.clear();
  for (auto& g : a->algs) a->list.push_back(g.get());
  *p = a->list.data(); *c = a->list.size();
}
EXP Algo* velbetro_IImageProcAPI_GetAlgorithmByIndex(Img* a, u32 i) { return a && i < a->algs.size() ? a->algs[i].get() : nullptr; }
EXP Algo* velbetro_IImageProcAPI_GetAlgorithmByName(Img* a, const char* s) {
  for (size_t i = 0; a && s && i < a->algs.size(); i++)
    if (a->algs[i]->name == s) return a->algs[i].get();
  return nullptr;
}
EXP int velbetro_IImageProcAPI_IsUsingSSE(Img* a) { return a && a->sse; }
EXP void velbetro_IImageProcAPI_SetUsingSSE(Img* a, int on) { if (a) a->sse = on; }
EXP const char* velbetro_IAlgorithm_GetName(Algo* g) { return g ? g->name.c_str() : nullptr; }
EXP const char* velbetro_IAlgorithm_GetDescription(Algo* g) { return g ? g->desc.c_str() : nullptr; }
EXP u32 velbetro_IAlgorithm_GetClass(Algo* g) { return g ? g->cls : 0; }
EXP int velbetro_IAlgorithm_IsUsingSSE(Algo* g) { return g && g->sse; }
EXP void velbetro_IAlgorithm_SetUsingSSE(Algo* g, int on) { if (g) g->sse = on; }

static int create(Algo* g, Set** s, bool results) {
  *s = g ? new Set{g, results, {}} : nullptr;
  if (!g) return 0;
  g->sets.emplace_back(*s);
  build((*s)->tree, results ? g->results : g->params, results ? g->nResults : g->nParams, nullptr, false);
  return 1;
}
static int destroy(Algo* g, Set* s, bool results) {
  if (!g) return 0;
  for (auto i = g->sets.begin(); i != g->sets.end(); ++i)
    if (i->get() == s && s->results == results) return g->sets.erase(i), 1;
  return 0;
}
EXP int velbetro_IAlgorithm_CreateParams(Algo* g, Set** s) { return create(g, s, false); }
EXP int velbetro_IAlgorithm_CreateResults(Algo* g, Set** s) { return create(g, s, true); }
EXP int velbetro_IAlgorithm_DestroyParams(Algo* g, Set* s) { return destroy(g, s, false); }
EXP int velbetro_IAlgorithm_DestroyResults(Algo* g, Set* s) { return destroy(g, s, true); }
EXP void velbetro_IParams_GetINodeTreeHandle(Set* s, Tree** t) { *t = s ? &s->tree : nullptr; }
EXP void velbetro_IResults_GetINodeTreeHandle(Set* s, Tree** t) { *t = s ? &s->tree : nullptr; }

EXP int velbetro_IImageProcAPI_ExecuteAlgorithm(Img* a, Algo* g, Bmp* in, Bmp* out, Set* p, Set* r) {
  if (!a || !g || !in || !out || in->data.empty()) return 0;
  if ((p && (p->alg != g || p->results)) || (r && (r->alg != g || !r->results))) return 0;
  bool threshold = g->name == "Threshold";
  u32 bpp = bitsPerPixel(in->pix), wide = bpp == 16 || bpp == 48, bytes = in->sx * bpp / 8;
  if (threshold ? in->pix != MONO8 : bpp % 8 != 0) return 0;
  if (out != in) *out = *in;
  i64 level = threshold && p ? p->tree.get("Threshold")->iv : 128, above = 0;
  for (u32 y = 0; y < in->sy; y++) {
    u8* px = out->data.data() + y * out->line;
    for (u32 x = 0; x < bytes; x += wide ? 2 : 1) {
      if (threshold) above += (px[x] = px[x] >= level ? 255 : 0) != 0;
      else if (wide) { uint16_t v; memcpy(&v, px + x, 2); v = 65535 - v; memcpy(px + x, &v, 2); }
      else px[x] = 255 - px[x];
    }
  }
  if (r && threshold) r->tree.get("PixelsAbove")->iv = above;
  return 1;
}
