/* Stand-in for riffmgr.dll (the device maker's WAV tool library): own code on RIFF/WAVE files. EncodeWAV writes the
   device file in a plain form of its own: a CM WAV becomes a G.711 u-law WAV (format 7), a BGM WMA file is copied as is. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>

/* Return codes as VoiceFileEdit reads them: 1 done, 0 not available for this format, -1 file not found,
   -2 not segmentable (all silence), -3 unknown error (read/write failure, bad argument). */
enum { OK = 1, NA = 0, NOTFOUND = -1, NOSEG = -2, UNKNOWN = -3 };

typedef struct { unsigned tag, ch, rate, avg, align, bits, start, size, fsize, msec; } info;

static unsigned le(const unsigned char *p, int n) { unsigned v = 0; while (n--) v = v << 8 | p[n]; return v; }

/* ASF (WMA) header: the BGM screen accepts format 2 only, its id for WMA, so an ASF audio file reports 2. */
static const unsigned char ASF_HDR[16] = {0x30,0x26,0xB2,0x75,0x8E,0x66,0xCF,0x11,0xA6,0xD9,0x00,0xAA,0x00,0x62,0xCE,0x6C},
	ASF_FILE[16] = {0xA1,0xDC,0xAB,0x8C,0x47,0xA9,0xCF,0x11,0x8E,0xE4,0x00,0xC0,0x0C,0x20,0x53,0x65},
	ASF_STREAM[16] = {0x91,0x07,0xDC,0xB7,0xB7,0xA9,0xCF,0x11,0x8E,0xE6,0x00,0xC0,0x0C,0x20,0x53,0x65},
	ASF_AUDIO[16] = {0x40,0x9E,0x69,0xF8,0x4D,0x5B,0xCF,0x11,0xA8,0xFD,0x00,0x80,0x5F,0x5C,0x44,0x2B};

static int asfinfo(FILE *f, info *w)
{
	unsigned char h[30], *b; unsigned long long hsize, pos = 30; int found = 0;
	fseek(f, 0, SEEK_SET);
	if (fread(h, 1, 30, f) != 30 || memcmp(h, ASF_HDR, 16)) return NA;
	hsize = le(h + 16, 4) | (unsigned long long)le(h + 20, 4) << 32;
	if (hsize < 30 || hsize > 16u << 20 || !(b = malloc(hsize))) return NA;
	memcpy(b, h, 30);
	if (fread(b + 30, 1, hsize - 30, f) != hsize - 30) { free(b); return NA; }
	while (pos + 24 <= hsize) {
		unsigned char *o = b + pos;
		unsigned long long osize = le(o + 16, 4) | (unsigned long long)le(o + 20, 4) << 32;
		if (osize < 24 || osize > hsize - pos) break;
		if (!memcmp(o, ASF_FILE, 16) && osize >= 88) {
			unsigned long long dur = le(o + 64, 4) | (unsigned long long)le(o + 68, 4) << 32;
			unsigned long long pre = le(o + 80, 4) | (unsigned long long)le(o + 84, 4) << 32;
			w->msec = dur / 10000 > pre ? (unsigned)(dur / 10000 - pre) : 0;
		} else if (!memcmp(o, ASF_STREAM, 16) && !memcmp(o + 24, ASF_AUDIO, 16) && osize >= 78 + 16 && !found) {
			unsigned char *x = o + 78;
			w->tag = 2; w->ch = le(x + 2, 2); w->rate = le(x + 4, 4); w->avg = le(x + 8, 4);
			w->align = le(x + 12, 2); w->bits = le(x + 14, 2); found = 1;
		}
		pos += osize;
	}
	free(b);
	if (!found) return NA;
	w->start = (unsigned)hsize + 50;	/* the data object follows the header; its own header is 50 bytes */
	w->size = w->fsize > w->start ? w->fsize - w->start : 0;
	return OK;
}

