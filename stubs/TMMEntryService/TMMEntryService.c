/* TMMEntryService: a stand-in for the Windows licence/activation and service-address library
 * TMMEntryService.cdll, written from its callers (034_SelvivikTellMeMoreEntry/src: ServiceNativeMethods.cs,
 * ServiceMethods.cs; 023 BoProduct.cs, BoProductActivation.cs; 006 BpTracking.cs). It is not the maker's
 * library and talks to no server.
 * Licence and activation: the stand-in ALWAYS REFUSES. No licence number or activation key is valid, no
 * licence is pre-activated or activated on the server, activation fails with the "refused" code (4), no
 * level is activable, no key is made and an activation key yields no level and no discipline.
 * EncodeTracking (the certificate's security code) is the product's own hidden encoding: it is not
 * reproduced, the call fails and writes nothing.
 * Service addresses: built only from the base given by SetServicesUrl (so a setting points them at this
 * machine), as <base><Service>.aspx?discipline=D&language=L&contentVersion=V (tests also get the address
 * of their mark page, <base><Service>Mark.aspx?...). Without a base (never set, or freed) they fail with
 * error code 1 (cannot connect). Strings are ANSI (UTF-8 under Mono); buffers are the callers' StringBuilders
 * (512 characters for addresses, 256 for keys). */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define URL_CAPACITY 512
#define ERR_CANNOT_CONNECT 1u
#define ERR_NOT_FOUND 3u
#define ERR_REFUSED 4u

static char *services_url;
static int content_version;

static void clear(char *buf)
{
    if (buf)
        buf[0] = '\0';
}

void SetServicesUrl(const char *serverUrl)
{
    free(services_url);
    services_url = serverUrl ? strdup(serverUrl) : NULL;
}

void FreeServicesUrl(void)
{
    free(services_url);
    services_url = NULL;
}

void SetContentVersion(int contentVersion)
{
    content_version = contentVersion;
}

/* Writes <base>[/]<service>.aspx?... into buf; fails with errCode when there is no base or it does not fit. */
static int make_url(const char *service, uint8_t idDiscipline, uint8_t idLanguage, char *buf, uint32_t *errCode)
{
    clear(buf);
    if (!services_url || !*services_url) {
        *errCode = ERR_CANNOT_CONNECT;
        return 0;
    }
    const char *sep = services_url[strlen(services_url) - 1] == '/' ? "" : "/";
    int n = snprintf(buf, URL_CAPACITY, "%s%s%s.aspx?discipline=%u&language=%u&contentVersion=%d",
                     services_url, sep, service, idDiscipline, idLanguage, content_version);
    if (n < 0 || n >= URL_CAPACITY) {
        clear(buf);
        *errCode = ERR_NOT_FOUND;
        return 0;
    }
    return 1;
}

static int make_test_urls(const char *test, uint8_t d, uint8_t l, char *urlTest, char *urlMark, uint32_t *errCode)
{
    char mark[64];
    snprintf(mark, sizeof mark, "%sMark", test);
    if (make_url(test, d, l, urlTest, errCode) && make_url(mark, d, l, urlMark, errCode))
        return 1;
    clear(urlTest);
    clear(urlMark);
    return 0;
}

uint8_t GetUrlTestPositionning(uint8_t d, uint8_t l, char *urlTest, char *urlMark, uint32_t *errCode)
{
    return make_test_urls("TestPositionning", d, l, urlTest, urlMark, errCode);
}

uint8_t GetUrlTestProgression(uint8_t d, uint8_t l, char *urlTest, char *urlMark, uint32_t *errCode)
{
    return make_test_urls("TestProgression", d, l, urlTest, urlMark, errCode);
}

uint8_t GetUrlTestCertification(uint8_t d, uint8_t l, char *urlTest, char *urlMark, uint32_t *errCode)
{
    return make_test_urls("TestCertification", d, l, urlTest, urlMark, errCode);
}

uint8_t GetUrlWeeklyLesson(uint8_t d, uint8_t l, char *url, uint32_t *errCode)
{
    return make_url("WeeklyLesson", d, l, url, errCode);
}

uint8_t GetUrlLiveSupport(uint8_t d, uint8_t l, char *url, uint32_t *errCode)
{
    return make_url("LiveSupport", d, l, url, errCode);
}

uint8_t GetUrlOnlineRecord(uint8_t d, uint8_t l, char *url, uint32_t *errCode)
{
    return make_url("OnlineRecord", d, l, url, errCode);
}

uint8_t GetUrlOnlineFaq(uint8_t d, uint8_t l, char *url, uint32_t *errCode)
{
    return make_url("OnlineFaq", d, l, url, errCode);
}

uint8_t GetUrlOnlineStore(uint8_t d, uint8_t l, char *url, uint32_t *errCode)
{
    return make_url("OnlineStore", d, l, url, errCode);
}

/* Licence and activation: always refused. */

uint8_t LicenseIsValid(const char *licenseNumber)
{
    (void)licenseNumber;
    return 0;
}

uint8_t LicenseIsPreActivated(const char *licenseNumber, uint8_t *activableModuleCount, char *tabModuleId)
{
    (void)licenseNumber;
    *activableModuleCount = 0;
    clear(tabModuleId);
    return 0;
}

uint8_t ActivateLicense(const char *licenseNumber, const char *modules, const char *disciplines,
                        uint8_t interfaceLanguage, const char *emailAddress, const char *appName,
                        char *activationKey, uint32_t *errCode)
{
    (void)licenseNumber; (void)modules; (void)disciplines; (void)interfaceLanguage; (void)emailAddress; (void)appName;
    clear(activationKey);
    *errCode = ERR_REFUSED;
    return 0;
}

/* "Not activated" (false with code 0), not a connection failure. */
uint8_t IsLicenseActivatedByServer(const char *licenseNumber, char *activationKey, uint32_t *errCode)
{
    (void)licenseNumber;
    clear(activationKey);
    *errCode = 0;
    return 0;
}

uint8_t IsActivationKeyValid(const char *activationKey)
{
    (void)activationKey;
    return 0;
}

uint8_t IsActivationValidForLicense(const char *licenseNumber, const char *activationKey)
{
    (void)licenseNumber; (void)activationKey;
    return 0;
}

int GetNumberOfActivableLevels(const char *licenseNumber, char *activableModules)
{
    (void)licenseNumber;
    clear(activableModules);
    return 0;
}

uint8_t GetActivationKeyForLicense(const char *licenseNumber, const char *disciplines, const char *modules,
                                   char *activationKey)
{
    (void)licenseNumber; (void)disciplines; (void)modules;
    clear(activationKey);
    return 0;
}

void GetLevelsOfActivatedLicense(const char *activationKey, char *activatedLevels, char *activatedDisciplines)
{
    (void)activationKey;
    clear(activatedLevels);
    clear(activatedDisciplines);
}

/* The security code is the product's own hidden encoding: not reproduced. */
uint8_t EncodeTracking(uint8_t disciplineId, uint8_t workHours, const char *licenseCRC, char *generatedCode)
{
    (void)disciplineId; (void)workHours; (void)licenseCRC;
    clear(generatedCode);
    return 0;
}
