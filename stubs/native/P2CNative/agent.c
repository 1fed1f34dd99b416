/* Stand-in for P2CNative's AgentInfoProcessor: what the agent tells of its plugins, drives and
   skip lists. Its plugins are its own folder handling (storage.c), listed under the id the
   program gives drives and separate folders, the mail message files of eml.c (eml_plugin), and
   the export of items as they are (sessions.c), under the id of the "attachments only" format; it
   writes no mail format. It opens no physical drive and skips no item. */
#include "engine.h"

#define FOLDER_PLUGIN "partition_plugin"
const char *p2c_folder_plugin = FOLDER_PLUGIN;
#define EXPORT_PLUGIN "att_export"

typedef void (*plugin_info_cb)(const char16_t *name, const char16_t *desc, const char16_t *version, int64_t heap, int64_t committed, char enabled);
nexc *GetPluginsInfo_AgentInfoProcessor(void *self, plugin_info_cb cb) {
    cb(u"" FOLDER_PLUGIN, u"Folders on disk (engine stand-in)", u"1.0", 0, 0, 1);
    cb(u"" EXPORT_PLUGIN, u"Items as they are (engine stand-in)", u"1.0", 0, 0, 1);
    cb(u"eml_plugin", u"E-mail message files (engine stand-in)", u"1.0", 0, 0, 1);
    cb(u"fb_forensic_storage_plugin", u"Forensic containers: folders with a password and an audit log", u"1.0", 0, 0, 1); return NULL;
}
/* Open-file filters of the plugins that mount files: the folder handling mounts none. */
nexc *GetFileFilters_AgentInfoProcessor(void *self, void *cb) { return NULL; }
/* Physical drives the agent can open: the stand-in opens none. */
nexc *GetPhysicalDrives_AgentInfoProcessor(void *self, void *cb) { return NULL; }

/* Bit 1 of the options (full logging) makes the engine write its mounts to the program's log. */
int p2c_log_options;
nexc *SetLogOptions_AgentInfoProcessor(void *self, int options) { p2c_log_options = options; return NULL; }

/* Items skipped per evidence: none, so every hash id gets an empty list. */
typedef void (*skip_cb)(const char16_t *hashId, void **failed, int n);
nexc *GetSkipList_AgentInfoProcessor(void *self, const char16_t **ids, int n, skip_cb cb) {
    void *none[1] = { NULL };
    for (int i = 0; i < n; i++) cb(ids[i], none, 0);
    return NULL;
}
