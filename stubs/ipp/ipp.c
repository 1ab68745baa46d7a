/*
 * Stand-in for Intel IPP (ipps-8.1, ippm-8.1, ippvm-8.1 and ipps-6.0), which is not available here.
 * It exports only the entry points that the MelraVex code calls (MelraVex.MathLib.IPPLibrary IPPSignalProc/SmallMatrixes,
 * MelraVex.Hardware ipps) and does the real math with the semantics those callers rely on. One build is copied as
 * libipps-8.1.so, libippm-8.1.so, libippvm-8.1.so and libipps-6.0.so; Mono finds them by file name.
 * Every function returns 0 on success and a negative IppStatus on failure (-6 bad length, -8 null
 * pointer, -7 bad argument, -10 singular or not positive definite); the callers test only for 0.
 */
#include <math.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define API __attribute__((visibility("default")))
#define NO_ERR 0
#define SIZE_ERR (-6)
#define NULL_ERR (-8)
#define BAD_ARG (-7)
#define NOT_POS_DEF (-10)

#define CHECK1(p, n) do { if (!(p)) return NULL_ERR; if ((n) < 1) return SIZE_ERR; } while (0)
#define CHECK2(p, q, n) do { if (!(p) || !(q)) return NULL_ERR; if ((n) < 1) return SIZE_ERR; } while (0)
#define CHECK3(p, q, r, n) do { if (!(p) || !(q) || !(r)) return NULL_ERR; if ((n) < 1) return SIZE_ERR; } while (0)

/* ------------------------------------------------------------------ ipps: conversion, statistics */

API int ippsConvert_64f32f(const double *s, float *d, int n) { CHECK2(s, d, n); for (int i = 0; i < n; i++) d[i] = (float)s[i]; return NO_ERR; }
API int ippsConvert_32f64f(const float *s, double *d, int n) { CHECK2(s, d, n); for (int i = 0; i < n; i++) d[i] = s[i]; return NO_ERR; }

#define SUM_BODY(s, n) double acc = 0; for (int i = 0; i < (n); i++) acc += (s)[i];
API int ippsSum_32f(const float *s, int n, float *r, int hint) { (void)hint; CHECK2(s, r, n); SUM_BODY(s, n) *r = (float)acc; return NO_ERR; }
API int ippsSum_64f(const double *s, int n, double *r) { CHECK2(s, r, n); SUM_BODY(s, n) *r = acc; return NO_ERR; }
API int ippsMean_32f(const float *s, int n, float *r, int hint) { (void)hint; CHECK2(s, r, n); SUM_BODY(s, n) *r = (float)(acc / n); return NO_ERR; }
API int ippsMean_64f(const double *s, int n, double *r) { CHECK2(s, r, n); SUM_BODY(s, n) *r = acc / n; return NO_ERR; }

#define STD_BODY(s, n) SUM_BODY(s, n) double mean = acc / (n), sq = 0; \
    for (int i = 0; i < (n); i++) { double t = (s)[i] - mean; sq += t * t; } \
    double sd = (n) > 1 ? sqrt(sq / ((n) - 1)) : 0;
API int ippsStdDev_32f(const float *s, int n, float *r, int hint) { (void)hint; CHECK2(s, r, n); STD_BODY(s, n) *r = (float)sd; return NO_ERR; }
API int ippsStdDev_64f(const double *s, int n, double *r) { CHECK2(s, r, n); STD_BODY(s, n) *r = sd; return NO_ERR; }
API int ippsMeanStdDev_32f(const float *s, int n, float *m, float *r, int hint)
{ (void)hint; CHECK3(s, m, r, n); STD_BODY(s, n) *m = (float)mean; *r = (float)sd; return NO_ERR; }

API int ippsDotProd_32f(const float *a, const float *b, int n, float *r)
{ CHECK3(a, b, r, n); double acc = 0; for (int i = 0; i < n; i++) acc += (double)a[i] * b[i]; *r = (float)acc; return NO_ERR; }
API int ippsDotProd_64f(const double *a, const double *b, int n, double *r)
{ CHECK3(a, b, r, n); double acc = 0; for (int i = 0; i < n; i++) acc += a[i] * b[i]; *r = acc; return NO_ERR; }
API int ippsDotProd_32f64f(const float *a, const float *b, int n, double *r)
{ CHECK3(a, b, r, n); double acc = 0; for (int i = 0; i < n; i++) acc += (double)a[i] * b[i]; *r = acc; return NO_ERR; }

API int ippsNorm_L2_32f(const float *s, int n, float *r)
{ CHECK2(s, r, n); double acc = 0; for (int i = 0; i < n; i++) acc += (double)s[i] * s[i]; *r = (float)sqrt(acc); return NO_ERR; }
API int ippsNorm_L2_64f(const double *s, int n, double *r)
{ CHECK2(s, r, n); double acc = 0; for (int i = 0; i < n; i++) acc += s[i] * s[i]; *r = sqrt(acc); return NO_ERR; }
API int ippsNormDiff_L2_32f(const float *a, const float *b, int n, float *r)
{ CHECK3(a, b, r, n); double acc = 0; for (int i = 0; i < n; i++) { double t = (double)a[i] - b[i]; acc += t * t; } *r = (float)sqrt(acc); return NO_ERR; }
API int ippsNormDiff_L2_64f(const double *a, const double *b, int n, double *r)
{ CHECK3(a, b, r, n); double acc = 0; for (int i = 0; i < n; i++) { double t = a[i] - b[i]; acc += t * t; } *r = sqrt(acc); return NO_ERR; }

