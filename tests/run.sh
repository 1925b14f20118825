#!/usr/bin/env bash
# Builds, serves the page and the dealer services' stand-in as start.sh does, with a data file of
# the test's own, and checks what the page's labels show. Ends with "N passed, N failed".
cd "$(dirname "$0")/.." || exit 1
dotnet build src -nologo -v q || exit 1
export DEALER_DATA=$(mktemp)
setsid ./start.sh > "$DEALER_DATA.log" 2>&1 &
server=$!
trap 'kill -- -$server; rm -f "$DEALER_DATA"*' EXIT
recent=$(date -d '-10 days' +%F) old=$(date -d '-1 year' +%F)

# data PASSWORD PRODUCT...: the user dealer01 with that password, and each product given as
# "code brand" (no stock record) or "code brand price availability active added updated".
data() {
    echo "<dealer><user name=\"dealer01\" password=\"$1\" />" > "$DEALER_DATA"
    shift
    for p in "$@"; do
        set -- $p
        echo "<product code=\"$1\" name=\"Name of $1\" brand=\"$2\" short=\"About $1\" full=\"Specs of $1\" image=\"/$1.jpg\"" \
             ${3:+"price=\"$3\" availability=\"$4\" active=\"$5\" added=\"$6\" updated=\"$7\""} "/>" >> "$DEALER_DATA"
    done
    echo "</dealer>" >> "$DEALER_DATA"
}

# check NAME LABEL=TEXT...: requests the page; each label must hold TEXT, or must not for LABEL!=TEXT.
passed=0 failed=0
check() {
    local name=$1 ok=1 page label text got
    shift
    page=$(curl -s -m 120 http://localhost:8080/Default.aspx)
    for c in "$@"; do
        label=${c%%=*} text=${c#*=}
        got=$(perl -0ne 'print $1 if /id="'"${label%!}"'">(.*?)<\/span>/s' <<< "$page")
        if [[ $label == *! ]]; then [[ $got != *"$text"* ]]; else [[ $got == *"$text"* ]]; fi ||
            { echo "$name: $label '$text' not so in: $got"; ok=0; }
    done
    if [ $ok = 1 ]; then passed=$((passed + 1)); echo "ok: $name"; else failed=$((failed + 1)); fi
}

data pin1234 "KLV-40BX400 Asonic 899.00 12 true $recent $old" "AS-200 Asonic 249.00 0 false $old $recent" \
    "DWL-2100AP Netlink 129.50 7 true $old $old"
for i in $(seq 60); do curl -sf -m 120 -o /dev/null http://localhost:8080/Default.aspx && break; sleep 1; done
check "everything found" "lblMessage=Login Successful" "lblMessage=Logged in : True" "lblStockEnq=dealer01" \
    "lblStockItem=Code: KLV-40BX400 Price: 899.00 Quantity Available: 12 Active: True" \
    "lblByBrand=Code: KLV-40BX400 " "lblByBrand=Code: AS-200 IsNull: False Price: 249.00 Quantity Available: 0 Active: False" \
    "lblByBrand!=DWL" "lblStockItemEngNewByDate=Code: KLV-40BX400 " "lblStockItemEngNewByDate!=AS-200" \
    "lblStockItemEngNewByDate!=DWL" "lblStockItemEngUpdatedByDate=Code: AS-200 " "lblStockItemEngUpdatedByDate!=KLV" \
    "lblStockItemEngUpdatedByDate!=DWL" "lblProductByCode=Name: Name of DWL-2100AP<br />Brand: Netlink" \
    "lblProductByCode=Description: About DWL-2100AP<br />Specs: Specs of DWL-2100AP<br />Image URL: /DWL-2100AP.jpg" \
    "lblProductByCode=Price: 129.50<br />Quantity Available: 7" "lblLoggedOut=Logged in : False" \
    "lblMessage=Application Closing"

data pin1234 "KLV-40BX400 Asonic" "DWL-2100AP Netlink" "X-1 Other 10.00 1 true $old $old"
check "nothing found" "lblStockItem=Stock Item Code Invalid" "lblByBrand=No Items" "lblStockItemEngNewByDate=No Items" \
    "lblStockItemEngUpdatedByDate=No Items" "lblProductByCode=Name: Name of DWL-2100AP" "lblProductByCode=Price: Unknown"

data pin1234
check "unknown product" "lblProductByCode=Product Code Invalid" "lblLoggedOut=Logged in : False"

data wrong "KLV-40BX400 Asonic 899.00 12 true $recent $old"
check "wrong password" "lblMessage=Login Failed" "lblMessage!=Get Stock WS" "lblStockItem!=KLV"

rm "$DEALER_DATA"
check "data file missing" "lblMessage=Starting Login" "lblMessage=SoapException" "lblMessage!=Login Successful"

echo "$passed passed, $failed failed"
[ $failed = 0 ]
