#!/usr/bin/env bash
# Starts and stops the Redis and RabbitMQ servers from Debian (redis-server, rabbitmq-server) that
# the Mad Picks and MOC imbalance feeds read, bound to 127.0.0.1, with their data and logs in a
# temp folder. Run as root: bash stubs/services.sh start|stop
set -euo pipefail
dir=${SIGNALDEMO_SERVICES_DIR:-${TMPDIR:-/tmp}/signaldemo-services}
export RABBITMQ_NODENAME=rabbit@localhost RABBITMQ_NODE_IP_ADDRESS=127.0.0.1 ERL_EPMD_ADDRESS=127.0.0.1 \
  RABBITMQ_MNESIA_BASE=$dir/rabbitmq/mnesia RABBITMQ_LOG_BASE=$dir/rabbitmq/log \
  RABBITMQ_PID_FILE=$dir/rabbitmq/rabbit.pid \
  RABBITMQ_SERVER_ADDITIONAL_ERL_ARGS="-kernel inet_dist_use_interface {127,0,0,1}"
# As root, the Debian wrappers run rabbitmq-server and rabbitmqctl as user rabbitmq (HOME=/var/lib/rabbitmq).
rmq() { "$@" </dev/null; }

start() {
  if (exec 3<>/dev/tcp/127.0.0.1/6379) 2>/dev/null || (exec 3<>/dev/tcp/127.0.0.1/5672) 2>/dev/null; then
    echo "services.sh: redis or rabbitmq already running on 127.0.0.1" >&2; return 0
  fi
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
    --dir "$dir/redis" --logfile "$dir/redis/redis.log" --pidfile "$dir/redis/redis.pid"
  (cd / && setsid rabbitmq-server >"$dir/rabbitmq/log/console.log" 2>&1 </dev/null &)
  for _ in $(seq 100); do
    redis-cli -h 127.0.0.1 ping 2>/dev/null | grep -q PONG && break; sleep 0.2
  done
  redis-cli -h 127.0.0.1 ping | grep -q PONG
  # Waits for the pid file and then for the node to finish booting.
  if ! rmq timeout 90 rabbitmqctl -q wait "$RABBITMQ_PID_FILE" --timeout 80 >/dev/null \
     || ! rmq rabbitmq-diagnostics -q ping >/dev/null; then
    echo "services.sh: rabbitmq did not start; see $dir/rabbitmq/log" >&2
    tail -20 "$dir/rabbitmq/log/console.log" >&2; return 1
  fi
  echo "services.sh: redis 127.0.0.1:6379 and rabbitmq 127.0.0.1:5672 running (data in $dir)"
}

stop() {
  redis-cli -h 127.0.0.1 shutdown nosave >/dev/null 2>&1 || true
  if [ -f "$RABBITMQ_PID_FILE" ]; then
    rmq rabbitmqctl -q stop "$RABBITMQ_PID_FILE" >/dev/null 2>&1 || true
  fi
  epmd -kill >/dev/null 2>&1 || true
  echo "services.sh: stopped"
}

case "${1:-}" in
  start) start ;;
  stop) stop ;;
  *) echo "usage: $0 start|stop" >&2; exit 2 ;;
esac