#define MINMAXINDX(name, T) \
API int name(const T *s, int n, T *mn, int *mnI, T *mx, int *mxI) \
{ if (!s || !mn || !mnI || !mx || !mxI) return NULL_ERR; if (n < 1) return SIZE_ERR; \
  int a = 0, b = 0; for (int i = 1; i < n; i++) { if (s[i] < s[a]) a = i; if (s[i] > s[b]) b = i; } \
  *mn = s[a]; *mnI = a; *mx = s[b]; *mxI = b; return NO_ERR; }
MINMAXINDX(ippsMinMaxIndx_8u, uint8_t)
MINMAXINDX(ippsMinMaxIndx_32s, int32_t)
MINMAXINDX(ippsMinMaxIndx_32f, float)
MINMAXINDX(ippsMinMaxIndx_64f, double)

#define EXTREMUM(name, T, op) \
API int name(const T *s, int n, T *r) \
{ CHECK2(s, r, n); T v = s[0]; for (int i = 1; i < n; i++) if (s[i] op v) v = s[i]; *r = v; return NO_ERR; }
EXTREMUM(ippsMax_32f, float, >)
EXTREMUM(ippsMax_32s, int32_t, >)
EXTREMUM(ippsMax_64f, double, >)
EXTREMUM(ippsMin_32f, float, <)
EXTREMUM(ippsMin_64f, double, <)

/* ------------------------------------------------------------------ ipps: element-wise */

API int ippsSet_8u(uint8_t v, uint8_t *d, int n) { CHECK1(d, n); memset(d, v, (size_t)n); return NO_ERR; }
API int ippsSet_32f(float v, float *d, int n) { CHECK1(d, n); for (int i = 0; i < n; i++) d[i] = v; return NO_ERR; }
API int ippsSet_64f(double v, double *d, int n) { CHECK1(d, n); for (int i = 0; i < n; i++) d[i] = v; return NO_ERR; }

/* Binary: d = f(s1, s2). Sub and Div take the second operand first (d = s2 - s1, d = s2 / s1). */
#define BINARY(op, expr) \
API int ipps##op##_32f(const float *s1, const float *s2, float *d, int n) \
{ CHECK3(s1, s2, d, n); for (int i = 0; i < n; i++) { float a = s1[i], b = s2[i]; d[i] = (expr); } return NO_ERR; } \
API int ipps##op##_64f(const double *s1, const double *s2, double *d, int n) \
{ CHECK3(s1, s2, d, n); for (int i = 0; i < n; i++) { double a = s1[i], b = s2[i]; d[i] = (expr); } return NO_ERR; }
BINARY(Add, a + b)
BINARY(Mul, a * b)
BINARY(Sub, b - a)
BINARY(Div, b / a)

/* In place: sd = f(s, sd). */
#define BINARY_I(op, expr) \
API int ipps##op##_32f_I(const float *s, float *sd, int n) \
{ CHECK2(s, sd, n); for (int i = 0; i < n; i++) { float a = s[i], b = sd[i]; sd[i] = (expr); } return NO_ERR; } \
API int ipps##op##_64f_I(const double *s, double *sd, int n) \
{ CHECK2(s, sd, n); for (int i = 0; i < n; i++) { double a = s[i], b = sd[i]; sd[i] = (expr); } return NO_ERR; }
BINARY_I(Add, a + b)
BINARY_I(Mul, a * b)
BINARY_I(Sub, b - a)

#define WITH_CONST(op, expr) \
API int ipps##op##_32f(const float *s, float v, float *d, int n) \
{ CHECK2(s, d, n); for (int i = 0; i < n; i++) { float x = s[i]; d[i] = (expr); } return NO_ERR; } \
API int ipps##op##_64f(const double *s, double v, double *d, int n) \
{ CHECK2(s, d, n); for (int i = 0; i < n; i++) { double x = s[i]; d[i] = (expr); } return NO_ERR; } \
API int ipps##op##_32f_I(float v, float *sd, int n) \
{ CHECK1(sd, n); for (int i = 0; i < n; i++) { float x = sd[i]; sd[i] = (expr); } return NO_ERR; } \
API int ipps##op##_64f_I(double v, double *sd, int n) \
{ CHECK1(sd, n); for (int i = 0; i < n; i++) { double x = sd[i]; sd[i] = (expr); } return NO_ERR; }
WITH_CONST(AddC, x + v)
WITH_CONST(MulC, x * v)

/* Unary functions, computed in double and rounded to the element type. */
#define UNARY32(op, expr) \
API int ipps##op##_32f(const float *s, float *d, int n) \
{ CHECK2(s, d, n); for (int i = 0; i < n; i++) { double x = s[i]; d[i] = (float)(expr); } return NO_ERR; }
#define UNARY32_I(op, expr) \
API int ipps##op##_32f_I(float *sd, int n) \
{ CHECK1(sd, n); for (int i = 0; i < n; i++) { double x = sd[i]; sd[i] = (float)(expr); } return NO_ERR; }
#define UNARY64(op, expr) \
API int ipps##op##_64f(const double *s, double *d, int n) \
{ CHECK2(s, d, n); for (int i = 0; i < n; i++) { double x = s[i]; d[i] = (expr); } return NO_ERR; }
#define UNARY64_I(op, expr) \
API int ipps##op##_64f_I(double *sd, int n) \
{ CHECK1(sd, n); for (int i = 0; i < n; i++) { double x = sd[i]; sd[i] = (expr); } return NO_ERR; }
#define UNARY_ALL(op, expr) UNARY32(op, expr) UNARY32_I(op, expr) UNARY64(op, expr) UNARY64_I(op, expr)
UNARY_ALL(Abs, fabs(x))
UNARY_ALL(Sqr, x * x)
UNARY_ALL(Sqrt, sqrt(x))
UNARY_ALL(Ln, log(x))
UNARY32(Exp, exp(x))
UNARY32_I(Exp, exp(x))
UNARY64_I(Exp, exp(x))
UNARY32(Arctan, atan(x))
UNARY32_I(Arctan, atan(x))

