#!/usr/bin/env bash
# Stand-in for the Windows shell: on the display that DISPLAY names, or on a new Xvfb display
# (1024x768) whose name it prints, it starts openbox (stubs/openbox/rc.xml: the virtual desktops)
# and trayer (the notification area) where they aren't running, then runs the command given,
# by default VDSwitcher from the build output.
here=$(cd "$(dirname "$0")" && pwd)
# Mono's X input method crashed now and then on the key events that the programs simulate.
export MONO_WINFORMS_XIM_STYLE=disabled
if [ -z "$DISPLAY" ]; then
	n=99
	while [ -e /tmp/.X$n-lock ]; do n=$((n + 1)); done
	Xvfb :$n -screen 0 1024x768x24 -nolisten tcp -noreset >/dev/null 2>&1 &
	export DISPLAY=:$n
	echo "DISPLAY=$DISPLAY"
	for i in $(seq 50); do xprop -root >/dev/null 2>&1 && break; sleep 0.1; done
fi
if ! xprop -root _NET_SUPPORTING_WM_CHECK | grep -q '#'; then
	openbox --config-file "$here/openbox/rc.xml" >/dev/null 2>&1 &
	for i in $(seq 50); do xprop -root _NET_SUPPORTING_WM_CHECK | grep -q '#' && break; sleep 0.1; done
fi
if [ -z "$(xdotool search --classname trayer 2>/dev/null)" ]; then
	trayer --edge top --align right --widthtype pixel --width 100 --heighttype pixel --height 24 >/dev/null 2>&1 &
	for i in $(seq 50); do [ -n "$(xdotool search --classname trayer 2>/dev/null)" ] && break; sleep 0.1; done
fi
if [ $# -eq 0 ]; then
	set -- mono "$here/../VDSwitcher/bin/Debug/net48/VDSwitcher.exe"
fi
"$@"
