using UnityEngine;

/// <summary>
/// Put this on the GameObject that needs to be resized
/// </summary>
public class MiniMapPlaceholder : MenuTexture {
	
}
