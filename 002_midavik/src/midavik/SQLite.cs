/*
 * Keeps the game's data in one SQLite file under the persistent data path, with a backup copy
 * beside it, and serves it through one shared instance. When the instance is built, it checks the
 * live file and the backup against their ".chk" hash sidecars and restores from the backup or the
 * bundled boot copy before it opens the connection. It then creates one accessor per table, and
 * checkVersion rebuilds every table when the stored version differs. Writes that are not followed
 * by syncDBs leave the live hash stale, so the next startup treats the live file as invalid. The
 * namespace section declares the plain value objects; their shared base VO holds id and the
 * timestamps.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using UnityEngine;
using midavik;

public sealed partial class SQLite : IDataProvider
{
	/// <summary>
	/// These names are appended straight into CREATE TABLE text as column types, so each must be a
	/// valid SQLite type name.
	/// </summary>
	public enum TYPES { TEXT, NUMERIC, INTEGER, REAL };

	private const string DBNAME = "lp_recharge";
	private const string DBNAME_BACKUP = "lp_recharge.1";
	private const string HASHEXT = ".chk";
	/// <summary>
	/// checkVersion compares this with the "dbversion" config row, so changing it makes every table
	/// be recreated on the next check.
	/// </summary>
	private const string DBVERSION = "0.0.19";
	private SqliteDatabase _db;
	private midavik.Configs _config;
	private midavik.Maps _maps;
	private midavik.Rounds _rounds;
	private midavik.Settings _settings;
	private midavik.Statistics _statistics;
	private midavik.Items _items;
	private midavik.Achievements _achievements;
	private midavik.Sectors _sectors;
	private midavik.Users _users;
	private midavik.UserItems _useritems;
	private midavik.UserAchievements _userachievements;
	/// <summary>
	/// Set only when no boot file existed and an empty file was created, so checkVersion rebuilds
	/// without reading config from a database that has no tables.
	/// </summary>
	private bool _emptyDB;
	/// <summary>
	/// Raised by checkDBHash on a hash mismatch but not when the hash file is missing, and cleared
	/// when QueryDBHashFailFlag reads it.
	/// </summary>
	private bool _dbhashfailflag;

	/// <summary>
	/// validateDBs must run before the database is opened, so that a restored or boot copy is in
	/// place when the connection is made.
	/// </summary>
	private SQLite()
	{
		_emptyDB = false;
		_dbhashfailflag = false;
		validateDBs();

		_db = new SqliteDatabase(DBNAME);

		_config = new midavik.Configs();
		_maps = new midavik.Maps();
		_rounds = new midavik.Rounds();
		_settings = new midavik.Settings();
		_statistics = new midavik.Statistics();
		_items = new midavik.Items();
		_achievements = new midavik.Achievements();
		_sectors = new midavik.Sectors();
		_users = new midavik.Users();
		_useritems = new midavik.UserItems();
		_userachievements = new midavik.UserAchievements();
	}

	/// <summary>
	/// The file checks and copying run when this static initializer runs, before the first use of
	/// Instance returns.
	/// </summary>
	private static readonly SQLite instance = new SQLite();

	public IConfigs Configs { get { return _config; } }
	public IMaps Maps { get { return _maps; } }
	public IRounds Rounds  { get { return _rounds; } }
	public ISettings Settings { get { return _settings; } }
	public IStatistics Statistics { get { return _statistics; } }
	public IItems Items { get { return _items; } }
	public IAchievements Achievements { get { return _achievements; } }
	public ISectors Sectors { get { return _sectors; } }
	public midavik.UserAchievements UserAchievements { get { return _userachievements; } }
	public midavik.UserItems UserItems { get { return _useritems; } }
	public IUsers Users { get { return _users; } }

	public static SQLite Instance
	{
		get
		{
			return instance;
		}
	}

	public void dropTable(string tablename)
	{
		_db.ExecuteQuery("DROP TABLE IF EXISTS \""+tablename+"\"");
	}

	public void ExecuteNonQuery(string query)
	{
		_db.ExecuteNonQuery(query);
	}	

	public DataTable ExecuteQuery(string query)
	{
		return _db.ExecuteQuery(query);
	}

	public DataTable getFullTable(string tablename)
	{
		return _db.ExecuteQuery("SELECT * FROM \""+tablename+"\"");
	}

	/*Primary key id need not be passed. Its created by default. Primary key is an integer.*/
	public bool createTable(string name, string[] col, Dictionary<string, TYPES> colType, string[] index = null, bool drop = true)
	{
		// drop defaults to true, so an existing table and its data are dropped unless the caller
		// opts out.
		if( drop )
			dropTable(name);

		StringBuilder q;
		TYPES t = TYPES.TEXT;

		// The first column is written apart because it needs no leading comma, and columns missing
		// from colType fall back to TEXT. For col {"name","price"} with price→INTEGER, the result
		// ends `"name" TEXT, "price" INTEGER)`.
		if( colType.ContainsKey(col[0]) )
			t = colType[col[0]];

		q = new StringBuilder("CREATE TABLE IF NOT EXISTS \""+name+"\"(\"id\" integer primary key autoincrement not null, "+
			"\"created\" DATETIME DEFAULT (CURRENT_TIMESTAMP), \"updated\" DATETIME DEFAULT (CURRENT_TIMESTAMP),"+
			"\""+col[0]+"\" "+t );

		for( int i = 1; i < col.Length; i++ )
		{
			t = TYPES.TEXT;
			if( colType.ContainsKey(col[i]) )
				t = colType[col[i]];

			q.Append(", \""+col[i]+"\" "+t);
		}
		q.Append(")");

		try
		{
			_db.ExecuteNonQuery(q.ToString());
		}
		catch( SqliteException )
		{
			// A failure returns false; if index creation fails later, the table already created
			// and any earlier indexes stay in place.
			return false;
		}

		if( index != null )
		{
			for( int i = 0; i < index.Length; i++ )
			{
				// Each index is named table_column, for example "users_slug".
				string indexQuery = "CREATE INDEX \""+name+"_"+index[i]+"\" ON \""+name+"\" (\""+index[i]+"\")";
				try
				{
					_db.ExecuteNonQuery(indexQuery);
				}
				catch( SqliteException )
				{
					return false;
				}
			}
		}

		return true;
	}

	public void checkVersion(bool forceReset = false)
	{
		// A null version never equals DBVERSION, so an empty database or a forced reset always
		// rebuilds.
		string version = _emptyDB || forceReset ? null : _config.getByKey("dbversion").value;
		if( version != DBVERSION || forceReset )
		{
			SQLite that = this;
			(that.Achievements as midavik.Achievements).createTable();
			that.UserAchievements.createTable();
			(that.Items as midavik.Items).createTable();
			(that.Maps as midavik.Maps).createTable();
			(that.Settings as midavik.Settings).createTable();
			(that.Statistics as midavik.Statistics).createTable();
			(that.Sectors as midavik.Sectors).createTable();
			(that.Users as midavik.Users).createTable();
			(that.Configs as midavik.Configs).createTable();
			(that.Rounds as midavik.Rounds).createTable();
			that.UserItems.createTable();
			(that.Configs as midavik.Configs).update("dbversion", DBVERSION);
		}
	}

	/// <summary>
	/// Deletes the live and backup files and then quits, so the next start finds neither file valid
	/// and copies the boot database in again.
	/// </summary>
	public void ResetData()
	{
		string filename = System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, DBNAME);
		if( System.IO.File.Exists(filename) )
			System.IO.File.Delete(filename);

		filename = System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, DBNAME_BACKUP);
		if( System.IO.File.Exists(filename) )
			System.IO.File.Delete(filename);

		UnityEngine.Application.Quit();
	}

	#region DB Hash Functions
	private string CalcDBHash(string dbfile)
	{
		if( !System.IO.File.Exists(dbfile) )
			return string.Empty;

		// The hash has two stages. The MD5 of the file bytes is Base64-encoded, then wrapped with
		// fixed text and the device identifier and hashed again.
		MD5 md5 = MD5.Create();
		var freader = new StreamReader(dbfile);
		byte[] dbhash = md5.ComputeHash(freader.BaseStream);
		string dbhashstring = System.Convert.ToBase64String(dbhash);
		freader.Close();

		// Add device identifier and another hash
		string prelocked = string.Format("23be7a{0}17{1}91cce5;Wastelands", dbhashstring, SystemInfo.deviceUniqueIdentifier);
		// Because the device identifier is mixed in, a database and its .chk file copied from
		// another device fail the check.
		byte[] lockedhash = md5.ComputeHash( System.Text.Encoding.ASCII.GetBytes(prelocked) );
		string lockedhashstring = System.Convert.ToBase64String(lockedhash);

		return lockedhashstring;
	}
	#endregion

	#region File I/O
	public void validateDBs()
	{
		// Valid live: refresh the backup from it. Invalid live with a valid backup: restore the
		// backup. Neither valid: start from the boot copy and back it up.
		bool liveValid = isDBValid();
		bool backupValid = isDBValid(true);

		if( !liveValid )
		{
			// no valid db files
			if( !backupValid )
			{
				copyBootToLive();
				copyLiveToBackup();
			}
			else
			{
				// restore backup to live
				copyBackupToLive();
			}
		}
		else
			copyLiveToBackup();
	}

	public bool checkDBHash(bool useBackup = false)
	{
		string localFile = Path.Combine(Application.persistentDataPath, useBackup ? DBNAME_BACKUP : DBNAME);
		string hashFile = localFile+HASHEXT;

		// A missing hash file counts as invalid, but the fail flag is left alone.
		if( !File.Exists(hashFile) )
			return false;

		string dbhash = File.ReadAllText(hashFile);
		if( dbhash == CalcDBHash(localFile) )
			return true;

		_dbhashfailflag = true;
		return false;
	}

	public void updateDBHash(bool useBackup = false)
	{
		string localFile = Path.Combine(Application.persistentDataPath, useBackup ? DBNAME_BACKUP : DBNAME);
		string hashFile = localFile+HASHEXT;

		string newHash = CalcDBHash(localFile);
		File.WriteAllText(hashFile, newHash);
	}

	public void copyBackupToLive()
	{
		string backupFile = Path.Combine(Application.persistentDataPath, DBNAME_BACKUP);
		string localFile = Path.Combine(Application.persistentDataPath, DBNAME);
		if( File.Exists(backupFile) )
		{
			if( File.Exists(localFile) )
				File.Delete(localFile);

			// The existing live file is deleted first, then the live hash is rewritten so the
			// restored copy passes the next check.
			File.Copy(backupFile, localFile, true);
			updateDBHash();
		}
	}
	public void copyLiveToBackup()
	{
		string liveFile = Path.Combine(Application.persistentDataPath, DBNAME);
		string backupFile = Path.Combine(Application.persistentDataPath, DBNAME_BACKUP);
		if( File.Exists(liveFile) )
		{
			File.Copy(liveFile, backupFile, true);
			// Only the backup's hash is refreshed here; the live hash is untouched.
			updateDBHash(true);
		}
	}

	public void copyBootToLive()
	{
		string bootFile = Path.Combine(Application.streamingAssetsPath, DBNAME);
		string localFile = Path.Combine(Application.persistentDataPath, DBNAME);

		// A URL-style streaming assets path cannot be read with File APIs, so the file is fetched
		// with WWW, and this blocks until the download finishes.
		if( bootFile.Contains("://") )
		{
			WWW www = new WWW(bootFile);
			while( !www.isDone );
			if( String.IsNullOrEmpty(www.error) )
				File.WriteAllBytes(localFile, www.bytes);			
		}
		else if( File.Exists(bootFile) )
		{
			File.Copy(bootFile, localFile, true);
			updateDBHash();
		}
		else
		{
			// With no boot file, an empty file is created and _emptyDB marks that no tables or
			// config exist yet.
			File.Create(localFile).Dispose();
			_emptyDB = true;
		}
	}

	private bool isDBValid(bool useBackup = false)
	{
		string localFile = Path.Combine(Application.persistentDataPath, useBackup ? DBNAME_BACKUP : DBNAME);
		string hashFile = localFile+HASHEXT;
		bool exists = File.Exists(localFile);
		bool newhash = checkDBHash(useBackup);

		return exists && newhash;
	}

	public void syncDBs()
	{
		// The live hash is refreshed first, so that copyLiveToBackup then copies a file whose
		// state matches, and it rehashes the backup.
		updateDBHash();
		copyLiveToBackup();
	}

	public bool QueryDBHashFailFlag()
	{
		// Reads and resets the flag, so each mismatch is reported to only one caller.
		bool flag = _dbhashfailflag;
		_dbhashfailflag = false;
		return flag;
	}
	#endregion
}

