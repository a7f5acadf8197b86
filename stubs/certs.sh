#!/bin/sh
# Stand-in certificates: makes the stub's own CA (a new name each time) and a server certificate
# for the https hosts the program reaches, signed by that CA, then trusts the CA for Mono of the
# current user (same HOME as the program and the tests). Files go to stubs/certs/ (not committed);
# existing ones are kept.
set -e
cd "$(dirname "$0")"
mkdir -p certs
cd certs
HOSTS="sms-posilac.example park.vodafone.cz samoobsluha2.vodafone.cz www.t-mobile.sk smsgateapi.sluzba.cz"
if [ ! -f leaf.p12 ]; then
  SAN=$(for h in $HOSTS; do printf 'DNS:%s,' "$h"; done | sed 's/,$//')
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=SMS posilac stub CA $(openssl rand -hex 4)" \
    -addext "basicConstraints=critical,CA:TRUE" -addext "keyUsage=critical,keyCertSign,cRLSign" \
    -keyout ca.key -out ca.pem 2>/dev/null
  openssl req -newkey rsa:2048 -nodes -subj "/CN=sms-posilac.example" -keyout leaf.key -out leaf.csr 2>/dev/null
  printf 'subjectAltName=%s\nbasicConstraints=CA:FALSE\nkeyUsage=critical,digitalSignature,keyEncipherment\nextendedKeyUsage=serverAuth\n' "$SAN" > leaf.ext
  openssl x509 -req -in leaf.csr -CA ca.pem -CAkey ca.key -CAcreateserial -days 3650 -extfile leaf.ext -out leaf.pem 2>/dev/null
  # Mono reads PKCS#12 only in this older format.
  openssl pkcs12 -export -in leaf.pem -inkey leaf.key -out leaf.p12 -passout pass:stub \
    -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1
  rm -f leaf.csr leaf.ext ca.srl
fi
# cert-sync --user leaves the user's store with exactly the certificates given, so those already
# trusted (e.g. the CA of another checkout) are given along with this CA and stay trusted.
cat "$HOME"/.config/.mono/new-certs/Trust/*.0 > trust.pem 2>/dev/null || true
cat ca.pem >> trust.pem
cert-sync --quiet --user trust.pem
rm -f trust.pem
