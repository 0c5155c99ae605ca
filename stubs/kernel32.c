/* Stand-in for Windows' kernel32.dll and the drives behind it (SATA, SCSI/SAT and USB disks and their volumes).
 * Built as libkernel32.so; Mono loads it for DllImport("kernel32.dll") / ("Kernel32.dll") through stubs/mono.config.
 * Everything is computed from the host description (env SSDSCOPE_HOST, default host.txt beside this library),
 * re-read whenever the file changes; per-drive runtime state (security word, passwords) survives re-reads.
 * What is done to a drive (erase, security command, TRIM range) is appended to the log (env SSDSCOPE_LOG,
 * default stubs.log beside the host file). Structure layouts are Windows' own for this machine's pointer size.
 * Errors: the Windows error code goes to errno (Mono's SetLastError=true reads errno); success sets errno 0. */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <errno.h>
#include <libgen.h>
#include <pthread.h>
#include <stdarg.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

typedef int32_t BOOL;
typedef uint32_t DWORD;
#define EXPORT __attribute__((visibility("default")))

/* ---- Windows structures (natural alignment here = Windows' alignment for the same pointer size) ---- */
typedef struct {                 /* ATA_PASS_THROUGH_EX: 48 bytes on 64-bit, 40 on 32-bit */
    uint16_t Length, AtaFlags;
    uint8_t PathId, TargetId, Lun, ReservedAsUchar;
    DWORD DataTransferLength, TimeOutValue, ReservedAsUlong;
    uintptr_t DataBufferOffset;
    uint8_t PreviousTaskFile[8], CurrentTaskFile[8];
} ATA_PASS_THROUGH_EX;
typedef struct {                 /* SCSI_PASS_THROUGH: 56 bytes on 64-bit, 44 on 32-bit */
    uint16_t Length;
    uint8_t ScsiStatus, PathId, TargetId, Lun, CdbLength, SenseInfoLength, DataIn;
    DWORD DataTransferLength, TimeOutValue;
    uintptr_t DataBufferOffset;
    DWORD SenseInfoOffset;
    uint8_t Cdb[16];
} SCSI_PASS_THROUGH;
#pragma pack(push, 1)
typedef struct { DWORD cBufferSize; uint8_t irDriveRegs[8], bDriveNumber, bReserved[3]; DWORD dwReserved[4]; uint8_t bBuffer[1]; } SENDCMDINPARAMS;
typedef struct { DWORD cBufferSize; uint8_t bDriverError, bIDEError, bReserved[2]; DWORD dwReserved[2]; uint8_t bBuffer[1]; } SENDCMDOUTPARAMS;
#pragma pack(pop)
typedef struct {
    DWORD Version, Size;
    uint8_t DeviceType, DeviceTypeModifier, RemovableMedia, CommandQueueing;
    DWORD VendorIdOffset, ProductIdOffset, ProductRevisionOffset, SerialNumberOffset, BusType, RawPropertiesLength;
    uint8_t RawDeviceProperties[1];
} STORAGE_DEVICE_DESCRIPTOR;
typedef struct {
    int32_t PartitionStyle;      /* 0 = MBR */
    int64_t StartingOffset, PartitionLength;
    DWORD PartitionNumber;
    uint8_t RewritePartition, IsServicePartition;
    union {
        struct { uint8_t PartitionType, BootIndicator, RecognizedPartition; DWORD HiddenSectors; DWORD PartitionId[4]; } Mbr;
        struct { DWORD PartitionType[4], PartitionId[4]; uint64_t Attributes; uint16_t Name[36]; } Gpt;
    } u;
} PARTITION_INFORMATION_EX;
_Static_assert(sizeof(ATA_PASS_THROUGH_EX) == (sizeof(void *) == 8 ? 48 : 40), "ATA_PASS_THROUGH_EX");
_Static_assert(offsetof(ATA_PASS_THROUGH_EX, CurrentTaskFile) == (sizeof(void *) == 8 ? 40 : 32), "task file");
_Static_assert(sizeof(SCSI_PASS_THROUGH) == (sizeof(void *) == 8 ? 56 : 44), "SCSI_PASS_THROUGH");
_Static_assert(offsetof(SENDCMDINPARAMS, bBuffer) == 32 && offsetof(SENDCMDOUTPARAMS, bBuffer) == 16, "SENDCMD");
_Static_assert(offsetof(STORAGE_DEVICE_DESCRIPTOR, RawDeviceProperties) == 36, "STORAGE_DEVICE_DESCRIPTOR");
_Static_assert(sizeof(PARTITION_INFORMATION_EX) == 144 && offsetof(PARTITION_INFORMATION_EX, u) == 32, "PARTITION_INFORMATION_EX");

