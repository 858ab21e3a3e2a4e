/* Stand-in for the Chroma5 colorimeter's SDK (SipCal64), with the entry points that
 * Chroma5Integration64bit calls. The meter is connected when WELNONIX_CHROMA5_SERIAL is set; its
 * reading comes from WELNONIX_CHROMA5_XYY (see standin.h). Codes follow the SDK: 0 is success. */
#include "standin.h"
#include <string.h>

#define ERR_NO_COMM (-112)
#define ERR_CALIBRATOR_NOT_OPEN (-509)
#define UNITS_FOOT_LAMBERTS 0

typedef struct { double Y, x, y, z; } chroma_Yxy;

static int connected;
static double lcdTargetTime = 1.0;
static double integrationTime = 1.0;

static int open_chroma(void)
{
    connected = standin_serial("CHROMA5") != NULL;
    return connected ? 0 : ERR_NO_COMM;
}

int sipOpenUSBChroma(const char *version, const char *pwd) { return open_chroma(); }
int sipOpenUSBChromaPW(const char *version, const char *pwd) { return open_chroma(); }

int sipCloseCalibrator(void)
{
    int wasOpen = connected;
    connected = 0;
    return wasOpen ? 0 : ERR_CALIBRATOR_NOT_OPEN;
}

int sipGetCalibratorSerialNumber(void)
{
    return connected ? atoi(standin_serial("CHROMA5")) : ERR_CALIBRATOR_NOT_OPEN;
}

int sipGetLCDTargetTime(double *seconds) { *seconds = lcdTargetTime; return connected ? 0 : ERR_CALIBRATOR_NOT_OPEN; }
int sipSetLCDTargetTime(double seconds) { lcdTargetTime = seconds; return connected ? 0 : ERR_CALIBRATOR_NOT_OPEN; }
int sipGetIntegrationTime(double *seconds) { *seconds = integrationTime; return connected ? 0 : ERR_CALIBRATOR_NOT_OPEN; }
int sipSetIntegrationTime(double seconds) { integrationTime = seconds; return connected ? 0 : ERR_CALIBRATOR_NOT_OPEN; }

/* Integrates over the given number of fields of a monitor at the frequency passed in. */
int sipMeasMonFreqAndSetIntTime(unsigned short fields, double *frequency)
{
    if (!connected || *frequency <= 0)
        return ERR_CALIBRATOR_NOT_OPEN;
    integrationTime = fields / *frequency;
    return 0;
}

int sipMeasureMonitorFrequency(double *frequency) { return connected ? 0 : ERR_CALIBRATOR_NOT_OPEN; }

int sipG5Measure(unsigned short units, unsigned short measType, chroma_Yxy *data)
{
    double x, y, Y;
    if (!connected || !standin_reading("CHROMA5", &x, &y, &Y))
        return ERR_CALIBRATOR_NOT_OPEN;
    data->Y = units == UNITS_FOOT_LAMBERTS ? Y / 3.4262591 : Y;
    data->x = x;
    data->y = y;
    data->z = 1 - x - y;
    return 0;
}

/* The caller passes an empty string, so nothing is written into it. */
int sipGetToolkitRev(char *revision) { strcpy(revision, "SipCal64 stand-in"); return 0; }
