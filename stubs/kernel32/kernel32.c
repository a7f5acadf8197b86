/*
 * STAND-IN, not the Windows kernel: the named events of kernel32.dll (CreateEvent, OpenEvent,
 * SetEvent, ResetEvent, WaitForSingleObject, CloseHandle) that baseUI.NativeMethods imports for
 * the single-instance baseUI.Event, over POSIX named semaphores. Mono resolves "kernel32.dll" in
 * its own process, so LD_PRELOAD=.../libkernel32.so (made by build.sh) supplies these names.
 * Windows rules kept: a named event lives only while some process holds a handle. Each handle
 * holds a shared flock on "<name>.alive" (dropped by the kernel when its process dies); whoever
 * can lock it exclusively knows no one else holds the event, so a semaphore left by a killed
 * process is replaced, OpenEvent of it returns NULL, and the last CloseHandle removes it.
 * "<name>.guard" (exclusive flock) serialises open, close, set and reset. The reset kind is the
 * creator's (kept in the alive file). Names are per user. No other kernel object exists here.
 */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <semaphore.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/file.h>
#include <time.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))
typedef void *HANDLE;
typedef int BOOL;                       /* Win32 BOOL: 32-bit int */
typedef uint32_t DWORD;
#define INFINITE      0xFFFFFFFFu
#define WAIT_OBJECT_0 0x00000000u
#define WAIT_TIMEOUT  0x00000102u
#define WAIT_IO_COMPLETION 0x000000C0u
#define WAIT_FAILED   0xFFFFFFFFu
#define DIR "/dev/shm/"                 /* where glibc keeps the semaphores too */

typedef struct event {
	struct event *next;                 /* list of live handles */
	sem_t *sem;                         /* named: sem_open; unnamed: &local */
	sem_t local;
	int manual;
	int alive_fd, guard_fd;             /* -1 for an unnamed event */
	char sname[256];                    /* semaphore name, "/k32ev.<uid>.<name>" */
	pthread_mutex_t mu;                 /* flock does not exclude threads of one process */
} event_t;

static event_t *live;
static pthread_mutex_t live_mu = PTHREAD_MUTEX_INITIALIZER;

/* A handle is usable only while it is in the list (no pointer from elsewhere is dereferenced). */
static event_t *find(HANDLE h, int remove)
{
	event_t **p, *e = NULL;
	pthread_mutex_lock(&live_mu);
	for (p = &live; *p; p = &(*p)->next)
		if (*p == h) { e = *p; if (remove) *p = e->next; break; }
	pthread_mutex_unlock(&live_mu);
	if (!e) errno = EBADF;
	return e;
}

static int lock(int fd, int op)         /* blocking flock, resumed after a signal */
{
	int r;
	while ((r = flock(fd, op)) < 0 && errno == EINTR) ;
	return r;
}

static void guard(event_t *e, int on)
{
	if (on) pthread_mutex_lock(&e->mu);
	if (e->guard_fd >= 0) lock(e->guard_fd, on ? LOCK_EX : LOCK_UN);
	if (!on) pthread_mutex_unlock(&e->mu);
}

/* s == NULL: an unnamed event, its semaphore inside the handle. */
static event_t *make(sem_t *s, int manual, int initial, int afd, int gfd, const char *sname)
{
	event_t *e = calloc(1, sizeof *e);
	if (!e || (!s && sem_init(&e->local, 0, initial) < 0)) { free(e); return NULL; }
	strcpy(e->sname, sname);
	e->sem = s ? s : &e->local;
	e->manual = manual; e->alive_fd = afd; e->guard_fd = gfd;
	pthread_mutex_init(&e->mu, NULL);
	pthread_mutex_lock(&live_mu);
	e->next = live; live = e;
	pthread_mutex_unlock(&live_mu);
	return e;
}

