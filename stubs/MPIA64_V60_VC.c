/*
 * Stand-in for the native driver library MPIA64_V60_VC.dll and for the PLC behind it.
 *
 * Neither the driver nor a PLC can be had here, so this file replaces both: it exports every
 * function that src/ComDrvS7V6Wrapper.cs declares, with the parameters as the C# declarations
 * marshal them, and keeps simulated S7 CPUs in memory, in the calling process. It opens no
 * adapter and no network connection. stubs/standin.targets builds it with gcc into the output
 * folder as libMPIA64_V60_VC.dll.so, the name .NET loads for MPIA64_V60_VC.dll on Linux.
 * README.md says what it simulates. It keeps its state per process and takes no locks.
 */
#define _DEFAULT_SOURCE
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/time.h>
#include <time.h>
#include <unistd.h>

typedef uint8_t byte;
typedef uint16_t word;
typedef uint32_t dword;

enum { OK, E_HANDLE, E_NO_CPU, E_PARAM, E_RANGE, E_NO_BLOCK, E_BLOCK_EXISTS, E_FILE, E_PASSWORD, E_NO_NODE };
static const char *const errors_de[] = { "kein Fehler", "ungültiges Handle", "keine Verbindung zu einer CPU",
    "ungültiger Parameter", "Adresse außerhalb des Bereichs", "Baustein nicht vorhanden", "Baustein bereits vorhanden",
    "Dateifehler", "Passwort erforderlich", "kein Teilnehmer an dieser Adresse" };
static const char *const errors_en[] = { "no error", "invalid handle", "no connection to a CPU", "invalid parameter",
    "address outside the area", "block not present", "block already present", "file error", "password required",
    "no node at this address" };

enum { INPUTS = 128, OUTPUTS = 128, BIT_MEMORY = 256, TIMERS = 256, COUNTERS = 256, WORK_MEMORY = 65536, LOCAL_DATA = 1024 };
enum { OB = 0x08, DB = 0x0A, SDB = 0x0B };   /* S7 block type codes; FC is 0x0C, FB 0x0E */
#define PASSWORD "stub"
#define CPU_ADDRESS 2                       /* the MPI address of the one CPU on every bus and subnet */
#define MAX_HANDLES 256

/* A block: its contents in work memory, and its copy in load memory right behind them. */
typedef struct Block {
    struct Block *next;
    byte type;
    word nr, len;
    byte *load;
    byte work[];
} Block;

typedef struct Cpu {
    struct Cpu *next;
    char station[64];
    byte inputs[INPUTS], outputs[OUTPUTS], bit_memory[BIT_MEMORY];
    word timers[TIMERS], counters[COUNTERS];
    int run;
    long long clock_offset_ms;
    Block *blocks;                          /* ascending by type, then number */
} Cpu;

typedef struct {
    int open, tcp, com, password;
    byte pg;
    char bus[64];
    Cpu *cpu;
    FILE *trace;
    int routing;
    byte target_address, target_is_mpi;
    word subnet_high, subnet_low;
    char target_ip[64];
} Link;

static Cpu *cpus;
static Link links[MAX_HANDLES + 1];

/* ---- helpers ---- */

static Link *link_of(int h) { return h > 0 && h <= MAX_HANDLES && links[h].open ? &links[h] : NULL; }

/* Sets the error, writes the trace line of the call, and gives the bool that the export returns. */
static int finish(int h, const char *function, word *Error, word e) {
    Link *p = link_of(h);
    if (p && p->trace) { fprintf(p->trace, "%s %u\n", function, e); fflush(p->trace); }
    if (Error) *Error = e;
    return e == OK;
}
#define DONE(e) return finish(Handle, __func__, Error, (e))

static word connected(int h, Cpu **c) {
    Link *p = link_of(h);
    if (!p) return E_HANDLE;
    *c = p->cpu;
    return *c ? OK : E_NO_CPU;
}

static word authorized(int h, Cpu **c) {
    word e = connected(h, c);
    return e ? e : links[h].password ? OK : E_PASSWORD;
}

static int ipv4(const char *s) {
    int parts = 0, v, digits;
    if (!s) return 0;
    for (;;) {
        for (v = 0, digits = 0; *s >= '0' && *s <= '9' && digits < 4; digits++) v = v * 10 + *s++ - '0';
        if (!digits || digits > 3 || v > 255) return 0;
        if (++parts == 4) return *s == 0;
        if (*s++ != '.') return 0;
    }
}

static dword get_be(const byte *p, int n) { dword v = 0; while (n--) v = v << 8 | *p++; return v; }
static void put_be(byte *p, int n, dword v) { while (n--) { p[n] = (byte)v; v >>= 8; } }

static Block *new_block(int type, int nr, int len, const byte *data) {
    Block *b = calloc(1, sizeof *b + 2 * (size_t)len);
    b->type = type; b->nr = nr; b->len = len; b->load = b->work + len;
    if (data) { memcpy(b->work, data, len); memcpy(b->load, data, len); }
    return b;
}

static Block **find_block(Block **list, int type, int nr) {
    for (; *list; list = &(*list)->next) if ((*list)->type == type && (*list)->nr == nr) return list;
    return NULL;
}

static void remove_block(Block **at) { Block *b = *at; *at = b->next; free(b); }

static void free_blocks(Block *list) { while (list) remove_block(&list); }