enum { BUS_ATA, BUS_DFP, BUS_SCSI, BUS_USB };
enum { E_INVALID_FUNCTION = 1, E_FILE_NOT_FOUND = 2, E_PATH_NOT_FOUND = 3, E_INVALID_HANDLE = 6, E_BAD_LENGTH = 24,
       E_NOT_SUPPORTED = 50, E_INVALID_PARAMETER = 87, E_CALL_NOT_IMPLEMENTED = 120, E_INSUFFICIENT_BUFFER = 122,
       E_MORE_DATA = 234 };

/* ---- the host description ---- */
typedef struct { uint8_t id, cur, worst; uint64_t raw; } attr_t;
typedef struct {
    int on, bus, nattr, nbad;
    char model[41], serial[21], fw[9], ctrl[11], vendor[9];
    uint64_t sectors, *bad;
    attr_t attr[30];
    uint16_t sec0; uint8_t pw0[32];                  /* security word and user password as described */
    uint16_t sec; uint8_t upw[32], mpw[32]; int tries, prep;   /* runtime state */
} drive_t;
typedef struct { int on, drive, spc, nused; char fs[16], label[33]; uint64_t start, clusters, (*used)[2]; } vol_t;
typedef struct { char win[260]; int x64; drive_t d[16]; vol_t v[26]; } host_t;

static host_t H;
static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;
static pthread_once_t once = PTHREAD_ONCE_INIT;
static char hostpath[4096], logpath[4096];
static struct stat hst;
static int loaded;
static __thread int t_err;

static void init(void)
{
    Dl_info di;
    char self[4096] = ".", dir[4000], *dn, *e;
    if (dladdr((void *)init, &di) && di.dli_fname && !realpath(di.dli_fname, self))
        snprintf(self, sizeof self, "%s", di.dli_fname);
    snprintf(dir, sizeof dir, "%s", self);
    dn = dirname(dir);
    if ((e = getenv("SSDSCOPE_HOST")) && *e) snprintf(hostpath, sizeof hostpath, "%s", e);
    else snprintf(hostpath, sizeof hostpath, "%s/host.txt", dn);
    if ((e = getenv("SSDSCOPE_LOG")) && *e) snprintf(logpath, sizeof logpath, "%s", e);
    else {
        snprintf(self, sizeof self, "%s", hostpath);
        snprintf(logpath, sizeof logpath, "%.4000s/stubs.log", dirname(self));
    }
}

static void logline(const char *fmt, ...)
{
    FILE *f = fopen(logpath, "a");
    va_list ap;
    if (!f) return;
    va_start(ap, fmt);
    vfprintf(f, fmt, ap);
    va_end(ap);
    fputc('\n', f);
    fclose(f);
}

static uint64_t num(const char *s) { return strtoull(s, NULL, strncasecmp(s, "0x", 2) ? 10 : 16); }
static int cmp_range(const void *a, const void *b)
{
    const uint64_t *x = a, *y = b;
    return x[0] < y[0] ? -1 : x[0] > y[0];
}

