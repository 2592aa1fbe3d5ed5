/* Stand-in for Autodesk's native ADP analytics libraries (AdpSDKCore.dll, AdpSDKUI.dll, InsightCore.dll) that the
 * AdpSDK wrapper loads with LoadLibrary/GetProcAddress. build.sh compiles it once per library, with SUFFIX set to
 * that library's entry-point suffix (and CORE_LIBRARY for AdpSDKCore, which keeps the sessions). Each message gets a
 * JSON reply with "_returnCode" and the fields the wrapper reads;
 * a message marked "_testingCallback" is also handed back in "_callbackData" (the wrapper's testing callbacks);
 * every message received is appended to $ADP_STANDIN_LOG (default: AdpStandIn.log in the current folder).
 * Built with -DOMIT_RETURN_CODE it replies without "_returnCode" (a library the wrapper cannot understand). */
#include <stdio.h>
#include <stdlib.h>
#include <stdint.h>
#include <string.h>
#include <unistd.h>

#define CAT2(a, b) a##b
#define CAT(a, b) CAT2(a, b)
#define EXPORT(name) CAT(name, SUFFIX)

enum { OK = 0, INVALID_ARGUMENTS = 3, MAX_SESSIONS = 32 };

static char sessions[MAX_SESSIONS][160];
static int sessions_started;
static char preferences[2048] = "{}";

static void log_line(const char *what, const char *data) {
    const char *path = getenv("ADP_STANDIN_LOG");
    FILE *f = fopen(path && *path ? path : "AdpStandIn.log", "a");
    if (!f) return;
    fprintf(f, "%s %s\n", what, data ? data : "");
    fclose(f);
}

/* Copies the value of "key" (a string without its quotes, or an object, array or scalar as it stands) into out. */
static int get_value(const char *json, const char *key, char *out, size_t size) {
    char pattern[128];
    snprintf(pattern, sizeof pattern, "\"%s\":", key);
    const char *p = json ? strstr(json, pattern) : NULL, *end;
    if (!p) return 0;
    p += strlen(pattern);
    if (*p == '"') {
        end = strchr(++p, '"');
        if (!end) return 0;
    } else if (*p == '{' || *p == '[') {
        int depth = 0;
        for (end = p; *end; end++)
            if (*end == '{' || *end == '[') depth++;
            else if ((*end == '}' || *end == ']') && --depth == 0) { end++; break; }
    } else {
        end = p + strcspn(p, ",}]");
    }
    size_t n = (size_t)(end - p) < size - 1 ? (size_t)(end - p) : size - 1;
    memcpy(out, p, n);
    out[n] = 0;
    return 1;
}

/* Slot of the session with this id; an empty id finds a free slot. */
static int find_session(const char *id) {
    for (int i = 0; i < MAX_SESSIONS; i++)
        if (strcmp(sessions[i], id) == 0) return i;
    return -1;
}

static const char *host_hash(const char *salt) {
    static char out[17];
    char host[256] = "";
    gethostname(host, sizeof host - 1);
    unsigned long long h = 14695981039346656037ULL;
    for (const char *s = salt; *s; s++) h = (h ^ (unsigned char)*s) * 1099511628211ULL;
    for (const char *s = host; *s; s++) h = (h ^ (unsigned char)*s) * 1099511628211ULL;
    snprintf(out, sizeof out, "%016llx", h);
    return out;
}

#define ROR(x, n) ((x) >> (n) | (x) << (32 - (n)))