/* Adds b in order, replacing a block of the same type and number. */
static void put_block(Block **list, Block *b) {
    Block **at = find_block(list, b->type, b->nr);
    if (at) remove_block(at);
    for (at = list; *at && ((*at)->type < b->type || ((*at)->type == b->type && (*at)->nr < b->nr)); at = &(*at)->next);
    b->next = *at;
    *at = b;
}

/* A download: the block's contents go into work and load memory. */
static void download(Cpu *c, const Block *b) { put_block(&c->blocks, new_block(b->type, b->nr, b->len, b->work)); }

static int list_blocks(const Block *b, int type, word *numbers, int max) {
    int n = 0;
    for (; b; b = b->next) if (b->type == type && n < max) { if (numbers) numbers[n] = b->nr; n++; }
    return n;
}

/* The CPU of a station, made on first use. */
static Cpu *station(const char *format, ...) {
    char name[64];
    Cpu *c;
    va_list args;
    va_start(args, format);
    vsnprintf(name, sizeof name, format, args);
    va_end(args);
    for (c = cpus; c; c = c->next) if (!strcmp(c->station, name)) return c;
    c = calloc(1, sizeof *c);
    strcpy(c->station, name);
    c->run = 1;
    put_block(&c->blocks, new_block(OB, 1, 32, NULL));
    put_block(&c->blocks, new_block(DB, 1, 256, NULL));
    put_block(&c->blocks, new_block(DB, 2, 64, NULL));
    put_block(&c->blocks, new_block(SDB, 0, 32, NULL));
    c->next = cpus;
    cpus = c;
    return c;
}

/* The bytes of an operand area, checked against its size. */
static byte *area(Cpu *c, dword operand, dword dbnr, unsigned long address, unsigned long count, word *e) {
    byte *base;
    unsigned long size;
    Block **db;
    switch (operand) {
    case 'E': base = c->inputs; size = INPUTS; break;
    case 'A': base = c->outputs; size = OUTPUTS; break;
    case 'M': base = c->bit_memory; size = BIT_MEMORY; break;
    case 'D':
        if (!(db = find_block(&c->blocks, DB, dbnr))) { *e = E_NO_BLOCK; return NULL; }
        base = (*db)->work; size = (*db)->len; break;
    default: *e = E_PARAM; return NULL;
    }
    if (address + count > size) { *e = E_RANGE; return NULL; }
    return base + address;
}

/* Reads or writes count elements of size 1, 2 or 4 bytes, big-endian in the CPU. */
static word transfer(int h, int operand, word address, word dbnr, void *buffer, int count, int size, int write) {
    Cpu *c;
    byte *p = NULL;
    word e = connected(h, &c);
    if (!e) p = area(c, operand, dbnr, address, (unsigned long)count * size, &e);
    for (int i = 0; p && i < count; i++, p += size) {
        if (size == 1) { if (write) *p = ((byte *)buffer)[i]; else ((byte *)buffer)[i] = *p; }
        else if (size == 2) { if (write) put_be(p, 2, ((word *)buffer)[i]); else ((word *)buffer)[i] = get_be(p, 2); }
        else { if (write) put_be(p, 4, ((dword *)buffer)[i]); else ((dword *)buffer)[i] = get_be(p, 4); }
    }
    return e;
}

static word timers_counters(int h, int counters, word address, word *buffer, word count, int write) {
    Cpu *c;
    word e = connected(h, &c), *table;
    if (e) return e;
    if (address + count > (counters ? COUNTERS : TIMERS)) return E_RANGE;
    table = (counters ? c->counters : c->timers) + address;
    memcpy(write ? table : buffer, write ? buffer : table, count * sizeof(word));
    return OK;
}

static word write_bit(int h, int operand, word byte_address, unsigned bit, int value, word dbnr) {
    Cpu *c;
    byte *p;
    word e = connected(h, &c);
    if (e) return e;
    if (bit > 7) return E_PARAM;
    if (!(p = area(c, operand, dbnr, byte_address, 1, &e))) return e;
    *p = value ? *p | 1 << bit : *p & ~(1 << bit);
    return OK;
}

static word mix(int h, const dword *types, const dword *addresses, const dword *dbnrs, const dword *lengths,
                dword *data, word count, int write) {
    Cpu *c;
    byte *p;
    word e = connected(h, &c);
    for (int i = 0; !e && i < count; i++) {
        if (lengths[i] != 1 && lengths[i] != 2 && lengths[i] != 4) return E_PARAM;
        if (!(p = area(c, types[i], dbnrs[i], addresses[i], lengths[i], &e))) return e;
        if (write) put_be(p, lengths[i], data[i]); else data[i] = get_be(p, lengths[i]);
    }
    return e;
}

static word mix_bytes(int h, const word *types, const word *starts, const word *dbnrs, const word *lengths,
                      word count, byte *data, word *total, int write) {
    Cpu *c;
    byte *p;
    word e = connected(h, &c);
    unsigned n = 0;
    for (int i = 0; !e && i < count; n += lengths[i++]) {
        if (!(p = area(c, types[i], dbnrs[i], starts[i], lengths[i], &e))) break;
        memcpy(write ? p : data + n, write ? data + n : p, lengths[i]);
    }
    if (total) *total = e ? 0 : n;
    return e;
}

