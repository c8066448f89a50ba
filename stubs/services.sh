#!/usr/bin/env bash
# Starts and stops the Redis and RabbitMQ servers from Debian (redis-server, rabbitmq-server) that
# the Mad Picks and MOC imbalance feeds read, bound to 127.0.0.1, with their data and logs in a
# temp folder. Run as root: bash stubs/services.sh start|stop|drop
# Runs that overlap share one pair of servers: each start counts a user, and stop stops the
# servers when the last user stops.
set -euo pipefail
dir=${SIGNALDEMO_SERVICES_DIR:-${TMPDIR:-/tmp}/signaldemo-services}
export RABBITMQ_NODENAME=rabbit@localhost RABBITMQ_NODE_IP_ADDRESS=127.0.0.1 ERL_EPMD_ADDRESS=127.0.0.1 \
  RABBITMQ_MNESIA_BASE=$dir/rabbitmq/mnesia RABBITMQ_LOG_BASE=$dir/rabbitmq/log \
  RABBITMQ_PID_FILE=$dir/rabbitmq/rabbit.pid \
  RABBITMQ_SERVER_ADDITIONAL_ERL_ARGS="-kernel inet_dist_use_interface {127,0,0,1}"
# As root, the Debian wrappers (rabbitmq-server, rabbitmqctl) run as user rabbitmq, HOME=/var/lib/rabbitmq.
exec 9>"$dir.lock"
flock 9
users=$(cat "$dir/users" 2>/dev/null || echo 0)

start() {
  if (exec 3<>/dev/tcp/127.0.0.1/6379) 2>/dev/null && (exec 3<>/dev/tcp/127.0.0.1/5672) 2>/dev/null; then
    mkdir -p "$dir"; echo $((users + 1)) >"$dir/users"
    echo "services.sh: redis and rabbitmq already running on 127.0.0.1"; return 0
  fi
  stop_servers
  rm -rf "$dir"
  mkdir -p "$dir/redis" "$dir/rabbitmq/mnesia" "$dir/rabbitmq/log"
  chown -R redis:redis "$dir/redis"
  chown -R rabbitmq:rabbitmq "$dir/rabbitmq"
  cookie=/var/lib/rabbitmq/.erlang.cookie
  if [ ! -s "$cookie" ]; then
    mkdir -p /var/lib/rabbitmq
    head -c 15 /dev/urandom | base64 | tr -dc A-Za-z0-9 >"$cookie"
    chown rabbitmq:rabbitmq /var/lib/rabbitmq "$cookie"; chmod 400 "$cookie"
  fi
  runuser -u redis -- redis-server --bind 127.0.0.1 --port 6379 --daemonize yes --save '' \
    --dir "$dir/redis" --logfile "$dir/redis/redis.log" --pidfile "$dir/redis/redis.pid" 9>&-
  (cd / && exec setsid rabbitmq-server >"$dir/rabbitmq/log/console.log" 2>&1 </dev/null) 9>&- &
  for _ in $(seq 100); do
    redis-cli -h 127.0.0.1 ping 2>/dev/null | grep -q PONG && break; sleep 0.2
  done
  redis-cli -h 127.0.0.1 ping | grep -q PONG
  # Waits for the pid file and then for the node to finish booting.
  if ! timeout 90 rabbitmqctl -q wait "$RABBITMQ_PID_FILE" --timeout 80 </dev/null >/dev/null \
     || ! rabbitmq-diagnostics -q ping </dev/null >/dev/null; then
    echo "services.sh: rabbitmq did not start; see $dir/rabbitmq/log" >&2
    tail -20 "$dir/rabbitmq/log/console.log" >&2; return 1
  fi
  echo 1 >"$dir/users"
  echo "services.sh: redis 127.0.0.1:6379 and rabbitmq 127.0.0.1:5672 running (data in $dir)"
}

stop_servers() {
  redis-cli -h 127.0.0.1 shutdown nosave >/dev/null 2>&1 || true
  if [ -f "$RABBITMQ_PID_FILE" ]; then
    timeout 30 rabbitmqctl -q stop "$RABBITMQ_PID_FILE" </dev/null >/dev/null 2>&1 \
      || kill "$(cat "$RABBITMQ_PID_FILE")" 2>/dev/null || true
  fi
  epmd -kill >/dev/null 2>&1 || true
}

stop() {
  if [ "$users" -gt 1 ]; then
    echo $((users - 1)) >"$dir/users"; echo "services.sh: still in use by $((users - 1)) other run(s)"; return 0
  fi
  stop_servers
  rm -f "$dir/users"
  echo "services.sh: stopped"
}

case "${1:-}" in
  start) start ;;
  stop) stop ;;
  # Closes every client connection to RabbitMQ, as a dropped network would (the feed tests).
  drop) rabbitmqctl -q close_all_connections "dropped" </dev/null ;;
  *) echo "usage: $0 start|stop|drop" >&2; exit 2 ;;
esac
