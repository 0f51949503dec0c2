/* Stand-in for scrbin.dll (the device maker's script <-> binary converter); the binary form is this file's own, little-endian:
   CM.DA3, BGM.DA3: "DA3P" u16 count, each play list: u16 number, text COMMENT, num VOLUME, u16 tunes, each: u16 n, num PLAY VOL BLANK.
   KEYCONF.DA3: "DA3K" u16 count, each section: u8 0 EXT / 1 FUNCTION, u16 number, code TYPE, num PLAYLIST PLAYCOUNT INT_TIME,
   code SHUFFLE EMERGENCY PLAYMODE. num = u8 digits (255 absent, 0 empty) + u16 value; text = u8 length (255 absent) + bytes;
   code = u8 index in its word list (255 absent, 254 empty). Returns 0 done, -1 open failed, -2 close failed, -3 bad content. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct { unsigned char *p; size_t n, cap; int err; } buf;
typedef struct { int w; unsigned v; } num;	/* w: digits written, -1 absent */

static void put(buf *b, const void *s, size_t n)
{
	if (b->n + n > b->cap) {
		unsigned char *q = realloc(b->p, b->cap = (b->n + n) * 2 + 64);
		if (!q) { b->err = 1; return; }
		b->p = q;
	}
	memcpy(b->p + b->n, s, n); b->n += n;
}
static void put8(buf *b, unsigned v) { unsigned char c = v; put(b, &c, 1); }
static void put16(buf *b, unsigned v) { put8(b, v & 255); put8(b, v >> 8); }
static void putnum(buf *b, num x) { put8(b, x.w < 0 ? 255 : x.w); put16(b, x.w > 0 ? x.v : 0); }

static int readall(const char *path, buf *b)
{
	char t[4096]; size_t k; FILE *f = path ? fopen(path, "rb") : NULL;
	if (!f) return -1;
	while ((k = fread(t, 1, sizeof t, f)) > 0) put(b, t, k);
	k = ferror(f) || b->err;
	fclose(f);
	put8(b, 0); b->n--;	/* the text ends in a NUL */
	return k || b->err ? -3 : 0;
}

static int writeall(const char *path, buf *b)
{
	FILE *f = path ? fopen(path, "wb") : NULL;
	if (!f) return -1;
	if (b->err || fwrite(b->p, 1, b->n, f) != b->n) { fclose(f); return -3; }
	return fclose(f) ? -2 : 0;
}

/* A number as the scripts write it: decimal digits, up to 65535, keeping leading zeros; empty is allowed. */
static int parsenum(const char *s, num *x)
{
	size_t i, n = strlen(s); unsigned long v = 0;
	if (n > 10) return -3;
	for (i = 0; i < n; i++) { if (s[i] < '0' || s[i] > '9') return -3; v = v * 10 + (s[i] - '0'); }
	if (v > 65535) return -3;
	x->w = (int)n; x->v = (unsigned)v;
	return 0;
}

static int isnumber(const char *s) { num x; return *s && !parsenum(s, &x); }

/* Walks the INI text line by line: calls f(ctx, section, NULL) at each [section], f(ctx, key, value) at each key=value. */
static int walkini(char *t, int (*f)(void *, char *, char *), void *ctx)
{
	char *line, *next, *e, *eq; int r;
	if (!strncmp(t, "\xEF\xBB\xBF", 3)) t += 3;
	for (line = t; line; line = next) {
		if ((next = strchr(line, '\n'))) *next++ = 0;
		while (*line == ' ' || *line == '\t') line++;
		for (e = line + strlen(line); e > line && (e[-1] == '\r' || e[-1] == ' ' || e[-1] == '\t'); ) *--e = 0;
		if (*line == '[' && e > line + 1 && e[-1] == ']') { e[-1] = 0; r = f(ctx, line + 1, NULL); }
		else if (*line && *line != ';' && (eq = strchr(line, '='))) {
			char *v = eq + 1;
			for (*eq = 0; eq > line && (eq[-1] == ' ' || eq[-1] == '\t'); ) *--eq = 0;
			while (*v == ' ' || *v == '\t') v++;
			r = f(ctx, line, v);
		} else r = 0;
		if (r) return r;
	}
	return f(ctx, NULL, NULL);
}

/* ---- play lists ---- */
typedef struct { buf cm, bgm; unsigned ncm, nbgm; int no, hascomment, maxtune; char comment[255]; size_t clen; num volume, tune[1000][3]; } plctx;
static const char *const TUNEKEY[3] = {"PLAY_", "VOL_", "BLANK_"};