/* Reads the header of a RIFF/WAVE (or ASF) file; 1 when it is one, 0 when not. */
static int readinfo(FILE *f, info *w)
{
	unsigned char h[24]; unsigned pos = 12; int fmt = 0;
	memset(w, 0, sizeof *w);
	fseek(f, 0, SEEK_END); w->fsize = (unsigned)ftell(f); fseek(f, 0, SEEK_SET);
	if (fread(h, 1, 12, f) != 12 || memcmp(h, "RIFF", 4) || memcmp(h + 8, "WAVE", 4)) return asfinfo(f, w);
	while (pos + 8 <= w->fsize) {
		unsigned n;
		fseek(f, pos, SEEK_SET);
		if (fread(h, 1, 8, f) != 8) break;
		n = le(h + 4, 4);
		if (!memcmp(h, "fmt ", 4) && n >= 16 && fread(h + 8, 1, 16, f) == 16) {
			w->tag = le(h + 8, 2); w->ch = le(h + 10, 2); w->rate = le(h + 12, 4);
			w->avg = le(h + 16, 4); w->align = le(h + 20, 2); w->bits = le(h + 22, 2); fmt = 1;
		} else if (!memcmp(h, "data", 4)) {
			w->start = pos + 8;
			w->size = n > w->fsize - w->start ? w->fsize - w->start : n;	/* a cut-off file keeps what is there */
			if (fmt) break;
		}
		if (n > w->fsize - pos - 8) break;
		pos += 8 + n + (n & 1);
	}
	if (!fmt || !w->start) return NA;
	w->msec = w->avg ? (unsigned)((unsigned long long)w->size * 1000 / w->avg) : 0;
	return OK;
}

/* Opens and reads the header; the file stays open in *pf on success. */
static int openwav(const char *path, FILE **pf, info *w)
{
	int r;
	if (!path || !(*pf = fopen(path, "rb"))) return NOTFOUND;
	if ((r = readinfo(*pf, w)) != OK) { fclose(*pf); *pf = NULL; }
	return r;
}

/* Loads a whole RIFF/WAVE file's sound data; want is the format tag the function can take (1 = 16-bit PCM, 7 = u-law). */
static int load(const char *path, info *w, unsigned char **data, unsigned want)
{
	FILE *f; int r = openwav(path, &f, w);
	if (r != OK) return r;
	if (w->tag != want || w->bits != (want == 1 ? 16u : 8u) || !w->ch || !w->rate || w->align != w->ch * w->bits / 8) {
		fclose(f); return NA;
	}
	w->size -= w->size % w->align;
	*data = malloc(w->size + 1);
	fseek(f, w->start, SEEK_SET);
	if (!*data || fread(*data, 1, w->size, f) != w->size) { fclose(f); free(*data); return UNKNOWN; }
	fclose(f);
	return OK;
}

static void put(unsigned char *p, unsigned v, int n) { while (n--) { *p++ = v & 255; v >>= 8; } }

/* Writes a canonical WAV: PCM gets a 16-byte fmt chunk, other formats an 18-byte one and a fact chunk. */
static int save(const char *path, unsigned tag, unsigned ch, unsigned rate, unsigned bits, const void *data, unsigned size)
{
	unsigned char h[58]; unsigned hl = tag == 1 ? 44 : 58, align = ch * bits / 8; FILE *f;
	if (!path || !(f = fopen(path, "wb"))) return UNKNOWN;
	memcpy(h, "RIFF", 4); put(h + 4, hl - 8 + size + (size & 1), 4); memcpy(h + 8, "WAVEfmt ", 8);
	put(h + 16, tag == 1 ? 16 : 18, 4); put(h + 20, tag, 2); put(h + 22, ch, 2); put(h + 24, rate, 4);
	put(h + 28, rate * align, 4); put(h + 32, align, 2); put(h + 34, bits, 2);
	if (tag != 1) { put(h + 36, 0, 2); memcpy(h + 38, "fact", 4); put(h + 42, 4, 4); put(h + 46, size / align, 4); }
	memcpy(h + hl - 8, "data", 4); put(h + hl - 4, size, 4);
	if (fwrite(h, 1, hl, f) != hl || fwrite(data, 1, size, f) != size || ((size & 1) && fputc(0, f) == EOF)) {
		fclose(f); return UNKNOWN;
	}
	return fclose(f) ? UNKNOWN : OK;
}