static void parse(FILE *f, host_t *h)
{
    char line[8192], *k, *a, *t, *sp;
    drive_t *d = NULL;
    vol_t *v = NULL;
    while (fgets(line, sizeof line, f)) {
        if ((t = strchr(line, '#'))) *t = 0;
        for (t = line + strlen(line); t > line && isspace((unsigned char)t[-1]); ) *--t = 0;
        k = line + strspn(line, " \t");
        if (!*k) continue;
        a = k + strcspn(k, " \t");
        if (*a) *a++ = 0;
        a += strspn(a, " \t");
        if (!strcmp(k, "drive") && !(v && v->drive < 0)) {     /* inside a volume, the first `drive` is its key */
            int n = atoi(a);
            d = n >= 0 && n < 16 ? &h->d[n] : NULL;
            v = NULL;
            if (d) { memset(d, 0, sizeof *d); d->on = 1; }
        } else if (!strcmp(k, "volume")) {
            int L = toupper((unsigned char)*a) - 'A';
            v = L >= 0 && L < 26 ? &h->v[L] : NULL;
            d = NULL;
            if (v) { memset(v, 0, sizeof *v); v->on = 1; v->drive = -1; v->spc = 8; strcpy(v->fs, "NTFS"); }
        } else if (v) {
            if (!strcmp(k, "drive")) v->drive = atoi(a);
            else if (!strcmp(k, "fs")) snprintf(v->fs, sizeof v->fs, "%s", a);
            else if (!strcmp(k, "label")) snprintf(v->label, sizeof v->label, "%s", a);
            else if (!strcmp(k, "start")) v->start = num(a);
            else if (!strcmp(k, "spc")) v->spc = (int)num(a);
            else if (!strcmp(k, "clusters")) v->clusters = num(a);
            else if (!strcmp(k, "used"))
                for (t = strtok_r(a, " \t", &sp); t; t = strtok_r(NULL, " \t", &sp)) {
                    char *m = strchr(t + 1, '-');
                    v->used = realloc(v->used, (v->nused + 1) * sizeof *v->used);
                    v->used[v->nused][0] = num(t);
                    v->used[v->nused++][1] = m ? num(m + 1) : num(t);
                }
        } else if (d) {
            if (!strcmp(k, "bus")) d->bus = !strcmp(a, "dfp") ? BUS_DFP : !strcmp(a, "scsi") ? BUS_SCSI : !strcmp(a, "usb") ? BUS_USB : BUS_ATA;
            else if (!strcmp(k, "model")) snprintf(d->model, sizeof d->model, "%s", a);
            else if (!strcmp(k, "serial")) snprintf(d->serial, sizeof d->serial, "%s", a);
            else if (!strcmp(k, "firmware")) snprintf(d->fw, sizeof d->fw, "%s", a);
            else if (!strcmp(k, "controller")) snprintf(d->ctrl, sizeof d->ctrl, "%s", a);
            else if (!strcmp(k, "vendor")) snprintf(d->vendor, sizeof d->vendor, "%s", a);
            else if (!strcmp(k, "sectors")) d->sectors = num(a);
            else if (!strcmp(k, "security")) d->sec0 = (uint16_t)num(a);
            else if (!strcmp(k, "password")) memcpy(d->pw0, a, strlen(a) < 32 ? strlen(a) : 32);
            else if (!strcmp(k, "attr") && d->nattr < 30) {
                char *w[4] = {0};
                int i = 0;
                for (t = strtok_r(a, " \t", &sp); t && i < 4; t = strtok_r(NULL, " \t", &sp)) w[i++] = t;
                if (i == 4)
                    d->attr[d->nattr++] = (attr_t){(uint8_t)num(w[0]), (uint8_t)num(w[1]), (uint8_t)num(w[2]), num(w[3]) & 0xFFFFFFFFFFFFull};
            } else if (!strcmp(k, "bad"))
                for (t = strtok_r(a, " \t", &sp); t; t = strtok_r(NULL, " \t", &sp)) {
                    d->bad = realloc(d->bad, (d->nbad + 1) * sizeof *d->bad);
                    d->bad[d->nbad++] = num(t);
                }
        } else if (!strcmp(k, "windows")) snprintf(h->win, sizeof h->win, "%s", a);
        else if (!strcmp(k, "x64")) h->x64 = atoi(a);
    }
    for (int L = 0; L < 26; L++)
        if (h->v[L].nused) qsort(h->v[L].used, h->v[L].nused, sizeof *h->v[L].used, cmp_range);
}

/* (re)read the description when the file changed; keep the runtime state of drives whose description stayed */
static void load(void)
{
    struct stat st;
    int ok = !stat(hostpath, &st);
    if (!ok) memset(&st, 0, sizeof st);
    if (loaded && st.st_ino == hst.st_ino && st.st_size == hst.st_size && st.st_mtim.tv_sec == hst.st_mtim.tv_sec &&
        st.st_mtim.tv_nsec == hst.st_mtim.tv_nsec)
        return;
    host_t *n = calloc(1, sizeof *n);
    FILE *f = ok ? fopen(hostpath, "r") : NULL;
    if (f) { parse(f, n); fclose(f); }
    for (int i = 0; i < 16; i++) {
        drive_t *o = &H.d[i], *d = &n->d[i];
        if (d->on && o->on && o->sec0 == d->sec0 && !memcmp(o->pw0, d->pw0, 32)) {
            d->sec = o->sec; d->tries = o->tries; d->prep = o->prep;
            memcpy(d->upw, o->upw, 32); memcpy(d->mpw, o->mpw, 32);
        } else if (d->on) {
            d->sec = d->sec0;
            memcpy(d->upw, d->pw0, 32);
        }
        free(o->bad);
    }
    for (int L = 0; L < 26; L++) free(H.v[L].used);
    H = *n;
    free(n);
    hst = st;
    loaded = 1;
}

static void enter(void) { pthread_once(&once, init); pthread_mutex_lock(&mu); t_err = 0; load(); }
static long leave(long r) { pthread_mutex_unlock(&mu); errno = t_err; return r; }
static long fail(int e) { t_err = e; return 0; }

/* ---- ATA: IDENTIFY DEVICE and SMART READ DATA built from the description ---- */
static void atastr(uint8_t *b, int word, int nwords, const char *s)
{
    size_t l = strlen(s);
    for (int i = 0; i < nwords * 2; i++) b[word * 2 + (i ^ 1)] = i < (int)l ? s[i] : ' ';
}

