/*
 * Runs once at start to give the eight frame pieces around the field, and the title, their sprites
 * from GameSpriteProvider, then removes itself.
 */
using UnityEngine;

public class FieldFrameSetup : MonoBehaviour {
    private void Start() {
        Transform theTf = transform;
        Sprite[] theSprites = GameSpriteProvider.GetFrame();
        // Edge pieces span 20 units, the width of the 20 one-unit cells, and every piece is 2⅔
        // units thick. The size only affects renderers drawn in sliced or tiled mode.
        Vector2[] theSize = { new Vector2(20, 2F + 2F / 3F), new Vector2(2F + 2F / 3F, 2F + 2F / 3F) };
        SetSprite(theTf.Find("FieldFrameU" ).GetComponent<SpriteRenderer>(), theSprites[0], theSize[0]);
        SetSprite(theTf.Find("FieldFrameUR").GetComponent<SpriteRenderer>(), theSprites[1], theSize[1]);
        SetSprite(theTf.Find("FieldFrameR" ).GetComponent<SpriteRenderer>(), theSprites[0], theSize[0]);
        SetSprite(theTf.Find("FieldFrameDR").GetComponent<SpriteRenderer>(), theSprites[1], theSize[1]);
        SetSprite(theTf.Find("FieldFrameD" ).GetComponent<SpriteRenderer>(), theSprites[0], theSize[0]);
        SetSprite(theTf.Find("FieldFrameDL").GetComponent<SpriteRenderer>(), theSprites[1], theSize[1]);
        SetSprite(theTf.Find("FieldFrameL" ).GetComponent<SpriteRenderer>(), theSprites[0], theSize[0]);
        SetSprite(theTf.Find("FieldFrameUL").GetComponent<SpriteRenderer>(), theSprites[1], theSize[1]);
        theTf.Find("GameTitle").GetComponent<SpriteRenderer>().sprite = GameSpriteProvider.GetTitle();
        // Destroys only this component, not the frame object, since its work is done.
        Destroy(this);
    }

    private void SetSprite(SpriteRenderer theRenderer, Sprite theSprite, Vector2 theSize) {
        theRenderer.sprite = theSprite;
        theRenderer.size = theSize;
    }
}
