using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's 2D art by IMAGE_TYPE: each texture is loaded from Resources under the member's name
/// once, then served from the cache.
/// </summary>
public static class Images {

	static Dictionary<IMAGE_TYPE, Texture2D> textures = new Dictionary<IMAGE_TYPE, Texture2D>();

	public static Texture2D getTexture(IMAGE_TYPE type)
	{
		Texture2D texture;
		if(!textures.TryGetValue(type, out texture)){
			texture = Resources.Load(type.ToString(), typeof(Texture2D)) as Texture2D;
			textures[type] = texture;
		}
		return texture;
	}
}
