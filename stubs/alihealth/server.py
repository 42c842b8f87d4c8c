#!/usr/bin/env python3
"""Stand-in for the trace-code open-platform gateway (TOP router/rest, alibaba.alihealth.drug.*),
for running and testing this program here. Python 3 standard library only.

Answers a form POST on any path: checks app_key and the md5 sign, then does the platform's work on
data.json (companies, partner lists, trace codes, bills); uploaded bills are kept in memory.
Usage: python3 server.py [port]   (default 18701, 127.0.0.1)
"""
import hashlib
import json
import os
import sys
from datetime import datetime
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs

with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "data.json"), encoding="utf-8") as f:
    DATA = json.load(f)
COMPANIES = {c["ref_ent_id"]: c for c in DATA["companies"]}
BILL_TYPES = {102, 103, 107, 201, 202, 205, 206, 209}
BILLS = []
for b in DATA["bills"]:
    b["lines"] = [dict(code=c, **DATA["codes"][c]) for c in b.pop("codes")]
    BILLS.append(b)


class Fault(Exception):
    """A gateway error (error_response)."""


def ok(model=None, msg="调用成功"):
    return {"response_success": True, "msg_code": "SUCCESS", "msg_info": msg, "model": model}


def fail(code, msg):
    return {"response_success": False, "msg_code": code, "msg_info": msg}


def need(p, *names):
    missing = [n for n in names if not p.get(n)]
    if missing:
        raise Fault("40", "Missing required arguments:" + ",".join(missing))


def num(p, name, default):
    try:
        return max(int(p.get(name) or default), 1)
    except ValueError:
        raise Fault("41", "Invalid arguments:" + name)


def paged(p, rows, size):
    page, size = num(p, "page", 1), num(p, "page_size", size)
    return {"total_num": len(rows), "result_list": rows[(page - 1) * size:page * size]}


def getentinfo(p):
    need(p, "ent_name")
    for c in DATA["companies"]:
        if c["registered"] and c["name"] == p["ent_name"]:
            return {"result": ok({"ent_id": c["ent_id"], "ref_ent_id": c["ref_ent_id"]})}
    return {"result": fail("ENT_NOT_FOUND", "未找到企业:" + p["ent_name"])}


def listparts(p):
    need(p, "ref_ent_id")
    if p["ref_ent_id"] not in COMPANIES:
        return {"result": fail("ENT_NOT_FOUND", "企业不存在:" + p["ref_ent_id"])}
    name = p.get("ent_name", "")
    rows = [{"partner_name": c["name"], "partner_ent_id": c["ent_id"], "ref_ent_id": c["ref_ent_id"]}
            for c in (COMPANIES[r] for r in DATA["partners"].get(p["ref_ent_id"], [])) if name in c["name"]]
    return {"result": ok(paged(p, rows, 20))}


def uploadinoutbill(p):
    need(p, "bill_code", "bill_time", "bill_type", "ref_user_id", "from_user_id", "to_user_id", "drug_id")
    try:
        bill_type = int(p["bill_type"])
        datetime.strptime(p["bill_time"], "%Y-%m-%d %H:%M:%S")
    except ValueError:
        return fail("PARAM_ERROR", "单据类型或单据时间格式错误")
    codes = [c for c in p.get("trace_codes", "").split(",") if c]
    for key in ("ref_user_id", "from_user_id", "to_user_id"):
        if p[key] not in COMPANIES:
            return fail("ENT_NOT_FOUND", "企业不存在:" + p[key])
    if bill_type not in BILL_TYPES:
        return fail("BILL_TYPE_ERROR", "未知单据类型:" + p["bill_type"])
    if p["ref_user_id"] != (p["from_user_id"] if bill_type >= 200 else p["to_user_id"]):
        return fail("USER_ERROR", "操作企业不是单据的" + ("发货方" if bill_type >= 200 else "收货方"))
    if p["drug_id"] not in DATA["drugs"]:
        return fail("DRUG_NOT_FOUND", "药品不存在:" + p["drug_id"])
    if not codes:
        return fail("CODE_EMPTY", "追溯码不能为空")
    bad = [c for c in codes if len(c) != 20 or not c.isdigit()]
    if bad:
        return fail("CODE_ERROR", "追溯码格式错误:" + bad[0])
    bill = next((b for b in BILLS if b["bill_code"] == p["bill_code"] and b["ref_user_id"] == p["ref_user_id"]), None)
    if bill is None:
        bill = {k: p[k] for k in ("bill_code", "bill_time", "ref_user_id", "from_user_id", "to_user_id")}
        bill.update(bill_type=bill_type, lines=[])
        BILLS.append(bill)
    elif (bill["bill_type"], bill["from_user_id"], bill["to_user_id"]) != (bill_type, p["from_user_id"], p["to_user_id"]):
        return fail("BILL_EXISTS", "单据号已存在且类型或往来企业不同:" + p["bill_code"])
    dup = set(codes) & {l["code"] for l in bill["lines"]}
    if dup:
        return fail("CODE_DUPLICATE", "追溯码已在单据中:" + sorted(dup)[0])
    for c in codes:
        bill["lines"].append({"code": c, "drug_id": p["drug_id"], "batch": DATA["codes"].get(c, {}).get("batch", "")})
    return ok(p["bill_code"], "上传成功")