static void identify(drive_t *d, uint8_t *b)
{
    uint16_t w[256] = {0};
    uint64_t n = d->sectors;
    uint32_t n28 = n > 0x0FFFFFFF ? 0x0FFFFFFF : (uint32_t)n;
    uint8_t sum = 0;
    w[0] = 0x0040; w[1] = 16383; w[3] = 16; w[6] = 63;      /* fixed device; legacy geometry */
    w[47] = 0x8010; w[49] = 0x2F00; w[50] = 0x4000; w[53] = 0x0007; w[59] = 0x0110;
    w[60] = n28 & 0xFFFF; w[61] = n28 >> 16;
    w[63] = 0x0007; w[64] = 0x0003; w[65] = w[66] = w[67] = w[68] = 120;
    w[69] = 0x4020;                                          /* deterministic, zeroed data after TRIM */
    w[75] = 31; w[76] = 0x010E;                              /* queue depth 32; NCQ, SATA Gen1-3 */
    w[80] = 0x01F0; w[81] = 0x0028;                          /* ATA/ATAPI-4..8 */
    w[82] = 0x7069 | (d->sec & 1) << 1;                      /* SMART, security(from word 128), PM, caches, NOP */
    w[83] = 0x7408;                                          /* valid(14), flush ext, flush, 48-bit, APM */
    w[84] = 0x4023;                                          /* valid(14), SMART log, self-test, GPL */
    w[85] = 0x7069 | (d->sec & 2);                           /* enabled: same, security enabled from word 128 */
    w[86] = 0x3408;
    w[87] = 0x4023;
    w[88] = 0x407F;                                          /* UDMA 0-6 supported, mode 6 selected */
    w[89] = w[90] = 1;                                       /* security erase times (2 min units) */
    w[92] = 0xFFFE;
    for (int i = 0; i < 4; i++) w[100 + i] = (uint16_t)(n >> 16 * i);
    w[106] = 0x4000; w[128] = d->sec; w[169] = 0x0001; w[217] = 0x0001;   /* TRIM; non-rotating */
    for (int i = 0; i < 256; i++) { b[2 * i] = w[i] & 0xFF; b[2 * i + 1] = w[i] >> 8; }
    atastr(b, 10, 10, d->serial);
    atastr(b, 23, 4, d->fw);
    atastr(b, 27, 20, d->model);
    b[510] = 0xA5;
    for (int i = 0; i < 511; i++) sum += b[i];
    b[511] = (uint8_t)-sum;
}

static void smart(drive_t *d, uint8_t *b)
{
    uint8_t sum = 0;
    memset(b, 0, 512);
    b[0] = 0x10;                                             /* revision 16 */
    for (int i = 0; i < d->nattr; i++) {
        uint8_t *p = b + 2 + 12 * i;
        p[0] = d->attr[i].id; p[1] = 0x32; p[3] = d->attr[i].cur; p[4] = d->attr[i].worst;
        for (int j = 0; j < 6; j++) p[5 + j] = (uint8_t)(d->attr[i].raw >> 8 * j);
    }
    b[362] = 0x02; b[367] = 0x5B; b[368] = 0x03; b[370] = 0x01; b[372] = 2; b[373] = 10;
    memcpy(b + 400, d->ctrl, strlen(d->ctrl));               /* vendor area: controller name, 10 bytes max */
    for (int i = 0; i < 511; i++) sum += b[i];
    b[511] = (uint8_t)-sum;
}

/* ATA security feature set (ATA8-ACS); b = the 512-byte data block (NULL when none was sent) */
static int security(drive_t *d, int n, uint8_t cmd, const uint8_t *b, int prep)
{
    uint16_t s = d->sec;
    int er = 0, master = b && (b[0] & 1);
    const uint8_t *pw = b ? b + 2 : NULL;
    int match = pw && (master ? !memcmp(pw, d->mpw, 32) && (!(s & 0x100) || cmd == 0xF4)
                              : (s & 2) && !memcmp(pw, d->upw, 32));
    if (!(s & 1) || (!b && cmd != 0xF3) || (s & 8)) er = 4;
    else switch (cmd) {
    case 0xF1:                                               /* SET PASSWORD */
        if (s & 4) er = 4;
        else if (master) memcpy(d->mpw, pw, 32);
        else { memcpy(d->upw, pw, 32); s = (s & ~0x100) | 2 | (b[1] & 1) << 8; }
        break;
    case 0xF2:                                               /* UNLOCK */
        if (!(s & 2) || (s & 16)) er = 4;
        else if (!match) er = 4, s |= ++d->tries >= 5 ? 16 : 0;
        else s &= ~4, d->tries = 0;
        break;
    case 0xF3: break;                                        /* ERASE PREPARE */
    case 0xF4:                                               /* ERASE UNIT */
        if (!prep || (s & 16) || ((b[0] & 2) && !(s & 0x20))) er = 4;
        else if (!match) er = 4, s |= ++d->tries >= 5 ? 16 : 0;
        else {
            s &= ~(2 | 4 | 0x100); d->tries = 0; memset(d->upw, 0, 32);
            logline("ERASE drive %d security %s", n, b[0] & 2 ? "enhanced" : "normal");
        }
        break;
    case 0xF6:                                               /* DISABLE PASSWORD */
        if (!(s & 2) || (s & 4)) er = 4;
        else if (!match) er = 4, s |= ++d->tries >= 5 ? 16 : 0;
        else s &= ~(2 | 0x100), memset(d->upw, 0, 32);
        break;
    }
    d->sec = s;
    logline("SECURITY drive %d 0x%02X %s word 0x%04X", n, cmd, er ? "abort" : "ok", s);
    return er;
}

