/* Stand-in for the native GameDVR library and the console's clip recorder, which can't be had
 * here. No video is captured: clips are kept in memory for the process, and every request
 * completes at once through the registered callback with a code numbered as GameDVRResult. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

enum { SUCCESS, FAILED_NOUSER, FAILED_OUTOFBOUNDS, FAILED_NOTREADY, USER_COUNT = 8 };

typedef void (*Callback)(int userId, unsigned int returnCode);
struct Clip { char *name, *momentId; double length; struct Clip *next; };
struct User { int recording; time_t start; struct Clip *clips; };

static struct User gUsers[USER_COUNT];
static Callback gCallback;
static int gInitialized;
static char gRecorder;
static void *gSelf;

/* Calls the registered callback; returns NULL so that a lookup can end a request with it. */
static struct User *Complete(int userId, unsigned int code)
{
    if (gCallback)
        gCallback(userId, code);
    return NULL;
}

/* The user a request is for, or NULL once the request has completed with its error. */
static struct User *Find(void *self, int userId)
{
    if (!self || self != gSelf)
        return Complete(userId, FAILED_NOTREADY);
    if (userId < 0 || userId >= USER_COUNT)
        return Complete(userId, FAILED_NOUSER);
    return &gUsers[userId];
}

/* The user whose open recording is closed now, or NULL once the request has completed with its error. */
static struct User *Close(void *self, int userId)
{
    struct User *user = Find(self, userId);
    if (user && !user->recording)
        return Complete(userId, FAILED_NOTREADY);
    if (user)
        user->recording = 0;
    return user;
}

static void Save(int userId, const char *momentId, const char *clipName, double length)
{
    struct Clip *clip = calloc(1, sizeof *clip), **last = &gUsers[userId].clips;
    clip->name = strdup(clipName ? clipName : "");
    clip->momentId = strdup(momentId ? momentId : "");
    clip->length = length;
    while (*last)
        last = &(*last)->next;
    *last = clip;
    Complete(userId, SUCCESS);
}

int InitializePlugin(void) { gInitialized = 1; return 0; }
int AmFullyInitialized(void) { return gInitialized; }
void *GameDVR_Init(void) { return gSelf = &gRecorder; }
void RegisterOnDRVCompletedCallback(Callback callback) { gCallback = callback; }
void RemoveOnDRVCompletedCallback(Callback callback) { if (gCallback == callback) gCallback = NULL; }

void GameDVR_StartRecord(void *self, int userId)
{
    struct User *user = Find(self, userId);
    if (!user)
        return;
    user->recording = 1;
    user->start = time(NULL);
    Complete(userId, SUCCESS);
}

void GameDVR_StopRecord(void *self, int userId, const char *momentId, const char *clipName)
{
    struct User *user = Close(self, userId);
    if (user)
        Save(userId, momentId, clipName, difftime(time(NULL), user->start));
}

void GameDVR_CancelRecord(void *self, int userId)
{
    if (Close(self, userId))
        Complete(userId, SUCCESS);
}

/* Both duration requests save the clip at once: the stand-in has no video to wait for. */
void GameDVR_RecordPastDuration(void *self, int userId, float duration, const char *momentId, const char *clipName)
{
    if (!Find(self, userId))
        return;
    if (duration <= 0)
        Complete(userId, FAILED_OUTOFBOUNDS);
    else
        Save(userId, momentId, clipName, duration);
}

void GameDVR_RecordForDuration(void *self, int userId, float duration, const char *momentId, const char *clipName)
{
    GameDVR_RecordPastDuration(self, userId, duration, momentId, clipName);
}

void GameDVR_GetClips(void *self, int userId)
{
    if (!Find(self, userId))
        return;
    for (struct Clip *clip = gUsers[userId].clips; clip; clip = clip->next)
        printf("user %d clip \"%s\" moment \"%s\" %.1f s\n", userId, clip->name, clip->momentId, clip->length);
    fflush(stdout);
    Complete(userId, SUCCESS);
}

/* The message arrives as UTF-16; this stand-in writes its ASCII, and '?' for any other unit. */
void LogCallbackException(const uint16_t *message)
{
    for (; message && *message; message++)
        fputc(*message < 0x80 ? *message : '?', stderr);
    fputc('\n', stderr);
}