static word set_mode(int h, int run, int warm) {
    Cpu *c;
    word e = authorized(h, &c);
    if (e) return e;
    if (warm) {
        memset(c->inputs, 0, sizeof c->inputs);
        memset(c->outputs, 0, sizeof c->outputs);
        memset(c->bit_memory, 0, sizeof c->bit_memory);
        memset(c->timers, 0, sizeof c->timers);
        memset(c->counters, 0, sizeof c->counters);
        for (Block *b = c->blocks; b; b = b->next) memcpy(b->work, b->load, b->len);
    }
    c->run = run;
    return OK;
}

/* The machine's local clock in milliseconds, counted as if it were UTC. */
static long long machine_ms(void) {
    struct timeval tv;
    struct tm tm;
    gettimeofday(&tv, NULL);
    localtime_r(&tv.tv_sec, &tm);
    return (long long)timegm(&tm) * 1000 + tv.tv_usec / 1000;
}

/* WLD file of the stand-in: blocks one after the other, each type (1 byte), number (2), length (2), contents. */
static void wld_put(FILE *f, const Block *b) {
    byte head[5] = { b->type, b->nr >> 8, (byte)b->nr, b->len >> 8, (byte)b->len };
    fwrite(head, 1, sizeof head, f);
    fwrite(b->work, 1, b->len, f);
}

static word wld_close(FILE *f) {
    int failed = ferror(f);
    return fclose(f) || failed ? E_FILE : OK;
}

static word wld_read(const char *path, Block **list) {
    byte head[5];
    size_t got;
    word e = OK;
    Block *b;
    FILE *f = fopen(path, "rb");
    *list = NULL;
    if (!f) return E_FILE;
    while (!e && (got = fread(head, 1, sizeof head, f)) > 0) {
        if (got < sizeof head) { e = E_FILE; break; }
        b = new_block(head[0], get_be(head + 1, 2), get_be(head + 3, 2), NULL);
        if (fread(b->work, 1, b->len, f) != b->len) e = E_FILE;
        put_block(list, b);
    }
    if (ferror(f)) e = E_FILE;
    fclose(f);
    if (e) { free_blocks(*list); *list = NULL; }
    return e;
}

/* ---- connections ---- */

static word open_link(int *Handle, const char *bus, int tcp, byte pg, int com) {
    int h;
    for (h = 1; h <= MAX_HANDLES && links[h].open; h++);
    if (h > MAX_HANDLES) return E_HANDLE;
    memset(&links[h], 0, sizeof links[h]);
    links[h].open = 1;
    links[h].tcp = tcp;
    links[h].pg = pg;
    links[h].com = com;
    snprintf(links[h].bus, sizeof links[h].bus, "%s", bus);
    if (tcp) links[h].cpu = station("%s", bus);
    *Handle = h;
    return OK;
}

static int open_tcp(const char *function, int *Handle, const char *ip, const char *adapter, word *Error) {
    *Handle = 0;
    word e = ipv4(ip) && (!adapter || !*adapter || ipv4(adapter)) ? open_link(Handle, ip, 1, 0, 0) : E_PARAM;
    return finish(*Handle, function, Error, e);
}

static int open_bus(const char *function, int *Handle, const char *bus, int valid, byte pg, byte highest, int com, word *Error) {
    *Handle = 0;
    word e = valid && highest <= 126 && pg <= highest ? open_link(Handle, bus, 0, pg, com) : E_PARAM;
    return finish(*Handle, function, Error, e);
}

int MPI6_OpenTcpIp(int *Handle, const char *IPAddress, int PlcSlotNr, word *Error) {
    return open_tcp(__func__, Handle, IPAddress, NULL, Error);
}
int MPI6_OpenTcpIpExt(int *Handle, const char *IPAddress, int PlcSlotNr, int PlcRackNr, word *Error) {
    return open_tcp(__func__, Handle, IPAddress, NULL, Error);
}
int MPI6_OpenTcpIpExt_2(int *Handle, const char *IPAddress, int PlcSlotNr, int PlcRackNr, word PortAddress, word *Error) {
    return open_tcp(__func__, Handle, IPAddress, NULL, Error);
}
int MPI6_OpenTcpIpExt_3(int *Handle, const char *IPAddress, int PlcSlotNr, int PlcRackNr, word PortAddress,
                        const char *IPAddressNetworkAdapter, word *Error) {
    return open_tcp(__func__, Handle, IPAddress, IPAddressNetworkAdapter, Error);
}
int MPI6_OpenTcpIp_S71200(int *Handle, const char *IPAddress, word *Error) {
    return open_tcp(__func__, Handle, IPAddress, NULL, Error);
}
int MPI6_OpenTcpIp_S71500(int *Handle, const char *IPAddress, word *Error) {
    return open_tcp(__func__, Handle, IPAddress, NULL, Error);
}
int MPI6_OpenTcpIp_S71500Ext(int *Handle, const char *IPAddress, const char *IPAddressNetworkAdapter, word *Error) {
    return open_tcp(__func__, Handle, IPAddress, IPAddressNetworkAdapter, Error);
}
int MPI6_OpenTcpIp_Logo(int *Handle, const char *IPAddress, word *Error) {
    return open_tcp(__func__, Handle, IPAddress, NULL, Error);
}

