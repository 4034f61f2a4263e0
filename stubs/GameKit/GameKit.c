/*
 * Stand-in for the iOS GameKit plug-in of the game (a sign-in service, not rebuilt): it makes an
 * identity verification signature of its own and hands it to the game the way Unity's
 * UnitySendMessage does, and it logs reported achievements. The Unity stand-in registers the
 * message and log callbacks.
 */
#include <stdio.h>
#include <stdlib.h>
#include <time.h>

typedef void (*SendMessageCallback)(const char *objectName, const char *methodName, const char *message);
typedef void (*LogCallback)(const char *message);

static SendMessageCallback sendMessage;
static LogCallback logMessage;

void UnityRegisterCallbacks(SendMessageCallback send, LogCallback log)
{
	sendMessage = send;
	logMessage = log;
}

/* FNV-1a over the text: the stand-in's signature. */
static unsigned long Sign(const char *text)
{
	unsigned long hash = 2166136261u;
	for (; *text; text++) hash = (hash ^ (unsigned char)*text) * 16777619u;
	return hash;
}

void SocialGenerateIdentityVerificationSignature(void)
{
	char salted[64], data[256];
	long long timestamp = (long long)time(NULL) * 1000;
	unsigned salt = (unsigned)rand();
	snprintf(salted, sizeof salted, "player:%08x:%lld", salt, timestamp);
	snprintf(data, sizeof data, "https://localhost/gamekit/key.cer,%016lx,%08x,%lld", Sign(salted), salt, timestamp);
	sendMessage("SealGameCenter", "ReceiveVerificationSignature", data);
}

void SocialReportAchievement(const char *achievementID, float progress, int showsCompletionBanner)
{
	char line[256];
	snprintf(line, sizeof line, "[GameKit] achievement %s at %.1f%%, banner %s", achievementID, progress, showsCompletionBanner ? "on" : "off");
	logMessage(line);
}
