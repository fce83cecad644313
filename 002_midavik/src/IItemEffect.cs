/// <summary>
/// An effect an item puts on the player (e.g. flaming shoes); effects form a chain through addNext,
/// so one call reaches every effect of the chain.
/// </summary>
public interface IItemEffect
{
	void initEffect();
	void destroy();
	void addNext(IItemEffect pItemEffect);
	void makeVisible(bool pVisible);
}