namespace midavik
{
	public class Achievement : midavik.VO { public string _id, description, image, name, title, slug, type, user_id, map_id;
		public int group_id, group_order, group_count, reward_crystals, offset, target; public string task_type;
		public int hidden, hide_progress_after_completion, complete, value, seen, collected; }

	public class Config : midavik.VO { public string key, value; }

	public class Item : midavik.VO
	{
		public string _id, name, gender; public int price, price_sell, min_rank, item_level;
		public string type, category, model3d, description, texture, shopimage, slug, hash;
		public int power, health, shield, armor, regen, level, active, amount, looted;
		public string user_id;
		private static Dictionary<string, int> bfl;

		/// <summary>
		/// Names other than the five stat fields, including a differently cased name, return 0.
		/// </summary>
		public int getAttribute(string attr)
		{
			switch( attr )
			{
			case "power": return power;
			case "health": return health;
			case "shield": return shield;
			case "armor": return armor;
			case "regen": return regen;
			}

			return 0;
		}

		public Item Clone()
		{
			// The shallow copy shares only string references, which cannot be changed in place, so
			// the clone's fields can be edited freely.
			return (Item) this.MemberwiseClone();
		}
	}

	public class Map : midavik.VO 
	{ public string _id, name, description, title, achievement_id, data, light_preset, loot_setting, sector_id, slug, type;
		public int rank_requirement, threshold_1star, threshold_2star, threshold_3star, order, loot_min, loot_max, crystal_drops, revive_cost, crystal_drops_multiplier; }

	public class Round : midavik.VO
	{ public string user_id, map_id, sector_id; public int revives, duration, score, stars, submitted, combo, multiplier, humans, hybrids, loot, crystals; }

	public class Sector : midavik.VO
	{ public string _id, name, description, slug, background, image, introduction;
		public int order, rank_requirement; }

	public class Setting : midavik.VO { public string name, slug, type; public float value; public string connects_to; }

	public class User : midavik.VO
	{ public string _id, name, facebook_id, gender; public int crystals; public string hash1, hash2; }

	public class VO
	{
		public int id;
		public string created, updated;

		// simply returns all properties and values of this instance
		public override string ToString()
		{
			// GetFields returns the public instance fields, including the inherited id, created
			// and updated fields, so every value object prints without its own override.
			var type = GetType();
			var fields = type.GetFields();

			string r = type.Name + "::";
			foreach( var f in fields )
				r += "\n" + f.Name + " : " + f.GetValue(this);

			return r;
		}
	}
}
