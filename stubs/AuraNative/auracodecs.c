/* AuraCodecs: a stand-in for the Windows codec library AuraCodecs.dll, written from its callers
 * (projects/Selvivik.TellMeMore.ContentAccess/Export/AuraCDAudio.cs: DecodeFile turns an .ogg medium into a WAV file
 * for GetBufferSound; EncodeFile is the reverse). It is not the maker's library. The media are taken to be Ogg
 * Vorbis: when libvorbis was found at build time (AURA_VORBIS, see Makefile), DecodeFile decodes Ogg Vorbis to
 * 16-bit PCM WAV and EncodeFile encodes a RIFF/WAVE PCM file to Ogg Vorbis (VBR quality 0.5, MediumFile's
 * MediumQuality 50). Without it, only plain WAV is handled: DecodeFile rewrites a RIFF/WAVE PCM input as 16-bit
 * PCM WAV and fails on anything else, and EncodeFile fails. Paths come as UTF-16 (LPWStr). Both return 1 on
 * success, 0 on failure. */
#include "wav.h"
#include <stdlib.h>
#include <string.h>
#include <time.h>
#ifdef AURA_VORBIS
#include <vorbis/vorbisenc.h>
#include <vorbis/vorbisfile.h>
#endif

#ifdef AURA_VORBIS
static int decode_vorbis(const char *oggPath, wav_pcm *out)
{
    OggVorbis_File vf;
    memset(out, 0, sizeof *out);
    if (ov_fopen(oggPath, &vf) < 0)
        return 0;
    vorbis_info *vi = ov_info(&vf, -1);
    size_t cap = 1 << 16, used = 0; /* bytes */
    char *buf = malloc(cap);
    int ok = vi && buf, section;
    while (ok) {
        if (cap - used < 4096) {
            char *grown = realloc(buf, cap *= 2);
            if (!grown) {
                ok = 0;
                break;
            }
            buf = grown;
        }
        long n = ov_read(&vf, buf + used, (int)(cap - used), 0, 2, 1, &section);
        if (n == 0)
            break;
        if (n < 0)
            ok = 0; /* a damaged stream is not decoded */
        else
            used += n;
    }
    if (ok) {
        out->channels = vi->channels;
        out->rate = (int)vi->rate;
        out->frames = (uint32_t)(used / 2 / vi->channels);
        out->data = (int16_t *)buf;
    } else {
        free(buf);
    }
    ov_clear(&vf);
    return ok;
}

static int encode_vorbis(const wav_pcm *in, const char *oggPath)
{
    FILE *f = fopen(oggPath, "wb");
    if (!f)
        return 0;
    vorbis_info vi;
    vorbis_comment vc;
    vorbis_dsp_state vd;
    vorbis_block vb;
    ogg_stream_state os;
    ogg_page og;
    ogg_packet op, hc, hcode;
    int ok = 1;
    vorbis_info_init(&vi);
    if (vorbis_encode_init_vbr(&vi, in->channels, in->rate, 0.5f)) {
        vorbis_info_clear(&vi);
        fclose(f);
        return 0;
    }
    vorbis_comment_init(&vc);
    vorbis_analysis_init(&vd, &vi);
    vorbis_block_init(&vd, &vb);
    srand((unsigned)time(NULL));
    ogg_stream_init(&os, rand());
    vorbis_analysis_headerout(&vd, &vc, &op, &hc, &hcode);
    ogg_stream_packetin(&os, &op);
    ogg_stream_packetin(&os, &hc);
    ogg_stream_packetin(&os, &hcode);
    while (ok && ogg_stream_flush(&os, &og))
        ok = fwrite(og.header, 1, og.header_len, f) == (size_t)og.header_len &&
             fwrite(og.body, 1, og.body_len, f) == (size_t)og.body_len;

    uint32_t done = 0;
    int eos = 0;
    while (ok && !eos) {
        uint32_t n = in->frames - done < 4096 ? in->frames - done : 4096;
        if (n) {
            float **pcm = vorbis_analysis_buffer(&vd, (int)n);
            for (uint32_t i = 0; i < n; i++)
                for (int c = 0; c < in->channels; c++)
                    pcm[c][i] = in->data[(size_t)(done + i) * in->channels + c] / 32768.0f;
            done += n;
        }
        vorbis_analysis_wrote(&vd, (int)n); /* 0 marks the end of the stream */
        while (ok && vorbis_analysis_blockout(&vd, &vb) == 1) {
            vorbis_analysis(&vb, NULL);
            vorbis_bitrate_addblock(&vb);
            while (ok && vorbis_bitrate_flushpacket(&vd, &op)) {
                ogg_stream_packetin(&os, &op);
                while (ok && ogg_stream_pageout(&os, &og)) {
                    ok = fwrite(og.header, 1, og.header_len, f) == (size_t)og.header_len &&
                         fwrite(og.body, 1, og.body_len, f) == (size_t)og.body_len;
                    if (ogg_page_eos(&og))
                        eos = 1;
                }
            }
        }
    }
    ogg_stream_clear(&os);
    vorbis_block_clear(&vb);
    vorbis_dsp_clear(&vd);
    vorbis_comment_clear(&vc);
    vorbis_info_clear(&vi);
    return fclose(f) == 0 && ok;
}
#endif

uint8_t DecodeFile(const uint16_t *oggFile, const uint16_t *waveFile)
{
    char *in = aura_path(oggFile), *out = aura_path(waveFile);
    wav_pcm pcm = { 0 };
    int ok = in && out;
    if (ok) {
        FILE *f = fopen(in, "rb");
        char magic[4] = { 0 };
        ok = f && fread(magic, 1, 4, f) == 4;
        if (f)
            fclose(f);
#ifdef AURA_VORBIS
        if (ok && !memcmp(magic, "OggS", 4))
            ok = decode_vorbis(in, &pcm);
        else
#endif
            ok = ok && !memcmp(magic, "RIFF", 4) && wav_read(in, &pcm);
        ok = ok && wav_write(out, &pcm);
    }
    free(pcm.data);
    free(in);
    free(out);
    return ok;
}

uint8_t EncodeFile(const uint16_t *waveFile, const uint16_t *oggFile)
{
#ifdef AURA_VORBIS
    char *in = aura_path(waveFile), *out = aura_path(oggFile);
    wav_pcm pcm;
    int ok = in && out && wav_read(in, &pcm);
    if (ok) {
        ok = encode_vorbis(&pcm, out);
        free(pcm.data);
    }
    free(in);
    free(out);
    return ok;
#else
    (void)waveFile;
    (void)oggFile;
    return 0;
#endif
}