/* SHA-256 of len bytes at data, as 64 hex digits. */
static void sha256(const unsigned char *data, size_t len, char out[65]) {
    static const unsigned int k[64] = {
        0x428a2f98, 0x71374491, 0xb5c0fbcf, 0xe9b5dba5, 0x3956c25b, 0x59f111f1, 0x923f82a4, 0xab1c5ed5,
        0xd807aa98, 0x12835b01, 0x243185be, 0x550c7dc3, 0x72be5d74, 0x80deb1fe, 0x9bdc06a7, 0xc19bf174,
        0xe49b69c1, 0xefbe4786, 0x0fc19dc6, 0x240ca1cc, 0x2de92c6f, 0x4a7484aa, 0x5cb0a9dc, 0x76f988da,
        0x983e5152, 0xa831c66d, 0xb00327c8, 0xbf597fc7, 0xc6e00bf3, 0xd5a79147, 0x06ca6351, 0x14292967,
        0x27b70a85, 0x2e1b2138, 0x4d2c6dfc, 0x53380d13, 0x650a7354, 0x766a0abb, 0x81c2c92e, 0x92722c85,
        0xa2bfe8a1, 0xa81a664b, 0xc24b8b70, 0xc76c51a3, 0xd192e819, 0xd6990624, 0xf40e3585, 0x106aa070,
        0x19a4c116, 0x1e376c08, 0x2748774c, 0x34b0bcb5, 0x391c0cb3, 0x4ed8aa4a, 0x5b9cca4f, 0x682e6ff3,
        0x748f82ee, 0x78a5636f, 0x84c87814, 0x8cc70208, 0x90befffa, 0xa4506ceb, 0xbef9a3f7, 0xc67178f2 };
    unsigned int h[8] = { 0x6a09e667, 0xbb67ae85, 0x3c6ef372, 0xa54ff53a, 0x510e527f, 0x9b05688c, 0x1f83d9ab, 0x5be0cd19 };
    size_t total = (len + 9 + 63) / 64 * 64;
    unsigned char *m = calloc(total, 1);
    if (len) memcpy(m, data, len);
    m[len] = 0x80;
    for (int i = 0; i < 8; i++) m[total - 1 - i] = (unsigned char)((unsigned long long)len * 8 >> (8 * i));
    for (size_t off = 0; off < total; off += 64) {
        unsigned int w[64], a[8];
        for (int i = 0; i < 16; i++)
            w[i] = (unsigned)m[off + 4 * i] << 24 | (unsigned)m[off + 4 * i + 1] << 16 | (unsigned)m[off + 4 * i + 2] << 8 | m[off + 4 * i + 3];
        for (int i = 16; i < 64; i++)
            w[i] = w[i - 16] + (ROR(w[i - 15], 7) ^ ROR(w[i - 15], 18) ^ w[i - 15] >> 3) + w[i - 7] + (ROR(w[i - 2], 17) ^ ROR(w[i - 2], 19) ^ w[i - 2] >> 10);
        memcpy(a, h, sizeof a);
        for (int i = 0; i < 64; i++) {
            unsigned int t1 = a[7] + (ROR(a[4], 6) ^ ROR(a[4], 11) ^ ROR(a[4], 25)) + ((a[4] & a[5]) ^ (~a[4] & a[6])) + k[i] + w[i];
            unsigned int t2 = (ROR(a[0], 2) ^ ROR(a[0], 13) ^ ROR(a[0], 22)) + ((a[0] & a[1]) ^ (a[0] & a[2]) ^ (a[1] & a[2]));
            memmove(a + 1, a, 7 * sizeof *a);
            a[4] += t1;
            a[0] = t1 + t2;
        }
        for (int i = 0; i < 8; i++) h[i] += a[i];
    }
    free(m);
    for (int i = 0; i < 8; i++) sprintf(out + 8 * i, "%08x", h[i]);
}

