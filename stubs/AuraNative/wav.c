/* AuraNative: shared part of the stand-ins for AuraCDAudio.dll and AuraCodecs.dll, written from their callers
 * (see wav.h). */
#include "wav.h"
#include <stdlib.h>
#include <string.h>

char *aura_path(const uint16_t *path)
{
    if (!path)
        return NULL;
    size_t n = 0;
    while (path[n])
        n++;
    char *s = malloc(n * 3 + 1), *p = s;
    if (!s)
        return NULL;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = path[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && path[i + 1] >= 0xDC00 && path[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (path[++i] - 0xDC00);
        if (c < 0x80) {
            /* The callers build Windows paths: a backslash is a folder separator here too. */
            *p++ = c == '\\' ? '/' : (char)c;
        } else if (c < 0x800) {
            *p++ = (char)(0xC0 | c >> 6);
            *p++ = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            *p++ = (char)(0xE0 | c >> 12);
            *p++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        } else {
            *p++ = (char)(0xF0 | c >> 18);
            *p++ = (char)(0x80 | ((c >> 12) & 0x3F));
            *p++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *p = '\0';
    return s;
}

static uint32_t le16(const uint8_t *b) { return b[0] | b[1] << 8; }
static uint32_t le32(const uint8_t *b) { return b[0] | b[1] << 8 | b[2] << 16 | (uint32_t)b[3] << 24; }
static void put16(uint8_t *b, uint32_t v) { b[0] = v; b[1] = v >> 8; }
static void put32(uint8_t *b, uint32_t v) { b[0] = v; b[1] = v >> 8; b[2] = v >> 16; b[3] = v >> 24; }

int wav_read(const char *path, wav_pcm *out)
{
    memset(out, 0, sizeof *out);
    FILE *f = fopen(path, "rb");
    if (!f)
        return 0;
    uint8_t h[12], ck[8], fmt[40];
    int ok = 0, have_fmt = 0, bits = 0;
    if (fread(h, 1, 12, f) != 12 || memcmp(h, "RIFF", 4) || memcmp(h + 8, "WAVE", 4))
        goto done;
    while (fread(ck, 1, 8, f) == 8) {
        uint32_t size = le32(ck + 4);
        if (!memcmp(ck, "fmt ", 4)) {
            if (size < 16 || fread(fmt, 1, size < sizeof fmt ? size : sizeof fmt, f) != (size < sizeof fmt ? size : sizeof fmt))
                goto done;
            if (size > sizeof fmt && fseek(f, size - sizeof fmt, SEEK_CUR))
                goto done;
            uint32_t tag = le16(fmt);
            if (tag == 0xFFFE && size >= 26)
                tag = le16(fmt + 24); /* sub-format GUID's first two bytes */
            out->channels = le16(fmt + 2);
            out->rate = le32(fmt + 4);
            bits = le16(fmt + 14);
            if (tag != 1 || out->channels < 1 || out->rate < 1 || (bits != 8 && bits != 16 && bits != 24 && bits != 32))
                goto done;
            have_fmt = 1;
        } else if (!memcmp(ck, "data", 4) && have_fmt) {
            int bps = bits / 8;
            uint32_t frames = size / (bps * out->channels);
            size_t count = (size_t)frames * out->channels;
            uint8_t *raw = malloc(count * bps + 1);
            out->data = malloc(count * sizeof(int16_t) + 1);
            if (!raw || !out->data) {
                free(raw);
                goto done;
            }
            count = fread(raw, bps, count, f); /* a short data chunk keeps what is there */
            out->frames = count / out->channels;
            count = (size_t)out->frames * out->channels;
            for (size_t i = 0; i < count; i++) {
                const uint8_t *s = raw + i * bps;
                out->data[i] = bits == 8 ? (int16_t)((s[0] - 128) << 8) : (int16_t)(s[bps - 2] | s[bps - 1] << 8);
            }
            free(raw);
            ok = 1;
            break;
        } else if (fseek(f, size + (size & 1), SEEK_CUR)) {
            goto done;
        }
    }
done:
    fclose(f);
    if (!ok) {
        free(out->data);
        memset(out, 0, sizeof *out);
    }
    return ok;
}

void wav_header(uint8_t h[44], int channels, int rate, uint32_t dataSize)
{
    memcpy(h, "RIFF", 4);
    put32(h + 4, 36 + dataSize);
    memcpy(h + 8, "WAVEfmt ", 8);
    put32(h + 16, 16);
    put16(h + 20, 1);
    put16(h + 22, channels);
    put32(h + 24, rate);
    put32(h + 28, (uint32_t)rate * channels * 2);
    put16(h + 32, channels * 2);
    put16(h + 34, 16);
    memcpy(h + 36, "data", 4);
    put32(h + 40, dataSize);
}

int wav_write(const char *path, const wav_pcm *pcm)
{
    FILE *f = fopen(path, "wb");
    if (!f)
        return 0;
    size_t count = (size_t)pcm->frames * pcm->channels;
    uint8_t h[44];
    wav_header(h, pcm->channels, pcm->rate, (uint32_t)(count * 2));
    int ok = fwrite(h, 1, 44, f) == 44;
    for (size_t i = 0; ok && i < count; i++) {
        uint8_t s[2] = { (uint8_t)pcm->data[i], (uint8_t)((uint16_t)pcm->data[i] >> 8) };
        ok = fwrite(s, 1, 2, f) == 2;
    }
    return fclose(f) == 0 && ok;
}
