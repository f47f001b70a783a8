command -v xinetd || { apt-get update; apt-get install -y chrony xinetd faketime; } >/dev/null
dotnet build TimeGetTimeDifference -o out/1 -v q && dotnet build TimeSimpleSyncOverDaytime -o out/2 -v q || exit 1
chronyd -x local 'allow 127.0.0.1'
faketime -f +30s xinetd -f "$PWD/daytime.conf" -pidfile "$PWD/out/pid"
sleep 1
p=0 f=0
t() { if grep -Eq "$1" <<<"$2"; then ((p++)); else ((f++)); echo "FAILED: $1: $2"; fi; }
g=out/1/TimeGetTimeDifference
t ^Usage: "$($g)"
t 'is (99\.9|100\.0).* before' "$(faketime -f -100s $g 127.0.0.1)"
t 'is (99\.9|100\.0).* behind' "$(faketime -f +100s $g 127.0.0.1)"
s=out/2/TimeSimpleSyncOverDaytime
t ^TimeSimpleSyncOverDaytime: "$($s)"
a=$(date +%s)
t 'Time set' "$($s 127.0.0.1 2>&1)"
b=$(($(date +%s) - a))
t moved "$([ $b -ge 29 ] && date -s -30sec >/dev/null && echo moved) $b s"
kill $(cat out/pid)
echo "$p passed, $f failed"
[ $f = 0 ]