static short clip(double v) { return v > 32767 ? 32767 : v < -32768 ? -32768 : (short)lrint(v); }

/* Level 1..10 of the cut, gate and range track bars: 1 % .. 10 % of full scale (-40 .. -20 dBFS). */
static int threshold(int level) { return level * 32768 / 100; }

int GetRiffInfo(const char *filename, unsigned *bitRate, unsigned *blockSize, unsigned *chNum, unsigned *datSize,
	unsigned *dataStart, unsigned *fileSize, unsigned *format, unsigned *sampleBits, unsigned *sampleFreq)
{
	FILE *f; info w; int r = openwav(filename, &f, &w);
	if (r != OK) return r;
	fclose(f);
	*bitRate = w.avg * 8; *blockSize = w.align; *chNum = w.ch; *datSize = w.size; *dataStart = w.start;
	*fileSize = w.fsize; *format = w.tag; *sampleBits = w.bits; *sampleFreq = w.rate;
	return OK;
}

/* Play time in milliseconds (the screens divide by 1000 for seconds). */
int GetWAVPlayTime(const char *infilename)
{
	FILE *f; info w; int r = openwav(infilename, &f, &w);
	if (r != OK) return r;
	fclose(f);
	return (int)w.msec;
}

int CutBlankPart(const char *inFile, const char *outFile, int cutLevel)
{
	info w; unsigned char *d; short *s; long n, i, first = -1, last = -1; unsigned c; int r, thr = threshold(cutLevel);
	if ((r = load(inFile, &w, &d, 1)) != OK) return r;
	s = (short *)d; n = w.size / w.align;
	for (i = 0; i < n; i++)
		for (c = 0; c < w.ch; c++)
			if (abs(s[i * w.ch + c]) >= thr) { if (first < 0) first = i; last = i; }
	r = first < 0 ? NOSEG : save(outFile, 1, w.ch, w.rate, 16, s + first * w.ch, (unsigned)(last - first + 1) * w.align);
	free(d);
	return r;
}

/* Gain track bar -10..+10: 1 dB a step. */
int SetAmplitude(const char *inFile, const char *outFile, int level)
{
	info w; unsigned char *d; short *s; unsigned i, n; int r; double g = pow(10, level / 20.0);
	if ((r = load(inFile, &w, &d, 1)) != OK) return r;
	s = (short *)d; n = w.size / 2;
	for (i = 0; i < n; i++) s[i] = clip(s[i] * g);
	r = save(outFile, 1, w.ch, w.rate, 16, s, w.size);
	free(d);
	return r;
}

/* Mutes every stretch where no sample within 10 ms reaches the level, so a sound's quiet zero crossings are kept. */
int SetNoiseGate(const char *inFile, const char *outFile, int cutLevel)
{
	info w; unsigned char *d; short *s; long n, i, k, hold, *sum; unsigned c; int r, thr = threshold(cutLevel);
	if ((r = load(inFile, &w, &d, 1)) != OK) return r;
	s = (short *)d; n = w.size / w.align; hold = w.rate / 100;
	if (!(sum = calloc(n + 1, sizeof *sum))) { free(d); return UNKNOWN; }
	for (i = 0; i < n; i++) {
		for (k = 0, c = 0; c < w.ch; c++) k |= abs(s[i * w.ch + c]) >= thr;
		sum[i + 1] = sum[i] + k;
	}
	for (i = 0; i < n; i++)
		if (sum[i + hold + 1 < n ? i + hold + 1 : n] == sum[i > hold ? i - hold : 0])
			for (c = 0; c < w.ch; c++) s[i * w.ch + c] = 0;
	r = save(outFile, 1, w.ch, w.rate, 16, s, w.size);
	free(sum); free(d);
	return r;
}

/* Compressor: above -20 dBFS the envelope is reduced by a ratio of 1 + level (2:1 .. 11:1), then make-up gain brings
   full scale back to full scale, so quiet parts come up and loud parts stay. */
