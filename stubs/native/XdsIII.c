/* Stand-in for the DTP94 colorimeter's USB toolkit (XdsIII), with the entry points that
 * Dpt94Integration calls. It answers the text commands the driver sends. The meter is connected
 * when WELNONIX_DTP94_SERIAL is set; its reading comes from WELNONIX_DTP94_XYY (see standin.h). */
#include <string.h>
#include <stdint.h>
#include "standin.h"

#define ERR_NOT_CONNECTED 1
#define ERR_UNKNOWN_COMMAND 2

static unsigned int lastError;
static int compensation = -1;

int64_t CreateUSBConnection(unsigned int deviceId, void *serialNumber, unsigned int protocolId)
{
    lastError = standin_serial("DTP94") ? 0 : ERR_NOT_CONNECTED;
    return lastError ? 0 : 1;
}

unsigned char Connect(int64_t handle) { return handle != 0 && standin_serial("DTP94") != NULL; }

unsigned char GetLastXdsError(int64_t handle, unsigned int *id, unsigned int *subClass)
{
    *id = lastError;
    *subClass = 0;
    return 1;
}

int Disconnect(int64_t handle) { return 0; }
int DestroyConnection(int64_t handle) { return 0; }

unsigned char SendAndReceive(int64_t handle, const char *send, unsigned int sendLength, unsigned char deviceId,
    int cmdDataMode, char *receive, unsigned int receiveLength, unsigned int timeout,
    unsigned int *received, unsigned int *status)
{
    char reply[128];
    double x, y, Y;
    *status = 0;
    *received = 0;
    if (handle == 0 || standin_serial("DTP94") == NULL) {
        lastError = ERR_NOT_CONNECTED;
        return 0;
    }
    if (strcmp(send, "0016cf") == 0 || strcmp(send, "0116cf") == 0 || strcmp(send, "0216cf") == 0 || strcmp(send, "0a16cf") == 0) {
        compensation = (int)strtol(send, NULL, 16) >> 16;
        strcpy(reply, "<00>\r");
    } else if (strcmp(send, "CE") == 0 || strcmp(send, "CO") == 0 || strcmp(send, "010acf") == 0) {
        strcpy(reply, "<00>\r");
    } else if (strcmp(send, "0301rm") == 0 && standin_reading("DTP94", &x, &y, &Y)) {
        snprintf(reply, sizeof reply, "Y %.4f x %.4f y %.4f\r", Y, x, y);
    } else if (strcmp(send, "SN") == 0) {
        snprintf(reply, sizeof reply, "%s\r\n", standin_serial("DTP94"));
    } else if (strcmp(send, "SV") == 0) {
        snprintf(reply, sizeof reply, "DTP94 stand-in, compensation %d\r", compensation);
    } else {
        lastError = ERR_UNKNOWN_COMMAND;
        return 0;
    }
    strncpy(receive, reply, receiveLength);
    receive[receiveLength - 1] = '\0';
    *received = (unsigned int)strlen(receive);
    lastError = 0;
    return 1;
}
