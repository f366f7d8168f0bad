#!/usr/bin/env bash
# Stand-in for the MG80 unit's network: a private network namespace (root only) with lo up and
# 192.168.100.1/24 (the unit, served by the stand-in in stubs/MG80Unit) and 192.168.100.2/24 (this
# PC) on its lo, so that no packet to 192.168.100.x leaves the machine. Creates it if absent, then
# runs the given command inside it: bash stubs/netns.sh COMMAND [ARG...]
set -e
NS=mg80
if ! ip netns list | grep -qw "^$NS"; then
    ip netns add "$NS"
    ip -n "$NS" link set lo up
    ip -n "$NS" addr add 192.168.100.1/24 dev lo
    ip -n "$NS" addr add 192.168.100.2/24 dev lo
fi
exec ip netns exec "$NS" "$@"