/* Works out the return code and the extra reply fields (each starting with a comma) of one message. */
static int handle(const char *msg, const char *json, char *fields, size_t size) {
    char value[2048], sid[160];
    int has_sid = get_value(json, "session_id", sid, sizeof sid);
    fields[0] = 0;
    if (strcmp(msg, "Initialize") == 0) {
        int slot = find_session("");
        if (!get_value(json, "product_line_name", value, sizeof value) || !*value || slot < 0) return INVALID_ARGUMENTS;
        snprintf(sessions[slot], sizeof sessions[slot], "%.100s-%d-%d", value, (int)getpid(), ++sessions_started);
        snprintf(fields, size, ",\"session_id\":\"%s\"", sessions[slot]);
        return OK;
    }
#ifdef CORE_LIBRARY /* sessions are the core library's; the UI and Insight libraries take its ids as they come */
    if (has_sid && (!*sid || find_session(sid) < 0)) return INVALID_ARGUMENTS;
#endif
    if (strcmp(msg, "UnInitialize") == 0) {
        int slot = has_sid && *sid ? find_session(sid) : -1;
        if (slot < 0) return INVALID_ARGUMENTS;
        sessions[slot][0] = 0;
    } else if (strcmp(msg, "TrackEvent") == 0) {
        if (!has_sid) return INVALID_ARGUMENTS;
    } else if (strcmp(msg, "SetDADialogShown") == 0) {
        if (get_value(json, "preferences", value, sizeof value)) strcpy(preferences, value);
    } else if (strcmp(msg, "IsOptedIn") == 0) {
        snprintf(fields, size, ",\"preferences\":%s", preferences);
    } else if (strcmp(msg, "GetDeviceID") == 0 || strcmp(msg, "GetCERDeviceID") == 0) {
        snprintf(fields, size, ",\"deviceID\":\"%s\"", host_hash(msg));
    } else if (strcmp(msg, "GetVersion") == 0) {
        /* this stand-in is version 1.0.0.1; "type" is the wrapper's VersionType: all, major, minor, patch, build */
        unsigned long long parts[] = { (1ULL << 48) | 1, 1, 0, 0, 1 };
        int type = get_value(json, "type", value, sizeof value) ? atoi(value) : 1;
        snprintf(fields, size, ",\"version\":%llu", parts[type >= 0 && type < 5 ? type : 1]);
    } else if (strcmp(msg, "GetSHA256Hash") == 0) {
        /* "data" is the address ("0X...") of "size" bytes the wrapper copied into this process */
        char hash[65], size_text[32];
        if (!get_value(json, "data", value, sizeof value) || !get_value(json, "size", size_text, sizeof size_text)) return INVALID_ARGUMENTS;
        sha256((const unsigned char *)(uintptr_t)strtoull(value, NULL, 16), (size_t)atol(size_text), hash);
        snprintf(fields, size, ",\"sha256\":\"%s\"", hash);
    }
    return OK;
}

int EXPORT(Initialize)(void) {
    log_line("Initialize", "");
    return OK;
}

char *EXPORT(ProcessMessage)(const char *msg, const char *json) {
    static const char *product_keys[] = { "product_line_name", "product_release_id", "product_master_id", "product_build_id" };
    char fields[2300], value[256];
    log_line(msg, json);
    int rc = handle(msg, json, fields, sizeof fields);
    char *reply = malloc(strlen(fields) + strlen(json) + strlen(msg) + 1400), *end = reply;
#ifdef OMIT_RETURN_CODE
    end += sprintf(end, "{\"_status\":%d%s", rc, fields);
#else
    end += sprintf(end, "{\"_returnCode\":%d%s", rc, fields);
#endif
    if (strstr(json, "\"_testingCallback\":true")) {
        /* the wrapper has a testing callback for this product: hand it the message */
        end += sprintf(end, ",\"_callbackData\":[{");
        for (int i = 0; i < 4; i++)
            end += sprintf(end, "\"%s\":\"%s\",", product_keys[i], get_value(json, product_keys[i], value, sizeof value) ? value : "");
        end += sprintf(end, "\"data\":%s,\"extra\":{\"message\":\"%s\"}}]", json, msg);
    }
    strcpy(end, "}");
    return reply;
}

void EXPORT(FreeMessage)(char *reply) {
    free(reply);
}

int EXPORT(Finalize)(void) {
    log_line("Finalize", "");
    return OK;
}
