/*
 * Cuts the single base texture into every sprite the game uses and keeps them in static fields, so
 * other scripts fetch them through static getters without a reference. The getters return null, or
 * arrays of nulls, until this Awake has run. Scripts that fetch sprites in their own Awake, such
 * as the cells, therefore depend on this one running first. The array getters hand out the shared
 * arrays themselves.
 */
using UnityEngine;

public class GameSpriteProvider : MonoBehaviour {
    public Texture2D itsBaseTexture;
    //
    private static Sprite itsCellSprite;
    private static Sprite itsArrowSprite;
    private static Sprite[] itsFrameSprites = new Sprite[2];
    private static Sprite[] itsDigitSprites = new Sprite[12];
    private static Sprite[] itsButtonSprites = new Sprite[28];
    private static Sprite[] itsSliderSprites = new Sprite[3];
    private static Sprite[] itsToggleSprites = new Sprite[2];
    private static Sprite[] itsTabSprites = new Sprite[5];
    private static Sprite itsTitleSprite;
    private static Sprite itsRemainLabelSprite;
    private static Sprite itsScoreLabelSprite;
    private static Sprite itsEndDispSprite;
    private static Sprite itsRecordLabelSprite;
    private static Sprite itsRecordMsgSprite;
    private static Sprite itsRecordMarkSprite;
    private static Sprite[] itsSettingLabelSprites = new Sprite[2];
    private static Sprite itsUiFrameSprite;
    private static Sprite itsPlaneSprite;

