// Stands in for the game's PHP server (http://api.game.example/projectt020/...), which can't be had.
// The client keeps its host name; the standard http_proxy setting points its HttpClient here, so a request arrives in proxy
// form ("POST http://api.game.example/projectt020/t_adata/get_ver_data.php HTTP/1.1") with a form body revdata=<payload>.
// The payload is a '='-joined list, encrypted with the game's own UnitObj cipher except for the few calls the client sends plain.
// The answer is what ScNetMgr.NetSendData splits: alarm===data---hangle, alarm and data encrypted, the hangle part plain.
// Each player's state is kept in memory while it runs (Game.cs); the static tables ship in Data/*.txt (Tables.cs), or come from
// the folder GAME_SERVER_DATA names.
using System.Net;
using System.Net.Sockets;
using System.Text;
using ProjectTDLL;

static class Program
{
	// ScNetMgr.SelectUrl: path under /projectt020/ -> call number
	static readonly Dictionary<string, int> Calls = new()
	{
		["t_adata/get_ver_data.php"] = 1001, ["t_adata/get_system_data.php"] = 1002, ["t_adata/get_event_data.php"] = 1003,
		["t_adata/get_unit_data.php"] = 1010, ["t_adata/get_active_skill_data.php"] = 1011,
		["t_member/join_reg.php"] = 1050, ["t_member/login.php"] = 1101,
		["t_unit/powerup.php"] = 1200, ["t_unit/fusion.php"] = 1201, ["t_unit/awakening.php"] = 1202, ["t_unit/sell.php"] = 1203,
		["t_unit/inventory_up.php"] = 1204, ["t_unit/evolution.php"] = 1205, ["t_unit/sell_group.php"] = 1206,
		["t_group/get_list_all.php"] = 2100, ["t_group/set_tacticsdata.php"] = 2201,
		["t_menu/get_gamedata.php"] = 3010, ["t_pvp/get_pvp_data.php"] = 3011, ["t_menu/get_mission_data.php"] = 3012,
		["t_menu/get_battle_data.php"] = 3013, ["t_menu/register_coupon.php"] = 3100, ["t_menu/set_tutorialdata.php"] = 3200,
		["t_menu/set_tutorial3.php"] = 3210, ["t_menu/set_review.php"] = 3220,
		["t_adata/get_labyrinth_data.php"] = 3300, ["t_battle/get_list_labyrinth.php"] = 3301, ["t_battle/set_end_labyrinth.php"] = 3302,
		["t_adata/get_battlefield_data.php"] = 3400, ["t_battle/get_list_battlefield.php"] = 3401, ["t_battle/set_end_battlefield.php"] = 3402,
		["t_adata/get_mission_start.php"] = 4001, ["t_battle/get_list_mission.php"] = 4002, ["t_battle/get_list_boss.php"] = 4003,
		["t_battle/set_end_mission.php"] = 4200, ["t_adata/get_reward_data.php"] = 5001,
		["t_pvp/get_list_arena.php"] = 5010, ["t_pvp/set_end_arena.php"] = 5011, ["t_pvp/get_list_opponent.php"] = 5012,
		["t_pvp/get_list_ranking.php"] = 5013, ["t_adata/get_shop_data.php"] = 6000, ["t_shop/buy_item.php"] = 6200,
		["t_shop/buy_cash.php"] = 6300, ["t_shop/view_ad.php"] = 6400,
		["t_adata/get_equip_data.php"] = 7000, ["t_adata/get_item_data.php"] = 7001, ["t_item/get_list_item.php"] = 7100,
		["t_item/equip.php"] = 7200, ["t_item/powerup.php"] = 7201, ["t_item/promotion.php"] = 7202, ["t_item/sell.php"] = 7203,
		["t_item/inventory_up.php"] = 7204, ["t_item/unequip.php"] = 7205,
		["t_adata/get_quest_data.php"] = 8000, ["t_quest/get_list_quest.php"] = 8100, ["t_quest/clear_quest.php"] = 8200,
		["t_quest/clear_group.php"] = 8201, ["t_mail/get_list_mail.php"] = 9100, ["t_mail/get_mail_item.php"] = 9200,
		["t_friend/get_list_recom.php"] = 10100, ["t_friend/get_list_friend.php"] = 10101, ["t_friend/search_user.php"] = 10102,
		["t_friend/get_visit_data.php"] = 10103, ["t_friend/get_list_supporter.php"] = 10104, ["t_friend/add_friend.php"] = 10200,
		["t_friend/accept_friend.php"] = 10201, ["t_friend/reject_friend.php"] = 10202, ["t_friend/delete_friend.php"] = 10203,
		["t_friend/send_present.php"] = 10204, ["t_friend/get_recommend.php"] = 10300, ["t_friend/send_recommend.php"] = 10301,
		["t_friend/facebookfeed.php"] = 10302,
	};

	static void Main()
	{
		UnitObj.NetDllSetting();
		Tables.Load(Environment.GetEnvironmentVariable("GAME_SERVER_DATA") ?? Path.Combine(AppContext.BaseDirectory, "Data"));
		Game.Seed();
		int port = int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"), out int p) ? p : 8020;
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("listening on 127.0.0.1:" + port);
		while(true)
		{
			TcpClient c = listener.AcceptTcpClient();
			Task.Run(() => Serve(c));
		}
	}