/* one ATA command: tf = current task file (in: registers, out: [0] error, [6] status), hob = previous (48-bit);
 * dir 1 data in, 2 data out, 0 none; buf/len the data */
static void ata(int n, uint8_t *tf, uint8_t *hob, int dir, uint8_t *buf, uint32_t len)
{
    drive_t *d = &H.d[n];
    uint8_t cmd = tf[6], fe = tf[0];
    int er = 0, prep = d->prep, ext = cmd == 0x25;
    uint64_t lba = tf[2] | tf[3] << 8 | (uint64_t)tf[4] << 16, cnt = tf[1], bad = UINT64_MAX;
    d->prep = 0;
    if (dir == 1) memset(buf, 0, len);
    switch (cmd) {
    case 0xEC:                                               /* IDENTIFY DEVICE */
        if (dir != 1 || len < 512) er = 4; else identify(d, buf);
        break;
    case 0xB0:                                               /* SMART */
        if (tf[3] != 0x4F || tf[4] != 0xC2) er = 4;
        else if (fe == 0xD0) { if (dir != 1 || len < 512) er = 4; else smart(d, buf); }
        else if (fe == 0xE0 || fe == 0xE3 || fe == 0xE4) {  /* vendor erase */
            if (d->sec & 4) er = 4; else logline("ERASE drive %d vendor 0x%02X", n, fe);
        } else er = 4;
        break;
    case 0xC8: case 0x25:                                    /* READ DMA (EXT) */
        if (ext) { lba |= (uint64_t)hob[2] << 24 | (uint64_t)hob[3] << 32 | (uint64_t)hob[4] << 40; cnt |= hob[1] << 8; }
        else lba |= (uint64_t)(tf[5] & 15) << 24;
        if (!cnt) cnt = ext ? 65536 : 256;
        if (dir != 1 || (d->sec & 4)) er = 4;
        else if (lba + cnt > d->sectors) er = 0x10;
        for (int i = 0; !er && i < d->nbad; i++)
            if (d->bad[i] >= lba && d->bad[i] < lba + cnt && d->bad[i] < bad) bad = d->bad[i];
        if (!er && bad != UINT64_MAX) {
            er = 0x40;
            tf[2] = bad & 0xFF; tf[3] = bad >> 8 & 0xFF; tf[4] = bad >> 16 & 0xFF;
            if (ext) { hob[2] = bad >> 24 & 0xFF; hob[3] = bad >> 32 & 0xFF; hob[4] = bad >> 40 & 0xFF; }
            else tf[5] = (tf[5] & 0xF0) | (bad >> 24 & 15);
        }
        break;
    case 0x06: {                                             /* DATA SET MANAGEMENT: TRIM */
        uint32_t nb = tf[1] | hob[1] << 8, i;
        if (!nb || nb * 512 > len) nb = len / 512;
        if (!(fe & 1) || dir != 2 || !nb || (d->sec & 4)) { er = 4; break; }
        for (i = 0; i < nb * 64 && !er; i++) {
            uint64_t e = 0;
            for (int j = 0; j < 8; j++) e |= (uint64_t)buf[8 * i + j] << 8 * j;
            if (e >> 48 && (e & 0xFFFFFFFFFFFFull) + (e >> 48) > d->sectors) er = 4;
        }
        for (i = 0; i < nb * 64 && !er; i++) {
            uint64_t e = 0;
            for (int j = 0; j < 8; j++) e |= (uint64_t)buf[8 * i + j] << 8 * j;
            if (e >> 48) logline("TRIM drive %d lba %llu count %llu", n, (unsigned long long)(e & 0xFFFFFFFFFFFFull), (unsigned long long)(e >> 48));
        }
        break;
    }
    case 0xF1: case 0xF2: case 0xF3: case 0xF4: case 0xF6:
        er = security(d, n, cmd, dir == 2 && len >= 512 ? buf : NULL, prep);
        break;
    default: er = 4;
    }
    tf[0] = (uint8_t)er;
    tf[6] = er ? 0x51 : 0x50;
    if (cmd == 0xF3 && !er) d->prep = 1;
}

/* ---- handles: drive N = 0x1000 + 4N, volume X = 0x2000 + 4(X-'A') ---- */
static int handle(intptr_t h, int *n, int *L)
{
    *L = -1;
    if (h >= 0x1000 && h < 0x1040 && !(h & 3)) { *n = (int)(h - 0x1000) / 4; return H.d[*n].on; }
    if (h >= 0x2000 && h < 0x2068 && !(h & 3)) {
        vol_t *v = &H.v[*L = (int)(h - 0x2000) / 4];
        *n = v->drive;
        return v->on && *n >= 0 && *n < 16 && H.d[*n].on;
    }
    return 0;
}

