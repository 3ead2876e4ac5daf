/*
 * Stand-in for advapi32.dll's account and LSA calls that LibraryConfig's UserRights makes;
 * Windows has them, Mono does not. Built by gcc with LibraryConfig (libAdvapi32.so) and mapped
 * by LibraryConfig.exe.config.
 * The stand-in has no account database: the "SID" that LookupAccountNameW hands back holds the
 * account name itself, and LsaAddAccountRights keeps each granted right as a line
 * "account<TAB>right" in the file lsa-rights.txt in the current folder.
 * Win32 errors are left in errno (Mono's SetLastError reads errno); LSA calls return NTSTATUS.
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>

static const char STORE[] = "lsa-rights.txt";
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_NONE_MAPPED 1332
#define STATUS_ACCESS_DENIED 0xC0000022u
#define STATUS_INVALID_PARAMETER 0xC000000Du
#define SID_TYPE_USER 1

typedef struct { uint16_t length, maximum_length; const uint16_t *buffer; } LSA_UNICODE_STRING;

/* UTF-16 (count units, or up to the NUL when count < 0) to UTF-8. */
static void to_utf8(const uint16_t *text, int count, char *out, size_t size)
{
    size_t n = 0;
    for (int i = 0; (count < 0 ? text[i] != 0 : i < count) && n + 4 < size; i++) {
        uint32_t c = text[i];
        if (c < 0x80) out[n++] = (char)c;
        else if (c < 0x800) { out[n++] = 0xC0 | (c >> 6); out[n++] = 0x80 | (c & 0x3F); }
        else { out[n++] = 0xE0 | (c >> 12); out[n++] = 0x80 | ((c >> 6) & 0x3F); out[n++] = 0x80 | (c & 0x3F); }
    }
    out[n] = 0;
}

int LookupAccountNameW(const uint16_t *system, const uint16_t *account, uint16_t *sid, uint32_t *sid_size,
                       uint16_t *domain, uint32_t *domain_size, int *use)
{
    uint32_t length = 0, needed;
    (void)system;
    while (account && account[length])
        length++;
    if (length == 0) {
        errno = ERROR_NONE_MAPPED;
        return 0;
    }
    needed = (length + 1) * sizeof(uint16_t);
    if (!sid || *sid_size < needed || !domain || *domain_size < 1) {
        *sid_size = needed;
        *domain_size = 1;
        errno = ERROR_INSUFFICIENT_BUFFER;
        return 0;
    }
    memcpy(sid, account, needed);
    domain[0] = 0;
    *domain_size = 0;
    *use = SID_TYPE_USER;
    return 1;
}

uint32_t LsaOpenPolicy(void *system, void *attributes, uint32_t access, void **policy)
{
    (void)system; (void)attributes; (void)access;
    *policy = (void *)STORE;
    return 0;
}

uint32_t LsaAddAccountRights(void *policy, const uint16_t *sid, const LSA_UNICODE_STRING *rights, uint32_t count)
{
    char account[512], right[256], line[800], existing[800];
    FILE *store;
    if (policy != STORE || !sid)
        return STATUS_INVALID_PARAMETER;
    to_utf8(sid, -1, account, sizeof account);
    for (uint32_t i = 0; i < count; i++) {
        int found = 0;
        to_utf8(rights[i].buffer, rights[i].length / 2, right, sizeof right);
        snprintf(line, sizeof line, "%s\t%s\n", account, right);
        if ((store = fopen(STORE, "r"))) {
            while (!found && fgets(existing, sizeof existing, store))
                found = strcmp(existing, line) == 0;
            fclose(store);
        }
        if (!found && (!(store = fopen(STORE, "a")) || fputs(line, store) < 0 || fclose(store) != 0))
            return STATUS_ACCESS_DENIED;
    }
    return 0;
}

uint32_t LsaClose(void *policy)
{
    (void)policy;
    return 0;
}

uint32_t LsaNtStatusToWinError(uint32_t status)
{
    switch (status) {
    case 0: return 0;
    case STATUS_ACCESS_DENIED: return 5;
    case STATUS_INVALID_PARAMETER: return 87;
    default: return 317; /* ERROR_MR_MID_NOT_FOUND */
    }
}
