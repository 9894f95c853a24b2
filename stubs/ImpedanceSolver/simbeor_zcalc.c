/* Stand-in for the native Simbeor Z-calculator library (simbeor_zcalc): the entry points
   034_MelnotroImpedanceCalculator/src/Simbeor/SimbeorZCalc.cs calls, solved with closed-form
   formulas (Hammerstad-Jensen microstrip, Wheeler stripline, IPC-style coupling) for lossless
   lines. Roughness, loss tangent, frequency and resistivity only affect losses and are not used. */
#include <math.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef enum { R_OK = 0, R_NoStackup = 1, R_InvalidHandle = 2, R_Failed = 3 } eSimbeorResult;
typedef struct { double height, Er, tanD, frequency; } simbeorLayer;
typedef struct { double SR, RF; int roughnessModel; } simbeorRoughness;
typedef struct { double thicknessBetweenStrips, thicknessOnStrip, Er, tanD, frequency; } simbeorCoating;
typedef struct { double width, etchFactor, clearance; const uint16_t *pszLayerName; } simbeorSingleTLine;
typedef struct { double Zo, Tp, L, C; } simbeorSingleTLineZResult;
typedef struct { double width, etchFactor, spacing, clearance; const uint16_t *pszLayerName; } simbeorDiffTLine;
typedef struct { double Zdiff, Zcommon, Tp, Ldiff, Cdiff; } simbeorDiffTLineZResult;

enum { NONE, MICROSTRIP, STRIPLINE };
typedef struct {
    int used, kind, coated;
    double t;                       /* trace thickness, m */
    simbeorLayer d1, d2;            /* microstrip: d1 below; stripline: d1 below, d2 above (incl. t) */
    simbeorCoating coat;
    const char *error;
} Calc;

#define MAXCALC 64
#define C0 299792458.0
#define ETA0 376.730313668
static Calc calcs[MAXCALC];

static Calc *get(int h) { return h > 0 && h <= MAXCALC && calcs[h - 1].used ? &calcs[h - 1] : NULL; }
static eSimbeorResult fail(Calc *c, const char *msg) { c->error = msg; return R_Failed; }

int simbeor_createCalculator(void)
{
    for (int i = 0; i < MAXCALC; i++)
        if (!calcs[i].used) { memset(&calcs[i], 0, sizeof(Calc)); calcs[i].used = 1; return i + 1; }
    return 0;
}

void simbeor_destroyCalculator(int h) { Calc *c = get(h); if (c) c->used = 0; }

/* Length in UTF-16 chars including the NUL; copies the message when the buffer (nSize bytes) holds it. */
int simbeor_getErrorMessage(int h, void *pBuffer, int nSize)
{
    Calc *c = get(h);
    const char *m = c ? c->error : "Invalid calculator handle";
    if (!m) return 0;
    int n = (int)strlen(m) + 1;
    if (pBuffer && nSize >= n * 2)
        for (int i = 0; i < n; i++) ((uint16_t *)pBuffer)[i] = (uint16_t)m[i];
    return n;
}

static int validLayer(const simbeorLayer *l) { return l && l->height > 0 && l->Er >= 1; }

eSimbeorResult simbeor_setMicrostripStackup(int h, double t, const simbeorLayer *d, const simbeorRoughness *r, double rr)
{
    Calc *c = get(h);
    if (!c) return R_InvalidHandle;
    if (!validLayer(d) || t < 0) return fail(c, "Invalid microstrip stackup");
    c->kind = MICROSTRIP; c->coated = 0; c->t = t; c->d1 = *d; c->error = NULL;
    return R_OK;
}

eSimbeorResult simbeor_setCoatedMicrostripStackup(int h, double t, const simbeorLayer *d, const simbeorCoating *k, const simbeorRoughness *r, double rr)
{
    eSimbeorResult res = simbeor_setMicrostripStackup(h, t, d, r, rr);
    if (res != R_OK) return res;
    Calc *c = get(h);
    if (!k || k->Er < 1 || k->thicknessOnStrip < 0) { c->kind = NONE; return fail(c, "Invalid coating"); }
    c->coated = 1; c->coat = *k;
    return R_OK;
}