static void narrow(const uint16_t *w, char *s, size_t n)
{
    size_t i = 0;
    for (; w && w[i] && i + 1 < n; i++) s[i] = w[i] < 128 ? (char)w[i] : '?';
    s[i] = 0;
}

static vol_t *volroot(const uint16_t *root)
{
    char p[300];
    narrow(root, p, sizeof p);
    char *s = !root ? H.win : !strncmp(p, "\\\\.\\", 4) || !strncmp(p, "\\\\?\\", 4) ? p + 4 : p;
    int L = toupper((unsigned char)s[0]) - 'A';
    if (L < 0 || L >= 26 || s[1] != ':' || (s[2] && s[2] != '\\' && s[2] != '/') || !H.v[L].on) return NULL;
    return &H.v[L];
}

static uint64_t freeclusters(vol_t *v)
{
    uint64_t used = 0, next = 0;
    for (int i = 0; i < v->nused; i++) {
        uint64_t a = v->used[i][0] > next ? v->used[i][0] : next, z = v->used[i][1];
        if (z >= v->clusters) z = v->clusters - 1;
        if (v->clusters && z >= a) { used += z - a + 1; next = z + 1; }
    }
    return v->clusters - used;
}

EXPORT intptr_t CreateFileW(const uint16_t *path, DWORD access, DWORD share, void *sa, DWORD disp, DWORD flags, intptr_t tmpl)
{
    char p[300], *e;
    intptr_t h = -1;
    enter();
    narrow(path, p, sizeof p);
    for (e = p; *e; e++) *e = (char)tolower((unsigned char)*e);
    if ((!strncmp(p, "\\\\.\\", 4) || !strncmp(p, "\\\\?\\", 4)) && !strncmp(p + 4, "physicaldrive", 13) && isdigit((unsigned char)p[17])) {
        long n = strtol(p + 17, &e, 10);
        if (!*e && n < 16 && H.d[n].on) h = 0x1000 + 4 * n;
    } else if (!strncmp(p, "\\\\.\\", 4) && isalpha((unsigned char)p[4]) && p[5] == ':' && !p[6] && H.v[p[4] - 'a'].on)
        h = 0x2000 + 4 * (p[4] - 'a');
    if (h == -1) t_err = E_FILE_NOT_FOUND;
    return leave(h);
}

EXPORT BOOL CloseHandle(intptr_t h)
{
    enter();
    return (BOOL)leave(((h >= 0x1000 && h < 0x1040) || (h >= 0x2000 && h < 0x2068)) && !(h & 3) ? 1 : fail(E_INVALID_HANDLE));
}

