/*
 * Stand-in for Kernel32.dll's CopyFileEx, which qualeTix P/Invokes; Windows has it, Mono does not.
 * Built by gcc with qualeTix (libKernel32.so) and mapped by qualeTix.exe.config.
 * Copies the file chunk by chunk, calls the progress routine after each chunk, stops when
 * *cancel turns true or the routine answers cancel/stop, and leaves the Win32 error code in errno
 * (Mono's SetLastError reads errno).
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <sys/stat.h>

enum { PROGRESS_CONTINUE, PROGRESS_CANCEL, PROGRESS_STOP, PROGRESS_QUIET };
enum { CALLBACK_CHUNK_FINISHED, CALLBACK_STREAM_SWITCH };
enum { ERROR_FILE_NOT_FOUND = 2, ERROR_PATH_NOT_FOUND = 3, ERROR_ACCESS_DENIED = 5,
       ERROR_WRITE_FAULT = 29, ERROR_FILE_EXISTS = 80, ERROR_REQUEST_ABORTED = 1235 };
#define COPY_FILE_FAIL_IF_EXISTS 1
#define CHUNK 65536

typedef int (*CopyProgressRoutine)(int64_t total_size, int64_t transferred, int64_t stream_size,
                                   int64_t stream_transferred, uint32_t stream, uint32_t reason,
                                   void *source, void *destination, void *data);

static int win32_error(int err)
{
    switch (err) {
    case ENOENT: return ERROR_FILE_NOT_FOUND;
    case ENOTDIR: return ERROR_PATH_NOT_FOUND;
    case EEXIST: return ERROR_FILE_EXISTS;
    case EACCES: case EPERM: case EISDIR: return ERROR_ACCESS_DENIED;
    default: return ERROR_WRITE_FAULT;
    }
}

int CopyFileEx(const char *existing, const char *newname, CopyProgressRoutine progress,
               void *data, const int *cancel, uint32_t flags)
{
    static char buffer[CHUNK];
    struct stat st;
    FILE *in, *out;
    int64_t size, done = 0;
    size_t n;
    int action = PROGRESS_CONTINUE, error = 0;

    if (!(in = fopen(existing, "rb"))) {
        errno = win32_error(errno);
        return 0;
    }
    if ((flags & COPY_FILE_FAIL_IF_EXISTS) && stat(newname, &st) == 0) {
        fclose(in);
        errno = ERROR_FILE_EXISTS;
        return 0;
    }
    if (!(out = fopen(newname, "wb"))) {
        error = win32_error(errno);
        fclose(in);
        errno = error;
        return 0;
    }
    fstat(fileno(in), &st);
    size = st.st_size;
    if (progress)
        action = progress(size, 0, size, 0, 1, CALLBACK_STREAM_SWITCH, in, out, data);
    while (!error && (action == PROGRESS_CONTINUE || action == PROGRESS_QUIET)) {
        if (cancel && *cancel)
            break;
        if ((n = fread(buffer, 1, CHUNK, in)) == 0)
            break;
        if (fwrite(buffer, 1, n, out) != n) {
            error = win32_error(errno);
            break;
        }
        done += n;
        if (progress && action != PROGRESS_QUIET)
            action = progress(size, done, size, done, 1, CALLBACK_CHUNK_FINISHED, in, out, data);
    }
    if (!error && ferror(in))
        error = win32_error(errno);
    fclose(in);
    if (fclose(out) != 0 && !error)
        error = win32_error(errno);
    if (!error && (action == PROGRESS_CANCEL || action == PROGRESS_STOP || (cancel && *cancel)))
        error = ERROR_REQUEST_ABORTED;
    if (error) {
        if (action != PROGRESS_STOP)
            remove(newname);
        errno = error;
        return 0;
    }
    return 1;
}
