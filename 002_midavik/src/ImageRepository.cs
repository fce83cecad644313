using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The facade's image store: a finished download's texture under its alias; a download that
/// ended with an error adds nothing, and a later image replaces one with the same alias.
/// </summary>
public class ImageRepository : IImageRepository
{
	private Dictionary<string, Texture2D> _images = new Dictionary<string, Texture2D>();

	public void AddImage(string alias, WWW loader)
	{
		if (!string.IsNullOrEmpty(loader.error))
		{
			return;
		}
		_images[alias] = loader.texture;
	}
}