static void plflush(plctx *c)
{
	buf *b = c->no >= 1 && c->no <= 499 ? &c->cm : c->no >= 501 && c->no <= 999 ? &c->bgm : NULL;
	int i, k, count = 0;
	if (b) {
		if (b == &c->cm) c->ncm++; else c->nbgm++;
		put16(b, c->no);
		put8(b, c->hascomment ? c->clen : 255); put(b, c->comment, c->hascomment ? c->clen : 0);
		putnum(b, c->volume);
		for (i = 1; i <= c->maxtune; i++) count += c->tune[i][0].w >= 0 || c->tune[i][1].w >= 0 || c->tune[i][2].w >= 0;
		put16(b, count);
		for (i = 1; i <= c->maxtune; i++)
			if (c->tune[i][0].w >= 0 || c->tune[i][1].w >= 0 || c->tune[i][2].w >= 0) {
				put16(b, i);
				for (k = 0; k < 3; k++) putnum(b, c->tune[i][k]);
			}
	}
	c->no = -1; c->hascomment = 0; c->maxtune = 0; c->volume.w = -1;
	for (i = 0; i < 1000; i++) for (k = 0; k < 3; k++) c->tune[i][k].w = -1;
}

static int plline(void *ctx, char *key, char *val)
{
	plctx *c = ctx; int k; num n;
	if (!val) {	/* a new section, or the end */
		plflush(c);
		if (key && isnumber(key) && parsenum(key, &n) == 0) c->no = n.v;
		return 0;
	}
	if (c->no < 0) return 0;
	if (!strcasecmp(key, "COMMENT")) {
		if ((c->clen = strlen(val)) > 254) return -3;
		memcpy(c->comment, val, c->clen); c->hascomment = 1;
		return 0;
	}
	if (!strcasecmp(key, "VOLUME")) return parsenum(val, &c->volume);
	for (k = 0; k < 3; k++) {
		size_t pl = strlen(TUNEKEY[k]);
		if (!strncasecmp(key, TUNEKEY[k], pl) && isnumber(key + pl) && parsenum(key + pl, &n) == 0 && n.v >= 1 && n.v <= 999) {
			if ((int)n.v > c->maxtune) c->maxtune = n.v;
			return parsenum(val, &c->tune[n.v][k]);
		}
	}
	return 0;
}

short Exp_scr2bin_plist_convert(const char *input_plist_fileName, const char *output_cm_bin_fileName, const char *output_bgm_bin_fileName)
{
	buf in = {0}; plctx *c = calloc(1, sizeof *c); int r;
	if (!c) return -3;
	r = readall(input_plist_fileName, &in);
	put(&c->cm, "DA3P\0", 6); put(&c->bgm, "DA3P\0", 6);
	c->no = -1;
	if (!r) r = walkini((char *)in.p, plline, c);
	if (!r && !c->cm.err && !c->bgm.err) {	/* the counts go in after the walk */
		c->cm.p[4] = c->ncm & 255; c->cm.p[5] = c->ncm >> 8; c->bgm.p[4] = c->nbgm & 255; c->bgm.p[5] = c->nbgm >> 8;
	}
	if (!r) r = writeall(output_cm_bin_fileName, &c->cm);
	if (!r) r = writeall(output_bgm_bin_fileName, &c->bgm);
	free(in.p); free(c->cm.p); free(c->bgm.p); free(c);
	return (short)r;
}

/* ---- reading the binary back ---- */
typedef struct { const unsigned char *p; size_t n, pos; int bad; } rd;
static unsigned get8(rd *r) { if (r->pos + 1 > r->n) { r->bad = 1; return 0; } return r->p[r->pos++]; }
static unsigned get16(rd *r) { unsigned v = get8(r); return v | get8(r) << 8; }
static void getnum(rd *r, buf *o, const char *key)
{
	unsigned w = get8(r), v = get16(r); char t[64];
	if (w == 255 || r->bad) return;
	if (w > 10) { r->bad = 1; return; }
	if (w) snprintf(t, sizeof t, "%s=%0*u\n", key, (int)w, v); else snprintf(t, sizeof t, "%s=\n", key);
	put(o, t, strlen(t));
}

static int plread(const char *path, buf *o)
{
	buf in = {0}; rd r; unsigned n, t, i, k, len; int e = readall(path, &in); char s[32];
	if (e) { free(in.p); return e; }
	r.p = in.p; r.n = in.n; r.pos = 4; r.bad = in.n < 6 || memcmp(in.p, "DA3P", 4);
	for (n = get16(&r); n-- && !r.bad; ) {
		snprintf(s, sizeof s, "[%03u]\n", get16(&r)); put(o, s, strlen(s));
		if ((len = get8(&r)) != 255) {
			if (r.pos + len > r.n) { r.bad = 1; break; }
			put(o, "COMMENT=", 8); put(o, r.p + r.pos, len); put(o, "\n", 1); r.pos += len;
		}
		getnum(&r, o, "VOLUME");
		for (t = get16(&r); t-- && !r.bad; ) {
			i = get16(&r);
			for (k = 0; k < 3; k++) { snprintf(s, sizeof s, "%s%03u", TUNEKEY[k], i); getnum(&r, o, s); }
		}
	}
	free(in.p);
	return r.bad || r.pos != r.n ? -3 : 0;
}