    private void Awake() {
        // =========
        //  prepare
        // =========
        Vector2 thePivot = new Vector2(0.5F, 0.5F);
        // Borders in pixels for nine-slicing, which lets frame and UI pieces stretch to any size
        // while keeping their edges.
        Vector4 theBorder2 = new Vector4(8, 8, 8, 8);
        Vector4 theBorder3 = new Vector4(12, 12, 12, 12);
        // At 48 pixels per unit, the 48-pixel cell is exactly one world unit, matching the field's
        // one-unit cell spacing. UI sprites use 200, so a 60-pixel button is 0.3 units.
        float thePpu48 = 48F;
        float thePpu200 = 200F;
        SpriteMeshType theMeshType = SpriteMeshType.FullRect;
        Rect theRect;
        // ==========
        //  in-game
        // ==========
        itsCellSprite     = Sprite.Create(itsBaseTexture, new Rect(  1,   1, 48, 48), thePivot, thePpu48 , 0, theMeshType);
        itsArrowSprite    = Sprite.Create(itsBaseTexture, new Rect(  1,  51, 48, 48), thePivot, thePpu48 , 0, theMeshType);
        itsFrameSprites[0] = Sprite.Create(itsBaseTexture, new Rect(  1, 101, 23, 23), thePivot, thePpu48 , 0, theMeshType, theBorder2);
        itsFrameSprites[1] = Sprite.Create(itsBaseTexture, new Rect( 26, 101, 23, 23), thePivot, thePpu48 , 0, theMeshType, theBorder2);
        // Twelve 40 by 60 pixel sprites placed every 42 pixels along one row. Sprite i starts at x
        // = 1 + 42i, so i = 3 starts at 127.
        for(int i=0; i<12; ++i) {
            theRect = new Rect( 1 + i * 42, 258, 40, 60);
            itsDigitSprites[i] = Sprite.Create(itsBaseTexture, theRect, thePivot, thePpu200, 0, theMeshType);
        }
        // A 7 by 4 grid on a 64-pixel pitch, stored column by column as ix*4+iy, with iy moving
        // down the texture. For example, ix=1 and iy=2 give index 6 at (130, 66).
        for(int ix=0; ix<7; ++ix) {
            for(int iy=0; iy<4; ++iy) {
                theRect = new Rect(66 + ix * 64, 194 - iy * 64, 60, 60);
                itsButtonSprites[ix*4+iy] = Sprite.Create(itsBaseTexture, theRect, thePivot, thePpu200, 0, theMeshType);
            }
        }
        // A 12-pixel border on a 28-pixel square leaves a 4-pixel centre that stretches.
        itsUiFrameSprite   = Sprite.Create(itsBaseTexture, new Rect( 34, 162, 28, 28), thePivot, thePpu200, 0, theMeshType, theBorder3);
        itsSliderSprites[0] = Sprite.Create(itsBaseTexture, new Rect(434, 354, 36, 36), thePivot, thePpu200, 0, theMeshType, theBorder3);
        itsSliderSprites[1] = itsSliderSprites[0];
        itsSliderSprites[2] = Sprite.Create(itsBaseTexture, new Rect(476, 356, 32, 32), thePivot, thePpu200, 0, theMeshType);
        itsToggleSprites[0] = Sprite.Create(itsBaseTexture, new Rect(356, 356, 32, 32), thePivot, thePpu200, 0, theMeshType);
        itsToggleSprites[1] = Sprite.Create(itsBaseTexture, new Rect(404, 364, 16, 16), thePivot, thePpu200, 0, theMeshType);
        // Five pieces 28 pixels wide on a 32-pixel pitch, each nine-sliced with the 12-pixel
        // border.
        for(int ix=0; ix<5; ++ix) {
            theRect = new Rect(354 + ix * 32, 322, 28, 28);
            itsTabSprites[ix] = Sprite.Create(itsBaseTexture, theRect, thePivot, thePpu200, 0, theMeshType, theBorder3);
        }
        // ==========
        //  open-close
        // ==========
        itsTitleSprite       = Sprite.Create(itsBaseTexture, new Rect(  2, 450,252, 60), thePivot, thePpu48 , 0, theMeshType);
        itsRemainLabelSprite = Sprite.Create(itsBaseTexture, new Rect(  2, 194, 28, 60), thePivot, thePpu200, 0, theMeshType);
        itsScoreLabelSprite  = Sprite.Create(itsBaseTexture, new Rect( 34, 194, 28, 60), thePivot, thePpu200, 0, theMeshType);
        itsEndDispSprite     = Sprite.Create(itsBaseTexture, new Rect(  2, 322,252,124), thePivot, thePpu200, 0, theMeshType);
        itsRecordLabelSprite = Sprite.Create(itsBaseTexture, new Rect(258, 466,188, 44), thePivot, thePpu200, 0, theMeshType);
        itsRecordMsgSprite   = Sprite.Create(itsBaseTexture, new Rect(258, 434,252, 28), thePivot, thePpu200, 0, theMeshType);
        itsRecordMarkSprite  = Sprite.Create(itsBaseTexture, new Rect(466, 466, 44, 44), thePivot, thePpu200, 0, theMeshType);
        itsSettingLabelSprites[0] = Sprite.Create(itsBaseTexture, new Rect(258, 362, 68, 32), thePivot, thePpu200, 0, theMeshType);
        itsSettingLabelSprites[1] = Sprite.Create(itsBaseTexture, new Rect(258, 398,252, 32), thePivot, thePpu200, 0, theMeshType);
        // ==========
        //  environment
        // ==========
        itsPlaneSprite = Sprite.Create(itsBaseTexture, new Rect(  2, 162, 28, 28), thePivot, thePpu200, 0, theMeshType, theBorder3);
    }

    public static Sprite GetCell() { return itsCellSprite; }
    public static Sprite GetArrow() { return itsArrowSprite; }
    public static Sprite[] GetFrame() { return itsFrameSprites; }
    public static Sprite[] GetDigits() { return itsDigitSprites; }
    public static Sprite[] GetButtons() { return itsButtonSprites; }
    public static Sprite[] GetSlider() { return itsSliderSprites; }
    public static Sprite[] GetToggle() { return itsToggleSprites; }
    public static Sprite[] GetTab() { return itsTabSprites; }
    public static Sprite GetTitle() { return itsTitleSprite; }
    public static Sprite GetRemainLabel() { return itsRemainLabelSprite; }
    public static Sprite GetScoreLabel() { return itsScoreLabelSprite; }
    public static Sprite GetEndDisplay() { return itsEndDispSprite; }
    public static Sprite GetRecordLabel() { return itsRecordLabelSprite; }
    public static Sprite GetRecordMsg() { return itsRecordMsgSprite; }
    public static Sprite GetRecordMark() { return itsRecordMarkSprite; }
    public static Sprite[] GetSettingLabels() { return itsSettingLabelSprites; }
    public static Sprite GetUiFrame() { return itsUiFrameSprite; }
    public static Sprite GetPlane() { return itsPlaneSprite; }
}
