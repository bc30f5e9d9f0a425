/*
 * Stand-in for kernel32.dll, which Linux lacks: the file-mapping calls that SharedMem makes
 * (CreateFileMapping, MapViewOfFile, UnmapViewOfFile, CloseHandle), done over POSIX shared
 * memory under the same name, so other processes see /dev/shm/<name>. Mono loads it through
 * the dllmap in the program's config. SharedMem takes the view's address as an int, so every
 * view is mapped below 2^31.
 */
#include <fcntl.h>
#include <stdint.h>
#include <string.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <unistd.h>

#define PAGE_READONLY 0x02
#define MAX_VIEWS 64
#define LOW_LIMIT 0x80000000UL

static struct { void *addr; size_t size; } views[MAX_VIEWS];

/* A handle is the descriptor plus one, so that 0 stays the failure value. */
int CreateFileMapping(int hFile, int security, unsigned protect, unsigned sizeHigh,
                      unsigned sizeLow, const char *name)
{
    char path[256] = "/";
    struct stat st;
    size_t i;
    int fd;
    (void)hFile; (void)security; (void)sizeHigh;
    if (name == NULL)
        return 0;
    strncat(path, name, sizeof(path) - 2);
    for (i = 1; path[i]; i++)
        if (path[i] == '/')
            path[i] = '_';
    fd = shm_open(path, protect == PAGE_READONLY ? O_RDONLY : O_RDWR | O_CREAT, 0666);
    if (fd < 0)
        return 0;
    if (fstat(fd, &st) == 0 && (unsigned)st.st_size < sizeLow && ftruncate(fd, sizeLow) != 0) {
        close(fd);
        return 0;
    }
    return fd + 1;
}

int MapViewOfFile(int hMapping, unsigned access, unsigned offsetHigh, unsigned offsetLow,
                  int bytes)
{
    int prot = (access & 0x2) ? PROT_READ | PROT_WRITE : PROT_READ;
    struct stat st;
    uintptr_t hint;
    size_t size;
    int slot;
    (void)offsetHigh;
    if (fstat(hMapping - 1, &st) != 0)
        return 0;
    size = bytes > 0 ? (size_t)bytes : (size_t)st.st_size - offsetLow;
    for (slot = 0; slot < MAX_VIEWS && views[slot].addr != NULL; slot++)
        ;
    if (slot == MAX_VIEWS || size == 0)
        return 0;
    /* Ask for free places below 2^31 until the kernel grants one there. */
    for (hint = 0x10000000UL; hint + size < LOW_LIMIT; hint += 0x1000000UL) {
        void *p = mmap((void *)hint, size, prot, MAP_SHARED, hMapping - 1, offsetLow);
        if (p == MAP_FAILED)
            return 0;
        if ((uintptr_t)p + size < LOW_LIMIT) {
            views[slot].addr = p;
            views[slot].size = size;
            return (int)(uintptr_t)p;
        }
        munmap(p, size);
    }
    return 0;
}

int UnmapViewOfFile(int address)
{
    int slot;
    for (slot = 0; slot < MAX_VIEWS; slot++) {
        if (views[slot].addr != NULL && (int)(uintptr_t)views[slot].addr == address) {
            munmap(views[slot].addr, views[slot].size);
            views[slot].addr = NULL;
            return 1;
        }
    }
    return 0;
}

int CloseHandle(int handle)
{
    return handle > 0 && close(handle - 1) == 0;
}