short Exp_bin2scr_plist_convert(const char *output_plist_fileName, const char *input_cm_bin_fileName, const char *input_bgm_bin_fileName)
{
	buf o = {0}; int r = plread(input_cm_bin_fileName, &o);
	if (!r) r = plread(input_bgm_bin_fileName, &o);
	if (!r) r = writeall(output_plist_fileName, &o);
	free(o.p);
	return (short)r;
}

/* ---- key settings ---- */
static const char *const KEYS[7] = {"TYPE", "PLAYLIST", "PLAYCOUNT", "INT_TIME", "SHUFFLE", "EMERGENCY", "PLAYMODE"};
static const char *const TYPES[] = {"NONE", "CM", "BGM", "FADE", "CM_STP", "BGM_STP", "REC_START", "ERASE", NULL};
static const char *const ONOFF[] = {"OFF", "ON", NULL}, *const MODES[] = {"CONT", "STEP", NULL};
static const char *const *const WORDS[7] = {TYPES, NULL, NULL, NULL, ONOFF, ONOFF, MODES};
static const char *const SECS[2] = {"EXT", "FUNCTION"};

typedef struct { buf out; unsigned count; int kind, no; int code[7]; num val[7]; } keyctx;

static void keyflush(keyctx *c)
{
	int k;
	if (c->kind >= 0) {
		put8(&c->out, c->kind); put16(&c->out, c->no);
		for (k = 0; k < 7; k++) if (WORDS[k]) put8(&c->out, c->code[k]); else putnum(&c->out, c->val[k]);
		c->count++;
	}
	c->kind = -1;
	for (k = 0; k < 7; k++) { c->code[k] = 255; c->val[k].w = -1; }
}

static int keyline(void *ctx, char *key, char *val)
{
	keyctx *c = ctx; int k, i; num n;
	if (!val) {
		keyflush(c);
		for (k = 0; key && k < 2; k++) {
			size_t l = strlen(SECS[k]);
			if (!strncasecmp(key, SECS[k], l) && isnumber(key + l) && parsenum(key + l, &n) == 0) { c->kind = k; c->no = n.v; }
		}
		return 0;
	}
	if (c->kind < 0) return 0;
	for (k = 0; k < 7; k++) {
		if (strcasecmp(key, KEYS[k])) continue;
		if (!WORDS[k]) return parsenum(val, &c->val[k]);
		if (!*val) { c->code[k] = 254; return 0; }
		for (i = 0; WORDS[k][i]; i++) if (!strcmp(val, WORDS[k][i])) { c->code[k] = i; return 0; }
		return -3;
	}
	return 0;
}

short Exp_scr2bin_keyconf_convert(const char *input_sch_fileName, const char *output_bin_fileName)
{
	buf in = {0}; keyctx c; int r = readall(input_sch_fileName, &in);
	memset(&c, 0, sizeof c); c.kind = -1;
	put(&c.out, "DA3K\0", 6);
	if (!r) r = walkini((char *)in.p, keyline, &c);
	if (!r) { if (!c.out.err) { c.out.p[4] = c.count & 255; c.out.p[5] = c.count >> 8; } r = writeall(output_bin_fileName, &c.out); }
	free(in.p); free(c.out.p);
	return (short)r;
}

short Exp_bin2scr_keyconf_convert(const char *input_bin_fileName, const char *output_sch_fileName)
{
	buf in = {0}, o = {0}; rd r; unsigned n, kind, k, v; char s[64]; int e = readall(input_bin_fileName, &in);
	if (e) { free(in.p); return (short)e; }
	r.p = in.p; r.n = in.n; r.pos = 4; r.bad = in.n < 6 || memcmp(in.p, "DA3K", 4);
	for (n = get16(&r); n-- && !r.bad; ) {
		if ((kind = get8(&r)) > 1) { r.bad = 1; break; }
		snprintf(s, sizeof s, "[%s%u]\n", SECS[kind], get16(&r)); put(&o, s, strlen(s));
		for (k = 0; k < 7 && !r.bad; k++) {
			if (!WORDS[k]) { getnum(&r, &o, KEYS[k]); continue; }
			if ((v = get8(&r)) == 255) continue;
			if (v != 254) { unsigned i = 0; while (WORDS[k][i] && i < v) i++; if (!WORDS[k][i]) { r.bad = 1; break; } }
			snprintf(s, sizeof s, "%s=%s\n", KEYS[k], v == 254 ? "" : WORDS[k][v]); put(&o, s, strlen(s));
		}
	}
	e = r.bad || r.pos != r.n ? -3 : writeall(output_sch_fileName, &o);
	free(in.p); free(o.p);
	return (short)e;
}
