/*
 * Stand-in for Windows' Kernel32, which Linux has not: only SetConsoleCtrlHandler,
 * the one call that ConsoleControl.cs makes. Built into libKernel32.so beside the exe,
 * where Mono finds it for [DllImport("Kernel32")].
 * A SIGINT (Ctrl-C) calls the kept handler with CTRL_C_EVENT from a new thread, as
 * Windows does, never inside the signal handler; where the handler returns false, the
 * process ends as Windows' default handling ends it, with STATUS_CONTROL_C_EXIT.
 */
#include <pthread.h>
#include <semaphore.h>
#include <signal.h>
#include <stdlib.h>

#define CTRL_C_EVENT 0
#define STATUS_CONTROL_C_EXIT 0xC000013A

typedef int (*HandlerRoutine)(unsigned int ctrlType);

static HandlerRoutine sHandler;
static sem_t sCtrlC;
static pthread_t sDispatcher;

static void OnSigInt(int sig)
{
	sem_post(&sCtrlC);
}

static void *CallHandler(void *arg)
{
	if (!sHandler(CTRL_C_EVENT))
		exit(STATUS_CONTROL_C_EXIT);
	return NULL;
}

/* Waits for each SIGINT; never runs managed code, so the runtime never waits for it */
static void *Dispatch(void *arg)
{
	pthread_t caller;

	for (;;)
	{
		if (sem_wait(&sCtrlC) == 0 && pthread_create(&caller, NULL, CallHandler, NULL) == 0)
			pthread_detach(caller);
	}
	return NULL;
}

int SetConsoleCtrlHandler(HandlerRoutine handler, int add)
{
	struct sigaction action = { .sa_handler = OnSigInt, .sa_flags = SA_RESTART };

	if (!add)
		return 0;
	if (sHandler == NULL)
	{
		sem_init(&sCtrlC, 0, 0);
		if (pthread_create(&sDispatcher, NULL, Dispatch, NULL) != 0)
			return 0;
		sigemptyset(&action.sa_mask);
		sigaction(SIGINT, &action, NULL);
	}
	sHandler = handler;
	return 1;
}
