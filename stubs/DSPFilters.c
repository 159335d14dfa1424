/*
 * Stand-in for the native DSPFilters.dll, which can't be had. It designs IIR filters by handing
 * on to liquid-dsp and gives them as second-order sections, six coefficients a section in the
 * order b0 b1 b2 a0 a1 a2, or as the gain in dB at given frequencies.
 * filterType is the program's FilterPassType: LowPass 0, HighPass 1, BandPass 2, BandStop 3
 * (the same order as liquid-dsp's band types). Band filters take their centre frequency and
 * bandwidth; the others their cutoff; all in Hz at sampleRate.
 */
#include <complex.h>
#include <math.h>
#include <stdlib.h>
#include <liquid/liquid.h>

/* Designs the filter into coefficients[numberOfCascades * 6]; returns 0 on success. */
static int design(liquid_iirdes_filtertype type, int filterType, int order, double sampleRate,
                  double cutoffFrequency, double centreFrequency, double bandWidth,
                  double rippleDb, double stopBandDb, double *coefficients, int numberOfCascades)
{
    float fc = (float)(cutoffFrequency / sampleRate);
    float f0 = 0.0f;
    if (filterType == LIQUID_IIRDES_BANDPASS || filterType == LIQUID_IIRDES_BANDSTOP) {
        /* Band edges f1, f2; liquid-dsp takes the upper edge and the centre that the bilinear
         * band transformation maps to the middle of the band. */
        double f1 = (centreFrequency - bandWidth / 2.0) / sampleRate;
        double f2 = (centreFrequency + bandWidth / 2.0) / sampleRate;
        fc = (float)f2;
        f0 = (float)(acos(cos(M_PI * (f1 + f2)) / cos(M_PI * (f2 - f1))) / (2.0 * M_PI));
    }
    float *b = calloc(3 * numberOfCascades, sizeof(float));
    float *a = calloc(3 * numberOfCascades, sizeof(float));
    int status = liquid_iirdes(type, (liquid_iirdes_bandtype)filterType, LIQUID_IIRDES_SOS, (unsigned int)order,
                               fc, f0, (float)rippleDb, (float)stopBandDb, b, a);
    for (int i = 0; i < numberOfCascades; i++)
        for (int j = 0; j < 3; j++) {
            coefficients[6 * i + j] = status == 0 ? b[3 * i + j] : (i == 0 && j == 0);
            coefficients[6 * i + 3 + j] = status == 0 ? a[3 * i + j] : (j == 0);
        }
    free(b);
    free(a);
    return status;
}

static int cascades(int filterType, int order)
{
    return filterType >= LIQUID_IIRDES_BANDPASS ? order : (order + 1) / 2;
}

/* Writes the gain in dB at each frequency of xLogValues (Hz) to frequencyResponse. */
static void response(liquid_iirdes_filtertype type, int filterType, int order, double sampleRate,
                     double cutoffFrequency, double centreFrequency, double bandWidth,
                     double rippleDb, double stopBandDb, int numPixelsWidth,
                     double *frequencyResponse, const double *xLogValues)
{
    int n = cascades(filterType, order);
    double *c = calloc(6 * n, sizeof(double));
    design(type, filterType, order, sampleRate, cutoffFrequency, centreFrequency, bandWidth, rippleDb, stopBandDb, c, n);
    for (int k = 0; k < numPixelsWidth; k++) {
        double complex z1 = cexp(-I * 2.0 * M_PI * xLogValues[k] / sampleRate);
        double complex h = 1.0;
        for (int i = 0; i < n; i++) {
            const double *s = c + 6 * i;
            h *= (s[0] + s[1] * z1 + s[2] * z1 * z1) / (s[3] + s[4] * z1 + s[5] * z1 * z1);
        }
        frequencyResponse[k] = 20.0 * log10(cabs(h) + 1e-300);
    }
    free(c);
}

static double ellipticStopBand(double rippleDb, double rollOff)
{
    return rollOff > rippleDb ? rollOff : rippleDb + 40.0;
}

void ButterWorth(int filterType, int order, double sampleRate, double cutoffFrequency, double centreFrequency,
                 double bandWidth, double *coefficients, int numberOfCascades, int numberOfCoeffs)
{
    design(LIQUID_IIRDES_BUTTER, filterType, order, sampleRate, cutoffFrequency, centreFrequency, bandWidth, 1.0, 40.0, coefficients, numberOfCascades);
}

