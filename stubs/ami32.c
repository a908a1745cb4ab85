/*
 * A plain stand-in for the AMI32.DLL client library and the Linkage server behind it, which
 * can't be had here. It is not the real library: it keeps the session id, and answers an
 * ActionCode request with a reply computed from the request itself.
 * Build: gcc -shared -fPIC -o stubs/AMI32.DLL stubs/ami32.c (the README's commands do it).
 */
#include <stdio.h>
#include <string.h>

static char session[256];

/* Copies the request's field at offset, length bytes at most, clamped to the request's end. */
static void field(const char *data, int size, int offset, int length, char *out)
{
	int n = offset < size ? size - offset : 0;
	if (n > length)
		n = length;
	memcpy(out, data + offset, n);
	out[n] = 0;
}

int AMI_SESSION(char *sessionId, int *size)
{
	int n = *size < (int)sizeof(session) ? *size : (int)sizeof(session) - 1;
	memcpy(session, sessionId, n);
	session[n] = 0;
	return 0;
}

/* The request: action code (4), key (32), office (5), version (2), service (3), then the input. */
int AMI_REQUEST(char *hostName, char *sendData, int *sendSize, void *replyData, int *replyMax,
	int *replySize, int *timeLimit, int *status)
{
	char action[5], office[6], version[3], service[4], reply[65536];
	int n, i;

	*replySize = 0;
	if (session[0] == 0)
	{
		*status = 109; /* NO REQUEST CONNECTION */
		return -1;
	}
	field(sendData, *sendSize, 0, 4, action);
	field(sendData, *sendSize, 36, 5, office);
	field(sendData, *sendSize, 41, 2, version);
	field(sendData, *sendSize, 43, 3, service);
	n = snprintf(reply, sizeof(reply), "%s00000{\"office\":\"%s\",\"version\":\"%s\",\"service\":\"%s\",\"input\":\"",
		action, office, version, service);
	for (i = 46; i < *sendSize && n < (int)sizeof(reply) - 4; i++)
	{
		if (sendData[i] == '"' || sendData[i] == '\\')
			reply[n++] = '\\';
		reply[n++] = sendData[i];
	}
	n += snprintf(reply + n, sizeof(reply) - n, "\"}");
	if (n > *replyMax)
	{
		*status = 115; /* MESSAGE TOO LARGE */
		return -1;
	}
	memcpy(replyData, reply, n);
	*replySize = n;
	*status = 0;
	return 0;
}
