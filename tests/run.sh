#!/bin/bash
# Builds, then runs the program under mono, each case with a throwaway store holding one certificate, trusted but for one case.
cd "$(dirname "$0")/.." && dotnet build -v q src/dorvoLia || exit 1
unset XDG_CONFIG_HOME
export PATH="$PWD/stubs:$PATH"
passed=0 failed=0
check() # name, certificate (key, nokey or untrusted: a key, no trust), answer, expected status
{
    export HOME=$(mktemp -d)
    mkdir -p "$HOME/.config/.mono/certs" && ln -s My "$HOME/.config/.mono/certs/MY"
    if [ "$2" != nokey ]
    then
        makecert -r -n "CN=Test Signer" -p12 "$HOME/s.p12" PASS "$HOME/s.cer"
        certmgr -add -c -p PASS My "$HOME/s.p12" && certmgr -importKey -c -p PASS My "$HOME/s.p12"
    else
        makecert -r -n "CN=No Key" "$HOME/n.cer" && certmgr -add -c My "$HOME/n.cer"
    fi > /dev/null
    if [ "$2" != untrusted ]
    then
        echo 1 | certmgr -put -c -pem My "$HOME/c.pem" && cert-sync --quiet --user "$HOME/c.pem"
    fi > /dev/null
    out=$(echo "$3" | mono src/dorvoLia/bin/Debug/net48/dorvoLia.exe)
    if [[ "$out" == *"chrome.exe http://203.0.113.10:8090/inv/district/purchase-order-ds.php?sts=$4" ]]
    then
        passed=$((passed + 1)); echo "ok: $1"
    else
        failed=$((failed + 1)); echo "FAILED: $1"; echo "$out"
    fi
    rm -rf "$HOME"
}
check "certificate with its key signs" key 1 OK
check "certificate without a key does not sign" nokey 1 NotOK
check "nothing picked does not sign" key "" NotOK
check "certificate no trusted root vouches for does not verify" untrusted 1 NotOK
echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
