/*
 * Coroutine that downloads an image through WWW, copies it into a new texture and shows it as a
 * sprite on imageToDisplay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TestDownloadImg : MonoBehaviour
{
    public Image imageToDisplay;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    IEnumerator isDownloading(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        Texture2D texture = new Texture2D(www.texture.width, www.texture.height, TextureFormat.DXT1, false);
        www.LoadImageIntoTexture(texture);
        Rect rec = new Rect(0, 0, texture.width, texture.height);
        // Pivot is at the centre with 100 pixels per unit, so a 200×100 image spans 2×1 units.
        Sprite spriteToUse = Sprite.Create(texture, rec, new Vector2(0.5f, 0.5f), 100);
        imageToDisplay.sprite = spriteToUse;
        www.Dispose();
    }

}
