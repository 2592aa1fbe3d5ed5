/* Stand-in for Autodesk's native ADP analytics libraries (AdpSDKCore.dll, AdpSDKUI.dll, InsightCore.dll) that the
 * AdpSDK wrapper (012) loads with LoadLibrary/GetProcAddress. build.sh compiles it once per library, with SUFFIX set to
 * that library's entry-point suffix (and CORE_LIBRARY for AdpSDKCore, which keeps the sessions). Each message gets a JSON reply with "_returnCode" and the fields the wrapper reads;
 * every message received is appended to $ADP_STANDIN_LOG (default: AdpStandIn.log in the current folder).
 * Built with -DOMIT_RETURN_CODE it replies without "_returnCode" (a library the wrapper cannot understand). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define CAT2(a, b) a##b
#define CAT(a, b) CAT2(a, b)
#define EXPORT(name) CAT(name, SUFFIX)

enum { OK = 0, INVALID_ARGUMENTS = 3, NOT_SUPPORTED = 8, MAX_SESSIONS = 32 };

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
        return NOT_SUPPORTED;
    }
    return OK;
}

int EXPORT(Initialize)(void) {
    log_line("Initialize", "");
    return OK;
}

char *EXPORT(ProcessMessage)(const char *msg, const char *json) {
    char fields[2300];
    log_line(msg, json);
    int rc = handle(msg, json, fields, sizeof fields);
    char *reply = malloc(strlen(fields) + 64);
#ifdef OMIT_RETURN_CODE
    sprintf(reply, "{\"_status\":%d%s}", rc, fields);
#else
    sprintf(reply, "{\"_returnCode\":%d%s}", rc, fields);
#endif
    return reply;
}

void EXPORT(FreeMessage)(char *reply) {
    free(reply);
}

int EXPORT(Finalize)(void) {
    log_line("Finalize", "");
    return OK;
}