int MPI6_OpenRS232(int *Handle, int ComNr, int BaudRate, byte PGAddress, byte HighestAddress, int *ComWasAlreadyUsed, word *Error) {
    char bus[16];
    *ComWasAlreadyUsed = 0;
    for (int h = 1; h <= MAX_HANDLES; h++) if (links[h].open && links[h].com == ComNr) *ComWasAlreadyUsed = 1;
    snprintf(bus, sizeof bus, "COM%d", ComNr);
    return open_bus(__func__, Handle, bus, ComNr >= 1, PGAddress, HighestAddress, ComNr, Error);
}
int MPI6_OpenNetLink(int *Handle, const char *IPAddress, byte PGAddress, byte HighestAddress, word *Error) {
    return open_bus(__func__, Handle, IPAddress, ipv4(IPAddress), PGAddress, HighestAddress, 0, Error);
}
int MPI6_Open_NetLinkPro_TCP_AutoBaud(int *Handle, const char *IPAddressStr, byte PGAddress, byte HighestAddress, word *Error) {
    return open_bus(__func__, Handle, IPAddressStr, ipv4(IPAddressStr), PGAddress, HighestAddress, 0, Error);
}
int MPI6_Open_NetLinkPro_TCP_SelectBaud(int *Handle, const char *IPAddressStr, byte PGAddress, byte HighestAddress,
                                        byte IsProfibusDP, word BaudrateUsed, word *Error) {
    return open_bus(__func__, Handle, IPAddressStr, ipv4(IPAddressStr) && BaudrateUsed <= 9, PGAddress, HighestAddress, 0, Error);
}
int MPI6_Open_SimaticNet(int *Handle, word *Error) {
    return open_bus(__func__, Handle, "SimaticNet", 1, 0, 0, 0, Error);
}

int MPI6_CloseCommunication(int Handle, word *Error) {
    Link *p = link_of(Handle);
    int ok = finish(Handle, __func__, Error, p ? OK : E_HANDLE);
    if (p) {
        if (p->trace) fclose(p->trace);
        memset(p, 0, sizeof *p);
    }
    return ok;
}

int MPI6_ConnectToPLC(int Handle, byte PlcAddress, word *Error) {
    Link *p = link_of(Handle);
    word e = !p ? E_HANDLE : PlcAddress != CPU_ADDRESS ? E_NO_NODE : OK;
    if (!e && !p->tcp) p->cpu = station("%s:%d", p->bus, CPU_ADDRESS);
    DONE(e);
}

int MPI6_GetAccessibleNodes(int Handle, int *Addresses, int *countAddresses, word *Error) {
    Link *p = link_of(Handle);
    *countAddresses = 0;
    if (p && !p->tcp) Addresses[(*countAddresses)++] = p->pg;
    if (p) Addresses[(*countAddresses)++] = CPU_ADDRESS;
    DONE(p ? OK : E_HANDLE);
}

int MPI6_SetRoutingData(int Handle, byte TargetSlotNr, byte TargetRackNr, byte TargetMPI_DP_Address, const char *TargetIPAddressStr,
                        word TargetSubnetID_High, word TargetSubnetID_Low, byte TargetNetIsMPI_DP_Net, word *Error) {
    Link *p = link_of(Handle);
    if (p) {
        p->routing = 1;
        p->target_address = TargetMPI_DP_Address;
        snprintf(p->target_ip, sizeof p->target_ip, "%s", TargetIPAddressStr ? TargetIPAddressStr : "");
        p->subnet_high = TargetSubnetID_High;
        p->subnet_low = TargetSubnetID_Low;
        p->target_is_mpi = TargetNetIsMPI_DP_Net != 0;
    }
    DONE(p ? OK : E_HANDLE);
}

int MPI6_ConnectToPLCRouting(int Handle, byte PlcAddress, word *Error) {
    Link *p = link_of(Handle);
    word e = !p ? E_HANDLE : !p->routing ? E_PARAM
           : (!p->tcp && PlcAddress != CPU_ADDRESS) || (p->target_is_mpi && p->target_address != CPU_ADDRESS) ? E_NO_NODE : OK;
    if (!e) p->cpu = p->target_is_mpi ? station("%u-%u:%u", p->subnet_high, p->subnet_low, p->target_address)
                                      : station("%s", p->target_ip);
    DONE(e);
}

/* ---- error texts, version, activation, trace ---- */

int MPI_A_GetDLLError(int Handle, char *ErrorString, word Error) {
    strcpy(ErrorString, Error <= E_NO_NODE ? errors_de[Error] : "unbekannter Fehler");
    return finish(Handle, __func__, NULL, OK);
}
int MPI_A_GetDLLErrorEng(int Handle, char *ErrorString, word Error) {
    strcpy(ErrorString, Error <= E_NO_NODE ? errors_en[Error] : "unknown error");
    return finish(Handle, __func__, NULL, OK);
}

int MPI6_GetVersionComDrvS7(char *VersionStr) {
    strcpy(VersionStr, "V6.0 stand-in (simulated PLC, no driver)");
    return 1;
}

/* Activation always refuses: the stand-in knows no key, and everything else works unactivated. */
int MPI6_ActivateComDrvS7(const char *CustomerName, const char *CustomerCity, const char *ActivationKey) { return 0; }
int MPI6_ActivateComDrvS7SerialOnly(const char *Serial) { return 0; }

