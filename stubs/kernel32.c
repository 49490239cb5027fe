/*
 * Stand-in for Windows Kernel32.dll on this OS: the two calls that MemoryStatus.cs and
 * DiskStatus.cs make, computed from the real machine. App.config maps Kernel32.dll to this
 * library with Mono's dllmap.
 */
#include <stddef.h>
#include <stdint.h>
#include <stdlib.h>
#include <sys/statvfs.h>
#include <sys/sysinfo.h>

/* MEMORYSTATUS as MemoryStatus.cs declares it: two 32-bit fields, then pointer-sized ones. */
typedef struct
{
    uint32_t dwLength;
    uint32_t dwMemoryLoad;
    size_t dwTotalPhys;
    size_t dwAvailPhys;
    size_t dwTotalPageFile;
    size_t dwAvailPageFile;
    size_t dwTotalVirtual;
    size_t dwAvailVirtual;
} MEMORYSTATUS;

/* A value too big for its field (over 4 GB in a 32-bit process) is capped, as the call does. */
static size_t Cap(unsigned long long nValue)
{
    return nValue > SIZE_MAX ? SIZE_MAX : (size_t)nValue;
}

/* The virtual address space fields are left at zero: no caller reads them. */
void GlobalMemoryStatus(MEMORYSTATUS *pStatus)
{
    struct sysinfo info;
    unsigned long long nTotal = 0, nFree = 0;

    if (sysinfo(&info) == 0)
    {
        nTotal = (unsigned long long)info.totalram * info.mem_unit;
        nFree = (unsigned long long)info.freeram * info.mem_unit;
        pStatus->dwTotalPageFile = Cap(nTotal + (unsigned long long)info.totalswap * info.mem_unit);
        pStatus->dwAvailPageFile = Cap(nFree + (unsigned long long)info.freeswap * info.mem_unit);
    }
    pStatus->dwLength = sizeof(MEMORYSTATUS);
    pStatus->dwMemoryLoad = nTotal ? (uint32_t)(100 - nFree * 100 / nTotal) : 0;
    pStatus->dwTotalPhys = Cap(nTotal);
    pStatus->dwAvailPhys = Cap(nFree);
    pStatus->dwTotalVirtual = 0;
    pStatus->dwAvailVirtual = 0;
}

/* The path arrives as UTF-16; it is turned into UTF-8 for statvfs. A null path asks for the
 * current directory's volume. */
int GetDiskFreeSpaceExW(const uint16_t *pszPath, uint64_t *pFreeAvailable, uint64_t *pTotal,
    uint64_t *pTotalFree)
{
    struct statvfs vfs;
    char *szPath;
    size_t n = 0, i = 0;
    int bOk;

    while (pszPath && pszPath[n])
        n++;
    szPath = malloc(n * 3 + 2);
    if (!szPath)
        return 0;
    for (n = 0; pszPath && pszPath[n]; n++)
    {
        uint32_t c = pszPath[n];
        if (c >= 0xD800 && c < 0xDC00 && pszPath[n + 1] >= 0xDC00 && pszPath[n + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (pszPath[++n] - 0xDC00);
        if (c < 0x80)
            szPath[i++] = (char)c;
        else if (c < 0x800)
        {
            szPath[i++] = (char)(0xC0 | c >> 6);
            szPath[i++] = (char)(0x80 | (c & 0x3F));
        }
        else if (c < 0x10000)
        {
            szPath[i++] = (char)(0xE0 | c >> 12);
            szPath[i++] = (char)(0x80 | (c >> 6 & 0x3F));
            szPath[i++] = (char)(0x80 | (c & 0x3F));
        }
        else
        {
            szPath[i++] = (char)(0xF0 | c >> 18);
            szPath[i++] = (char)(0x80 | (c >> 12 & 0x3F));
            szPath[i++] = (char)(0x80 | (c >> 6 & 0x3F));
            szPath[i++] = (char)(0x80 | (c & 0x3F));
        }
    }
    szPath[i] = '\0';

    bOk = statvfs(pszPath ? szPath : ".", &vfs) == 0;
    free(szPath);
    if (!bOk)
        return 0;
    if (pFreeAvailable)
        *pFreeAvailable = (uint64_t)vfs.f_bavail * vfs.f_frsize;
    if (pTotal)
        *pTotal = (uint64_t)vfs.f_blocks * vfs.f_frsize;
    if (pTotalFree)
        *pTotalFree = (uint64_t)vfs.f_bfree * vfs.f_frsize;
    return 1;
}
