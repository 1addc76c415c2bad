using UnityEngine;

public class TopMenuScript : MonoBehaviour {

    // Use this for initialization
    void Start () {
        
            SpriteRenderer sprite = GetComponent<SpriteRenderer>();
            if (sprite == null)
                return; // No sprite found

            //Get the sprite's world space size
            transform.localScale = new Vector3(1f, 1f, 1f);
            // Bounds come from the sprite asset, not the transform.
            float spriteWidth = sprite.sprite.bounds.size.x;

            //Get the camera's width
            float worldScreenHeight = Camera.main.orthographicSize * 2.0f;
            // World width, e.g. orthographicSize 5 on a 1080x1920 screen gives 10 / 1920 * 1080 =
            // 5.625.
            float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

            //Resize the sprite
            Vector3 localScale = transform.localScale;
            // Only x is stretched; the height keeps scale 1.
            localScale.x = worldScreenWidth / spriteWidth;
            transform.localScale = localScale;
            
    }

    // Update is called once per frame
    void Update () {
	
	}
}