/* create: CreateEvent (opens an existing one, or makes it fresh); otherwise OpenEvent. */
static HANDLE open_named(const char *name, int create, int manual, int initial)
{
	char clean[200], sname[256], path[300], kind;
	size_t i, n = strlen(name);
	int gfd, afd = -1, nobody = 0;
	sem_t *s = SEM_FAILED;
	event_t *e = NULL;

	if (n >= sizeof clean) { errno = ENAMETOOLONG; return NULL; }
	for (i = 0; i <= n; i++)            /* "Local\x" → "Local_x": no '/' in a semaphore name */
		clean[i] = (name[i] == '/' || name[i] == '\\') ? '_' : name[i];
	snprintf(sname, sizeof sname, "/k32ev.%u.%s", (unsigned)getuid(), clean);
	snprintf(path, sizeof path, DIR "k32ev.%u.%s.guard", (unsigned)getuid(), clean);
	if ((gfd = open(path, O_RDWR | O_CREAT | O_CLOEXEC, 0600)) < 0) return NULL;
	if (lock(gfd, LOCK_EX) < 0) goto fail;
	snprintf(path, sizeof path, DIR "k32ev.%u.%s.alive", (unsigned)getuid(), clean);
	if ((afd = open(path, O_RDWR | O_CREAT | O_CLOEXEC, 0600)) < 0) goto fail;
	nobody = flock(afd, LOCK_EX | LOCK_NB) == 0;
	if (!nobody && errno != EWOULDBLOCK) goto fail;
	if (nobody) {
		if (!create) { errno = ENOENT; goto fail; }  /* no holder: no such event */
		sem_unlink(sname);              /* leftover of a dead process, if any */
		s = sem_open(sname, O_CREAT | O_EXCL, 0600, initial ? 1 : 0);
		kind = manual ? 'M' : 'A';
		if (s == SEM_FAILED || ftruncate(afd, 0) < 0 || pwrite(afd, &kind, 1, 0) != 1) goto fail;
	} else {
		s = sem_open(sname, 0);
		if (s == SEM_FAILED || pread(afd, &kind, 1, 0) != 1) goto fail;
		manual = kind == 'M';
	}
	if (lock(afd, LOCK_SH) < 0 || !(e = make(s, manual, 0, afd, gfd, sname))) goto fail;
	lock(gfd, LOCK_UN);
	return e;
fail:
	if (s != SEM_FAILED) { sem_close(s); if (nobody) sem_unlink(sname); }
	if (afd >= 0) close(afd);
	close(gfd);                         /* also drops the guard lock */
	return NULL;
}

EXPORT HANDLE CreateEvent(void *attrs, BOOL manualReset, BOOL initialState, const char *name)
{
	if (name && *name) return open_named(name, 1, manualReset != 0, initialState != 0);
	return make(NULL, manualReset != 0, initialState != 0, -1, -1, "");
}

EXPORT HANDLE OpenEvent(DWORD access, BOOL inherit, const char *name)
{
	if (!name || !*name) { errno = EINVAL; return NULL; }
	return open_named(name, 0, 0, 0);
}

/* An event is signalled or not: it has no count, so a set event stays at 1. */
EXPORT BOOL SetEvent(HANDLE h)
{
	event_t *e = find(h, 0);
	int v, ok;
	if (!e) return 0;
	guard(e, 1);
	ok = sem_getvalue(e->sem, &v) == 0 && (v > 0 || sem_post(e->sem) == 0);
	guard(e, 0);
	return ok;
}

EXPORT BOOL ResetEvent(HANDLE h)
{
	event_t *e = find(h, 0);
	if (!e) return 0;
	guard(e, 1);
	while (sem_trywait(e->sem) == 0) ;
	guard(e, 0);
	return 1;
}

/* Auto reset: a successful wait takes the signal. Manual reset: it is put back.
 * A signal ends the wait with WAIT_IO_COMPLETION, as an alertable wait would: Mono interrupts a
 * thread blocked in native code that way when it must abort it (at exit), so this must return. */
EXPORT DWORD WaitForSingleObject(HANDLE h, DWORD ms)
{
	event_t *e = find(h, 0);
	struct timespec t;
	int r;
	if (!e) return WAIT_FAILED;
	if (ms == INFINITE) r = sem_wait(e->sem);
	else {
		clock_gettime(CLOCK_REALTIME, &t);
		t.tv_nsec += (long)(ms % 1000) * 1000000L;
		t.tv_sec += ms / 1000 + t.tv_nsec / 1000000000L;
		t.tv_nsec %= 1000000000L;
		r = sem_timedwait(e->sem, &t);
	}
	if (r < 0) return errno == ETIMEDOUT ? WAIT_TIMEOUT : errno == EINTR ? WAIT_IO_COMPLETION : WAIT_FAILED;
	if (e->manual) SetEvent(e);
	return WAIT_OBJECT_0;
}

/* The last handle anywhere removes the named semaphore, as Windows drops the event. */
EXPORT BOOL CloseHandle(HANDLE h)
{
	event_t *e = find(h, 1);
	if (!e) return 0;
	if (e->alive_fd < 0) sem_destroy(&e->local);
	else {
		lock(e->guard_fd, LOCK_EX);
		if (flock(e->alive_fd, LOCK_EX | LOCK_NB) == 0) sem_unlink(e->sname);
		sem_close(e->sem);
		close(e->alive_fd);
		close(e->guard_fd);             /* drops both locks */
	}
	pthread_mutex_destroy(&e->mu);
	free(e);
	return 1;
}

/* Mono asks for the ANSI names when a string is marshalled with the default charset. */
EXPORT HANDLE CreateEventA(void *, BOOL, BOOL, const char *) __attribute__((alias("CreateEvent")));
EXPORT HANDLE OpenEventA(DWORD, BOOL, const char *) __attribute__((alias("OpenEvent")));