def find_outbound(bill_code, from_id, to_id):
    return next((b for b in BILLS if b["bill_code"] == bill_code and b["bill_type"] >= 200
                 and b["from_user_id"] == from_id and b["to_user_id"] == to_id), None)


def upbill_detail_withcode(p):
    """This API names its flag "success" instead of "response_success"."""
    r = upbill_result(p)
    r["success"] = r.pop("response_success")
    return {"result": r}


def upbill_result(p):
    need(p, "ref_ent_id", "bill_code", "from_ref_user_id", "to_ref_user_id")
    if p["ref_ent_id"] != p["to_ref_user_id"]:
        return fail("NO_PERMISSION", "只有收货企业可以查询该单据")
    bill = find_outbound(p["bill_code"], p["from_ref_user_id"], p["to_ref_user_id"])
    if bill is None:
        return fail("BILL_NOT_FOUND", "单据不存在:" + p["bill_code"])
    groups = {}
    for l in bill["lines"]:
        g = groups.setdefault((l["drug_id"], l["batch"]), {
            "drug_id": l["drug_id"], "physic_name": DATA["drugs"].get(l["drug_id"], ""),
            "produce_batch_no": l["batch"], "code_info_list_dto_list": []})
        g["code_info_list_dto_list"].append({"code": l["code"]})
    return ok({"bill_code": bill["bill_code"], "drug_infos_dto_list": list(groups.values())})


def listupout(p):
    need(p, "ref_ent_id", "begin_date", "end_date")
    if p["ref_ent_id"] not in COMPANIES:
        return {"result": fail("ENT_NOT_FOUND", "企业不存在:" + p["ref_ent_id"])}
    try:
        begin, end = (datetime.strptime(p[k], "%Y-%m-%d").date() for k in ("begin_date", "end_date"))
    except ValueError:
        return {"result": fail("DATE_ERROR", "日期格式应为yyyy-MM-dd")}
    rows = [{"bill_code": b["bill_code"], "bill_type": b["bill_type"], "bill_time": b["bill_time"],
             "from_ref_user_id": b["from_user_id"], "to_ref_user_id": b["to_user_id"]}
            for b in sorted(BILLS, key=lambda b: b["bill_time"])
            if b["bill_type"] >= 200 and b["to_user_id"] == p["ref_ent_id"]
            and begin <= datetime.strptime(b["bill_time"][:10], "%Y-%m-%d").date() <= end]
    return {"result": ok(paged(p, rows, 20))}


def getbyrefentid(p):
    need(p, "ref_ent_id", "dest_ref_ent_id")
    for key in ("ref_ent_id", "dest_ref_ent_id"):
        if p[key] not in COMPANIES:
            return {"result": fail("ENT_NOT_FOUND", "企业不存在:" + p[key])}
    c = COMPANIES[p["dest_ref_ent_id"]]
    return {"result": ok({"ent_name": c["name"], "ent_id": c["ent_id"], "ref_ent_id": c["ref_ent_id"]})}


APIS = {
    "alibaba.alihealth.drug.kyt.getentinfo": getentinfo,
    "alibaba.alihealth.drug.kyt.listparts": listparts,
    "alibaba.alihealth.drug.kyt.uploadinoutbill": uploadinoutbill,
    "alibaba.alihealth.drug.bill.upbill.detail.withcode": upbill_detail_withcode,
    "alibaba.alihealth.drug.kyt.listupout": listupout,
    "alibaba.alihealth.drug.kyt.getbyrefentid": getbyrefentid,
}


def handle(p):
    method = p.get("method", "")
    if not method:
        raise Fault("21", "Missing method")
    if method not in APIS:
        raise Fault("22", "Invalid method")
    secret = DATA["apps"].get(p.get("app_key", ""))
    if secret is None:
        raise Fault("29", "Invalid app Key")
    text = secret + "".join(k + v for k, v in sorted(p.items()) if k != "sign" and v) + secret
    if p.get("sign_method", "md5") != "md5" or hashlib.md5(text.encode("utf-8")).hexdigest().upper() != p.get("sign"):
        raise Fault("25", "Invalid signature")
    return {method.replace(".", "_") + "_response": APIS[method](p)}


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0)).decode("utf-8")
        p = {k: v[0] for k, v in parse_qs(body, keep_blank_values=True).items()}
        try:
            answer = handle(p)
        except Fault as e:
            answer = {"error_response": {"code": e.args[0], "msg": e.args[1], "sub_msg": e.args[1]}}
        data = json.dumps(answer, ensure_ascii=False).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "application/json;charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, fmt, *args):
        sys.stderr.write("alihealth: " + (fmt % args) + "\n")


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 18701
    sys.stderr.write("alihealth stand-in on 127.0.0.1:%d\n" % port)
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
