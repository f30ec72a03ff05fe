/*
 * Stand-in for CIPS.DLL, the hardware token's native library (App.TokenInterop.TokenApi).
 * It is not the token: it exports the functions TokenApi imports and finds no token, as on a PC
 * without the key. ETEnum reports 0 devices; every call that needs a device answers
 * E_KEY_REMOVED; ETFormatErrorMessage writes the text of a status code.
 * Built by 001_U2000/U2000.csproj into bin/libcips.so; U2000.dll.config maps CIPS.DLL to it.
 */
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))
typedef uint32_t DWORD;
typedef uint8_t BYTE;

#define S_SUCCESS 0x00000000u
#define E_KEY_REMOVED 0xF0000001u
#define E_INVALID_PARAMETER 0xF0000002u
#define E_INVALID_POINTER 0xF0000014u

EXPORT DWORD ETEnum(BYTE *ctx, DWORD *count)
{
    if (!count) return E_INVALID_POINTER;
    *count = 0;
    return S_SUCCESS;
}

EXPORT DWORD ETOpen(BYTE *ctx) { return E_KEY_REMOVED; }
EXPORT DWORD ETClose(BYTE *ctx) { return E_KEY_REMOVED; }
EXPORT DWORD ETChangeDir(BYTE *ctx, const char *path) { return E_KEY_REMOVED; }
EXPORT DWORD ETEraseDir(BYTE *ctx, const char *dirId) { return E_KEY_REMOVED; }
EXPORT DWORD ETCreateDir(BYTE *ctx, const char *dirId, DWORD size, DWORD flags) { return E_KEY_REMOVED; }
EXPORT DWORD ETChangePin(BYTE *ctx, BYTE *oldPin, DWORD oldLen, BYTE *newPin, DWORD newLen, DWORD pinType, BYTE tryCount) { return E_KEY_REMOVED; }
EXPORT DWORD ETVerifyPin(BYTE *ctx, BYTE *pin, DWORD len, DWORD pinType) { return E_KEY_REMOVED; }
EXPORT DWORD ETCreateFile(BYTE *ctx, const char *fileId, DWORD size, BYTE fileType) { return E_KEY_REMOVED; }
EXPORT DWORD ETWriteFile(BYTE *ctx, const char *fileId, DWORD offset, BYTE *buf, int32_t len) { return E_KEY_REMOVED; }

EXPORT DWORD ETExecute(BYTE *ctx, const char *fileId, BYTE *in, int32_t inLen, BYTE *out, int32_t outLen, DWORD *returned)
{
    if (returned) *returned = 0;
    return E_KEY_REMOVED;
}

EXPORT DWORD ETControl(BYTE *ctx, DWORD code, BYTE *in, DWORD inLen, BYTE *out, DWORD outLen, DWORD *returned)
{
    if (returned) *returned = 0;
    return E_KEY_REMOVED;
}

static const char *texts[] = {
    "success", "key removed", "invalid parameter", "communication error", "insufficient buffer",
    "no list", "device PIN not checked", "user PIN not checked", "RSA file format error",
    "directory not found", "access denied", "already initialized", "incorrect PIN", "DF size",
    "file exists", "unsupported", "file not found", "already opened", "directory exists",
    "code range", "invalid pointer", "general file system error", "offset beyond", "file type mismatch",
    "PIN blocked", "invalid context"
};

EXPORT DWORD ETFormatErrorMessage(DWORD code, char *msg, DWORD len)
{
    const char *text = "unknown error";
    if (!msg || len == 0) return E_INVALID_PARAMETER;
    if (code == S_SUCCESS) text = texts[0];
    else if (code == 0xF0000C00u) text = texts[0xC];
    else if (code >= E_KEY_REMOVED && code <= 0xF0000019u && code != 0xF000000Cu) text = texts[code - 0xF0000000u];
    snprintf(msg, len, "0x%08X: %s", code, text);
    return S_SUCCESS;
}