/* Threshold: relOp 0 (ippCmpLess) clamps x < level up to level, 4 (ippCmpGreater) clamps x > level. */
API int ippsThreshold_32f(const float *s, float *d, int n, float level, int relOp)
{
    CHECK2(s, d, n);
    if (relOp != 0 && relOp != 4) return BAD_ARG;
    for (int i = 0; i < n; i++)
        d[i] = (relOp == 0 ? s[i] < level : s[i] > level) ? level : s[i];
    return NO_ERR;
}
API int ippsThreshold_32f_I(float *sd, int n, float level, int relOp) { return ippsThreshold_32f(sd, sd, n, level, relOp); }
API int ippsThreshold_LTValGTVal_32f(const float *s, float *d, int n, float lLT, float vLT, float lGT, float vGT)
{
    CHECK2(s, d, n);
    if (lLT > lGT) return BAD_ARG;
    for (int i = 0; i < n; i++)
        d[i] = s[i] < lLT ? vLT : s[i] > lGT ? vGT : s[i];
    return NO_ERR;
}
API int ippsThreshold_LTValGTVal_32f_I(float *sd, int n, float lLT, float vLT, float lGT, float vGT)
{ return ippsThreshold_LTValGTVal_32f(sd, sd, n, lLT, vLT, lGT, vGT); }

/* ------------------------------------------------------------------ ippvm */

API int ippsSin_32f_A24(const float *s, float *d, int n) { CHECK2(s, d, n); for (int i = 0; i < n; i++) d[i] = (float)sin(s[i]); return NO_ERR; }
API int ippsSin_64f_A53(const double *s, double *d, int n) { CHECK2(s, d, n); for (int i = 0; i < n; i++) d[i] = sin(s[i]); return NO_ERR; }
API int ippsSinCos_32f_A24(const float *s, float *ds, float *dc, int n)
{ CHECK3(s, ds, dc, n); for (int i = 0; i < n; i++) { double x = s[i]; ds[i] = (float)sin(x); dc[i] = (float)cos(x); } return NO_ERR; }
API int ippsSinCos_64f_A53(const double *s, double *ds, double *dc, int n)
{ CHECK3(s, ds, dc, n); for (int i = 0; i < n; i++) { double x = s[i]; ds[i] = sin(x); dc[i] = cos(x); } return NO_ERR; }

/* ------------------------------------------------------------------ ipps: IIR (double taps, float data) */

typedef struct { int order; double *b, *a, *z; } IirState; /* z: transposed direct form II, order values */

API int ippsIIRInitAlloc64f_32f(IirState **st, const double *taps, int order, const double *dly)
{
    if (!st || !taps) return NULL_ERR;
    if (order < 1) return SIZE_ERR;
    if (taps[order + 1] == 0) return BAD_ARG;
    IirState *s = calloc(1, sizeof *s);
    s->order = order;
    s->b = malloc(sizeof(double) * (order + 1));
    s->a = malloc(sizeof(double) * (order + 1));
    s->z = calloc((size_t)order, sizeof(double));
    double a0 = taps[order + 1];
    for (int k = 0; k <= order; k++) { s->b[k] = taps[k] / a0; s->a[k] = taps[order + 1 + k] / a0; }
    if (dly) memcpy(s->z, dly, sizeof(double) * order);
    *st = s;
    return NO_ERR;
}

API int ippsIIR64f_32f(const float *src, float *dst, int n, IirState *s)
{
    CHECK3(src, dst, s, n);
    int N = s->order;
    double *b = s->b, *a = s->a, *z = s->z;
    for (int i = 0; i < n; i++) {
        double x = src[i], y = b[0] * x + z[0];
        for (int k = 0; k < N - 1; k++) z[k] = b[k + 1] * x - a[k + 1] * y + z[k + 1];
        z[N - 1] = b[N] * x - a[N] * y;
        dst[i] = (float)y;
    }
    return NO_ERR;
}
API int ippsIIR64f_32f_I(float *sd, int n, IirState *s) { return ippsIIR64f_32f(sd, sd, n, s); }

API int ippsIIRFree64f_32f(IirState *s)
{
    if (!s) return NULL_ERR;
    free(s->b); free(s->a); free(s->z); free(s);
    return NO_ERR;
}

/* ------------------------------------------------------------------ ipps: FIR (double taps, float data) */

/* hist[k] = x[-1-k] (newest first), tapsLen values; down/phase describe the multirate variant (up 1). */
typedef struct { int len, down, phase, pos; double *taps; float *hist; } FirState;

static int fir_init(FirState **st, const double *taps, int len, int up, int down, int phase, const float *dly)
{
    if (!st || !taps) return NULL_ERR;
    if (len < 1 || down < 1) return SIZE_ERR;
    if (up != 1 || phase < 0 || phase >= down) return BAD_ARG;
    FirState *s = calloc(1, sizeof *s);
    s->len = len; s->down = down; s->phase = phase;
    s->taps = malloc(sizeof(double) * len);
    memcpy(s->taps, taps, sizeof(double) * len);
    s->hist = calloc((size_t)len, sizeof(float));
    if (dly) memcpy(s->hist, dly, sizeof(float) * len);
    *st = s;
    return NO_ERR;
}
API int ippsFIRInitAlloc64f_32f(FirState **st, const double *taps, int len, const float *dly)
{ return fir_init(st, taps, len, 1, 1, 0, dly); }
API int ippsFIRMRInitAlloc64f_32f(FirState **st, const double *taps, int len, int up, int upPhase, int down, int downPhase, const float *dly)
{ (void)upPhase; return fir_init(st, taps, len, up, down, downPhase, dly); }