void ButterWorthFrequencyResponse(int filterType, int order, double sampleRate, double cutoffFrequency, double centreFrequency,
                                  double bandWidth, int numPixelsWidth, double *frequencyResponse, double *xLogValues)
{
    response(LIQUID_IIRDES_BUTTER, filterType, order, sampleRate, cutoffFrequency, centreFrequency, bandWidth, 1.0, 40.0, numPixelsWidth, frequencyResponse, xLogValues);
}

void ChebyshevI(int filterType, int order, double sampleRate, double cutoffFrequency, double centreFrequency,
                double bandWidth, double rippleDb, double *coefficients, int numberOfCascades, int numberOfCoeffs)
{
    design(LIQUID_IIRDES_CHEBY1, filterType, order, sampleRate, cutoffFrequency, centreFrequency, bandWidth, rippleDb, 40.0, coefficients, numberOfCascades);
}

void ChebyshevIFrequencyResponse(int filterType, int order, double sampleRate, double cutoffFrequency, double centreFrequency,
                                 double bandWidth, double rippleDb, int numPixelsWidth, double *frequencyResponse, double *xLogValues)
{
    response(LIQUID_IIRDES_CHEBY1, filterType, order, sampleRate, cutoffFrequency, centreFrequency, bandWidth, rippleDb, 40.0, numPixelsWidth, frequencyResponse, xLogValues);
}

void ChebyshevII(int filterType, int order, double sampleRate, double cutoffFrequency, double centreFrequency,
                 double bandWidth, double stopBandAttenuationDb, double *coefficients, int numberOfCascades, int numberOfCoeffs)
{
    design(LIQUID_IIRDES_CHEBY2, filterType, order, sampleRate, cutoffFrequency, centreFrequency, bandWidth, 1.0, stopBandAttenuationDb, coefficients, numberOfCascades);
}

void ChebyshevIIFrequencyResponse(int filterType, int order, double sampleRate, double cutoffFrequency, double centreFrequency,
                                  double bandWidth, double stopBandAttenuationDb, int numPixelsWidth, double *frequencyResponse, double *xLogValues)
{
    response(LIQUID_IIRDES_CHEBY2, filterType, order, sampleRate, cutoffFrequency, centreFrequency, bandWidth, 1.0, stopBandAttenuationDb, numPixelsWidth, frequencyResponse, xLogValues);
}

void Elliptic(int filterType, int order, double sampleRate, double cutoffFrequency, double centreFrequency,
              double bandWidth, double rippleDb, double rollOff, double *coefficients, int numberOfCascades, int numberOfCoeffs)
{
    design(LIQUID_IIRDES_ELLIP, filterType, order, sampleRate, cutoffFrequency, centreFrequency, bandWidth, rippleDb, ellipticStopBand(rippleDb, rollOff), coefficients, numberOfCascades);
}

void EllipticFrequencyResponse(int filterType, int order, double sampleRate, double cutoffFrequency, double centreFrequency,
                               double bandWidth, double rippleDb, double rollOff, int numPixelsWidth, double *frequencyResponse, double *xLogValues)
{
    response(LIQUID_IIRDES_ELLIP, filterType, order, sampleRate, cutoffFrequency, centreFrequency, bandWidth, rippleDb, ellipticStopBand(rippleDb, rollOff), numPixelsWidth, frequencyResponse, xLogValues);
}

void Bessel(int filterType, int order, double sampleRate, double cutoffFrequency, double centreFrequency,
            double bandWidth, double *coefficients, int numberOfCascades, int numberOfCoeffs)
{
    design(LIQUID_IIRDES_BESSEL, filterType, order, sampleRate, cutoffFrequency, centreFrequency, bandWidth, 1.0, 40.0, coefficients, numberOfCascades);
}

void BesselFrequencyResponse(int filterType, int order, double sampleRate, double cutoffFrequency, double centreFrequency,
                             double bandWidth, int numPixelsWidth, double *frequencyResponse, double *xLogValues)
{
    response(LIQUID_IIRDES_BESSEL, filterType, order, sampleRate, cutoffFrequency, centreFrequency, bandWidth, 1.0, 40.0, numPixelsWidth, frequencyResponse, xLogValues);
}
