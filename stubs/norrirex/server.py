"""Stand-in for the manufacturer platform (哈药集团 supply platform) that HaMethod talks to,
for running and testing this program here. Python 3 standard library only.

Users and companies come from data.json beside this file; tokens and uploaded bills live in
memory. Every answer is ReturnModel JSON {resultStauts, resultDesc, resultData}.
POST /login {userName, password, phoneSn} -> token; the other paths need header `token`:
POST /corp/self, /corp/count, /corp/list {page, pageSize}, /store/in (RuKu), /store/out (ChuKu).
Usage: python3 server.py [port]   (default 18702)
"""
import json
import os
import sys
import threading
import uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "data.json"), encoding="utf-8") as f:
    DATA = json.load(f)
CORPS = {c["corpCode"]: c for c in DATA["companies"]}
TOKENS = {}                       # token -> user
BILLS = {"in": {}, "out": {}}     # bill number -> bill
LOCK = threading.Lock()


class Refused(Exception):
    def __init__(self, status, desc):
        super().__init__(desc)
        self.status = status


def need(cond, desc, status="SYS000005"):
    if not cond:
        raise Refused(status, desc)


def login(body, user):
    for u in DATA["users"]:
        if (u["userName"], u["password"], u["phoneSn"]) == (body.get("userName"), body.get("password"), body.get("phoneSn")):
            token = uuid.uuid4().hex
            TOKENS[token] = u
            return token
    raise Refused("SYS000002", "用户名、密码或手机串号不正确")


def corp_self(body, user):
    c = next(c for c in DATA["companies"] if c["corpId"] == user["corpId"])
    return {"userId": user["userId"], "userName": user["userName"], "userDisplayName": user["userDisplayName"],
            "corpId": c["corpId"], "corpCode": c["corpCode"], "corpName": c["corpName"], "corpType": c["corpType"]}


def corp_count(body, user):
    return {"corpCount": len(DATA["companies"])}


def corp_list(body, user):
    page, size = body.get("page"), body.get("pageSize", 100)
    need(isinstance(page, int) and page >= 1, "page 须为从1开始的整数")
    need(isinstance(size, int) and 1 <= size <= 100, "pageSize 须为1到100的整数")
    rows = DATA["companies"][(page - 1) * size:page * size]
    return [{"corpId": str(c["corpId"]), "corpCode": c["corpCode"], "corpName": c["corpName"],
             "corpPinyin": c["corpPinyin"], "corpNo": c["corpCode"]} for c in rows]


def store(kind, body, no_key, type_key, types, corp_keys):
    no = body.get(no_key)
    need(isinstance(no, str) and no.strip(), no_key + " 不能为空")
    need(body.get(type_key) in types, "%s 不正确: %s" % (type_key, body.get(type_key)))
    for k in corp_keys:
        need(body.get(k) in CORPS, "%s 不是平台企业: %s" % (k, body.get(k)), "SYS000003")
    codes = body.get("CURCODE")
    need(isinstance(codes, list) and codes and all(isinstance(c, str) and c.strip() for c in codes),
         "CURCODE 不能为空")
    need(no not in BILLS[kind], "单据 %s 已上传" % no)
    BILLS[kind][no] = body
    return no


def store_in(body, user):
    return store("in", body, "IN_NO", "IN_TYPE", [str(t) for t in range(10101, 10106)], ["CORP_CODE"])


def store_out(body, user):
    return store("out", body, "INVNO", "INVTYPE", [str(t) for t in range(10201, 10205)], ["FROMNO", "TONO"])


ROUTES = {"/login": login, "/corp/self": corp_self, "/corp/count": corp_count, "/corp/list": corp_list,
          "/store/in": store_in, "/store/out": store_out}


class Handler(BaseHTTPRequestHandler):
    def log_message(self, *args):
        pass

    def do_POST(self):
        status, desc, data = "SYS000001", "成功", None
        try:
            route = ROUTES.get(self.path.split("?")[0].rstrip("/"))
            need(route is not None, "未知的接口 " + self.path)
            raw = self.rfile.read(int(self.headers.get("Content-Length") or 0))
            try:
                body = json.loads(raw.decode("utf-8") or "{}")
            except ValueError:
                raise Refused("SYS000005", "请求不是JSON")
            need(isinstance(body, dict), "请求不是JSON对象")
            with LOCK:
                user = None
                if route is not login:
                    user = TOKENS.get(self.headers.get("token") or "")
                    need(user is not None, "TOKEN 缺失或无效", "SYS000004")
                data = route(body, user)
        except Refused as e:
            status, desc = e.status, str(e)
        out = json.dumps({"resultStauts": status, "resultDesc": desc, "resultData": data}, ensure_ascii=False).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(out)))
        self.end_headers()
        self.wfile.write(out)
        sys.stderr.write("%s -> %s %s\n" % (self.path, status, desc))


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 18702
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