API int ippsFIRSetTaps64f_32f(const double *taps, FirState *s)
{
    if (!taps || !s) return NULL_ERR;
    memcpy(s->taps, taps, sizeof(double) * s->len);
    return NO_ERR;
}

/* numIters outputs; the multirate filter reads numIters * down inputs and outputs the full-rate sample
 * at position `phase` of each group of `down` inputs. */
API int ippsFIR64f_32f(const float *src, float *dst, int numIters, FirState *s)
{
    CHECK3(src, dst, s, numIters);
    int L = s->len, out = 0;
    long total = (long)numIters * s->down;
    for (long i = 0; i < total; i++) {
        memmove(s->hist + 1, s->hist, sizeof(float) * (L - 1));
        s->hist[0] = src[i];
        if (s->pos == s->phase) {
            double acc = 0;
            for (int k = 0; k < L; k++) acc += s->taps[k] * s->hist[k];
            dst[out++] = (float)acc;
        }
        if (++s->pos == s->down) s->pos = 0;
    }
    return NO_ERR;
}

API int ippsFIRFree64f_32f(FirState *s)
{
    if (!s) return NULL_ERR;
    free(s->taps); free(s->hist); free(s);
    return NO_ERR;
}

/* Direct form: the caller owns the history (dly[k] = x[-1-k], the first tapsLen of its 2 * tapsLen
 * floats); *idx is left at 0. In place is safe: each input is taken before its output is written. */
API int ippsFIR64f_Direct_32f(const float *src, float *dst, int numIters, const double *taps, int tapsLen, float *dly, int *idx)
{
    if (!src || !dst || !taps || !dly || !idx) return NULL_ERR;
    if (numIters < 1 || tapsLen < 1) return SIZE_ERR;
    for (int i = 0; i < numIters; i++) {
        float x = src[i];
        double acc = taps[0] * x;
        for (int k = 1; k < tapsLen; k++) acc += taps[k] * dly[k - 1];
        memmove(dly + 1, dly, sizeof(float) * (tapsLen - 1));
        dly[0] = x;
        dst[i] = (float)acc;
    }
    *idx = 0;
    return NO_ERR;
}
API int ippsFIR64f_Direct_32f_I(float *sd, int numIters, const double *taps, int tapsLen, float *dly, int *idx)
{ return ippsFIR64f_Direct_32f(sd, sd, numIters, taps, tapsLen, dly, idx); }

/* ------------------------------------------------------------------ ipps-6.0: Fourier transforms */

/* Spec of both transforms: length, scale and a cos/sin table of the length. */
typedef struct { int n; double scale; double *cs, *sn; } FtSpec;

static double ft_scale(int flag, int n)
{
    return flag == 1 ? 1.0 / n : flag == 4 ? 1.0 / sqrt((double)n) : 1.0;
}
static void ft_table(FtSpec *s)
{
    for (int k = 0; k < s->n; k++) {
        double w = 2 * M_PI * k / s->n;
        s->cs[k] = cos(w); s->sn[k] = sin(w);
    }
}
/* Writes X[k] = sum x[j] e^(-2 pi i k j / N), k = 0..N/2, as interleaved Re, Im (CCS). */
static void ft_store(const FtSpec *s, const double *re, const double *im, float *d)
{
    for (int k = 0; k <= s->n / 2; k++) {
        d[2 * k] = (float)(re[k] * s->scale);
        d[2 * k + 1] = (float)(im[k] * s->scale);
    }
}

API int ippsFFTGetSize_R_32f(int order, int flag, int hint, int *sizeSpec, int *sizeInit, int *sizeBuf)
{
    (void)hint;
    if (!sizeSpec || !sizeInit || !sizeBuf) return NULL_ERR;
    if (order < 0 || order > 27) return SIZE_ERR;
    if (flag != 1 && flag != 2 && flag != 4 && flag != 8) return BAD_ARG;
    int n = 1 << order;
    *sizeSpec = (int)(sizeof(FtSpec) + 2 * sizeof(double) * n);
    *sizeInit = 0;
    *sizeBuf = (int)(2 * sizeof(double) * n);
    return NO_ERR;
}

API int ippsFFTInit_R_32f(FtSpec **spec, int order, int flag, int hint, uint8_t *pSpec, uint8_t *pInit)
{
    (void)hint; (void)pInit;
    if (!spec || !pSpec) return NULL_ERR;
    if (order < 0 || order > 27) return SIZE_ERR;
    if (flag != 1 && flag != 2 && flag != 4 && flag != 8) return BAD_ARG;
    FtSpec *s = (FtSpec *)pSpec;
    s->n = 1 << order;
    s->scale = ft_scale(flag, s->n);
    s->cs = (double *)(pSpec + sizeof(FtSpec));
    s->sn = s->cs + s->n;
    ft_table(s);
    *spec = s;
    return NO_ERR;
}