	// one HTTP/1.1 request a connection: request line, headers, Content-Length body; answer 200 and close
	static void Serve(TcpClient client)
	{
		using(client)
		using(NetworkStream ns = client.GetStream())
		{
			try
			{
				MemoryStream buf = new MemoryStream();
				byte[] b = new byte[8192];
				int headEnd = -1;
				while(headEnd < 0)
				{
					int n = ns.Read(b, 0, b.Length);
					if(n <= 0) return;
					buf.Write(b, 0, n);
					headEnd = IndexOf(buf.GetBuffer(), (int)buf.Length, "\r\n\r\n"u8);
				}
				string[] head = Encoding.ASCII.GetString(buf.GetBuffer(), 0, headEnd).Split("\r\n");
				int length = 0;
				string host = "api.game.example";
				foreach(string h in head)
				{
					int c = h.IndexOf(':');
					if(c < 0) continue;
					string key = h.Substring(0, c).Trim().ToLowerInvariant(), val = h.Substring(c + 1).Trim();
					if(key == "content-length") length = int.Parse(val);
					if(key == "host") host = val;
					if(key == "expect" && val.ToLowerInvariant() == "100-continue") ns.Write("HTTP/1.1 100 Continue\r\n\r\n"u8);
				}
				while(buf.Length - headEnd - 4 < length)
				{
					int n = ns.Read(b, 0, b.Length);
					if(n <= 0) break;
					buf.Write(b, 0, n);
				}
				string body = Encoding.UTF8.GetString(buf.GetBuffer(), headEnd + 4, (int)buf.Length - headEnd - 4);
				string target = head[0].Split(' ')[1];
				string answer = Answer(target, host, body);
				byte[] payload = Encoding.UTF8.GetBytes(answer ?? "");
				string status = answer == null ? "404 Not Found" : "200 OK";
				ns.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + payload.Length + "\r\nConnection: close\r\n\r\n"));
				ns.Write(payload);
			}
			catch(Exception e)
			{
				Console.Error.WriteLine("error: " + e);
			}
		}
	}

	static int IndexOf(byte[] a, int len, ReadOnlySpan<byte> s)
	{
		return a.AsSpan(0, len).IndexOf(s);
	}

	// target: "http://host/projectt020/x/y.php" (proxy form) or "/projectt020/x/y.php" (then the Host header names the host)
	static string Answer(string target, string host, string body)
	{
		if(target.StartsWith("http://"))
		{
			int s = target.IndexOf('/', 7);
			host = target.Substring(7, (s < 0 ? target.Length : s) - 7);
			target = s < 0 ? "/" : target.Substring(s);
		}
		int q = target.IndexOf('?');
		if(q >= 0) target = target.Substring(0, q);
		const string root = "/projectt020/";
		if(!target.StartsWith(root) || !Calls.TryGetValue(target.Substring(root.Length), out int call))
		{
			Console.Error.WriteLine("unknown path " + target);
			return null;
		}
		string raw = "";
		foreach(string kv in body.Split('&'))
			if(kv.StartsWith("revdata=")) raw = WebUtility.UrlDecode(kv.Substring(8));
		string[] f = Fields(raw);
		Console.Error.WriteLine(call + " <- " + string.Join("=", f));
		try
		{
			lock(Game.Lock)
				return Game.Handle(call, f, host);
		}
		catch(Exception e)
		{
			Console.Error.WriteLine("error in " + call + ": " + e.Message);
			return Reply("0=0=0", "Error=0=0=0=0", "0");
		}
	}

	// plain payloads start "L=0=0=0=" (1050, 1101, 6300, 10102, 10301); the others are encrypted
	static string[] Fields(string raw)
	{
		string[] f = raw.Split('=');
		if(f.Length > 4 && f[1] == "0" && f[2] == "0" && f[3] == "0") return f;
		return UnitObj.decrypt(raw).Split('=');
	}

	// ---- answers ----

	const string Alphabet = "1234567890ABCDEFGHIJKLMNOPQRTSUVWXYZabcdefghijklmnopqrstuvwxyz-=/&)";

	// alarm===data---hangle; the joiner after an encrypted part is chosen so that the part's last char can't join it
	public static string Reply(string alarm, string data, string hangle)
	{
		string a = Enc(alarm), d = Enc(data);
		return a + Sep(a) + d + Sep(d) + hangle;
	}

	public static string Sep(string part)
	{
		return part.EndsWith("=") ? "---" : "===";
	}

	// UnitObj.encrypt of a '='-joined list; chars outside the cipher's alphabet are dropped first (the cipher would drop them
	// but still advance its key). If the cipher text holds "===" or "---" (which would split it), an int field before that
	// place gets a leading 0 (int.Parse reads the same number) to shift the key, and it is tried again.
	public static string Enc(string plain)
	{
		plain = new string(plain.Where(ch => Alphabet.IndexOf(ch) >= 0).ToArray());
		for(int tries = 0; tries < 40; tries++)
		{
			string e = UnitObj.encrypt(plain);
			int i3 = e.IndexOf("==="), d3 = e.IndexOf("---");
			int bad = i3 < 0 ? d3 : d3 < 0 ? i3 : Math.Min(i3, d3);
			if(bad < 0) return e;
			string[] f = plain.Split('=');
			int pos = 0, pick = -1;
			for(int i = 0; i < f.Length && pos <= bad; pos += f[i].Length + 1, i++)
				if(f[i].Length > 0 && f[i].Length < 9 && f[i] != "0" && f[i].All(char.IsDigit)) pick = i;
			if(pick < 0) break;
			f[pick] = "0" + f[pick];
			plain = string.Join("=", f);
		}
		Console.Error.WriteLine("warning: answer cipher text keeps a separator");
		return UnitObj.encrypt(plain);
	}
}