eSimbeorResult simbeor_setStriplineStackup(int h, double t, const simbeorLayer *d1, const simbeorLayer *d2, const simbeorRoughness *r, double rr)
{
    Calc *c = get(h);
    if (!c) return R_InvalidHandle;
    if (!validLayer(d1) || !validLayer(d2) || t < 0 || d2->height <= t) return fail(c, "Invalid stripline stackup");
    c->kind = STRIPLINE; c->t = t; c->d1 = *d1; c->d2 = *d2; c->error = NULL;
    return R_OK;
}

/* Hammerstad-Jensen: impedance of an air microstrip and effective permittivity, u = w/h. */
static double z01(double u)
{
    double f = 6 + (2 * M_PI - 6) * exp(-pow(30.666 / u, 0.7528));
    return ETA0 / (2 * M_PI) * log(f / u + sqrt(1 + 4 / (u * u)));
}

static double eeff(double u, double er)
{
    double a = 1 + log((pow(u, 4) + pow(u / 52, 2)) / (pow(u, 4) + 0.432)) / 49 + log(1 + pow(u / 18.1, 3)) / 18.7;
    double b = 0.564 * pow((er - 0.9) / (er + 3), 0.053);
    return (er + 1) / 2 + (er - 1) / 2 * pow(1 + 10 / u, -a * b);
}

/* Microstrip with thickness correction; a coating fills part of the field above the substrate. */
static void microstrip(const Calc *c, double w, double *z, double *ee)
{
    double hh = c->d1.height, er = c->d1.Er, u = w / hh, t = c->t / hh;
    double du1 = 0;
    if (t > 0) {
        double ch = 1 / tanh(sqrt(6.517 * u));
        du1 = t / M_PI * log(1 + 4 * M_E / (t * ch * ch));
    }
    double dur = 0.5 * (1 + 1 / cosh(sqrt(er - 1))) * du1;
    double u1 = u + du1, ur = u + dur;
    double e = eeff(ur, er) * pow(z01(u1) / z01(ur), 2);
    *z = z01(ur) / sqrt(eeff(ur, er));
    if (c->coated) {
        /* filling factor q in the substrate; the rest of the field sees the coating by 1 - exp(-1.55 c/h) */
        double q = er > 1 ? (e - 1) / (er - 1) : 1;
        double e2 = e + (1 - q) * (c->coat.Er - 1) * (1 - exp(-1.55 * c->coat.thicknessOnStrip / hh));
        *z *= sqrt(e / e2);
        e = e2;
    }
    *ee = e;
}

/* Wheeler: centred stripline between planes b apart, trace w x t, relative permittivity 1. */
static double striplineAir(double w, double t, double b)
{
    double wp = w;
    if (t > 0) {
        double x = t / b, n = 6 / (3 + 2 * x / (1 - x));
        wp += (b - t) * x / (M_PI * (1 - x)) * (1 - 0.5 * log(pow(x / (2 - x), 2) + pow(0.0796 * x / (w / b + 1.1 * x), n)));
    }
    double m = (b - t) / wp, k = 8 / M_PI * m;
    return ETA0 / (4 * M_PI) * log(1 + 4 / M_PI * m * (k + sqrt(k * k + 6.27)));
}

/* Offset stripline: two half-lines (trace to each plane) in parallel, each with its dielectric. */
static void stripline(const Calc *c, double w, double *z, double *ee)
{
    double t = c->t, h1 = c->d1.height, h2 = c->d2.height - t;
    double za = 2 * striplineAir(w, t, 2 * h1 + t), zb = 2 * striplineAir(w, t, 2 * h2 + t); /* half-lines, air */
    double l = 1 / (C0 / za + C0 / zb);
    double cap = (c->d1.Er / za + c->d2.Er / zb) / C0;
    *z = sqrt(l / cap);
    *ee = l * cap * C0 * C0;
}

static int single(const Calc *c, double w, double *z, double *ee)
{
    if (!(w > 0)) return 0;
    if (c->kind == MICROSTRIP) microstrip(c, w, z, ee);
    else if (c->kind == STRIPLINE) stripline(c, w, z, ee);
    else return 0;
    return isfinite(*z) && *z > 0;
}

/* Odd-mode coupling of an edge-coupled pair at spacing s (IPC-2141 style). */
static double coupling(const Calc *c, double s)
{
    if (c->kind == MICROSTRIP) return 0.48 * exp(-0.96 * s / c->d1.height);
    return 0.347 * exp(-2.9 * s / (c->d1.height + c->d2.height));
}