/* Iterative radix-2 complex FFT of the real input in the caller's buffer (2N doubles). */
API int ippsFFTFwd_RToCCS_32f(const float *src, float *dst, const FtSpec *s, uint8_t *buf)
{
    if (!src || !dst || !s || !buf) return NULL_ERR;
    int n = s->n;
    double *re = (double *)buf, *im = re + n;
    for (int i = 0, j = 0; i < n; i++) {
        re[j] = src[i]; im[j] = 0;
        int bit = n >> 1;
        for (; bit && (j & bit); bit >>= 1) j ^= bit;
        j |= bit;
    }
    for (int len = 2; len <= n; len <<= 1) {
        int step = n / len;
        for (int i = 0; i < n; i += len)
            for (int k = 0; k < len / 2; k++) {
                double wr = s->cs[k * step], wi = -s->sn[k * step];
                double *ar = re + i + k, *ai = im + i + k, *br = ar + len / 2, *bi = ai + len / 2;
                double tr = *br * wr - *bi * wi, ti = *br * wi + *bi * wr;
                *br = *ar - tr; *bi = *ai - ti;
                *ar += tr; *ai += ti;
            }
    }
    ft_store(s, re, im, dst);
    return NO_ERR;
}

API int ippsDFTInitAlloc_R_32f(FtSpec **spec, int len, int flag, int hint)
{
    (void)hint;
    if (!spec) return NULL_ERR;
    if (len < 1) return SIZE_ERR;
    if (flag != 1 && flag != 2 && flag != 4 && flag != 8) return BAD_ARG;
    FtSpec *s = malloc(sizeof *s);
    s->n = len;
    s->scale = ft_scale(flag, len);
    s->cs = malloc(2 * sizeof(double) * len);
    s->sn = s->cs + len;
    ft_table(s);
    *spec = s;
    return NO_ERR;
}

API int ippsDFTFwd_RToCCS_32f(const float *src, float *dst, const FtSpec *s, uint8_t *buf)
{
    (void)buf;
    if (!src || !dst || !s) return NULL_ERR;
    int n = s->n, h = n / 2 + 1;
    double *re = malloc(2 * sizeof(double) * h), *im = re + h;
    for (int k = 0; k < h; k++) {
        double r = 0, i = 0;
        for (int j = 0, m = 0; j < n; j++) {
            r += src[j] * s->cs[m];
            i -= src[j] * s->sn[m];
            m += k; if (m >= n) m -= n;
        }
        re[k] = r; im[k] = i;
    }
    ft_store(s, re, im, dst);
    free(re);
    return NO_ERR;
}

API int ippsDFTFree_R_32f(FtSpec *s)
{
    if (!s) return NULL_ERR;
    free(s->cs); free(s);
    return NO_ERR;
}

/* ------------------------------------------------------------------ ipps-6.0: windows and magnitude */

static int window(float *p, int len, int kind, double alpha)
{
    CHECK1(p, len);
    if (len < 2) return SIZE_ERR;
    double m = len - 1;
    double i0a = 0;
    if (kind == 5) { double t = alpha * m / 2, term = 1; i0a = 1; for (int k = 1; k < 500 && term > 1e-17 * i0a; k++) { term *= (t / (2 * k)) * (t / (2 * k)); i0a += term; } }
    for (int n = 0; n < len; n++) {
        double w;
        switch (kind) {
        case 0: w = n <= m / 2 ? 2 * n / m : 2 - 2 * n / m; break;                  /* Bartlett */
        case 1: w = 0.5 - 0.5 * cos(2 * M_PI * n / m); break;                        /* Hann */
        case 2: w = 0.54 - 0.46 * cos(2 * M_PI * n / m); break;                      /* Hamming */
        case 3: w = (alpha + 1) / 2 - 0.5 * cos(2 * M_PI * n / m) - alpha / 2 * cos(4 * M_PI * n / m); break; /* Blackman */
        default: {                                                                   /* Kaiser */
            double c = n - m / 2, t = alpha * sqrt(m * m / 4 - c * c) / 2, term = 1, i0 = 1;
            for (int k = 1; k < 500 && term > 1e-17 * i0; k++) { term *= (t / k) * (t / k); i0 += term; }
            w = i0 / i0a;
        }
        }
        p[n] = (float)(p[n] * w);
    }
    return NO_ERR;
}
API int ippsWinBartlett_32f_I(float *p, int len) { return window(p, len, 0, 0); }
API int ippsWinHann_32f_I(float *p, int len) { return window(p, len, 1, 0); }
API int ippsWinHamming_32f_I(float *p, int len) { return window(p, len, 2, 0); }
API int ippsWinBlackman_32f_I(float *p, int len, float alpha) { return window(p, len, 3, alpha); }
API int ippsWinBlackmanStd_32f_I(float *p, int len) { return window(p, len, 3, -0.16); }
API int ippsWinBlackmanOpt_32f_I(float *p, int len)
{ return len < 2 ? SIZE_ERR : window(p, len, 3, -0.5 / (1 + cos(2 * M_PI / (len - 1)))); }
API int ippsWinKaiser_32f_I(float *p, int len, float alpha) { return window(p, len, 5, alpha); }

API int ippsMagnitude_32fc(const float *s, float *d, int n)
{ CHECK2(s, d, n); for (int i = 0; i < n; i++) d[i] = (float)hypot(s[2 * i], s[2 * i + 1]); return NO_ERR; }

/* ------------------------------------------------------------------ ippm: small matrices */

/* Strides are in bytes: element (r, c) is at base + r * s1 + c * s2, vector element i at base + i * s2. */
#define AT(T, p, s1, s2, r, c) (*(T *)((char *)(p) + (size_t)(r) * (s1) + (size_t)(c) * (s2)))
#define VAT(T, p, s2, i) (*(T *)((char *)(p) + (size_t)(i) * (s2)))

