/* Stand-in for CDM.dll, the benchmark library that src/Page_PT.cs calls (built as libCDM.so).
 * Real, timed file I/O on the test file SSDScopeTesting.bin in the folder that stands for the volume:
 * $SSDSCOPE_VOLUMES/<letter>, default volumes/<letter> beside the host description ($SSDSCOPE_HOST,
 * default host.txt beside this library); the folder is created when missing.
 * The size asked of init (1000 MB) is capped at $SSDSCOPE_CDM_MB MB (default 64).
 * Each of Sequential, Random and RandomX spends about half a second reading and half a second writing
 * (writes are fsync'ed), over at most `times` passes through the file, and answers MB/s (10^6 bytes). */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

static int fd = -1;
static char path[4096];
static uint64_t file_size;
static uint64_t rnd = 88172645463325252ull;

static uint64_t next_random(void) { rnd ^= rnd << 13; rnd ^= rnd >> 7; rnd ^= rnd << 17; return rnd; }

static double now(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec + t.tv_nsec / 1e9;
}

int init(char disk, uint64_t sizeMB, int32_t data_type, int32_t *isCancel)
{
    const char *host = getenv("SSDSCOPE_HOST"), *vols = getenv("SSDSCOPE_VOLUMES"), *cap = getenv("SSDSCOPE_CDM_MB");
    char dir[4096], *slash;
    Dl_info self;
    uint64_t mb, i, max = cap && atoll(cap) > 0 ? (uint64_t)atoll(cap) : 64;
    char *buf;
    int ret = 0;

    if (fd >= 0) { close(fd); fd = -1; }
    if (disk >= 'a' && disk <= 'z') disk -= 32;
    if (vols && *vols) snprintf(dir, sizeof dir, "%s", vols);
    else {
        if (host && *host) snprintf(dir, sizeof dir, "%s", host);
        else if (dladdr((void *)init, &self) && self.dli_fname) snprintf(dir, sizeof dir, "%s", self.dli_fname);
        else snprintf(dir, sizeof dir, "./x");
        slash = strrchr(dir, '/');
        if (slash) strcpy(slash, "/volumes"); else strcpy(dir, "volumes");
    }
    mkdir(dir, 0777);
    snprintf(path, sizeof path, "%s/%c", dir, disk);
    mkdir(path, 0777);
    snprintf(path, sizeof path, "%s/%c/SSDScopeTesting.bin", dir, disk);

    fd = open(path, O_RDWR | O_CREAT | O_TRUNC, 0666);
    if (fd < 0) return -1;
    mb = sizeMB < max ? sizeMB : max;
    file_size = mb << 20;
    buf = malloc(1 << 20);
    if (!buf) return -1;
    for (i = 0; i < mb && ret == 0; i++) {
        size_t k;
        if (isCancel && *(volatile int32_t *)isCancel == 1) { ret = 1; break; }
        for (k = 0; k < (1 << 20) / 8; k++) ((uint64_t *)buf)[k] = data_type == 0 ? next_random() : 0;
        if (pwrite(fd, buf, 1 << 20, (off_t)(i << 20)) != 1 << 20) ret = -1;
    }
    if (ret == 0 && fsync(fd) != 0) ret = -1;
    free(buf);
    return ret;
}

/* One measurement: blocks of `block` bytes, `depth` of them between two fsyncs when writing, sequential or
 * at random block-aligned offsets; stops after `times` passes over the file's size or at the deadline. */
static int measure(int write, int random, int32_t times, uint64_t block, int32_t depth, double *mbs)
{
    uint64_t blocks = file_size / block, done = 0, total, pos = 0;
    double start = now(), end = start + 0.5, t;
    char *buf;
    int32_t q;

    *mbs = 0;
    if (fd < 0 || blocks == 0 || times <= 0) return -1;
    if (depth < 1) depth = 1;
    buf = aligned_alloc(4096, (block + 4095) & ~4095ull);
    if (!buf) return -1;
    memset(buf, 0x5A, block);
    total = blocks * (uint64_t)times;
    while (done < total) {
        for (q = 0; q < depth && done < total; q++, done++) {
            off_t off = (off_t)((random ? next_random() % blocks : pos++ % blocks) * block);
            if ((write ? pwrite(fd, buf, block, off) : pread(fd, buf, block, off)) != (ssize_t)block) { free(buf); return -1; }
        }
        if (write && (random || done % 16 == 0 || done == total) && fsync(fd) != 0) { free(buf); return -1; }
        if (now() >= end) break;
    }
    if (write && fsync(fd) != 0) { free(buf); return -1; }
    t = now() - start;
    *mbs = done * (double)block / 1e6 / (t > 1e-9 ? t : 1e-9);
    free(buf);
    return 0;
}

int Sequential(int32_t times, double *read, double *write)
{
    *read = *write = 0;
    return measure(0, 0, times, 1 << 20, 1, read) || measure(1, 0, times, 1 << 20, 1, write) ? -1 : 0;
}

int Random(int32_t times, int32_t sizeKB, double *read, double *write)
{
    *read = *write = 0;
    if (sizeKB <= 0) return -1;
    return measure(0, 1, times, (uint64_t)sizeKB << 10, 1, read) || measure(1, 1, times, (uint64_t)sizeKB << 10, 1, write) ? -1 : 0;
}

int RandomX(int32_t times, int32_t sizeKB, int32_t queueDepth, double *read, double *write)
{
    *read = *write = 0;
    if (sizeKB <= 0) return -1;
    return measure(0, 1, times, (uint64_t)sizeKB << 10, queueDepth, read) ||
           measure(1, 1, times, (uint64_t)sizeKB << 10, queueDepth, write) ? -1 : 0;
}

void Remove(void)
{
    if (fd >= 0) { close(fd); fd = -1; }
    if (path[0]) unlink(path);
    path[0] = 0;
}
