#!/usr/bin/env python3
"""Stand-in for the LiveConnect server (the real one cannot be had here).

A small working replacement written from what the EvnoTra client sends and reads:
JSON over HTTPS, one POST a command, answered with
{"response":"PASS","responseData":{...}} or {"response":"FAIL","responseMessage":"..."}.
It binds 127.0.0.1 only and serves a self-signed certificate for localhost and 127.0.0.1,
made with openssl on first start (trust it for Mono with `cert-sync --user CERT`).

    python3 server.py --port N --data FILE --out DIR [--cert FILE]
"""
import argparse, base64, binascii, hashlib, http.server, json, os, ssl, subprocess, sys, threading

HERE = os.path.dirname(os.path.abspath(__file__))


class State:
    def __init__(self, data, out):
        self.data, self.out = data, out
        self.batch = int(data.get("firstBatch", 1000))
        self.mcsp = {}          # userId -> secret handed out by userAuthenticate
        self.saved = {}         # scanBatch -> documents saved so far
        self.jobs = {}          # printJobId -> {"status":..., "errorMessage":...}
        self.lock = threading.Lock()


def fail(message):
    return {"response": "FAIL", "responseMessage": message}


def ok(data):
    return {"response": "PASS", "responseData": data}


def user_authenticate(st, req, headers):
    user = req.get("userId")
    if user not in st.data["users"]:
        return ok({"AUTH": "N"})
    secret = hashlib.sha256(os.urandom(16)).hexdigest()
    st.mcsp[user] = secret
    return ok({"AUTH": "Y", "mcsp": secret})


def get_settings(st, req, headers):
    s = st.data["settings"]
    return ok({k: s[k] for k in ("MBCS", "BDIR", "BSIZ", "IDS") if k in s})


def get_next_batch(st, req, headers):
    st.batch += 1
    return ok({"BTCH": str(st.batch)})


def save_batch(st, req, headers):
    token = req.get("userToken") or {}
    secret = st.mcsp.get(token.get("tokenId"))
    expected = secret and hashlib.sha256((token.get("nonce", "") + secret).encode()).hexdigest()
    if not expected or token.get("tokenSig") != expected:
        return fail("Invalid user token")
    meta, files = req.get("documentData", []), req.get("lcFilesToDecode", [])
    if len(meta) != len(files):
        return fail("documentData and lcFilesToDecode differ in length")
    try:
        contents = [base64.b64decode(f["content"], validate=True) for f in files]
    except (KeyError, binascii.Error):
        return fail("A file's content is not base64")
    os.makedirs(st.out, exist_ok=True)
    for doc, content in zip(meta, contents):
        st.saved[req.get("scanBatch")] = count = st.saved.get(req.get("scanBatch"), 0) + 1
        name = os.path.join(st.out, "%s-%03d" % (req.get("scanBatch"), count))
        with open(name + ".tif", "wb") as out:
            out.write(content)
        with open(name + ".json", "w") as out:
            json.dump(dict(doc, createOperator=req.get("createOperator"), scanBatch=req.get("scanBatch")), out)
    return ok({"saved": len(files)})


def get_jobs(st, req, headers):
    if headers.get("AUTHORIZATION") != st.data.get("apiKey"):
        return fail("Not authorized")
    server = req.get("printServerId")
    files = []
    for job in st.data.get("printJobs", []):
        if job["printServerId"] != server or str(job["printJobId"]) in st.jobs:
            continue
        with open(os.path.join(os.path.dirname(st.data_path), job["file"]), "rb") as f:
            content = f.read()
        files.append({"filename": os.path.basename(job["file"]), "printJobId": job["printJobId"],
                      "filesize": str(len(content)), "printFileType": job["printFileType"],
                      "printerQueue": job.get("printerQueue"), "pdfOrientation": job.get("pdfOrientation"),
                      "content": base64.b64encode(content).decode()})
    return ok({"printServerId": server, "recordCount": len(files), "lcEncodedFiles": files})


def update_job(st, req, headers):
    if headers.get("AUTHORIZATION") != st.data.get("apiKey"):
        return fail("Not authorized")
    job_id = str(req.get("printJobID"))
    if job_id not in {str(j["printJobId"]) for j in st.data.get("printJobs", [])}:
        return fail("Unknown print job " + job_id)
    st.jobs[job_id] = {"status": req.get("status"), "errorMessage": req.get("errorMessage"),
                       "system": (req.get("lc_options") or {}).get("setsys")}
    os.makedirs(st.out, exist_ok=True)
    with open(os.path.join(st.out, "jobs.json"), "w") as f:
        json.dump(st.jobs, f)
    return ok({})


COMMANDS = {"ping": lambda st, req, headers: ok({}), "userAuthenticate": user_authenticate,
            "getSettings": get_settings, "getNextBatch": get_next_batch, "saveBatch": save_batch,
            "getJobs": get_jobs, "updateJob": update_job}


class Handler(http.server.BaseHTTPRequestHandler):
    def do_POST(self):
        try:
            req = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))))
        except ValueError:
            req = None
        if not isinstance(req, dict):
            reply = fail("Request is not a JSON object")
        elif "lc_options" in req:
            self.log_message("setsys %s", req["lc_options"].get("setsys"))
        if isinstance(req, dict):
            command = COMMANDS.get(req.get("command"))
            with self.server.state.lock:
                reply = command(self.server.state, req, self.headers) if command else fail("Unknown command")
        body = json.dumps(reply).encode()
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


def make_certificate(cert, key):
    if os.path.exists(cert) and os.path.exists(key):
        return
    subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "3650",
                    "-keyout", key, "-out", cert,
                    # A subject of its own, so that Mono's trust store (which files by subject) takes each new one.
                    "-subj", "/CN=localhost/O=LiveConnect stand-in %s" % os.urandom(6).hex(),
                    "-addext", "subjectAltName=DNS:localhost,IP:127.0.0.1"],
                   check=True, stdout=subprocess.DEVNULL, stderr=subprocess.DEVNULL)


def main():
    ap = argparse.ArgumentParser()
    ap.add_argument("--port", type=int, required=True)
    ap.add_argument("--data", default=os.path.join(HERE, "data.json"))
    ap.add_argument("--out", required=True)
    ap.add_argument("--cert", default=os.path.join(HERE, "cert.pem"))
    args = ap.parse_args()
    with open(args.data) as f:
        state = State(json.load(f), args.out)
    state.data_path = os.path.abspath(args.data)
    key = os.path.splitext(args.cert)[0] + ".key"
    make_certificate(args.cert, key)
    httpd = http.server.ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    httpd.state = state
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(args.cert, key)
    httpd.socket = context.wrap_socket(httpd.socket, server_side=True)
    print("LiveConnect stand-in on https://127.0.0.1:%d" % args.port, flush=True)
    httpd.serve_forever()


if __name__ == "__main__":
    sys.exit(main())