#define MATRIX_FUNCS(T, sfx) \
API int ippmMul_mc_##sfx(const T *s, int s1, int s2, T v, T *d, int d1, int d2, int w, int h) \
{ \
    if (!s || !d) return NULL_ERR; if (w < 1 || h < 1) return SIZE_ERR; \
    for (int r = 0; r < h; r++) for (int c = 0; c < w; c++) AT(T, d, d1, d2, r, c) = AT(T, s, s1, s2, r, c) * v; \
    return NO_ERR; \
} \
API int ippmMul_mv_##sfx(const T *m, int s1, int s2, int w, int h, const T *v, int vS2, int vLen, T *d, int dS2) \
{ \
    if (!m || !v || !d) return NULL_ERR; if (w < 1 || h < 1 || vLen != w) return SIZE_ERR; \
    T *t = malloc(sizeof(T) * h); \
    for (int r = 0; r < h; r++) { T acc = 0; for (int c = 0; c < w; c++) acc += AT(T, m, s1, s2, r, c) * VAT(T, v, vS2, c); t[r] = acc; } \
    for (int r = 0; r < h; r++) VAT(T, d, dS2, r) = t[r]; \
    free(t); return NO_ERR; \
} \
/* d = A * B (trans 0) or A * B^T (trans 1), summed in T with k ascending, through a temporary. */ \
static int mul_##sfx(const T *a, int a1, int a2, int wA, int hA, const T *b, int b1, int b2, int wB, int hB, T *d, int d1, int d2, int trans) \
{ \
    if (!a || !b || !d) return NULL_ERR; \
    if (wA < 1 || hA < 1 || wB < 1 || hB < 1 || (trans ? wB : hB) != wA) return SIZE_ERR; \
    int W = trans ? hB : wB; \
    T *t = malloc(sizeof(T) * hA * W); \
    for (int r = 0; r < hA; r++) for (int c = 0; c < W; c++) { \
        T acc = 0; \
        for (int k = 0; k < wA; k++) acc += AT(T, a, a1, a2, r, k) * (trans ? AT(T, b, b1, b2, c, k) : AT(T, b, b1, b2, k, c)); \
        t[r * W + c] = acc; \
    } \
    for (int r = 0; r < hA; r++) for (int c = 0; c < W; c++) AT(T, d, d1, d2, r, c) = t[r * W + c]; \
    free(t); return NO_ERR; \
} \
API int ippmMul_mm_##sfx(const T *a, int a1, int a2, int wA, int hA, const T *b, int b1, int b2, int wB, int hB, T *d, int d1, int d2) \
{ return mul_##sfx(a, a1, a2, wA, hA, b, b1, b2, wB, hB, d, d1, d2, 0); } \
API int ippmMul_mt_##sfx(const T *a, int a1, int a2, int wA, int hA, const T *b, int b1, int b2, int wB, int hB, T *d, int d1, int d2) \
{ return mul_##sfx(a, a1, a2, wA, hA, b, b1, b2, wB, hB, d, d1, d2, 1); } \
API int ippmAdd_mm_##sfx(const T *a, int a1, int a2, const T *b, int b1, int b2, T *d, int d1, int d2, int w, int h) \
{ \
    if (!a || !b || !d) return NULL_ERR; if (w < 1 || h < 1) return SIZE_ERR; \
    for (int r = 0; r < h; r++) for (int c = 0; c < w; c++) AT(T, d, d1, d2, r, c) = AT(T, a, a1, a2, r, c) + AT(T, b, b1, b2, r, c); \
    return NO_ERR; \
} \
API int ippmSub_mm_##sfx(const T *a, int a1, int a2, const T *b, int b1, int b2, T *d, int d1, int d2, int w, int h) \
{ \
    if (!a || !b || !d) return NULL_ERR; if (w < 1 || h < 1) return SIZE_ERR; \
    for (int r = 0; r < h; r++) for (int c = 0; c < w; c++) AT(T, d, d1, d2, r, c) = AT(T, a, a1, a2, r, c) - AT(T, b, b1, b2, r, c); \
    return NO_ERR; \
} \
API int ippmTranspose_m_##sfx(const T *s, int s1, int s2, int w, int h, T *d, int d1, int d2) \
{ \
    if (!s || !d) return NULL_ERR; if (w < 1 || h < 1) return SIZE_ERR; \
    T *t = malloc(sizeof(T) * w * h); \
    for (int r = 0; r < h; r++) for (int c = 0; c < w; c++) t[c * h + r] = AT(T, s, s1, s2, r, c); \
    for (int r = 0; r < w; r++) for (int c = 0; c < h; c++) AT(T, d, d1, d2, r, c) = t[r * h + c]; \
    free(t); return NO_ERR; \
} \
/* LU with partial pivoting, rows not swapped: d row pivot[i] holds factor row i (unit-L multipliers \
 * left of the diagonal, U from the diagonal on). */ \
API int ippmLUDecomp_m_##sfx(const T *s, int s1, int s2, int *pivot, T *d, int d1, int d2, int n) \
{ \
    if (!s || !pivot || !d) return NULL_ERR; if (n < 1) return SIZE_ERR; \
    double *a = malloc(sizeof(double) * n * n); char *used = calloc((size_t)n, 1); \
    for (int r = 0; r < n; r++) for (int c = 0; c < n; c++) a[r * n + c] = AT(T, s, s1, s2, r, c); \
    int st = lu_factor(a, n, pivot, used); \
    for (int r = 0; r < n; r++) for (int c = 0; c < n; c++) AT(T, d, d1, d2, r, c) = (T)a[r * n + c]; \
    free(a); free(used); return st; \
} \
API int ippmLUBackSubst_mv_##sfx(const T *lu, int s1, int s2, const int *pivot, const T *b, int bS2, T *x, int xS2, int n) \
{ \
    if (!lu || !pivot || !b || !x) return NULL_ERR; if (n < 1) return SIZE_ERR; \
    double *y = malloc(sizeof(double) * n); \
    for (int k = 0; k < n; k++) { \
        double acc = VAT(T, b, bS2, pivot[k]); \
        for (int j = 0; j < k; j++) acc -= AT(T, lu, s1, s2, pivot[k], j) * y[j]; \
        y[k] = acc; \
    } \
    for (int k = n - 1; k >= 0; k--) { \
        double acc = y[k]; \
        for (int j = k + 1; j < n; j++) acc -= AT(T, lu, s1, s2, pivot[k], j) * y[j]; \
        y[k] = acc / AT(T, lu, s1, s2, pivot[k], k); \
    } \
    for (int k = 0; k < n; k++) VAT(T, x, xS2, k) = (T)y[k]; \
    free(y); return NO_ERR; \
} \
API int ippmDet_m_##sfx(const T *s, int s1, int s2, int n, T *buf, T *det) \
{ \
    if (!s || !buf || !det) return NULL_ERR; if (n < 1) return SIZE_ERR; \
    double *a = malloc(sizeof(double) * n * n); int *pivot = malloc(sizeof(int) * n); char *used = calloc((size_t)n, 1); \
    for (int r = 0; r < n; r++) for (int c = 0; c < n; c++) a[r * n + c] = AT(T, s, s1, s2, r, c); \
    *det = (T)lu_det(a, n, pivot, used); \
    free(a); free(pivot); free(used); return NO_ERR; \
} \
API int ippmSaxpy_vv_##sfx(const T *a, int aS2, T scale, const T *b, int bS2, T *d, int dS2, int n) \
{ \
    if (!a || !b || !d) return NULL_ERR; if (n < 1) return SIZE_ERR; \
    for (int i = 0; i < n; i++) VAT(T, d, dS2, i) = scale * VAT(T, a, aS2, i) + VAT(T, b, bS2, i); \
    return NO_ERR; \
}

/* Gaussian elimination of a (n x n, row-major) without row exchange; pivot[k] is the row chosen at step k. */
static int lu_factor(double *a, int n, int *pivot, char *used)
{
    int st = NO_ERR;
    for (int k = 0; k < n; k++) {
        int p = -1;
        for (int r = 0; r < n; r++)
            if (!used[r] && (p < 0 || fabs(a[r * n + k]) > fabs(a[p * n + k]))) p = r;
        pivot[k] = p; used[p] = 1;
        double piv = a[p * n + k];
        if (piv == 0) { st = -10; continue; }
        for (int r = 0; r < n; r++) {
            if (used[r]) continue;
            double m = a[r * n + k] / piv;
            a[r * n + k] = m;
            for (int c = k + 1; c < n; c++) a[r * n + c] -= m * a[p * n + c];
        }
    }
    return st;
}

/* Determinant from the factor: product of the pivots times the sign of the row permutation. */
static double lu_det(double *a, int n, int *pivot, char *used)
{
    lu_factor(a, n, pivot, used);
    double det = 1;
    for (int k = 0; k < n; k++) det *= a[pivot[k] * n + k];
    for (int i = 0; i < n; i++)
        for (int j = i + 1; j < n; j++)
            if (pivot[i] > pivot[j]) det = -det;
    return det;
}

MATRIX_FUNCS(float, 32f)
MATRIX_FUNCS(double, 64f)

/* Lower Cholesky factor L (A = L L^T) with the diagonal stored as 1 / Lii; the rest of d is zeroed. */
API int ippmCholeskyDecomp_m_64f(const double *s, int s1, int s2, double *d, int d1, int d2, int n)
{
    if (!s || !d) return NULL_ERR;
    if (n < 1) return SIZE_ERR;
    double *l = calloc((size_t)n * n, sizeof(double));
    for (int j = 0; j < n; j++) {
        double acc = AT(double, s, s1, s2, j, j);
        for (int k = 0; k < j; k++) acc -= l[j * n + k] * l[j * n + k];
        if (!(acc > 0)) { free(l); return NOT_POS_DEF; }
        double ljj = sqrt(acc);
        l[j * n + j] = ljj;
        for (int i = j + 1; i < n; i++) {
            double t = AT(double, s, s1, s2, i, j);
            for (int k = 0; k < j; k++) t -= l[i * n + k] * l[j * n + k];
            l[i * n + j] = t / ljj;
        }
    }
    for (int r = 0; r < n; r++)
        for (int c = 0; c < n; c++)
            AT(double, d, d1, d2, r, c) = r == c ? 1 / l[r * n + c] : l[r * n + c];
    free(l);
    return NO_ERR;
}

/* ------------------------------------------------------------------ ippm: eigenvalues */

API int ippmEigenValuesVectorsGetBufSize_64f(int n, int *size)
{
    if (!size) return NULL_ERR;
    if (n < 1) return SIZE_ERR;
    *size = n * n + n;
    return NO_ERR;
}

#define A_(i, j) a[(i) * n + (j)]

/* Reduction to upper Hessenberg form by stabilised elementary similarity transformations. */
static void hessenberg(double *a, int n)
{
    for (int m = 1; m < n - 1; m++) {
        double x = 0;
        int i = m;
        for (int j = m; j < n; j++)
            if (fabs(A_(j, m - 1)) > fabs(x)) { x = A_(j, m - 1); i = j; }
        if (i != m) {
            for (int j = m - 1; j < n; j++) { double t = A_(i, j); A_(i, j) = A_(m, j); A_(m, j) = t; }
            for (int j = 0; j < n; j++) { double t = A_(j, i); A_(j, i) = A_(j, m); A_(j, m) = t; }
        }
        if (x != 0)
            for (i = m + 1; i < n; i++) {
                double y = A_(i, m - 1);
                if (y != 0) {
                    y /= x;
                    A_(i, m - 1) = 0;
                    for (int j = m; j < n; j++) A_(i, j) -= y * A_(m, j);
                    for (int j = 0; j < n; j++) A_(j, m) += y * A_(j, i);
                }
            }
    }
}

/* Francis double-shift QR on a Hessenberg matrix, deflating from the bottom. Each eigenvalue stays
 * at its deflation position; a complex pair is stored with +Im first. */
static int hqr(double *a, int n, double *wr, double *wi)
{
    double anorm = 0, t = 0, p = 0, q = 0, r = 0, s, w, x, y, z;
    for (int i = 0; i < n; i++)
        for (int j = i > 0 ? i - 1 : 0; j < n; j++) anorm += fabs(A_(i, j));
    int nn = n - 1;
    while (nn >= 0) {
        int its = 0, l;
        do {
            for (l = nn; l >= 1; l--) {
                s = fabs(A_(l - 1, l - 1)) + fabs(A_(l, l));
                if (s == 0) s = anorm;
                if (fabs(A_(l, l - 1)) + s == s) { A_(l, l - 1) = 0; break; }
            }
            x = A_(nn, nn);
            if (l == nn) {
                wr[nn] = x + t; wi[nn] = 0; nn--;
            } else {
                y = A_(nn - 1, nn - 1);
                w = A_(nn, nn - 1) * A_(nn - 1, nn);
                if (l == nn - 1) {
                    p = 0.5 * (y - x);
                    q = p * p + w;
                    z = sqrt(fabs(q));
                    x += t;
                    if (q >= 0) {
                        z = p + (p >= 0 ? fabs(z) : -fabs(z));
                        wr[nn - 1] = wr[nn] = x + z;
                        if (z != 0) wr[nn] = x - w / z;
                        wi[nn - 1] = wi[nn] = 0;
                    } else {
                        wr[nn - 1] = wr[nn] = x + p;
                        wi[nn - 1] = z; wi[nn] = -z;
                    }
                    nn -= 2;
                } else {
                    if (its == 60) return -10;
                    if (its == 10 || its == 20) {
                        t += x;
                        for (int i = 0; i <= nn; i++) A_(i, i) -= x;
                        s = fabs(A_(nn, nn - 1)) + fabs(A_(nn - 1, nn - 2));
                        y = x = 0.75 * s;
                        w = -0.4375 * s * s;
                    }
                    ++its;
                    int m;
                    for (m = nn - 2; m >= l; m--) {
                        z = A_(m, m);
                        r = x - z;
                        s = y - z;
                        p = (r * s - w) / A_(m + 1, m) + A_(m, m + 1);
                        q = A_(m + 1, m + 1) - z - r - s;
                        r = A_(m + 2, m + 1);
                        s = fabs(p) + fabs(q) + fabs(r);
                        p /= s; q /= s; r /= s;
                        if (m == l) break;
                        double u = fabs(A_(m, m - 1)) * (fabs(q) + fabs(r));
                        double v = fabs(p) * (fabs(A_(m - 1, m - 1)) + fabs(z) + fabs(A_(m + 1, m + 1)));
                        if (u + v == v) break;
                    }
                    for (int i = m + 2; i <= nn; i++) {
                        A_(i, i - 2) = 0;
                        if (i != m + 2) A_(i, i - 3) = 0;
                    }
                    for (int k = m; k <= nn - 1; k++) {
                        if (k != m) {
                            p = A_(k, k - 1);
                            q = A_(k + 1, k - 1);
                            r = 0;
                            if (k != nn - 1) r = A_(k + 2, k - 1);
                            if ((x = fabs(p) + fabs(q) + fabs(r)) != 0) { p /= x; q /= x; r /= x; }
                        }
                        s = sqrt(p * p + q * q + r * r);
                        if (p < 0) s = -s;
                        if (s != 0) {
                            if (k == m) {
                                if (l != m) A_(k, k - 1) = -A_(k, k - 1);
                            } else
                                A_(k, k - 1) = -s * x;
                            p += s;
                            x = p / s; y = q / s; z = r / s; q /= p; r /= p;
                            for (int j = k; j <= nn; j++) {
                                p = A_(k, j) + q * A_(k + 1, j);
                                if (k != nn - 1) { p += r * A_(k + 2, j); A_(k + 2, j) -= p * z; }
                                A_(k + 1, j) -= p * y;
                                A_(k, j) -= p * x;
                            }
                            int mmin = nn < k + 3 ? nn : k + 3;
                            for (int i = l; i <= mmin; i++) {
                                p = x * A_(i, k) + y * A_(i, k + 1);
                                if (k != nn - 1) { p += z * A_(i, k + 2); A_(i, k + 2) -= p * r; }
                                A_(i, k + 1) -= p * q;
                                A_(i, k) -= p;
                            }
                        }
                    }
                }
            }
        } while (nn >= 0 && l < nn - 1);
    }
    return NO_ERR;
}

API int ippmEigenValues_m_64f(const double *s, int s1, int s2, double *re, double *im, int n, double *buf)
{
    if (!s || !re || !im || !buf) return NULL_ERR;
    if (n < 1) return SIZE_ERR;
    double *a = malloc(sizeof(double) * n * n);
    for (int r = 0; r < n; r++) for (int c = 0; c < n; c++) a[r * n + c] = AT(double, s, s1, s2, r, c);
    hessenberg(a, n);
    int st = hqr(a, n, re, im);
    free(a);
    return st;
}
