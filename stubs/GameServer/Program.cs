// Stand-in for the game server: the twelve raid-boss calls, state kept in memory.
// dotnet run --project stubs/GameServer -- --port 8080 [--campaign-seconds N] [--stamina-seconds N]; GET /advance?seconds=N moves its clock N seconds on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Numerics;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Web;
using D = System.Collections.Generic.Dictionary<string, object>;

// What src/RaidBossSetting.KeyAndBossHp.cs (the key and the boss HP table, shared with the game) needs.
public partial class RaidBossSetting
{
    static Dictionary<int, string> bossMaxHpData = new Dictionary<int, string>();
    public static string Key { get { return API_KEY; } }

    public static BigInteger MaxHp(int level)
    {
        if (bossMaxHpData.Count == 0) InitializeBossMaxHpData();
        return BigInteger.Parse(bossMaxHpData[Math.Min(level, 1500)]);
    }
}

class Player { public int id, stamina = 3, nextLevel = 1, deflate; public long healFrom; public string uuid, name; public Dictionary<int, int> points = new Dictionary<int, int>(); }
class Boss { public int id, level, cid; public long insert; public Player owner; public BigInteger maxHp, hp; public List<D> hist = new List<D>(), reinf = new List<D>(); public List<(string id, long time, BigInteger damage)> pending = new List<(string, long, BigInteger)>(); }
class Prize { public int id, quantity, cid; public Player owner, detector; public string json; public bool taken; }

static class GameServer
{
    const int BossLife = 7200;
    static long campaignSeconds = 7 * 24 * 3600, origin = 1704056400; // weekly from Mon 2024-01-01 06:00 JST
    static long staminaSeconds = 1200, now, offset;
    static int bossCount;
    static List<Player> players = new List<Player>();
    static List<Boss> bosses = new List<Boss>();
    static List<Prize> prizes = new List<Prize>();

    static void Main(string[] args)
    {
        int port = 8080;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
            if (args[i] == "--campaign-seconds") { campaignSeconds = long.Parse(args[i + 1]); origin = DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
            if (args[i] == "--stamina-seconds") staminaSeconds = long.Parse(args[i + 1]);
        }
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("listening on http://127.0.0.1:" + port + "/");
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            string body;
            try
            {
                var form = HttpUtility.ParseQueryString(new StreamReader(ctx.Request.InputStream).ReadToEnd());
                string api = ctx.Request.Url.Segments.Last();
                body = api == "advance" ? "clock +" + (offset += long.Parse(ctx.Request.QueryString["seconds"])) + " s" : Handle(api, form["uuid"], Decrypt(form["params"]));
            }
            catch (Exception e)
            {
                ctx.Response.StatusCode = 400;
                body = e.Message;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }

    static string Decrypt(string data)
    {
        byte[] bytes = Convert.FromBase64String(data);
        using Aes aes = Aes.Create();
        aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(RaidBossSetting.Key));
        return Encoding.UTF8.GetString(aes.DecryptCbc(bytes.AsSpan(16), bytes.AsSpan(0, 16)));
    }

    static string Json(object o) { return JsonSerializer.Serialize(o); }
    static int Cid() { return (int)((now - origin) / campaignSeconds) + 1; }
    static D Weekly(int cid)
    {
        long start = origin + (cid - 1) * campaignSeconds;
        return new D { { "campaignId", cid }, { "currentCampaignStartSec", start }, { "currentCampaignLastDateSec", start + campaignSeconds } };
    }

