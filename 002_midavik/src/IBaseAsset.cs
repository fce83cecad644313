/// <summary>
/// An asset held by a repository: the asset itself, its warm-up and its release.
/// </summary>
public interface IBaseAsset<T>
{
	T getAsset();
	void preloadToGPU();
	void clean();
}
