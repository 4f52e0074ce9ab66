using UnityEngine;

public class MenuMultiTexture : MenuItem {
	public Texture[] Textures;
}