    static string Handle(string api, string uuid, string param)
    {
        now = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + offset;
        string[] p = param.Split(';', api == "MAIN_SERVER_LOGIN" ? 1 : api == "CALL_FOR_REINFORCEMENTS" ? 3 : int.MaxValue);
        // Reinforcements land when their time comes (within the boss's life); then old bosses go.
        foreach (Boss b in bosses.ToList())
            foreach (var r in b.pending.Where(r => r.time <= now && r.time <= b.insert + BossLife).ToList())
                if (b.hp > 0) { b.pending.Remove(r); Hit(b, r.id, r.damage); }
        bosses.RemoveAll(b => now >= b.insert + BossLife);

        if (api == "MAIN_SERVER_LOGIN")
        {
            Player pl = players.Find(x => x.uuid == uuid);
            if (pl == null) players.Add(pl = new Player { id = players.Count + 1, uuid = uuid });
            pl.name = p[0];
            return Json(new D { { "result", "ok" }, { "playerId", pl.id } });
        }
        if (api == "GET_RANKING_LIST")
        {
            int cid = Cid() - int.Parse(p[0]);
            return Json(new D { { "rows", Ranked(cid).Take(301).Select(x => new D { { "playerId", "" + x.id }, { "name", x.name }, { "point", "" + x.points[cid] } }).ToList() } });
        }
        if (api == "GET_OLD_RANK")
        {
            int cid = Cid() - int.Parse(p[0]);
            Player pl = players.First(x => "" + x.id == p[1]);
            if (cid < 1) return Json(new D { { "status", 40 } });
            if (!pl.points.ContainsKey(cid)) return Json(new D { { "status", 0 }, { "weeklyData", Weekly(cid) } });
            return Json(new D { { "status", 1 }, { "rank", Rank(pl, cid) }, { "point", "" + pl.points[cid] }, { "weeklyData", Weekly(cid) } });
        }
        Player me = players.First(x => "" + x.id == p[0]);
        Heal(me);
        switch (api)
        {
            case "GET_AND_UPDATE_RAIDBOSSES_STATUS":
                if (!bosses.Any(b => b.owner == me) && !prizes.Any(x => x.owner == me && x.detector == me && !x.taken))
                {
                    BigInteger hp = RaidBossSetting.MaxHp(me.nextLevel);
                    bosses.Add(new Boss { id = ++bossCount, owner = me, level = me.nextLevel, maxHp = hp, hp = hp, insert = now, cid = Cid() });
                }
                return Json(new D {
                    { "player", new D { { "latestStamina", "" + me.stamina }, { "nextStaminaHealSec", me.stamina < 3 ? me.healFrom + staminaSeconds - now : 0 }, { "reinforceDeflateCount", "" + me.deflate } } },
                    { "currentCampaignId", Cid() },
                    { "campaignData", Weekly(Cid()) },
                    { "bossDatas", bosses.Where(b => b.owner == me || b.reinf.Any(r => (string)r["id"] == p[0])).Select(b => new D {
                        { "id", "" + b.id }, { "detectorPlayerId", "" + b.owner.id }, { "detectorPlayerName", b.owner.name }, { "level", "" + b.level },
                        { "maxHitpointBignum", b.maxHp.ToString() }, { "currentHitpointBignum", b.hp.ToString() }, { "insertUnixtime", "" + b.insert },
                        { "campaignId", "" + b.cid }, { "attackHistoriesJSON", Json(b.hist) }, { "reinforcementIDs", b.reinf } }).ToList() } });
            case "ATTACK_RAIDBOSS":
            {
                Boss b = bosses.First(x => "" + x.id == p[1]);
                // Attacking your own boss costs 1; on another's boss the first attack is free.
                if (b.owner == me || b.hist.Any(h => (string)h["id"] == p[0])) UseStamina(me);
                int prizeId = Hit(b, p[0], BigInteger.Parse(p[2]));
                return prizeId == 0 ? "{}" : Json(new D { { "prizeId", prizeId } });
            }
            case "CALL_FOR_REINFORCEMENTS":
            {
                Boss b = bosses.First(x => "" + x.id == p[1] && x.owner == me);
                foreach (JsonElement e in JsonDocument.Parse(p[2]).RootElement.EnumerateArray())
                {
                    string id = e.GetProperty("id").GetString();
                    if (!id.StartsWith("A_")) continue;
                    D r = new D { { "id", id } };
                    if (e.TryGetProperty("unixtime", out JsonElement t))
                    {
                        r["unixtime"] = t.GetInt64();
                        b.pending.Add((id, t.GetInt64(), BigInteger.Parse(e.GetProperty("damage").GetString())));
                    }
                    b.reinf.Add(r);
                }
                return Json(new D { { "result", "ok" } });
            }
            case "STAMINA_RESTORE":
                me.stamina = 3;
                return Json(new D { { "result", "ok" } });
            case "USE_STAMINA":
                UseStamina(me);
                return Json(new D { { "result", "ok" } });
            case "GET_PRIZE_LIST":
            {
                var rows = prizes.Where(x => x.owner == me && !x.taken).Select(x => new D { { "id", "" + x.id }, { "quantity", "" + x.quantity }, { "additionalJSON", x.json } }).ToList();
                return Json(new D { { "total", rows.Count }, { "rows", rows } });
            }
            case "GET_PRIZE":
            {
                Prize x = prizes.First(x => "" + x.id == p[1] && x.owner == me);
                if (!x.taken) AddPoints(me, x.cid, x.quantity);
                x.taken = true;
                return Json(new D { { "result", "ok" } });
            }
            case "GET_CURRENT_RANK":
                if (!me.points.ContainsKey(Cid())) return Json(new D { { "status", "false" } });
                return Json(new D { { "status", "true" }, { "rank", "" + Rank(me, Cid()) }, { "point", "" + me.points[Cid()] } });
            case "ADD_RANKING_POINT":
                AddPoints(me, int.Parse(p[2]), int.Parse(p[1]));
                return Json(new D { { "result", "ok" } });
        }
        throw new Exception("unknown API " + api);
    }

