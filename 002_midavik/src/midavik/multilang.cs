/// <summary>
/// Typy tabel bazy danych
/// </summary>
namespace midavik
{
    /// <summary>
    /// Four setting scopes, with GLOBAL as zero.
    /// </summary>
    public enum SETTINGTYPES
    {
	    GLOBAL,
	    MAP,
	    USER,
	    ITEM
    }

    /// <summary>
    /// Members are lowercase, so ToString returns these exact strings, for example users.
    /// </summary>
    public enum TABLENAMES 
    { 
	    achievements, 
	    configs, 
	    items, 
	    maps,
	    rounds,
	    sectors,
	    settings,
	    statistics,
	    userachievements,
	    useritems,
	    users
    }
}