int MPI_A_TraceFileOeffnen(int Handle) {
    Link *p = link_of(Handle);
    char name[32];
    if (!p) return 0;
    if (!p->trace) {
        snprintf(name, sizeof name, "MPIA_Trace_%d.txt", Handle);
        p->trace = fopen(name, "w");
    }
    return p->trace != NULL;
}
int MPI_A_TraceFileSchliessen(int Handle) {
    Link *p = link_of(Handle);
    if (!p || !p->trace) return 0;
    fclose(p->trace);
    p->trace = NULL;
    return 1;
}

/* ---- memory, timers, counters ---- */

int MPI6_ReadByte(int Handle, byte operand, word wAddress, byte *byteBufferPtr, word wCountBytes, word wDBNR, word *Error) {
    DONE(transfer(Handle, operand, wAddress, wDBNR, byteBufferPtr, wCountBytes, 1, 0));
}
int MPI6_WriteByte(int Handle, byte operand, word wAddress, byte *byteBufferPtr, word wCountBytes, word wDBNR, word *Error) {
    DONE(transfer(Handle, operand, wAddress, wDBNR, byteBufferPtr, wCountBytes, 1, 1));
}
int MPI6_ReadWord(int Handle, byte operand, word wAddress, word *wordBufferPtr, word wCountWord, word wDBNR, word *Error) {
    DONE(transfer(Handle, operand, wAddress, wDBNR, wordBufferPtr, wCountWord, 2, 0));
}
int MPI6_WriteWord(int Handle, byte operand, word wAddress, word *wordBufferPtr, word wCountWord, word wDBNR, word *Error) {
    DONE(transfer(Handle, operand, wAddress, wDBNR, wordBufferPtr, wCountWord, 2, 1));
}
int MPI6_ReadDword(int Handle, byte operand, word wAddress, dword *dwordBufferPtr, word wCountDword, word wDBNR, word *Error) {
    DONE(transfer(Handle, operand, wAddress, wDBNR, dwordBufferPtr, wCountDword, 4, 0));
}
int MPI6_WriteDword(int Handle, byte operand, word wAddress, dword *dwordBufferPtr, word wCountDword, word wDBNR, word *Error) {
    DONE(transfer(Handle, operand, wAddress, wDBNR, dwordBufferPtr, wCountDword, 4, 1));
}

int MPI6_ReadTimer(int Handle, word wAddress, word *wordBufferPtr, word wCountTimer, word *Error) {
    DONE(timers_counters(Handle, 0, wAddress, wordBufferPtr, wCountTimer, 0));
}
int MPI6_WriteTimer(int Handle, word wAddress, word *wordBufferPtr, word wCountTimer, word *Error) {
    DONE(timers_counters(Handle, 0, wAddress, wordBufferPtr, wCountTimer, 1));
}
int MPI6_ReadCounter(int Handle, word wAddress, word *wordBufferPtr, word wCountCounter, word *Error) {
    DONE(timers_counters(Handle, 1, wAddress, wordBufferPtr, wCountCounter, 0));
}
int MPI6_WriteCounter(int Handle, word wAddress, word *wordBufferPtr, word wCountCounter, word *Error) {
    DONE(timers_counters(Handle, 1, wAddress, wordBufferPtr, wCountCounter, 1));
}

int MPI6_WriteBit_2(int Handle, byte operand, word wByteAddress, byte bBitAddress, byte bValue, word wDBNR, word *Error) {
    DONE(write_bit(Handle, operand, wByteAddress, bBitAddress, bValue, wDBNR));
}
int MPI6_WriteBitOperand(int Handle, word ByteAddress, word BitAddress, word DBNr, char Operand, word *WriteBuffer, word *Error) {
    DONE(write_bit(Handle, (byte)Operand, ByteAddress, BitAddress, *WriteBuffer, DBNr));
}

int MPI6_MixRead_2(int Handle, dword *Op_Type, dword *Op_Address, dword *DBNr, dword *Op_LengthByte, dword *Data,
                   word wCountParam, word *Error) {
    DONE(mix(Handle, Op_Type, Op_Address, DBNr, Op_LengthByte, Data, wCountParam, 0));
}
int MPI6_MixWrite_2(int Handle, dword *Op_Type, dword *Op_Address, dword *DBNr, dword *Op_LengthByte, dword *Data,
                    word wCountParam, word *Error) {
    DONE(mix(Handle, Op_Type, Op_Address, DBNr, Op_LengthByte, Data, wCountParam, 1));
}
int MPI6_MixRead_ByteArray(int Handle, word *Op_Type, word *Op_StartAddress, word *DBNr, word *Op_ArrayLengthByte,
                           word wCountArrays, byte *Data, word *CountBytesData, word *Error) {
    DONE(mix_bytes(Handle, Op_Type, Op_StartAddress, DBNr, Op_ArrayLengthByte, wCountArrays, Data, CountBytesData, 0));
}
int MPI6_MixWrite_ByteArray(int Handle, word *Op_Type, word *Op_StartAddress, word *DBNr, word *Op_ArrayLengthByte,
                            word wCountArrays, byte *Data, word *Error) {
    DONE(mix_bytes(Handle, Op_Type, Op_StartAddress, DBNr, Op_ArrayLengthByte, wCountArrays, Data, NULL, 1));
}

/* ---- conversions: S7 values are big-endian, a word buffer holds the high word first ---- */

static float real_of(dword v) { float f; memcpy(&f, &v, sizeof f); return f; }
static dword bits_of(float f) { dword v; memcpy(&v, &f, sizeof v); return v; }
static dword from_words(const word *w) { return (dword)w[0] << 16 | w[1]; }
static void to_words(word *w, dword v) { w[0] = v >> 16; w[1] = (word)v; }

