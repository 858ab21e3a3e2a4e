/* Stand-in for the EyeOne and EyeOne Pro toolkit (EyeOne64), with the entry points that EyeOne
 * and EyeOnePro call. The meter is connected when WELNONIX_EYEONE_SERIAL is set; its reading
 * comes from WELNONIX_EYEONE_XYY (see standin.h). Codes follow the toolkit: 0 is eNoError. */
#include <string.h>
#include <stdint.h>
#include "standin.h"

enum { eNoError = 0, eDeviceNotConnected = 2, eWrongMeasureMode = 6, eInvalidArgument = 9 };

#define MAX_OPTIONS 32
static char keys[MAX_OPTIONS][64];
static char values[MAX_OPTIONS][64];
static int optionCount;
static double lastX, lastY, lastYy;

static const char *find_option(const char *key)
{
    for (int i = 0; i < optionCount; i++)
        if (strcmp(keys[i], key) == 0)
            return values[i];
    return "";
}

int I1_IsConnected(void) { return standin_serial("EYEONE") ? eNoError : eDeviceNotConnected; }

int I1_SetOption(const char *key, const char *value)
{
    int i = 0;
    while (i < optionCount && strcmp(keys[i], key) != 0)
        i++;
    if (i == MAX_OPTIONS)
        return eInvalidArgument;
    if (i == optionCount)
        optionCount++;
    snprintf(keys[i], sizeof keys[i], "%s", key);
    snprintf(values[i], sizeof values[i], "%s", value);
    return eNoError;
}

const char *I1_GetOption(const char *key)
{
    if (strcmp(key, "SerialNumber") == 0)
        return standin_serial("EYEONE") ? standin_serial("EYEONE") : "";
    if (strcmp(key, "Version") == 0)
        return "EyeOne stand-in";
    return find_option(key);
}

int I1_Calibrate(void) { return I1_IsConnected(); }

int I1_TriggerMeasurement(void)
{
    if (I1_IsConnected() != eNoError)
        return eDeviceNotConnected;
    return standin_reading("EYEONE", &lastX, &lastY, &lastYy) ? eNoError : eDeviceNotConnected;
}

/* Hands back the last reading in the colour space set with ColorSpaceDescription.Type. */
int I1_GetTriStimulus(float *data, uint64_t index)
{
    if (strcmp(find_option("ColorSpaceDescription.Type"), "CIExyY") != 0)
        return eWrongMeasureMode;
    data[0] = (float)lastX;
    data[1] = (float)lastY;
    data[2] = (float)lastYy;
    return eNoError;
}
