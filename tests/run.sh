#!/usr/bin/env bash
# Tests of XP-LogRotatorService, run as its users run it: the exe that `dotnet build` made,
# under Mono, with the stand-ins of stubs/. Each test runs in a folder and a registry of its own.
set -u
root=$(cd "$(dirname "$0")/.." && pwd)
exe=$root/bin/Debug/net48/XP-LogRotatorService.exe
work=$(mktemp -d)
trap 'rm -rf "$work"' EXIT
passed=0 failed=0

# The installer's part: InstallDir $t/inst holding the rotator (unless "empty"), interval 1 minute
install() {
	sh "$root/stubs/install-config.sh" "$t/inst" 1 || return
	[ "${1-}" = empty ] || { mkdir -p "$t/inst" && cp "$root/stubs/XP-LogRotator.exe" "$t/inst/"; }
}

# Starts the service under mono-service in $t/svc, or with "debug" in the foreground mode;
# its console goes to $t/out, and the process is killed when the test ends
start() {
	if [ "${1-}" = debug ]; then
		mono "$exe" debug >"$t/out" 2>&1 &
	else
		mkdir -p "$t/svc"
		mono-service --no-daemon -d:"$t/svc" -l:"$t/svc/lock" "$exe" >"$t/out" 2>&1 &
	fi
	pid=$!
	trap 'kill -9 $pid 2>/dev/null' EXIT
}

# Sends signal $1 to the started process and returns its exit code; kills it after 20 s
stop() {
	kill -"$1" "$pid"
	timeout 20 tail --pid="$pid" -f /dev/null
	kill -9 "$pid" 2>/dev/null
	wait "$pid"
}

# Waits up to $4 seconds until file $1 holds $3 lines that match $2
wait_for() {
	local i
	for ((i = 0; i < $4 * 10; i++)); do
		[ "$(cat "$1" 2>/dev/null | grep -c -- "$2")" -ge "$3" ] && return 0
		sleep 0.1
	done
	echo "fewer than $3 lines of '$2' in $1 after $4 s:"; cat "$1"; return 1
}
wait_runs() { wait_for "$1" '^Log rotator returned 0$' "$2" "$3"; }

# The log of one run: the configuration read, then $1 rotator runs, then Stopping...
expected_log() {
	printf '%s\n' "Starting..." "Using check interval of 1 minutes" \
		"Using log rotator path '$t/inst/XP-LogRotator.exe'"
	local i
	for ((i = 0; i < $1; i++)); do printf '%s\n' "Running log rotator" "Log rotator returned 0"; done
	echo "Stopping..."
}

test_usage() {
	mono "$exe" bogus >"$t/stdout" 2>"$t/stderr"
	local rc=$?
	[ "$rc" = 1 ] || { echo "exit code $rc"; return 1; }
	[ ! -s "$t/stdout" ] || { echo "wrote to standard output"; return 1; }
	diff <(printf '%s\n' "Usage: XP-LogRotatorService" "       XP-LogRotatorService debug") "$t/stderr"
}

test_console_mode_rotates_until_ctrl_c() {
	install && touch "$t/inst/a.log" "$t/inst/b.log" || return
	start debug
	wait_runs "$t/out" 1 20 || return
	[ -e "$t/inst/a.log.1" ] && [ -e "$t/inst/b.log.1" ] && [ ! -e "$t/inst/a.log" ] && [ ! -e "$t/inst/b.log" ] \
		|| { echo "logs not rotated:" $(ls "$t/inst"); return 1; }
	stop INT
	local rc=$?
	[ "$rc" = 0 ] || { echo "exit code $rc after SIGINT"; return 1; }
	diff <(expected_log 1) "$t/out"
}

test_service_mode_logs_to_its_file_and_runs_every_interval() {
	local log="$t/svc/C:\\BstHdLogRotatorSvc.log"
	install && mkdir -p "$t/svc" && touch "$log" || return
	start
	wait_runs "$log" 1 20 || return
	local first=$SECONDS
	sleep 50
	wait_runs "$log" 2 25 || return
	local gap=$((SECONDS - first))
	[ "$gap" -ge 55 ] || { echo "second run after $gap s, not about a minute"; return 1; }
	stop TERM
	local rc=$?
	[ "$rc" = 0 ] || { echo "exit code $rc after SIGTERM"; return 1; }
	diff <(expected_log 2) "$log" || return
	[ ! -s "$t/out" ] || { echo "logged to the console too:"; cat "$t/out"; return 1; }
}

test_no_configuration_fails_after_starting() {
	timeout 20 mono "$exe" debug >"$t/out" 2>&1
	local rc=$?
	[ "$rc" != 0 ] && [ "$rc" != 124 ] || { echo "exit code $rc"; return 1; }
	[ "$(head -n 1 "$t/out")" = "Starting..." ] && grep -q "System.NullReferenceException" "$t/out" \
		|| { cat "$t/out"; return 1; }
}

test_missing_rotator_is_logged_to_console_and_service_keeps_running() {
	install empty || return
	start
	wait_for "$t/out" "Service.TryRotateLogs" 1 20 || return
	grep -q "^System.ComponentModel.Win32Exception.*XP-LogRotator.exe" "$t/out" || { cat "$t/out"; return 1; }
	sleep 1
	kill -0 "$pid" || { echo "the service ended by itself"; return 1; }
	stop TERM
	[ "$(tail -n 1 "$t/out")" = "Stopping..." ] || { cat "$t/out"; return 1; }
}

for name in usage console_mode_rotates_until_ctrl_c service_mode_logs_to_its_file_and_runs_every_interval \
	no_configuration_fails_after_starting missing_rotator_is_logged_to_console_and_service_keeps_running; do
	t=$work/$name
	mkdir -p "$t"
	if (cd "$t" && export MONO_REGISTRY_PATH=$t/reg && "test_$name") >"$t/why" 2>&1; then
		echo "ok     $name"; passed=$((passed + 1))
	else
		echo "FAILED $name"; sed 's/^/       /' "$t/why"; failed=$((failed + 1))
	fi
done
echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