int SetDRange(const char *inFile, const char *outFile, int level)
{
	info w; unsigned char *d; short *s; long n, i; unsigned c; int r;
	double t = 0.1, ratio = level > 0 ? 1 + level : 1, env = 0, rel, makeup;
	if ((r = load(inFile, &w, &d, 1)) != OK) return r;
	s = (short *)d; n = w.size / w.align; rel = exp(-1.0 / (0.1 * w.rate));
	makeup = 1 / (t * pow(1 / t, 1 / ratio));
	for (i = 0; i < n; i++) {
		double peak = 0, g;
		for (c = 0; c < w.ch; c++) if (fabs(s[i * w.ch + c] / 32768.0) > peak) peak = fabs(s[i * w.ch + c] / 32768.0);
		env = peak > env ? peak : env * rel;
		g = env > t ? t * pow(env / t, 1 / ratio) / env : 1;
		for (c = 0; c < w.ch; c++) s[i * w.ch + c] = clip(s[i * w.ch + c] * g * makeup);
	}
	r = save(outFile, 1, w.ch, w.rate, 16, s, w.size);
	free(d);
	return r;
}

/* Second-order Butterworth (RBJ biquad) at the cutoff in Hz; a cutoff outside 0 .. half the rate is not available. */
static int biquad(const char *inFile, const char *outFile, int cutoff, int high)
{
	info w; unsigned char *d; short *s; long n, i; unsigned c; int r; double w0, al, cs, a0, b0, b1, b2, a1, a2;
	if ((r = load(inFile, &w, &d, 1)) != OK) return r;
	if (cutoff <= 0 || cutoff * 2 >= (int)w.rate) { free(d); return NA; }
	s = (short *)d; n = w.size / w.align;
	w0 = 2 * M_PI * cutoff / w.rate; cs = cos(w0); al = sin(w0) / (2 * M_SQRT1_2); a0 = 1 + al;
	b1 = (high ? -(1 + cs) : 1 - cs) / a0; b0 = b2 = (high ? (1 + cs) : (1 - cs)) / 2 / a0;
	a1 = -2 * cs / a0; a2 = (1 - al) / a0;
	for (c = 0; c < w.ch; c++) {
		double x1 = 0, x2 = 0, y1 = 0, y2 = 0;
		for (i = 0; i < n; i++) {
			double x = s[i * w.ch + c], y = b0 * x + b1 * x1 + b2 * x2 - a1 * y1 - a2 * y2;
			x2 = x1; x1 = x; y2 = y1; y1 = y;
			s[i * w.ch + c] = clip(y);
		}
	}
	r = save(outFile, 1, w.ch, w.rate, 16, s, w.size);
	free(d);
	return r;
}

int SetLowPassFilter(const char *inFile, const char *outFile, int cutoffFs) { return biquad(inFile, outFile, cutoffFs, 0); }
int SetHighPassFilter(const char *inFile, const char *outFile, int cutoffFs) { return biquad(inFile, outFile, cutoffFs, 1); }

/* G.711 u-law (the classic Sun reference algorithm: bias 0x84, clip 32635). */
static unsigned char ulaw(int v)
{
	int sign = v < 0 ? 0x80 : 0, e = 7, m;
	if (sign) v = -v;
	if (v > 32635) v = 32635;
	v += 0x84;
	for (m = 0x4000; !(v & m) && e > 0; m >>= 1) e--;
	return (unsigned char)~(sign | e << 4 | ((v >> (e + 3)) & 15));
}

static short unulaw(unsigned char u)
{
	int t;
	u = ~u; t = (((u & 15) << 3) + 0x84) << ((u & 0x70) >> 4);
	return (short)(u & 0x80 ? 0x84 - t : t - 0x84);
}

int MicrolawFileEncode(const char *inFile, const char *outFile)
{
	info w; unsigned char *d; unsigned i; int r;
	if ((r = load(inFile, &w, &d, 1)) != OK) return r;
	for (i = 0; i < w.size / 2; i++) d[i] = ulaw(((short *)d)[i]);
	r = save(outFile, 7, w.ch, w.rate, 8, d, w.size / 2);
	free(d);
	return r;
}

