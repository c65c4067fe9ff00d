/*
 * Stand-in for the Windows msi.dll: the few functions that MsiInterop calls, written over
 * Debian's libmsi (package libmsi-dev) and loaded by Mono through a dllmap of msi.dll.
 * Handles are libmsi's own objects; strings come from Mono as UTF-16, as they would on Windows.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef void *MSIHANDLE;
typedef uint16_t WCHAR;
typedef struct { uint32_t domain; int code; char *message; } GError;

/* libmsi and gobject entry points; declared here so that only libmsi-dev is needed to build. */
extern void *libmsi_database_new(const char *path, unsigned int flags, const char *persist, GError **error);
extern void *libmsi_query_new(void *database, const char *query, GError **error);
extern int libmsi_query_execute(void *query, void *record, GError **error);
extern void *libmsi_query_fetch(void *query, GError **error);
extern void *libmsi_record_new(unsigned int count);
extern int libmsi_record_set_string(void *record, unsigned int field, const char *value);
extern char *libmsi_record_get_string(const void *record, unsigned int field);
extern void g_object_unref(void *object);
extern void g_error_free(GError *error);
extern void g_free(void *mem);

#define ERROR_SUCCESS 0u
#define ERROR_OPEN_FAILED 110u
#define ERROR_INVALID_HANDLE 6u
#define ERROR_MORE_DATA 234u
#define ERROR_NO_MORE_ITEMS 259u
#define ERROR_BAD_QUERY_SYNTAX 1615u
#define ERROR_FUNCTION_FAILED 1627u

/* UTF-16 from the caller to UTF-8 for libmsi. */
static char *to_utf8(const WCHAR *text)
{
  size_t n = 0, i, o = 0;
  char *out;
  if (!text) return NULL;
  while (text[n]) n++;
  out = malloc(n * 3 + 1);
  for (i = 0; i < n; i++) {
    uint32_t c = text[i];
    if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) c = 0x10000 + ((c - 0xD800) << 10) + (text[++i] - 0xDC00);
    if (c < 0x80) out[o++] = (char)c;
    else if (c < 0x800) { out[o++] = 0xC0 | (c >> 6); out[o++] = 0x80 | (c & 0x3F); }
    else if (c < 0x10000) { out[o++] = 0xE0 | (c >> 12); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
    else { out = realloc(out, n * 3 + o + 5); out[o++] = 0xF0 | (c >> 18); out[o++] = 0x80 | ((c >> 12) & 0x3F); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
  }
  out[o] = 0;
  return out;
}

/* UTF-8 from libmsi to UTF-16 for the caller; returns the number of UTF-16 units. */
static size_t to_utf16(const char *text, WCHAR *out, size_t room)
{
  const unsigned char *s = (const unsigned char *)text;
  size_t o = 0;
  while (*s) {
    uint32_t c = *s++;
    if (c >= 0xF0) { c = ((c & 0x07) << 18) | ((s[0] & 0x3F) << 12) | ((s[1] & 0x3F) << 6) | (s[2] & 0x3F); s += 3; }
    else if (c >= 0xE0) { c = ((c & 0x0F) << 12) | ((s[0] & 0x3F) << 6) | (s[1] & 0x3F); s += 2; }
    else if (c >= 0xC0) { c = ((c & 0x1F) << 6) | (s[0] & 0x3F); s += 1; }
    if (c >= 0x10000) {
      c -= 0x10000;
      if (o < room) out[o] = 0xD800 + (c >> 10);
      o++;
      c = 0xDC00 + (c & 0x3FF);
    }
    if (o < room) out[o] = (WCHAR)c;
    o++;
  }
  return o;
}

static unsigned int failed(GError *error, unsigned int code)
{
  if (error) g_error_free(error);
  return code;
}

unsigned int MsiOpenDatabase(const WCHAR *path, const WCHAR *persist, MSIHANDLE *handle)
{
  GError *error = NULL;
  char *file = to_utf8(path);
  (void)persist; /* only the read-only mode (0) is asked for */
  *handle = file ? libmsi_database_new(file, 1 /* LIBMSI_DB_FLAGS_READONLY */, NULL, &error) : NULL;
  free(file);
  return *handle ? ERROR_SUCCESS : failed(error, ERROR_OPEN_FAILED);
}

unsigned int MsiDatabaseOpenView(MSIHANDLE database, const WCHAR *query, MSIHANDLE *view)
{
  GError *error = NULL;
  char *sql = to_utf8(query);
  if (!database) return ERROR_INVALID_HANDLE;
  *view = libmsi_query_new(database, sql, &error);
  free(sql);
  return *view ? ERROR_SUCCESS : failed(error, ERROR_BAD_QUERY_SYNTAX);
}

unsigned int MsiViewExecute(MSIHANDLE view, MSIHANDLE parameters)
{
  GError *error = NULL;
  if (!view) return ERROR_INVALID_HANDLE;
  return libmsi_query_execute(view, parameters, &error) ? ERROR_SUCCESS : failed(error, ERROR_FUNCTION_FAILED);
}

unsigned int MsiViewFetch(MSIHANDLE view, MSIHANDLE *record)
{
  GError *error = NULL;
  if (!view) return ERROR_INVALID_HANDLE;
  *record = libmsi_query_fetch(view, &error);
  return *record ? ERROR_SUCCESS : failed(error, ERROR_NO_MORE_ITEMS);
}

MSIHANDLE MsiCreateRecord(unsigned int count)
{
  return libmsi_record_new(count);
}

unsigned int MsiRecordSetString(MSIHANDLE record, unsigned int field, const WCHAR *value)
{
  char *text = to_utf8(value);
  int ok = record && libmsi_record_set_string(record, field, text);
  free(text);
  return ok ? ERROR_SUCCESS : ERROR_INVALID_HANDLE;
}

/* As on Windows: size holds the buffer's room in characters and comes back as the length. */
unsigned int MsiRecordGetString(MSIHANDLE record, unsigned int field, WCHAR *value, uint32_t *size)
{
  char *text;
  size_t length, room = *size;
  if (!record) return ERROR_INVALID_HANDLE;
  text = libmsi_record_get_string(record, field);
  length = to_utf16(text ? text : "", value, value ? room : 0);
  g_free(text);
  *size = (uint32_t)length;
  if (!value || length >= room) return value ? ERROR_MORE_DATA : ERROR_SUCCESS;
  value[length] = 0;
  return ERROR_SUCCESS;
}

unsigned int MsiCloseHandle(MSIHANDLE handle)
{
  if (handle) g_object_unref(handle);
  return ERROR_SUCCESS;
}