int MPI_A_RealFromByteBuffer(float *RealValue, byte *ByteBuffer) { *RealValue = real_of(get_be(ByteBuffer, 4)); return 1; }
int MPI_A_RealFromWordBuffer(float *RealValue, word *WordBuffer) { *RealValue = real_of(from_words(WordBuffer)); return 1; }
int MPI_A_IntFromByteBuffer(short *IntValue, byte *ByteBuffer) { *IntValue = (short)get_be(ByteBuffer, 2); return 1; }
int MPI_A_IntFromWordBuffer(short *IntValue, word *WordBuffer) { *IntValue = (short)WordBuffer[0]; return 1; }
int MPI_A_DIntFromByteBuffer(int *DIntValue, byte *ByteBuffer) { *DIntValue = (int)get_be(ByteBuffer, 4); return 1; }
int MPI_A_DIntFromWordBuffer(int *DIntValue, word *WordBuffer) { *DIntValue = (int)from_words(WordBuffer); return 1; }
int MPI_A_IntToByteBuffer(short IntValue, byte *ByteBuffer) { put_be(ByteBuffer, 2, (word)IntValue); return 1; }
int MPI_A_DIntToByteBuffer(int DIntValue, byte *ByteBuffer) { put_be(ByteBuffer, 4, (dword)DIntValue); return 1; }
int MPI_A_DIntToWordBuffer(int DIntValue, word *WordBuffer) { to_words(WordBuffer, (dword)DIntValue); return 1; }
int MPI_A_RealToByteBuffer(float RealValue, byte *ByteBuffer) { put_be(ByteBuffer, 4, bits_of(RealValue)); return 1; }
int MPI_A_RealToWordBuffer(float RealValue, word *WordBuffer) { to_words(WordBuffer, bits_of(RealValue)); return 1; }

int MPI6_DecimalToBcd(byte Dec, byte *Bcd) {
    if (Dec > 99) return 0;
    *Bcd = Dec / 10 << 4 | Dec % 10;
    return 1;
}
int MPI6_BcdToDecimal(byte Bcd, byte *Dec) {
    if (Bcd >> 4 > 9 || (Bcd & 15) > 9) return 0;
    *Dec = (Bcd >> 4) * 10 + (Bcd & 15);
    return 1;
}

/* ---- the CPU ---- */

int MPI6_GetSystemValues(int Handle, word *CountByteProcessImageInputs, word *CountByteProcessImageOutputs, word *CountByteBitMemory,
                         word *CountTimer, word *CountCounter, dword *CountByteWorkMemory, word *CountByteLocalData, word *Error) {
    Cpu *c;
    word e = connected(Handle, &c);
    if (!e) {
        *CountByteProcessImageInputs = INPUTS;
        *CountByteProcessImageOutputs = OUTPUTS;
        *CountByteBitMemory = BIT_MEMORY;
        *CountTimer = TIMERS;
        *CountCounter = COUNTERS;
        *CountByteWorkMemory = WORK_MEMORY;
        *CountByteLocalData = LOCAL_DATA;
    }
    DONE(e);
}

int MPI6_GetOrderNrPlc(int Handle, char *OrderNrStr, word *Error) {
    Cpu *c;
    word e = connected(Handle, &c);
    if (!e) strcpy(OrderNrStr, "6ES7 315-2AH14-0AB0");
    DONE(e);
}

int MPI6_CanPlcSendIdentData(int Handle, byte *PlcCanSendData, word *Error) {
    Cpu *c;
    word e = connected(Handle, &c);
    if (!e) *PlcCanSendData = 1;
    DONE(e);
}

int MPI6_GetPlcIdentData(int Handle, char *PlcName, char *ModuleName, char *PlantDesignation, char *LocationIdentifier,
                         char *SerialNrPlcStr, char *MMCIdentNrStr, word *Error) {
    Cpu *c;
    word e = connected(Handle, &c);
    if (!e) {
        strcpy(PlcName, c->station);
        strcpy(ModuleName, "stand-in CPU");
        strcpy(PlantDesignation, "stand-in plant");
        strcpy(LocationIdentifier, "stand-in location");
        strcpy(SerialNrPlcStr, "S STANDIN-0001");
        strcpy(MMCIdentNrStr, "MMC STANDIN-0001");
    }
    DONE(e);
}

int MPI6_GetPlcErrorLED(int Handle, byte *SF_LED_Status, byte *SF_LED_FlashingFrequency, byte *BUS1F_LED_Status,
                        byte *BUS1F_LED_FlashingFrequency, byte *BUS2F_LED_Status, byte *BUS2F_LED_FlashingFrequency, word *Error) {
    Cpu *c;
    word e = connected(Handle, &c);
    if (!e) {
        *SF_LED_Status = list_blocks(c->blocks, SDB, NULL, 1) == 0;
        *SF_LED_FlashingFrequency = *BUS1F_LED_Status = *BUS1F_LED_FlashingFrequency = 0;
        *BUS2F_LED_Status = *BUS2F_LED_FlashingFrequency = 0;
    }
    DONE(e);
}

int MPI6_GetCountDB(int Handle, int *CountDB, word *Error) {
    Cpu *c;
    word e = connected(Handle, &c);
    if (!e) *CountDB = list_blocks(c->blocks, DB, NULL, 0xFFFF);
    DONE(e);
}