int MicrolawFileDecode(const char *inFile, const char *outFile)
{
	info w; unsigned char *d; short *s; unsigned i; int r;
	if ((r = load(inFile, &w, &d, 7)) != OK) return r;
	if (!(s = malloc(w.size * 2 + 1))) { free(d); return UNKNOWN; }
	for (i = 0; i < w.size; i++) s[i] = unulaw(d[i]);
	r = save(outFile, 1, w.ch, w.rate, 16, s, w.size * 2);
	free(s); free(d);
	return r;
}

/* Rate change by two with a 31-tap Blackman-windowed sinc low-pass at a quarter of the high rate. */
static int halve_double(const char *inFile, const char *outFile, unsigned from, int up)
{
	info w; unsigned char *d; short *s, *o; long n, m, i, k, j; unsigned c; int r; double h[31], sum = 0;
	if ((r = load(inFile, &w, &d, 1)) != OK) return r;
	if (w.rate != from) { free(d); return NA; }
	s = (short *)d; n = w.size / w.align; m = up ? n * 2 : n / 2;
	for (k = 0; k < 31; k++) {
		double x = (k - 15) * M_PI / 2;
		h[k] = (k == 15 ? 1 : sin(x) / x) * (0.42 - 0.5 * cos(2 * M_PI * k / 30) + 0.08 * cos(4 * M_PI * k / 30));
		sum += h[k];
	}
	if (!(o = malloc(m * w.align + 1))) { free(d); return UNKNOWN; }
	for (i = 0; i < m; i++)
		for (c = 0; c < w.ch; c++) {
			double y = 0;
			for (k = 0; k < 31; k++) {
				j = (up ? i : 2 * i) + k - 15;	/* position at the high rate */
				if (up) { if (j >= 0 && !(j & 1) && j / 2 < n) y += 2 * h[k] * s[j / 2 * w.ch + c]; }
				else if (j >= 0 && j < n) y += h[k] * s[j * w.ch + c];
			}
			o[i * w.ch + c] = clip(y / sum);
		}
	r = save(outFile, 1, w.ch, up ? from * 2 : from / 2, 16, o, (unsigned)(m * w.align));
	free(o); free(d);
	return r;
}

int DownSample(const char *inFile, const char *outFile) { return halve_double(inFile, outFile, 44100, 0); }
int UpSample(const char *inFile, const char *outFile) { return halve_double(inFile, outFile, 22050, 1); }

int Stereo2Mono(const char *inFile, const char *outFile)
{
	info w; unsigned char *d; short *s; unsigned i, n; int r;
	if ((r = load(inFile, &w, &d, 1)) != OK) return r;
	if (w.ch != 2) { free(d); return NA; }
	s = (short *)d; n = w.size / 4;
	for (i = 0; i < n; i++) s[i] = (short)((s[2 * i] + s[2 * i + 1]) / 2);
	r = save(outFile, 1, 1, w.rate, 16, s, n * 2);
	free(d);
	return r;
}

/* The device file: 16-bit PCM becomes u-law, a u-law WAV is rewritten as is, an ASF (WMA) file is copied unchanged. */
int EncodeWAV(const char *infilename, const char *outFilename)
{
	FILE *f, *o; info w; int r = openwav(infilename, &f, &w); char buf[65536]; size_t k;
	if (r != OK) return r;
	fclose(f);
	if (w.tag == 1) return MicrolawFileEncode(infilename, outFilename);
	if (w.tag != 2) {
		unsigned char *d;
		if ((r = load(infilename, &w, &d, 7)) != OK) return r;
		r = save(outFilename, 7, w.ch, w.rate, 8, d, w.size);
		free(d);
		return r;
	}
	if (!(f = fopen(infilename, "rb"))) return NOTFOUND;
	if (!outFilename || !(o = fopen(outFilename, "wb"))) { fclose(f); return UNKNOWN; }
	while ((k = fread(buf, 1, sizeof buf, f)) > 0) if (fwrite(buf, 1, k, o) != k) break;
	r = ferror(f) || k ? UNKNOWN : OK;
	fclose(f);
	return fclose(o) ? UNKNOWN : r;
}