    static void Heal(Player pl)
    {
        while (pl.stamina < 3 && now >= pl.healFrom + staminaSeconds)
        {
            pl.stamina++;
            pl.healFrom += staminaSeconds;
        }
    }

    static void UseStamina(Player pl)
    {
        if (pl.stamina == 3) pl.healFrom = now;
        if (pl.stamina > 0) pl.stamina--;
    }

    static void AddPoints(Player pl, int cid, int point)
    {
        pl.points[cid] = (pl.points.ContainsKey(cid) ? pl.points[cid] : 0) + point;
    }

    static IEnumerable<Player> Ranked(int cid)
    {
        return players.Where(x => x.points.ContainsKey(cid)).OrderByDescending(x => x.points[cid]).ThenBy(x => x.id);
    }

    static int Rank(Player pl, int cid)
    {
        return 1 + players.Count(x => x.points.ContainsKey(cid) && x.points[cid] > pl.points[cid]);
    }

    // Adds one attack; a kill gives the owner a prize and every other player who attacked half of
    // it, and returns the attacker's prize id (0 when the boss lives on).
    static int Hit(Boss b, string attacker, BigInteger damage)
    {
        b.hist.Add(new D { { "id", attacker }, { "damage", damage.ToString() } });
        b.hp -= damage;
        if (b.hp > 0) return 0;
        b.hp = 0;
        bosses.Remove(b);
        b.owner.nextLevel = b.level + 1;
        string json = Json(new D { { "detectorPlayerId", "" + b.owner.id }, { "detectorPlayerName", b.owner.name }, { "level", "" + b.level },
            { "campaignId", "" + b.cid }, { "attackHistories", b.hist }, { "reinforcements", b.reinf } });
        int prizeId = 0;
        foreach (Player pl in players.Where(x => x == b.owner || b.hist.Any(h => (string)h["id"] == "" + x.id)))
        {
            pl.deflate++;
            prizes.Add(new Prize { id = prizes.Count + 1, owner = pl, detector = b.owner, cid = b.cid, json = json, quantity = (200 + 4 * (b.level - 1)) / (pl == b.owner ? 1 : 2) });
            if ("" + pl.id == attacker) prizeId = prizes.Count;
        }
        return prizeId;
    }
}