int MPI6_GetDBInPlc(int Handle, word *DBNumbers, int *CountDB, word *Error) {
    Cpu *c;
    word e = connected(Handle, &c);
    if (!e) *CountDB = list_blocks(c->blocks, DB, DBNumbers, 0xFFFF);
    DONE(e);
}

int MPI6_GetLengthDB(int Handle, word DBNr, word *CountByte, word *Error) {
    Cpu *c;
    Block **db = NULL;
    word e = connected(Handle, &c);
    if (!e && !(db = find_block(&c->blocks, DB, DBNr))) e = E_NO_BLOCK;
    if (!e) *CountByte = (*db)->len;
    DONE(e);
}

/* ---- protection: mode switch at RUN-P (1), write protection (2) with the password "stub" ---- */

int MPI6_GetLevelOfProtection(int Handle, word *LevelModeSwitch, word *ParameterizedProtectionLevel, word *LevelPlc,
                              word *ModeSwitchPosition, word *Error) {
    Cpu *c;
    word e = connected(Handle, &c);
    if (!e) {
        *LevelModeSwitch = 1;
        *ParameterizedProtectionLevel = 2;
        *LevelPlc = links[Handle].password ? 1 : 2;
        *ModeSwitchPosition = 2;
    }
    DONE(e);
}

int MPI6_IsPasswordRequired(int Handle, byte *PasswordRequired, byte Modus, word *Error) {
    Cpu *c;
    word e = connected(Handle, &c);
    if (!e && Modus > 1) e = E_PARAM;
    if (!e) *PasswordRequired = Modus == 1 && !links[Handle].password;
    DONE(e);
}

int MPI6_SendPasswordToPlc(int Handle, const char *PasswordStr, byte *PasswordIsCorrect, word *Error) {
    Cpu *c;
    word e = connected(Handle, &c);
    if (!e) {
        *PasswordIsCorrect = PasswordStr && !strcmp(PasswordStr, PASSWORD);
        if (*PasswordIsCorrect) links[Handle].password = 1; else e = E_PASSWORD;
    }
    DONE(e);
}

/* ---- the clock: S7 DATE_AND_TIME, BCD ---- */

int MPI6_ReadPlcClock(int Handle, byte *byteBufferPtr, char *DtString, word *Error) {
    Cpu *c;
    word e = connected(Handle, &c);
    if (!e) {
        long long ms = machine_ms() + c->clock_offset_ms;
        time_t t = ms / 1000;
        int milli = ms % 1000;
        struct tm tm;
        gmtime_r(&t, &tm);
        byte values[] = { tm.tm_year % 100, tm.tm_mon + 1, tm.tm_mday, tm.tm_hour, tm.tm_min, tm.tm_sec, milli / 10 };
        for (int i = 0; i < 7; i++) MPI6_DecimalToBcd(values[i], &byteBufferPtr[i]);
        byteBufferPtr[7] = (milli % 10) << 4 | (tm.tm_wday + 1);
        sprintf(DtString, "%02d.%02d.%04d %02d:%02d:%02d.%03d", tm.tm_mday, tm.tm_mon + 1, tm.tm_year + 1900,
                tm.tm_hour, tm.tm_min, tm.tm_sec, milli);
    }
    DONE(e);
}

int MPI6_WritePlcClock(int Handle, byte *byteBufferPtr, word *Error) {
    Cpu *c;
    byte v[7];
    struct tm tm = { 0 }, check;
    word e = connected(Handle, &c);
    for (int i = 0; !e && i < 7; i++) if (!MPI6_BcdToDecimal(byteBufferPtr[i], &v[i])) e = E_PARAM;
    if (!e && byteBufferPtr[7] >> 4 > 9) e = E_PARAM;
    if (!e) {
        tm.tm_year = v[0] < 90 ? v[0] + 100 : v[0];
        tm.tm_mon = v[1] - 1;
        tm.tm_mday = v[2];
        tm.tm_hour = v[3];
        tm.tm_min = v[4];
        tm.tm_sec = v[5];
        check = tm;
        time_t t = timegm(&check);          /* moves a date that does not exist: then it was invalid */
        if (check.tm_year != tm.tm_year || check.tm_mon != tm.tm_mon || check.tm_mday != tm.tm_mday
            || check.tm_hour != tm.tm_hour || check.tm_min != tm.tm_min || check.tm_sec != tm.tm_sec) e = E_PARAM;
        else c->clock_offset_ms = (long long)t * 1000 + v[6] * 10 + (byteBufferPtr[7] >> 4) - machine_ms();
    }
    DONE(e);
}

/* ---- operating mode and memory ---- */

int MPI6_IsPLCInRunMode(int Handle, byte *PlcInRun, word *Error) {
    Cpu *c;
    word e = connected(Handle, &c);
    if (!e) *PlcInRun = c->run != 0;
    DONE(e);
}

int MPI6_SetPLCToStop(int Handle, word *Error) { DONE(set_mode(Handle, 0, 0)); }
int MPI6_PLCHotRestart(int Handle, word *Error) { DONE(set_mode(Handle, 1, 0)); }
int MPI6_CPUWiederanlauf(int Handle, word *Error) { DONE(set_mode(Handle, 1, 0)); }
int MPI6_PLCWarmRestart(int Handle, word *Error) { DONE(set_mode(Handle, 1, 1)); }
int MPI6_CPUNeustart(int Handle, word *Error) { DONE(set_mode(Handle, 1, 1)); }