static int diff(const Calc *c, double w, double s, simbeorDiffTLineZResult *r)
{
    double z, ee;
    if (!(s > 0) || !single(c, w, &z, &ee)) return 0;
    double zodd = z * (1 - coupling(c, s)), zeven = z * z / zodd;
    r->Zdiff = 2 * zodd; r->Zcommon = zeven / 2;
    r->Tp = sqrt(ee) / C0;
    r->Ldiff = r->Zdiff * r->Tp; r->Cdiff = r->Tp / r->Zdiff;
    return 1;
}

eSimbeorResult simbeor_CalcSingleTLine_Z(int h, const simbeorSingleTLine *p, simbeorSingleTLineZResult *r)
{
    Calc *c = get(h); double z, ee;
    if (!c) return R_InvalidHandle;
    if (c->kind == NONE) return R_NoStackup;
    if (!single(c, p->width, &z, &ee)) return fail(c, "Invalid trace width");
    r->Zo = z; r->Tp = sqrt(ee) / C0; r->L = z * r->Tp; r->C = r->Tp / z;
    return R_OK;
}

/* Bisection on log(x) for f(x) = target; f is monotone over [lo, hi]. */
typedef double (*fn)(const Calc *, double, double);
static int solve(const Calc *c, fn f, double other, double target, double lo, double hi, double *x)
{
    double flo = f(c, lo, other) - target, fhi = f(c, hi, other) - target;
    if (!isfinite(flo) || !isfinite(fhi) || flo * fhi > 0) return 0;
    for (int i = 0; i < 200 && hi / lo > 1 + 1e-12; i++) {
        double mid = sqrt(lo * hi), fm = f(c, mid, other) - target;
        if (fm * flo > 0) { lo = mid; flo = fm; } else hi = mid;
    }
    *x = sqrt(lo * hi);
    return 1;
}

static double zOfWidth(const Calc *c, double w, double unused) { double z, ee; return single(c, w, &z, &ee) ? z : NAN; }
static double zdiffOfWidth(const Calc *c, double w, double s) { simbeorDiffTLineZResult r; return diff(c, w, s, &r) ? r.Zdiff : NAN; }
static double zdiffOfSpacing(const Calc *c, double s, double w) { simbeorDiffTLineZResult r; return diff(c, w, s, &r) ? r.Zdiff : NAN; }

eSimbeorResult simbeor_CalcSingleTLine_Width(int h, double Zo, simbeorSingleTLine *p)
{
    Calc *c = get(h);
    if (!c) return R_InvalidHandle;
    if (c->kind == NONE) return R_NoStackup;
    if (!solve(c, zOfWidth, 0, Zo, 1e-7, 1e-1, &p->width)) return fail(c, "No trace width gives the impedance");
    return R_OK;
}

eSimbeorResult simbeor_CalcDiffTLine_Z(int h, const simbeorDiffTLine *p, simbeorDiffTLineZResult *r)
{
    Calc *c = get(h);
    if (!c) return R_InvalidHandle;
    if (c->kind == NONE) return R_NoStackup;
    if (!diff(c, p->width, p->spacing, r)) return fail(c, "Invalid trace width or spacing");
    return R_OK;
}

eSimbeorResult simbeor_CalcDiffTLine_Width(int h, double Zdiff, simbeorDiffTLine *p)
{
    Calc *c = get(h);
    if (!c) return R_InvalidHandle;
    if (c->kind == NONE) return R_NoStackup;
    if (!solve(c, zdiffOfWidth, p->spacing, Zdiff, 1e-7, 1e-1, &p->width)) return fail(c, "No trace width gives the impedance");
    return R_OK;
}

eSimbeorResult simbeor_CalcDiffTLine_Spacing(int h, double Zdiff, simbeorDiffTLine *p)
{
    Calc *c = get(h);
    if (!c) return R_InvalidHandle;
    if (c->kind == NONE) return R_NoStackup;
    if (!solve(c, zdiffOfSpacing, p->width, Zdiff, 1e-7, 1e-1, &p->spacing)) return fail(c, "No spacing gives the impedance");
    return R_OK;
}