static BOOL ioctl_(intptr_t h, DWORD code, const void *in, DWORD isz, void *out, DWORD osz, DWORD *ret)
{
    int n, L, e = 0;
    DWORD len = 0;
    if (ret) *ret = 0;
    if (!handle(h, &n, &L)) return (BOOL)fail(E_INVALID_HANDLE);
    drive_t *d = &H.d[n];
    vol_t *v = L >= 0 ? &H.v[L] : NULL;
    size_t sz = (isz > osz ? isz : osz);
    uint8_t *b = calloc(sz + 1024, 1);                       /* METHOD_BUFFERED: one system buffer */
    if (in && isz) memcpy(b, in, isz);
    switch (code) {
    case 0x0004D02C: {                                       /* IOCTL_ATA_PASS_THROUGH */
        ATA_PASS_THROUGH_EX *p = (void *)b;
        int dir = p->AtaFlags & 2 ? 1 : p->AtaFlags & 4 ? 2 : 0;
        uint64_t end = (uint64_t)p->DataBufferOffset + p->DataTransferLength;
        if (d->bus != BUS_ATA) { e = E_INVALID_FUNCTION; break; }
        if (isz < sizeof *p || osz < sizeof *p || p->Length != sizeof *p ||
            (dir && (p->DataBufferOffset < sizeof *p || end > (dir == 1 ? osz : isz)))) { e = E_INVALID_PARAMETER; break; }
        ata(n, p->CurrentTaskFile, p->PreviousTaskFile, dir, b + (dir ? p->DataBufferOffset : 0), dir ? p->DataTransferLength : 0);
        len = osz;
        break;
    }
    case 0x0007C088: {                                       /* SMART_RCV_DRIVE_DATA */
        uint8_t tf[8], hob[8] = {0}, data[512];
        SENDCMDOUTPARAMS *o = (void *)b;
        if (d->bus != BUS_ATA && d->bus != BUS_DFP) { e = E_INVALID_FUNCTION; break; }
        if (isz < offsetof(SENDCMDINPARAMS, bBuffer) || osz < offsetof(SENDCMDOUTPARAMS, bBuffer) + 512) { e = E_INVALID_PARAMETER; break; }
        memcpy(tf, ((SENDCMDINPARAMS *)b)->irDriveRegs, 8);
        if (tf[6] != 0xEC && tf[6] != 0xB0) { e = E_INVALID_PARAMETER; break; }
        ata(n, tf, hob, 1, data, 512);
        memset(b, 0, offsetof(SENDCMDOUTPARAMS, bBuffer) + 512);
        o->cBufferSize = 512;
        if (tf[6] & 1) { o->bDriverError = 1; o->bIDEError = tf[0]; }   /* SMART_IDE_ERROR */
        memcpy(o->bBuffer, data, 512);
        len = offsetof(SENDCMDOUTPARAMS, bBuffer) + 512;
        break;
    }
    case 0x0004D004: {                                       /* IOCTL_SCSI_PASS_THROUGH: SAT ATA PASS-THROUGH (12) */
        SCSI_PASS_THROUGH *p = (void *)b;
        uint8_t *c = p->Cdb, tf[8] = {0}, hob[8] = {0}, sense[32] = {0};
        int sl = 0, dir;
        if (isz < sizeof *p || osz < sizeof *p || p->Length != sizeof *p ||
            (p->DataTransferLength && (uint64_t)p->DataBufferOffset + p->DataTransferLength > sz)) { e = E_INVALID_PARAMETER; break; }
        if ((d->bus != BUS_ATA && d->bus != BUS_SCSI) || c[0] != 0xA1) {
            sense[0] = 0x70; sense[2] = 0x05; sense[7] = 10; sense[12] = 0x20;   /* ILLEGAL REQUEST, invalid opcode */
            sl = 18; p->DataTransferLength = 0;
        } else {
            memcpy(tf, c + 3, 7);
            dir = c[2] & 3 ? (c[2] & 8 ? 1 : 2) : 0;
            ata(n, tf, hob, dir, b + (dir ? p->DataBufferOffset : 0), dir ? p->DataTransferLength : 0);
        }
        if (sl > p->SenseInfoLength) sl = p->SenseInfoLength;
        if (sl && (uint64_t)p->SenseInfoOffset + sl <= sz) memcpy(b + p->SenseInfoOffset, sense, sl);
        p->ScsiStatus = sense[0] || (tf[6] & 1) ? 2 : 0;      /* CHECK CONDITION: invalid opcode or ATA error */
        p->SenseInfoLength = (uint8_t)sl;
        len = osz;
        break;
    }
    case 0x002D1400: {                                       /* IOCTL_STORAGE_QUERY_PROPERTY */
        uint8_t t[256] = {0};
        STORAGE_DEVICE_DESCRIPTOR *s = (void *)t;
        const char *str[4] = {d->vendor, d->model, d->fw, d->serial};
        DWORD *off[4] = {&s->VendorIdOffset, &s->ProductIdOffset, &s->ProductRevisionOffset, &s->SerialNumberOffset}, p = 36;
        if (isz < 8) { e = E_INVALID_PARAMETER; break; }
        if (((DWORD *)b)[0] != 0) { e = E_NOT_SUPPORTED; break; }    /* StorageDeviceProperty only */
        if (osz < 8) { e = E_INSUFFICIENT_BUFFER; break; }
        s->Version = sizeof *s;
        s->BusType = d->bus == BUS_SCSI ? 1 : d->bus == BUS_USB ? 7 : 11;
        s->CommandQueueing = d->bus <= BUS_DFP;
        for (int i = 0; i < 4; i++)
            if (*str[i]) { *off[i] = p; strcpy((char *)t + p, str[i]); p += strlen(str[i]) + 1; }
        s->Size = p;
        len = p < osz ? p : osz;
        memcpy(b, t, len);
        break;
    }
    case 0x002D1080:                                         /* IOCTL_STORAGE_GET_DEVICE_NUMBER */
        if (osz < 12) { e = E_INSUFFICIENT_BUFFER; break; }
        ((DWORD *)b)[1] = n;                                 /* DeviceNumber */
        len = 12;
        break;
    case 0x00070048: {                                       /* IOCTL_DISK_GET_PARTITION_INFO_EX */
        PARTITION_INFORMATION_EX *p = (void *)b;
        if (osz < sizeof *p) { e = E_INSUFFICIENT_BUFFER; break; }
        memset(p, 0, sizeof *p);
        p->StartingOffset = v ? (int64_t)v->start * 512 : 0;
        len = sizeof *p;
        break;
    }
    case 0x0007405C:                                         /* IOCTL_DISK_GET_LENGTH_INFO */
        if (osz < 8) { e = E_INSUFFICIENT_BUFFER; break; }
        *(int64_t *)b = v ? (int64_t)(v->clusters * v->spc * 512) : (int64_t)d->sectors * 512;
        len = 8;
        break;
    case 0x0009006F: {                                       /* FSCTL_GET_VOLUME_BITMAP */
        int64_t s;
        uint64_t cnt, need, nb;
        if (!v) { e = E_INVALID_FUNCTION; break; }
        if (isz < 8) { e = E_INVALID_PARAMETER; break; }
        if (osz < 16) { e = E_INSUFFICIENT_BUFFER; break; }
        s = *(int64_t *)b & ~7LL;
        if (s < 0 || (uint64_t)s >= v->clusters) { e = E_INVALID_PARAMETER; break; }
        cnt = v->clusters - s; need = (cnt + 7) / 8; nb = need < osz - 16u ? need : osz - 16u;
        memset(b, 0, 16 + nb);
        ((int64_t *)b)[0] = s; ((int64_t *)b)[1] = (int64_t)cnt;
        for (int i = 0; i < v->nused; i++) {
            uint64_t a = v->used[i][0] > (uint64_t)s ? v->used[i][0] : (uint64_t)s, z = v->used[i][1], lim = s + nb * 8;
            if (z >= v->clusters) z = v->clusters - 1;
            for (uint64_t c = a; c <= z && c < lim; c++) b[16 + (c - s) / 8] |= 1 << ((c - s) & 7);
        }
        len = 16 + nb;
        if (nb < need) e = E_MORE_DATA;
        break;
    }
    default: e = E_INVALID_FUNCTION;
    }
    if (len > osz) len = osz;
    if (out && len) memcpy(out, b, len);
    if (ret) *ret = len;
    free(b);
    return e ? (BOOL)fail(e) : 1;
}