int MPI6_CopyRamToRom(int Handle, word *Error) {
    Cpu *c;
    word e = authorized(Handle, &c);
    if (!e) for (Block *b = c->blocks; b; b = b->next) memcpy(b->load, b->work, b->len);
    DONE(e);
}

/* Accepted: the stand-in's memory has no gaps to close. */
int MPI6_EXT_CompressPlc(int Handle, word *Error) {
    Cpu *c;
    DONE(authorized(Handle, &c));
}

/* ---- blocks and WLD files ---- */

int MPI6_EXT_GetBlocksInPlc(int Handle, byte BlockType, word *BlockArray, word *Number, word *Error) {
    Cpu *c;
    word e = connected(Handle, &c);
    if (!e) *Number = list_blocks(c->blocks, BlockType, BlockArray, 0xFFFF);
    DONE(e);
}

int MPI6_EXT_DeleteBlockPlc(int Handle, byte BlockType, word BlockNr, word *Error) {
    Cpu *c;
    Block **b = NULL;
    word e = authorized(Handle, &c);
    if (!e && !(b = find_block(&c->blocks, BlockType, BlockNr))) e = E_NO_BLOCK;
    if (!e) remove_block(b);
    DONE(e);
}

int MPI6_EXT_DeleteHardwareCfgInPlc(int Handle, word *Error) {
    Cpu *c;
    Block **at;
    word e = authorized(Handle, &c);
    for (at = &c->blocks; !e && *at;) {
        if ((*at)->type == SDB) remove_block(at); else at = &(*at)->next;
    }
    DONE(e);
}

int MPI6_ReadDBFromPlcAndWriteToWld(int Handle, const char *WldFileWithPath, word DBNr, word *Error) {
    Cpu *c;
    Block **db = NULL;
    FILE *f = NULL;
    word e = connected(Handle, &c);
    if (!e && !(db = find_block(&c->blocks, DB, DBNr))) e = E_NO_BLOCK;
    if (!e && !(f = fopen(WldFileWithPath, "wb"))) e = E_FILE;
    if (!e) { wld_put(f, *db); e = wld_close(f); }
    DONE(e);
}

int MPI6_WriteDBFromWldToPlc(int Handle, const char *WldFileWithPath, word DBNr, byte OverwriteIfExist, word *Error) {
    Cpu *c;
    Block *file = NULL, **db = NULL;
    word e = authorized(Handle, &c);
    if (!e) e = wld_read(WldFileWithPath, &file);
    if (!e && !(db = find_block(&file, DB, DBNr))) e = E_NO_BLOCK;
    if (!e && !OverwriteIfExist && find_block(&c->blocks, DB, DBNr)) e = E_BLOCK_EXISTS;
    if (!e) download(c, *db);
    free_blocks(file);
    DONE(e);
}

int MPI6_GetDBNrInWldFile(int Handle, const char *WldFileWithPath, word *DBNrArray, word *wcountDB, word MaxDBNumbers, word *Error) {
    Block *file = NULL;
    word e = link_of(Handle) ? wld_read(WldFileWithPath, &file) : E_HANDLE;
    *wcountDB = list_blocks(file, DB, DBNrArray, MaxDBNumbers);
    free_blocks(file);
    DONE(e);
}

int MPI6_EXT_LoadBlocksFromPlc(int Handle, const char *WldFileWithPath, byte *BlockTypeArray, word *BlockNumberArray, word CountBlocks,
                               byte *SuccessArray, byte ErrorIfFileExist, word *Error) {
    Cpu *c;
    Block **b;
    FILE *f = NULL;
    word e = connected(Handle, &c);
    if (!e && ErrorIfFileExist && access(WldFileWithPath, F_OK) == 0) e = E_FILE;
    if (!e && !(f = fopen(WldFileWithPath, "wb"))) e = E_FILE;
    if (!e) {
        for (int i = 0; i < CountBlocks; i++)
            if ((SuccessArray[i] = (b = find_block(&c->blocks, BlockTypeArray[i], BlockNumberArray[i])) != NULL)) wld_put(f, *b);
        e = wld_close(f);
    }
    DONE(e);
}

int MPI6_EXT_BackupPlc(int Handle, const char *WldFileWithPath, word *WarningsArray, word *WarningsNumber, word *FatalError) {
    Cpu *c;
    FILE *f = NULL;
    word e = connected(Handle, &c);
    *WarningsNumber = 0;
    if (!e && !(f = fopen(WldFileWithPath, "wb"))) e = E_FILE;
    if (!e) {
        for (Block *b = c->blocks; b; b = b->next) wld_put(f, b);
        e = wld_close(f);
    }
    return finish(Handle, __func__, FatalError, e);
}

int MPI6_EXT_RestorePlc(int Handle, const char *WldFileWithPath, char *ErrorBstStr, word *CountBlocksSend, word *Error) {
    Cpu *c;
    Block *file = NULL;
    word e = authorized(Handle, &c);
    *ErrorBstStr = 0;
    *CountBlocksSend = 0;
    if (!e) e = wld_read(WldFileWithPath, &file);
    for (Block *b = file; !e && b; b = b->next, ++*CountBlocksSend) download(c, b);
    free_blocks(file);
    DONE(e);
}
