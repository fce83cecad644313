using UnityEngine;

/// <summary>
/// Keeps images downloaded by PreloadExternalImage under their alias.
/// </summary>
public interface IImageRepository
{
	void AddImage(string alias, WWW loader);
}
