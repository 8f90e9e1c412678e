// Stands in for the game server's static tables: the Data/*.txt files, served by the base-data calls and read by the
// server itself (prices, rates, rewards). A file holds one row a line, "data fields | hangle fields", each '='-joined.
static class Tables
{
	public class Row
	{
		public string[] D, H;
		public int this[int i] => int.Parse(D[i]);
	}

	public static Dictionary<string, List<Row>> Files = new();
	public static List<Row> Units, Heroes, Skills, Items, Rewards, Quests, Shop, Floors, Fields, Missions, Bots, Sys;
	public static string[] Areas;
	public static int[][] System;		// the 13 tables of 1002, as numbers
	static string Dir;

	public static List<Row> Read(string name)
	{
		List<Row> rows = new();
		foreach(string line in File.ReadAllLines(Path.Combine(Dir, name + ".txt")))
		{
			if(line.Trim().Length == 0 || line.StartsWith("#")) continue;
			string[] p = line.Split('|');
			rows.Add(new Row { D = p[0].Trim().Split('='), H = p.Length > 1 ? p[1].Trim().Split('=') : new string[0] });
		}
		return rows;
	}

	public static void Load(string dir)
	{
		Dir = dir;
		foreach(string path in Directory.GetFiles(dir, "*.txt"))
			Files[Path.GetFileNameWithoutExtension(path)] = Read(Path.GetFileNameWithoutExtension(path));
		Units = Files["1010"]; Skills = Files["1011"]; Items = Files["7000"]; Rewards = Files["7001"]; Quests = Files["8000"];
		Heroes = Units.Where(r => r[0] < 30000).ToList();		// the soldiers (from 30000) are in no draw
		Shop = Files["6000"]; Floors = Files["3300"]; Fields = Files["3400"]; Bots = Files["5013"]; Sys = Files["1002"];
		Areas = Files["4001"][0].D;
		Missions = Files["4001"].Skip(1).ToList();
		System = Sys.Select(r => r.D.Select(int.Parse).ToArray()).ToArray();
	}

	public static Row Unit(int id) => Units.FirstOrDefault(r => r[0] == id);
	public static Row Item(int id) => Items.FirstOrDefault(r => r[0] == id);
	public static Row Reward(int id) => Rewards.FirstOrDefault(r => r[0] == id);
	public static Row Quest(int id) => Quests.FirstOrDefault(r => r[0] == id);
	public static Row Product(int id) => Shop.FirstOrDefault(r => r[0] == id);

	// 1002 readers, indexed as the client indexes them (ScGData.Set...)
	static int S(int t, int i) => System[t][i];
	public static int PowerUpPrice(int level, int grade) => S(0, S(0, 1) * grade + 3 + level);
	public static int PowerUpRate(int matGrade, int grade) => S(0, S(0, 1) * grade + 12 + matGrade);
	public static int PowerUpBonus(int matGrade, int grade) => S(0, S(0, 1) * grade + 12 + 6 + matGrade);
	public static int FusionPrice(int grade) => S(2, 2 + grade);
	public static int AwakeExp(bool sameID) => S(3, sameID ? 3 : 2);
	public static int AwakePrice(int level) => S(3, 6 + Math.Min(level, 4));
	public static int SellPrice(int grade, int lv) => S(4, 2 + grade) + S(4, 8) * lv;
	public static int ItemPrice(int kind, int grade) => S(5, 2 + kind * S(5, 1) + grade);	// 0 power-up 1 promotion 2 sell 3 unequip 4 refine
	public static int ItemExp(int grade, int matGrade) => S(6, 2 + S(6, 1) * grade + matGrade);
	public static int MaxItems(int n) => S(7, 2 + n * S(7, 1));
	public static int ItemSlotPrice(int n) => S(7, 3 + n * S(7, 1));
	public static int MaxUnits(int n) => S(8, 2 + n * S(8, 1));
	public static int UnitSlotPrice(int n) => S(8, 3 + n * S(8, 1));
	public static int UnitMaxExp(int lv) => S(9, 1 + Math.Min(lv, S(9, 0)));
	public static int UserMaxExp(int lv) => S(10, 1 + Math.Min(lv, S(10, 0)));
	public static int EvolutionPrice(int grade) => S(11, 2 + grade);

	// the 144 stages repeat the 8 rows of one area (see Data/4001.txt)
	public static string[] Mission(int i)
	{
		string[] m = (string[])Missions[i % Missions.Count].D.Clone();
		int up = 2 * (i / Missions.Count);
		m[0] = i.ToString();
		m[1] = (int.Parse(m[1]) + up).ToString();
		m[2] = (i % 48 / 8).ToString();
		m[3] = (i % 8).ToString();
		m[16] = (int.Parse(m[16]) + up).ToString();
		m[18] = (int.Parse(m[18]) + up).ToString();
		return m;
	}

	// ---- the base-data answers ----

	// "N=R=H=" + rows, names in the hangle part (the layout of 1010, 1011, 6000, 7001, 8000, 3400)
	static string Grid(List<Row> rows, int h)
	{
		string data = rows.Count + "=" + rows[0].D.Length + "=" + h + "=" + string.Join("=", rows.Select(r => string.Join("=", r.D)));
		return Program.Reply("0=0=0", data, string.Join("=", rows.Select(r => string.Join("=", r.H))));
	}

	public static string Answer(int call)
	{
		switch(call)
		{
			case 1002: return Program.Reply(string.Join("&", Sys.Select(r => string.Join("=", r.D))), "0", "0");
			case 1003: return string.Join("===", Files["1003"].Select(r => string.Join("=", r.D)));
			case 1010: return Grid(Units, 2);
			case 1011: return Grid(Skills, 2);
			case 3300: return Program.Reply("0=0=0", Floors.Count + "=6=" + string.Join("=", Floors.Select(r => string.Join("=", r.D))), "0");
			case 3400: return Grid(Fields, 2);
			case 4001: return Program.Reply("0=0=0", "144=25", string.Join("=", Areas) + "=" + string.Join("=", Enumerable.Range(0, 144).Select(i => string.Join("=", Mission(i)))));
			case 5001:
				string blocks = "";
				for(int b = 0; b < 4; b++)
				{
					List<Row> rows = Files["5001"].Where(r => r[0] == b).ToList();
					blocks += rows.Count + "=" + (rows[0].D.Length - 1) + "=" + string.Join("=", rows.Select(r => string.Join("=", r.D.Skip(1)))) + "=";
				}
				return Program.Reply("0=0=0", blocks, "0");
			case 6000: return Grid(Shop, 3);
			case 7000:
				// Layout of 7000 (read by ScGData.SetBaseItemArr), in the style of the other tables:
				// data[0] = row count N (nItemRow), data[1] = stride R (10), data[2] = hangle stride H (1);
				// row i at data[3 + i*R]: +0 ID (nItemID), +1 imgNum (nItemImgNum), +2 type 0 weapon/1 armor/2 supporter (nItemType),
				// +3 grade 0..5 (nItemGrade), +4 statID 1 (nItemStatID[0,i]), +5 base stat 1 (nItemBaseStat[0,i]), +6 stat added per
				// power-up 1 (nItemAddStat[0,i]), +7 statID 2, +8 base stat 2, +9 added stat 2 ([1,i]); nItemArrNum[i] = i;
				// hangle[i*H] = name (strItemName[i]); strAddStatName[k,i] comes from SetItemAddStatName(nItemStatID[k,i], ref ...).
				return Grid(Items, 1);
			case 7001: return Grid(Rewards, 1);
			case 8000: return Grid(Quests, 2);
		}
		return null;
	}
}