EXPORT BOOL DeviceIoControl(intptr_t h, DWORD code, void *in, DWORD isz, void *out, DWORD osz, DWORD *ret, void *ov)
{
    enter();
    return (BOOL)leave(ioctl_(h, code, in, isz, out, osz, ret));
}

/* ---- directories (char* buffers; sizes in characters including the terminator, as Windows) ---- */
static DWORD dirs(int which, char *buf, DWORD size)
{
    char s[300];
    size_t l;
    if (!H.win[0] || (which == 2 && !H.x64)) return (DWORD)fail(which == 2 ? E_CALL_NOT_IMPLEMENTED : E_FILE_NOT_FOUND);
    snprintf(s, sizeof s, "%s%s", H.win, which == 1 ? "\\system32" : which == 2 ? "\\SysWOW64" : "");
    l = strlen(s);
    if (!buf || size <= l) return (DWORD)l + 1;
    memcpy(buf, s, l + 1);
    return (DWORD)l;
}
EXPORT DWORD GetWindowsDirectory(char *b, DWORD n) { enter(); return (DWORD)leave(dirs(0, b, n)); }
EXPORT DWORD GetSystemDirectory(char *b, DWORD n) { enter(); return (DWORD)leave(dirs(1, b, n)); }
EXPORT DWORD GetSystemWow64Directory(char *b, DWORD n) { enter(); return (DWORD)leave(dirs(2, b, n)); }

/* ---- volumes ---- */
static void widen(const char *s, uint16_t *w) { do *w++ = (uint8_t)*s; while (*s++); }

EXPORT BOOL GetVolumeInformationW(const uint16_t *root, uint16_t *name, DWORD nsz, DWORD *serial, DWORD *maxlen,
                                  DWORD *flags, uint16_t *fs, DWORD fsz)
{
    enter();
    vol_t *v = volroot(root);
    if (!v) return (BOOL)leave(fail(E_PATH_NOT_FOUND));
    if ((name && nsz <= strlen(v->label)) || (fs && fsz <= strlen(v->fs))) return (BOOL)leave(fail(E_BAD_LENGTH));
    if (name) widen(v->label, name);
    if (fs) widen(v->fs, fs);
    if (serial) *serial = (DWORD)((v - H.v + 'A') << 24 ^ v->drive << 16 ^ (v->start * 2654435761u) ^ v->clusters);
    if (maxlen) *maxlen = 255;
    if (flags) *flags = !strcmp(v->fs, "NTFS") ? 0x03E700FF : 0x00020006;
    return (BOOL)leave(1);
}

EXPORT BOOL GetDiskFreeSpaceW(const uint16_t *root, DWORD *spc, DWORD *bps, DWORD *freec, DWORD *total)
{
    enter();
    vol_t *v = volroot(root);
    if (!v) return (BOOL)leave(fail(E_PATH_NOT_FOUND));
    uint64_t f = freeclusters(v);
    if (spc) *spc = v->spc;
    if (bps) *bps = 512;
    if (freec) *freec = f > 0xFFFFFFFFu ? 0xFFFFFFFFu : (DWORD)f;
    if (total) *total = v->clusters > 0xFFFFFFFFu ? 0xFFFFFFFFu : (DWORD)v->clusters;
    return (BOOL)leave(1);
}

EXPORT BOOL GetDiskFreeSpaceExW(const uint16_t *root, uint64_t *avail, uint64_t *total, uint64_t *totalfree)
{
    enter();
    vol_t *v = volroot(root);
    if (!v) return (BOOL)leave(fail(E_PATH_NOT_FOUND));
    uint64_t f = freeclusters(v) * v->spc * 512;
    if (avail) *avail = f;
    if (total) *total = v->clusters * v->spc * 512;
    if (totalfree) *totalfree = f;
    return (BOOL)leave(1);
}
