/*
 * Shows a 500 by 200 texture as this object's sprite, anchored at its bottom-left corner, and lets
 * other components repaint it.
 */
using UnityEngine;

public class AudioVisual : MonoBehaviour {
    
    private SpriteRenderer SpriteRenderer;
    private Texture2D Tex;
    
    void Awake() {
        SpriteRenderer = GetComponent<SpriteRenderer>();
        
        Tex = new Texture2D(500, 200, TextureFormat.ARGB32, false); 
        SpriteRenderer.sprite = Sprite.Create(Tex, new Rect(0, 0, 500, 200), Vector2.zero);
    }
    
    
	// Update is called once per frame
	void Update () {
    }
    
    /// <summary>
    /// Unity's SetPixels expects exactly 500 * 200 colors, row by row from the bottom. Apply then
    /// uploads them so the sprite updates.
    /// </summary>
    public void SetData(Color[] colors){
        Tex.SetPixels(colors);
        Tex.Apply();
    }
}
